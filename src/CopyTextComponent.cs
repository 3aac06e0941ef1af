/*
 * Copies a UI Text's contents to the clipboard once the pointer has been held on this component
 * for m_delay seconds, then shows a localized confirmation message. Pressing restarts a timer
 * coroutine that adds up frame time, and releasing or leaving cancels it, so only an uninterrupted
 * hold copies.
 */
using PelbeLor.Library;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CopyTextComponent : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler {

    #region INTERNAL
    [SerializeField]
    private Text m_text;
    [SerializeField]
    private float m_delay = 1f;
    #endregion // INTERNAL


    #region PRIVATE

    private float m_timer;

    void IPointerDownHandler.OnPointerDown(PointerEventData eventData) {
        // Stopping first makes a repeated press restart the count from zero instead of running a
        // second timer.
        StopCoroutine("timerCoroutine");
        StartCoroutine("timerCoroutine");
    }

    void IPointerUpHandler.OnPointerUp(PointerEventData eventData) {
        StopCoroutine("timerCoroutine");
    }

    void IPointerExitHandler.OnPointerExit(PointerEventData eventData) {
        StopCoroutine("timerCoroutine");
    }

    private System.Collections.IEnumerator timerCoroutine() {
        m_timer = 0f;
        while (true) {
            // Waits a frame before adding time, so with m_delay 1 at 60 fps the copy fires after
            // about 60 frames.
            yield return null;
            m_timer += Time.deltaTime;
            if (m_timer >= m_delay) {
                CopyText();
                break;
            }
        }
    }

    private void CopyText() {
        UniClipboard.SetText(m_text.text);
        TMonoSingleton<UIDescriptionText>.Instance.AddMessage(TMonoSingleton<LogicDataManager>.Instance.StringBagStorage.GetString("message_clipboardcopied"));
    }

    #endregion // PRIVATE
}
