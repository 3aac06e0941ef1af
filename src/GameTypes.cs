using System;
using UnityEngine;
using PelbeLor.Library;

/// <summary>Main-flow tutorials follow each other by id; kPvP is the PvP one.</summary>
public enum TutorialType
{
    kInvalid = 0,
    kStageStart = 1,
    kMonsterCardSummon = 2,
    kMonsterCardIGrow = 3,
    kMission = 4,
    kPvP = 23,
    kYggMultiboxTutorial = 24,
}

public enum UIType
{
    kMain,
    kTower,
}

public enum SceneType
{
    kTitle,
    kMain,
    kGame,
}

public enum SceneTransitionAnimationType
{
    kCharacterLoading,
}

public enum LobbyAudioClipType
{
    bt_smallButton,
}

public static class DCAudioClipBox
{
    /// <summary>The clip Sounds/ + the type's name.</summary>
    public static AudioClip GetAudioClip(LobbyAudioClipType type)
    {
        return TMonoSingleton<ResourceManager>.Instance.Load<AudioClip>("Sounds/" + type);
    }
}

public class PopupViewDelegate
{
    /// <summary>Raised with the index of the popup button pressed.</summary>
    public Action<int> ButtonClicked;
}

public static class CommonDCUILogic
{
    /// <summary>The camera whose culling mask holds the layer, or null.</summary>
    public static Camera FindCameraForLayer(int layer)
    {
        foreach (Camera camera in Camera.allCameras)
        {
            if ((camera.cullingMask & (1 << layer)) != 0)
                return camera;
        }

        return null;
    }
}
