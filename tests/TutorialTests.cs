/*
 * Drives TutorialManager against the user's tutorial states, the server's start requests and the
 * popup. The tests cover starting from the title screen, resuming, skipping, clearing and choosing
 * the next main tutorial. Most tests load the tables, call DoTutorial or CheckMainTutorial, then
 * read the results back from the manager and from UserManager's list of states. ServerStarts asks
 * the server afterwards, and its answer shows whether DoTutorial already sent its own start
 * request.
 */
using System.Collections.Generic;
using System.Linq;
using DCCore.Logic;
using DCCore.Network;
using PelbeLor.Library;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TutorialTests : Scene
{
    static TutorialManager Tutorials { get { return TMonoSingleton<TutorialManager>.Instance; } }
    /// <summary>
    /// This is the live list the manager updates, so each read sees its latest changes.
    /// </summary>
    static List<TutorialInfo> Infos { get { return TMonoSingleton<UserManager>.Instance.TutorialInfos; } }
    static PopupController Popup { get { return TMonoSingleton<UIManager>.Instance.PopupController; } }

    static void SetStates(params TutorialInfo[] infos)
    {
        TMonoSingleton<UserManager>.Instance.SetTutorialInfos(infos.ToList());
    }

    static TutorialInfo State(TutorialType type, TutorialState state)
    {
        return new TutorialInfo { tutorialId = (uint)type, state = (uint)state };
    }

    /// <summary>Asks the server itself to start the tutorial: false when it has started it already.</summary>
    static bool ServerStarts(TutorialType type)
    {
        bool started = false;
        // started only counts a result that arrives before RequestMessage returns; the error
        // callback ignores a refusal.
        TMonoSingleton<NetworkManager>.Instance.RequestMessage<TutorialStartRequest, TutorialStartResult>(new TutorialStartRequest { tutorialId = (uint)type }, (TutorialStartResult result) => started = true, (RequestErrorType error) => { });
        return started;
    }

    static void AssertOnCanvas(TutorialType type)
    {
        Assert.True(Tutorials.IsTutorial());
        Assert.Equal(type, Tutorials.GetCurrentTutorial());
        // A running tutorial turns the ESC key off.
        Assert.False(TMonoSingleton<SystemManager>.Instance.UseESCKey);
    }

    [Fact]
    public void TheStartLoadsTheTablesThenStartsTheFirstMainTutorialInTheMainScene()
    {
        Text description = Program.BuildTitleScreen();
        List<string> shown = new List<string>();
        // Runs up to 1000 frames of 0.125 s until the main scene is reached, recording each new
        // progress text.
        for (int frame = 0; frame < 1000 && TMonoSingleton<SceneManager>.Instance.CurrentScene != SceneType.kMain; frame++)
        {
            Frames(1, 0.125f);
            if (description.text != null && description.text != shown.LastOrDefault())
                shown.Add(description.text);
        }

        // Progress shows as "current / 47", one step for each table.
        Assert.Equal(Enumerable.Range(1, 47).Select((int i) => i + " / 47"), shown);
        Assert.Equal(SceneType.kMain, TMonoSingleton<SceneManager>.Instance.CurrentScene);
        AssertOnCanvas(TutorialType.kStageStart);
        Assert.NotNull(Tutorials.GetTutorialCanvas().GetComponent<Canvas>().worldCamera);
        // A refused start shows that the tutorial was already started with the server on the way
        // in.
        Assert.False(ServerStarts(TutorialType.kStageStart));
    }

    [Fact]
    public void ANewTutorialIsStartedWithTheServerAndShown()
    {
        LoadTables();
        // With no state recorded, DoTutorial sends the start request itself, so asking again is
        // refused.
        Tutorials.DoTutorial(TutorialType.kStageStart);

        AssertOnCanvas(TutorialType.kStageStart);
        Assert.False(ServerStarts(TutorialType.kStageStart));
    }

    [Fact]
    public void AStartedTutorialResumesWithoutAStartRequest()
    {
        LoadTables();
        // A locally started state makes DoTutorial resume without asking the server, and the
        // server still accepts a start afterwards.
        SetStates(State(TutorialType.kStageStart, TutorialState.kStart));
        Tutorials.DoTutorial(TutorialType.kStageStart);

        AssertOnCanvas(TutorialType.kStageStart);
        Assert.True(ServerStarts(TutorialType.kStageStart));
    }

    [Fact]
    public void ATutorialEndingOnSucceedIsClearedBeforeItShows()
    {
        LoadTables();
        // kPvP is shown with its state already set to end.
        Tutorials.DoTutorial(TutorialType.kPvP);

        AssertOnCanvas(TutorialType.kPvP);
        Assert.Equal((uint)TutorialState.kEnd, Infos.Single((TutorialInfo i) => i.tutorialId == (uint)TutorialType.kPvP).state);
    }

    [Fact]
    public void AStartRefusedAsAlreadyStartedIsAddedAndPlayed()
    {
        LoadTables();
        // The server has started the tutorial before the client knows it; the refused start still
        // leaves a single kStart state with the tutorial on screen, and the result request later
        // ends it.
        Assert.True(ServerStarts(TutorialType.kStageStart));
        Tutorials.DoTutorial(TutorialType.kStageStart);

        AssertOnCanvas(TutorialType.kStageStart);
        Assert.Equal((uint)TutorialState.kStart, Infos.Single().state);

        Tutorials.RequestTutorialResult();
        Assert.Equal((uint)TutorialState.kEnd, Infos.Single().state);
    }

    [Fact]
    public void TheSkipPromptPlaysOnAnyButtonButOneWhichSkipsAll()
    {
        LoadTables();
        // In the main scene the skip prompt appears before the tutorial starts; button 0 dismisses
        // it and plays the tutorial.
        TMonoSingleton<SceneManager>.Instance.ChangeScene(SceneType.kMain, null, null, false, SceneTransitionAnimationType.kCharacterLoading);

        Tutorials.DoTutorial(TutorialType.kMonsterCardSummon);
        Assert.True(Popup.gameObject.activeSelf);
        Assert.Equal("Skip all tutorials?", Popup.GetComponent<Text>().text);
        Assert.False(Tutorials.IsTutorial());
        Popup.OnClickButton(0);
        AssertOnCanvas(TutorialType.kMonsterCardSummon);

        Tutorials.DoTutorial(TutorialType.kMission);
        // Button 1 closes the popup, records every tutorial in the table as ended in table order,
        // and hides the indicator.
        Popup.OnClickButton(1);
        Assert.False(Popup.gameObject.activeSelf);
        Assert.Equal(TMonoSingleton<LogicDataManager>.Instance.TutorialDataStorage.TutorialDataDict.Keys.Select((int id) => (uint)id), Infos.Select((TutorialInfo i) => i.tutorialId));
        Assert.All(Infos, (TutorialInfo i) => Assert.Equal((uint)TutorialState.kEnd, i.state));
        Assert.False(TMonoSingleton<UIIndicator>.Instance.gameObject.activeSelf);
    }

    [Fact]
    public void ClearingMarksTheTutorialEndedEvenWhenTheServerCannotClearIt()
    {
        LoadTables();
        Tutorials.DoTutorial(TutorialType.kYggMultiboxTutorial);
        uint stateSeen = 0;
        // The callback runs only after the state has become kEnd.
        Tutorials.RequestTutorialResult(() => stateSeen = Infos.Single().state);
        Assert.Equal((uint)TutorialState.kEnd, stateSeen);

        // kStageStart is marked started only on the client, so the server never started it and
        // cannot clear it: the callback does not run, yet every state still ends.
        Infos.Add(State(TutorialType.kStageStart, TutorialState.kStart));
        Tutorials.DoTutorial(TutorialType.kStageStart);
        bool afterRan = false;
        Tutorials.RequestTutorialResult(() => afterRan = true);
        Assert.False(afterRan);
        Assert.All(Infos, (TutorialInfo i) => Assert.Equal((uint)TutorialState.kEnd, i.state));
    }

    [Fact]
    public void TheNextMainTutorialFollowsTheStatesThePvPSwitchAndTheScene()
    {
        GlobalValueData global = LoadTables().GlobalValueDataStorage.GlobalValueData;
        TutorialInfo[] firstFourEnded = new[] { TutorialType.kStageStart, TutorialType.kMonsterCardSummon, TutorialType.kMonsterCardIGrow, TutorialType.kMission }.Select((TutorialType t) => State(t, TutorialState.kEnd)).ToArray();

        // With nothing recorded the first main tutorial is offered, and once it ends the next one
        // is.
        Assert.Equal(TutorialType.kStageStart, Tutorials.CheckMainTutorial());
        SetStates(State(TutorialType.kStageStart, TutorialState.kEnd));
        Assert.Equal(TutorialType.kMonsterCardSummon, Tutorials.CheckMainTutorial());
        // A started tutorial is chosen over kMonsterCardSummon, which has no state at all.
        SetStates(State(TutorialType.kStageStart, TutorialState.kEnd), State(TutorialType.kMission, TutorialState.kStart), State(TutorialType.kPvP, TutorialState.kEnd));
        Assert.Equal(TutorialType.kMission, Tutorials.CheckMainTutorial());

        SetStates(firstFourEnded.Concat(new[] { State(TutorialType.kPvP, TutorialState.kEnd) }).ToArray());
        // After the first four and PvP have ended, kYggMultiboxTutorial comes next; if PvP has not
        // ended, PvP comes first.
        Assert.Equal(TutorialType.kYggMultiboxTutorial, Tutorials.CheckMainTutorial());
        SetStates(firstFourEnded);
        Assert.Equal(TutorialType.kPvP, Tutorials.CheckMainTutorial());
        // Turning PvP off leaves no main tutorial, whether PvP has ended or not; the change lasts
        // for the rest of this test.
        global.pvp_enable_aos = 0;
        Assert.Equal(TutorialType.kInvalid, Tutorials.CheckMainTutorial());
        SetStates(firstFourEnded.Concat(new[] { State(TutorialType.kPvP, TutorialState.kEnd) }).ToArray());
        Assert.Equal(TutorialType.kInvalid, Tutorials.CheckMainTutorial());

        // With only id 1000 ended, nothing is offered in the current scene, but the game scene
        // offers 1001.
        SetStates(new TutorialInfo { tutorialId = 1000, state = (uint)TutorialState.kEnd });
        Assert.Equal(TutorialType.kInvalid, Tutorials.CheckMainTutorial());
        TMonoSingleton<SceneManager>.Instance.ChangeScene(SceneType.kGame, null, null, false, SceneTransitionAnimationType.kCharacterLoading);
        Assert.Equal((TutorialType)1001, Tutorials.CheckMainTutorial());
    }

    [Fact]
    public void OpeningAUiOffersItsTutorialUntilItHasEnded()
    {
        Assert.NotNull(Tutorials);
        // The scene is emptied after the manager was fetched, and the Open below shows no prompt;
        // once the manager is fetched again, the next Open does.
        Host.Clear();
        LoadTables();
        TMonoSingleton<UIManager>.Instance.Open(UIType.kTower);
        Assert.False(Popup.gameObject.activeSelf);

        Assert.NotNull(Tutorials);
        TMonoSingleton<UIManager>.Instance.Open(UIType.kTower);
        Assert.True(Popup.gameObject.activeSelf);
        // Accepting plays kMonsterCardIGrow; once its result is requested it has ended, and the
        // tower opens without a prompt.
        Popup.OnClickButton(0);
        AssertOnCanvas(TutorialType.kMonsterCardIGrow);

        Tutorials.RequestTutorialResult();
        TMonoSingleton<UIManager>.Instance.Open(UIType.kTower);
        Assert.False(Popup.gameObject.activeSelf);
    }

    [Fact]
    public void DungeonCompleteResetAndPlayerPrefsFollowTheRules()
    {
        LoadTables();
        Assert.Equal(TutorialType.kInvalid, Tutorials.GetCurrentTutorial());
        Assert.False(Tutorials.IsTutorial());

        Tutorials.DoTutorial(TutorialType.kStageStart);
        // Finishing a dungeon during kStageStart ends it.
        Tutorials.CheckDungeonCompleteTutorial();
        Assert.Equal((uint)TutorialState.kEnd, Infos.Single().state);

        // Reset turns ESC back on, hides the canvas and clears both playing flags.
        Tutorials.TutorialReset();
        Assert.True(TMonoSingleton<SystemManager>.Instance.UseESCKey);
        Assert.False(Tutorials.IsTutorial());
        Assert.False(Tutorials.GetTutorialCanvas().gameObject.activeSelf);
        Assert.False(Tutorials.isPlayingTutorial);

        Assert.True(Tutorials.CanPlayTutorial(TutorialType.kMission));
        // A PlayerPrefs value of 1 stored under the tutorial type's name blocks that tutorial.
        PlayerPrefs.SetInt("kMission", 1);
        Assert.False(Tutorials.CanPlayTutorial(TutorialType.kMission));
    }
}
