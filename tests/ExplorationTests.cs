/*
 * Builds ClientExploration objects from ExploreInfo messages against the loaded tables, then
 * checks what they take from those tables and when they announce their end. Expiry is set relative
 * to the real clock, so the end test waits in real time while it also runs frames.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using DCClient.Data;
using DCCore.Data;
using DCCore.Logic;
using Xunit;

public class ExplorationTests : Scene
{
    /// <summary>
    /// Every info uses quest data 101; expiry is now plus the given number of seconds, in Unix
    /// seconds, so a negative value means the exploration has already expired.
    /// </summary>
    static ExploreInfo Info(uint slot, ExploreState state, long secondsToExpiry)
    {
        return new ExploreInfo { slot = slot, dataId = 101, state = (uint)state, expireTimstamp = DateTimeOffset.UtcNow.ToUnixTimeSeconds() + secondsToExpiry };
    }

    [Fact]
    public void AnExplorationTakesItsDataQuestExpiryStateAndFourEmptySlots()
    {
        LogicDataManager tables = LoadTables();
        ExploreInfo info = Info(1, ExploreState.kInProgress, -10);
        ClientExploration exploration = new ClientExploration(info);

        // The explore data is looked up by slot and the quest data by dataId.
        Assert.Same(tables.ExploreDataStorage.ExploreDataDict[1], exploration.data);
        Assert.Same(tables.ExploreQuestDataStorage.ExploreQuestDataDict[101], exploration.questData);
        Assert.True(exploration.isTraining);
        // isTraining follows the slot's table data: it is true for slot 1 and false for slot 2.
        Assert.False(new ClientExploration(Info(2, ExploreState.kInProgress, -10)).isTraining);
        Assert.Equal(DateTimeOffset.FromUnixTimeSeconds(info.expireTimstamp).UtcDateTime, exploration.expireTime);
        Assert.Equal(DateTimeKind.Utc, exploration.expireTime.Kind);
        Assert.Equal(ExploreState.kInProgress, exploration.state);
        // Four empty monster card slots; resetting sets all four back to null.
        Assert.Equal(new ClientMonsterCard[4], exploration.tempEquippedMonsterCards);

        exploration.tempEquippedMonsterCards[0] = new ClientMonsterCard();
        exploration.ResetTempEquippedMonsterCards();
        Assert.Equal(new ClientMonsterCard[4], exploration.tempEquippedMonsterCards);
    }

    [Fact]
    public void OnlyAnInProgressExplorationNotYetExpiredReportsItsEndOnceSoonAfterExpiry()
    {
        LoadTables();
        List<ClientExploration> done = new List<ClientExploration>();
        List<DateTime> doneAt = new List<DateTime>();
        Action<ClientExploration> onDone = (ClientExploration e) => { done.Add(e); doneAt.Add(DateTime.UtcNow); };
        // ExploreDone is static, so the handler is removed in finally to keep it from reaching
        // later tests.
        ClientExploration.ExploreDone += onDone;
        try
        {
            // Only this one should report: the second has already expired and the third is in
            // state 2, not in progress.
            ClientExploration running = new ClientExploration(Info(1, ExploreState.kInProgress, 2));
            new ClientExploration(Info(1, ExploreState.kInProgress, -1));
            new ClientExploration(Info(1, (ExploreState)2, 1));

            // Four real seconds of 0.1 s frames, with a 100 ms sleep between them, cover the
            // two-second expiry with time to spare.
            for (DateTime end = DateTime.UtcNow.AddSeconds(4); DateTime.UtcNow < end; Thread.Sleep(100))
                Frames(1, 0.1f);

            Assert.Equal(new[] { running }, done);
            // The report must come no earlier than the expiry and no later than 1.5 s after it.
            Assert.InRange((doneAt[0] - running.expireTime).TotalSeconds, 0, 1.5);
        }
        finally
        {
            ClientExploration.ExploreDone -= onDone;
        }
    }
}
