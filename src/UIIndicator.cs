using PelbeLor.Library;

/// <summary>The busy indicator, shown while a request is out.</summary>
public class UIIndicator : TMonoSingleton<UIIndicator>
{
    public static void Display(bool display)
    {
        Instance.gameObject.SetActive(display);
    }
}
