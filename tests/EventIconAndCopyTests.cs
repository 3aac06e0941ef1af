/*
 * Checks two pieces of UI feedback: the event icon once its event is over, and the hold-to-copy
 * label. Both tests read the message that UIDescriptionText shows.
 */
using System.Linq;
using PelbeLor.Library;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class EventIconAndCopyTests : Scene
{
    static string Message()
    {
        return TMonoSingleton<UIDescriptionText>.Instance.GetComponent<Text>().text;
    }

    [Fact]
    public void PastItsWindowTheEventIconHidesAndAClickSaysTheEventHasFinished()
    {
        LoadTables();
        // Created after the tables load, the icon hides itself because its event window has
        // passed.
        BattleComicsIcon icon = Make<BattleComicsIcon>("BattleComicsIcon");
        Assert.False(icon.gameObject.activeSelf);

        icon.OnClickButton();
        Assert.Equal("bt_smallButton", TMonoSingleton<SoundManager>.Instance.GetComponent<AudioSource>().playedClips.Single().name);
        Assert.Equal("The event has finished.", Message());
        Assert.False(TMonoSingleton<UIManager>.Instance.PopupController.gameObject.activeSelf);
    }

    [Fact]
    public void HoldingForTheDelayCopiesTheTextWhileReleasingLeavingOrPressingAgainRestarts()
    {
        // The clipboard is cleared first, so the final checks only see text this test copies.
        UniClipboard.SetText(string.Empty);
        GameObject label = new GameObject("Coupon");
        label.SetActive(false);
        CopyTextComponent copy = label.AddComponent<CopyTextComponent>();
        Text text = label.AddComponent<Text>();
        text.text = "ABC-123";
        Set(copy, "m_text", text);
        label.SetActive(true);

        ((IPointerDownHandler)copy).OnPointerDown(new PointerEventData());
        // Each hold lasts three 0.25 s frames (0.75 s) and is broken by a release, an exit or a
        // second press; the four frames that follow show that a broken hold copies nothing later.
        Frames(3);
        ((IPointerUpHandler)copy).OnPointerUp(new PointerEventData());
        Frames(4);
        ((IPointerDownHandler)copy).OnPointerDown(new PointerEventData());
        Frames(3);
        ((IPointerExitHandler)copy).OnPointerExit(new PointerEventData());
        Frames(4);
        ((IPointerDownHandler)copy).OnPointerDown(new PointerEventData());
        Frames(3);
        ((IPointerDownHandler)copy).OnPointerDown(new PointerEventData());
        Frames(3);
        // Three frames after the last press nothing has been copied yet.
        Assert.Equal(string.Empty, UniClipboard.GetText());

        // The fourth frame, 1.0 s into the hold, copies the text and shows the notice.
        Frames(1);
        Assert.Equal("ABC-123", UniClipboard.GetText());
        Assert.Equal("Copied to the clipboard.", Message());
    }
}
