using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The popup: shows its message in its Text; a button press closes it and tells the delegate which
/// button it was.
/// </summary>
[RequireComponent(typeof(Text))]
public class PopupController : MonoBehaviour
{
    private PopupViewDelegate m_delegate;

    public void DisplayAlertPopup(string message, bool hasCancelButton, PopupViewDelegate popupDelegate)
    {
        display(message, popupDelegate);
    }

    public void DisplayBattleComicsCouponPopup(string coupon)
    {
        display(coupon, null);
    }

    /// <summary>The buttons' handler.</summary>
    public void OnClickButton(int buttonIndex)
    {
        PopupViewDelegate popupDelegate = m_delegate;

        m_delegate = null;
        gameObject.SetActive(false);

        if (popupDelegate != null && popupDelegate.ButtonClicked != null)
            popupDelegate.ButtonClicked(buttonIndex);
    }

    private void display(string message, PopupViewDelegate popupDelegate)
    {
        GetComponent<Text>().text = message;
        m_delegate = popupDelegate;
        gameObject.SetActive(true);
    }
}
