using System;
using PelbeLor.Library;

/// <summary>
/// The scene the game is in. This part of the client has no scene files to load, so a change takes
/// effect at once and its transition animation plays nothing.
/// </summary>
public class SceneManager : TMonoSingleton<SceneManager>
{
    public SceneType CurrentScene { get; private set; }

    /// <summary>unloaded runs as the current scene goes; the main scene opens the main screen; then loaded runs.</summary>
    public void ChangeScene(SceneType sceneType, Action loaded, Action unloaded, bool additive, SceneTransitionAnimationType transitionType)
    {
        if (unloaded != null)
            unloaded();

        CurrentScene = sceneType;

        if (sceneType == SceneType.kMain)
            TMonoSingleton<UIManager>.Instance.Open(UIType.kMain);

        if (loaded != null)
            loaded();
    }
}
