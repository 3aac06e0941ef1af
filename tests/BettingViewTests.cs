/*
 * Builds the betting screen by hand, with three cards each tied to its own slot animator and a
 * shared centre, and wires private fields by reflection. It then drives the screen one 0.25 s
 * frame at a time. One test takes a card from reset through the deal, the pick, the move to the
 * centre and the closing animation that reports the reward. Two tests check what the done button
 * starts, depending on which tutorials have ended. Assertions read private fields back through
 * Field, so a renamed field fails when the test runs, not when it compiles.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using DCCore.Logic;
using DCCore.Network;
using PelbeLor.Library;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BettingViewTests : Scene
{
    UIBettingView m_view;
    List<UIBettingCard> m_cards = new List<UIBettingCard>();
    List<Animator> m_parents = new List<Animator>();
    Text m_description;
    GameObject m_doneButton;
    Transform m_center;

    /// <summary>The screen as its scene holds it: three slots at x = -200, 0, 200 and a centre at y = 300.</summary>
    public BettingViewTests()
    {
        // The en-US culture makes the reward format with a comma group separator, which the
        // "12,345" assertion relies on.
        CultureInfo.CurrentCulture = new CultureInfo("en-US");
        GameObject root = new GameObject("BettingView");
        // The root is kept inactive while the view's fields are set below; only Display(true)
        // activates it.
        root.SetActive(false);
        m_view = root.AddComponent<UIBettingView>();
        m_description = Make<Text>("Description");
        m_doneButton = new GameObject("Done");
        m_center = new GameObject("Center").transform;
        m_center.localPosition = new Vector3(0, 300, 0);

        for (int i = 0; i < 3; i++)
        {
            Animator slot = Make<Animator>("Slot" + i);
            slot.transform.localPosition = new Vector3(i * 200 - 200, 0, 0);
            m_parents.Add(slot);

            GameObject card = new GameObject("Card" + i);
            // The card stays inactive until every field below is set, so activating it finds them
            // all in place.
            card.SetActive(false);
            UIBettingCard bettingCard = card.AddComponent<UIBettingCard>();
            Set(bettingCard, "m_textResult", Make<Text>("Result"));
            Set(bettingCard, "m_imageCard", Make<Image>("CardImage"));
            Set(bettingCard, "m_button", card.AddComponent<Button>());
            Set(bettingCard, "m_animator", card.AddComponent<Animator>());
            // Each card returns to its own slot and moves to the one shared centre when it is
            // picked.
            Set(bettingCard, "m_defaultParent", slot.transform);
            Set(bettingCard, "m_selectedParent", m_center);
            card.SetActive(true);
            m_cards.Add(bettingCard);
        }

        Set(m_view, "m_bettingCards", m_cards);
        Set(m_view, "m_parentAnimators", m_parents);
        Set(m_view, "m_text", m_description);
        Set(m_view, "m_doneButtonObject", m_doneButton);
    }

    /// <summary>
    /// Reads a private instance field of a card by name; with a wrong name GetField returns null
    /// and the call throws.
    /// </summary>
    T Field<T>(UIBettingCard card, string name)
    {
        return (T)typeof(UIBettingCard).GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(card);
    }

    bool[] Buttons()
    {
        // Gives the enabled state of each card's button, in card order.
        return m_cards.Select((UIBettingCard c) => Field<Button>(c, "m_button").enabled).ToArray();
    }

    [Fact]
    public void ACardIsDealtPickedRevealedAndMovedToTheCentre()
    {
        // Card 1 is scaled and turned first, so the checks below show that SetReward resets every
        // card's transform.
        m_cards[1].transform.localScale = new Vector3(2, 2, 2);
        m_cards[1].transform.localEulerAngles = new Vector3(0, 0, 45);
        m_view.SetReward(12345);
        foreach (UIBettingCard card in m_cards)
        {
            Assert.Same(Field<Transform>(card, "m_defaultParent"), card.transform.parent);
            Assert.Equal(Vector3.zero, card.transform.localPosition);
            Assert.Equal(Vector3.zero, card.transform.localEulerAngles);
            Assert.Equal(Vector3.one, card.transform.localScale);
            // Every card carries the same reward text, formatted with the en-US group separator
            // and hidden until the card is picked.
            Assert.Equal("12,345", Field<Text>(card, "m_textResult").text);
            Assert.False(Field<Text>(card, "m_textResult").enabled);
            Assert.Equal("DefaultCard", Field<Animator>(card, "m_animator").playedStates.Last());
        }
        // No card can be clicked until the deal finishes.
        Assert.Equal(new[] { false, false, false }, Buttons());

        m_view.Display(true);
        Assert.True(m_view.gameObject.activeSelf);
        Assert.False(m_description.enabled);
        // Each slot plays exactly one deal state, left to right.
        Assert.Equal(new[] { "Enable_LeftCard", "Enable_CenterCard", "Enable_RightCard" }, m_parents.Select((Animator a) => a.playedStates.Single()));
        // Three frames take 0.75 s and the buttons are still off; the fourth frame, at 1.0 s,
        // turns them on and brings the description back.
        Frames(3);
        Assert.Equal(new[] { false, false, false }, Buttons());
        Frames(1);
        Assert.Equal(new[] { true, true, true }, Buttons());
        Assert.True(m_description.enabled);

        // Picking one card locks all three, hides the description and shows the done button.
        m_cards[1].Selected();
        Assert.Equal(new[] { false, false, false }, Buttons());
        Assert.False(m_description.enabled);
        Assert.True(m_doneButton.activeSelf);
        Assert.Equal("CardSelected", Field<Animator>(m_cards[1], "m_animator").playedStates.Last());

        m_cards[1].SetSelectedParent();
        Assert.Same(m_center, m_cards[1].transform.parent);
        // The card keeps its place on screen while it changes parent: slot 1 sits at y 0 and the
        // centre at y 300, so its local y becomes 0 - 300 = -300.
        Assert.Equal(new Vector3(0, -300, 0), m_cards[1].transform.localPosition);
        Assert.True(Field<Text>(m_cards[1], "m_textResult").enabled);

        int reported = 0;
        // The first argument is passed as null; only the gold callback is checked.
        m_cards[1].SetSelectDoneEvent(null, (int gold) => reported = gold);
        // A leftover 30 degree turn checks that the closing animation clears rotation as well.
        m_cards[1].transform.localEulerAngles = new Vector3(0, 0, 30);
        m_cards[1].SelectDone();
        // After four frames (1.0 s) the card is back at the centre with no rotation, but nothing
        // has been reported; the fifth frame (1.25 s) sets the final 1.2 scale and passes the
        // reward from SetReward, 12345, to the callback.
        Frames(4);
        Assert.Equal(Vector3.zero, m_cards[1].transform.localPosition);
        Assert.Equal(Vector3.zero, m_cards[1].transform.localEulerAngles);
        Assert.Equal(0, reported);
        Frames(1);
        Assert.Equal(new Vector3(1.2f, 1.2f, 1), m_cards[1].transform.localScale);
        Assert.Equal(12345, reported);
    }

    /// <summary>
    /// With tutorials 1, 2, 3, 4 and 23 marked ended, done is expected to empty the dungeon,
    /// renderer and effect holders, return to the main scene, start kYggMultiboxTutorial with ESC
    /// off, and open the tower UI at index 1.
    /// </summary>
    [Fact]
    public void DoneClearsTheDungeonThenStartsTheMainTutorialOpeningTheTowerForYgg()
    {
        LoadTables();
        Transform[] holders = { TMonoSingleton<DungeonManager>.Instance.transform, TMonoSingleton<RendererManager>.Instance.transform, TMonoSingleton<EffectManager>.Instance.transform };
        foreach (Transform holder in holders)
            new GameObject("Held").transform.SetParent(holder);
        TMonoSingleton<UserManager>.Instance.SetTutorialInfos(new uint[] { 1, 2, 3, 4, 23 }.Select((uint id) => new TutorialInfo { tutorialId = id, state = (uint)TutorialState.kEnd }).ToList());

        m_view.OnClickDoneButton();
        Assert.All(holders, (Transform holder) => Assert.Empty(holder.Cast<Transform>()));
        Assert.Equal(SceneType.kMain, TMonoSingleton<SceneManager>.Instance.CurrentScene);
        Assert.Equal(TutorialType.kYggMultiboxTutorial, TMonoSingleton<TutorialManager>.Instance.GetCurrentTutorial());
        Assert.False(TMonoSingleton<SystemManager>.Instance.UseESCKey);
        Assert.Equal(1, ((UITower)TMonoSingleton<UIManager>.Instance.GetUI(UIType.kTower)).SelectedIndex);
    }

    /// <summary>
    /// With no tutorial states recorded, done starts kStageStart and opens no tower UI.
    /// </summary>
    [Fact]
    public void DoneOpensNoTowerForAnotherTutorial()
    {
        LoadTables();
        m_view.OnClickDoneButton();
        Assert.Equal(TutorialType.kStageStart, TMonoSingleton<TutorialManager>.Instance.GetCurrentTutorial());
        Assert.Null(TMonoSingleton<UIManager>.Instance.GetUI(UIType.kTower));
    }
}
