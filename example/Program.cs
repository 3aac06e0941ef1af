using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using PelbeLor.Library;

/// <summary>
/// The engine's part of the start: builds the title screen as its scene would, runs frames until the
/// main scene is up and prints what happens.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Text description = BuildTitleScreen();
        string shown = null;

        for (int frame = 0; frame < 1000 && TMonoSingleton<SceneManager>.Instance.CurrentScene != SceneType.kMain; frame++)
        {
            Host.RunFrame(1.0f / 30.0f);
            if (description.text != shown)
            {
                shown = description.text;
                Console.WriteLine("loading " + shown);
            }
        }

        TutorialManager tutorialManager = TMonoSingleton<TutorialManager>.Instance;
        Console.WriteLine("scene: " + TMonoSingleton<SceneManager>.Instance.CurrentScene);
        Console.WriteLine("tutorial: " + tutorialManager.GetCurrentTutorial() + (tutorialManager.IsTutorial() ? ", on the tutorial canvas" : ", not shown"));
    }

    /// <summary>The title scene: a UI camera and the title with its logo; returns the description text.</summary>
    public static Text BuildTitleScreen()
    {
        new GameObject("UICamera").AddComponent<Camera>();

        // As a scene loads: the serialized fields are set before Awake.
        GameObject title = new GameObject("Title");
        title.SetActive(false);

        LogoAnimation logo = title.AddComponent<LogoAnimation>();
        Text description = new GameObject("Description").AddComponent<Text>();
        setField(logo, "m_imageAlpha", new GameObject("LogoCover").AddComponent<Image>());
        setField(logo, "m_titleImage", new GameObject("TitleImage").AddComponent<Image>());
        setField(logo, "m_textDescription", description);
        setField(title.AddComponent<TitleScene>(), "m_logoAnimation", logo);

        title.SetActive(true);
        return description;
    }

    private static void setField(object target, string name, object value)
    {
        target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }
}
