using PelbeLor.Library;

public class UIMain : UIBase
{
    /// <summary>
    /// Runs again the tutorial check that opening this screen runs, after the tutorial states have
    /// changed.
    /// </summary>
    public void UIOpenedEvent(UIType type)
    {
        TMonoSingleton<TutorialManager>.Instance.UIOpenTutorialEvent(type);
    }
}
