/*
 * Coordinates the betting cards. SetReward gives every card the same gold amount and wires each
 * card's selection to a handler that locks all cards, hides the description and shows the done
 * button. Display plays entry animations on three parent animators, and after one second a
 * coroutine enables the card buttons and the description text. The done button tears down dungeon
 * state, returns to the main scene and starts any pending main tutorial.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Collections;
using PelbeLor.Library;

public class UIBettingView : MonoBehaviour
{
    [SerializeField]
    private List<UIBettingCard>     m_bettingCards;

    [SerializeField]
    private List<Animator>          m_parentAnimators;

    [SerializeField]
    private Text                    m_text;

    [SerializeField]
    private GameObject              m_doneButtonObject;    

    private BettingCardPack         m_bettingCardPack;
    private Action                  m_animationDone;

    public void SetReward(int gold)
    {
        for (int i = 0; i < m_bettingCards.Count; ++i)
        {
            m_bettingCards[i].SetRewardGold(gold);
            // The second callback is an empty lambda, so MoveCardToCenterDone has no effect for
            // cards in this view.
            m_bettingCards[i].SetSelectDoneEvent(disableAllBettingCardButtonEvent, (int g) => { });
        }
    }

    /// <summary>
    /// This runs on the first card selection; disabling every button stops a second card from being
    /// picked.
    /// </summary>
    private void disableAllBettingCardButtonEvent()
    {
        enableAllBettingCardButtonEvent(false);
        enableDescriptionText(false);
        m_doneButtonObject.SetActive(true);
    }

    private void enableAllBettingCardButtonEvent(bool enable)
    {
        for (int i = 0; i < m_bettingCards.Count; ++i)
        {
            m_bettingCards[i].EnableButton(enable);
        }
    }

    public void Display(bool display)
    {
        gameObject.SetActive(display);

        if (display)
        {           
            // The description stays hidden until waitForAnimation shows it.
            enableDescriptionText(false);
            playAnimation();
        }
    }

    private void playAnimation()
    {
        // Indices 0 to 2 are read directly, so the list must hold at least three animators.
        m_parentAnimators[0].Play("Enable_LeftCard");
        m_parentAnimators[1].Play("Enable_CenterCard");
        m_parentAnimators[2].Play("Enable_RightCard");

        // The buttons stay disabled for a fixed 1.0 s wait that is not tied to the actual
        // animation length.
        StartCoroutine("waitForAnimation");
    }

    private IEnumerator waitForAnimation()
    {
        yield return new WaitForSeconds(1.0f);
        enableAllBettingCardButtonEvent(true);        
        enableDescriptionText(true);
    }

    private void enableDescriptionText(bool enable)
    {
        m_text.enabled = enable;
    }

    public void OnClickDoneButton()
    {
        // Dungeon, renderer and effect state is cleared before the scene change.
        TMonoSingleton<SystemManager>.Instance.UseESCKey = false;
        TMonoSingleton<DungeonManager>.Instance.ClearDungeon();
        TMonoSingleton<RendererManager>.Instance.Clear();
        TMonoSingleton<EffectManager>.Instance.Clear();   

        TMonoSingleton<SceneManager>.Instance.ChangeScene(SceneType.kMain, () =>
        {
            TutorialType tutorialType = TMonoSingleton<TutorialManager>.Instance.CheckMainTutorial();
            TMonoSingleton<TutorialManager>.Instance.DoTutorial(tutorialType, true);
            // For this tutorial type, the tower UI is opened and entry 1 is selected after the
            // tutorial starts.
            if (tutorialType == TutorialType.kYggMultiboxTutorial)
            {
                var ui = TMonoSingleton<UIManager>.Instance.Open(UIType.kTower) as UITower;
                ui.Selected(1);
            }
        }, null, false, SceneTransitionAnimationType.kCharacterLoading);
    }
}
