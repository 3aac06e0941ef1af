using System.Collections;
using UnityEngine;
using PelbeLor.Library;

/// <summary>
/// The title screen's start: plays the logo, loads the data tables showing the progress, then goes to
/// the main scene and starts the main tutorial.
/// </summary>
public class TitleScene : MonoBehaviour
{
    [SerializeField]
    private LogoAnimation m_logoAnimation;

    void Start()
    {
        StartCoroutine(startGame());
    }

    private IEnumerator startGame()
    {
        // Brought up first so that it hears every UI that opens from here on.
        TutorialManager tutorialManager = TMonoSingleton<TutorialManager>.Instance;
        LogicDataManager logicDataManager = TMonoSingleton<LogicDataManager>.Instance;

        yield return StartCoroutine(m_logoAnimation.PlayLogoAnimation(null));

        yield return StartCoroutine(logicDataManager.LoadLogicDataRoutine((int current, int total) =>
        {
            m_logoAnimation.SetDescriptionMessage(string.Format("{0} / {1}", current, total));
        }));
        logicDataManager.LoadGlobalValueLogicData();

        TMonoSingleton<SceneManager>.Instance.ChangeScene(SceneType.kMain, () =>
        {
            tutorialManager.DoTutorial(tutorialManager.CheckMainTutorial(), true);
        }, null, false, SceneTransitionAnimationType.kCharacterLoading);
    }
}
