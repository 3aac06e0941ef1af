using PelbeLor.Library;

public class SystemManager : TMonoSingleton<SystemManager>
{
    /// <summary>Whether the ESC (back) key is handled.</summary>
    public bool UseESCKey = true;
}
