// Stand-in for the Unity engine's UI (a host program that cannot run here; not this product's code):
// the widgets hold what is set on them; nothing is drawn.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Graphic : MonoBehaviour
    {
        public Color color = new Color(1, 1, 1, 1);

        public RectTransform rectTransform { get { return GetComponent<RectTransform>(); } }
    }

    public class Text : Graphic
    {
        public string text;
    }

    public class Image : Graphic
    {
    }

    public class Button : MonoBehaviour
    {
    }

    /// <summary>The engine raises onValueChanged with the normalized position (y: 1 top, 0 bottom)
    /// when the content moves; here whoever plays the engine does.</summary>
    [RequireComponent(typeof(RectTransform))]
    public class ScrollRect : MonoBehaviour
    {
        public RectTransform content;
        public UnityEvent<Vector2> onValueChanged = new UnityEvent<Vector2>();
    }
}
