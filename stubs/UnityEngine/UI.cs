// Stand-in for the Unity engine's UI (a host program that cannot run here; not this product's code):
// the widgets hold what is set on them; nothing is drawn.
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
}
