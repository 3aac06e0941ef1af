/*
 * Checks the client's data side: table loading and its progress reports, the logo fade, the
 * betting card pack, a VIP benefit row, and the buff and character bags. Components get their
 * fields through Set before they are activated, and time moves only through Frames. The plain data
 * classes are used directly.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using DCClient.Data;
using DCCore;
using DCCore.Logic;
using DCCore.Network;
using PelbeLor.Library;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DataTests : Scene
{
    /// <summary>
    /// Counts the manager's public properties whose names end in "Storage" and are still null, as a
    /// measure of how many tables remain unloaded.
    /// </summary>
    static int unsetTables(LogicDataManager manager)
    {
        return typeof(LogicDataManager).GetProperties().Count((PropertyInfo p) => p.Name.EndsWith("Storage") && p.GetValue(manager) == null);
    }

    [Fact]
    public void LogicDataLoadsTableByTableThenOnDemand()
    {
        LogicDataManager manager = TMonoSingleton<LogicDataManager>.Instance;
        // The string table and scene data are there before any loading routine runs, so the
        // benefit test below can read strings without LoadTables.
        Assert.Equal("Skip all tutorials?", manager.StringBagStorage.GetString("message_skip_tutorial"));
        Assert.NotNull(manager.SceneDataStorage);
        Assert.Equal(58, unsetTables(manager));

        List<string> reports = new List<string>();
        // StartCoroutine runs the routine's first step at once, so the first report, 1 of 47, is
        // in before any frame.
        manager.StartCoroutine(manager.LoadLogicDataRoutine((current, total) => reports.Add(current + "/" + total)));
        Assert.Equal(new[] { "1/47" }, reports);
        // Each frame loads one more table: 46 frames bring the reports to 47/47 and leave 11
        // storages that the routine does not fill.
        Frames(46);
        Assert.Equal(Enumerable.Range(1, 47).Select((int i) => i + "/47"), reports);
        Assert.Equal(11, unsetTables(manager));

        // These four loaders fill the remaining 11.
        manager.LoadGlobalValueLogicData();
        manager.LoadIAPDataStorage();
        manager.LoadDownLoadStoryTellingLogicData();
        manager.LoadSotreBannerData();
        Assert.Equal(0, unsetTables(manager));
        Assert.Equal(9, manager.GlobalValueDataStorage.GlobalValueData.time_offset);
    }

    [Fact]
    public void LogoFadesOutAndBackAtTheSetDurationThenShowsTheTitle()
    {
        GameObject title = new GameObject("Title");
        title.SetActive(false);
        LogoAnimation logo = title.AddComponent<LogoAnimation>();
        Image cover = Make<Image>("Cover");
        Image titleImage = Make<Image>("TitleImage");
        Text description = Make<Text>("Description");
        Set(logo, "m_imageAlpha", cover);
        Set(logo, "m_titleImage", titleImage);
        Set(logo, "m_textDescription", description);
        // The fade takes 0.5 s each way; with 0.125 s frames the alpha moves 0.25 per frame, from
        // 1 to 0 in four frames and back up in four more.
        Set(logo, "m_fadeInOutDuration", 0.5f);
        title.SetActive(true);

        bool done = false;
        logo.StartCoroutine(logo.PlayLogoAnimation(() => done = true));
        List<float> alphas = new List<float> { cover.color.a };
        // Only changes of alpha are recorded, and the title image must stay hidden on every frame
        // before the end; the 100-frame cap stops the loop if the callback never fires.
        for (int frame = 0; frame < 100 && !done; frame++)
        {
            Assert.False(titleImage.enabled);
            Frames(1, 0.125f);
            if (cover.color.a != alphas.Last())
                alphas.Add(cover.color.a);
        }

        Assert.True(done);
        Assert.True(titleImage.enabled);
        Assert.Equal(new[] { 1f, 0.75f, 0.5f, 0.25f, 0f, 0.25f, 0.5f, 0.75f, 1f }, alphas);

        // The description text is set directly, without waiting for a frame.
        logo.SetDescriptionMessage("3 / 47");
        Assert.Equal("3 / 47", description.text);
    }

    [Fact]
    public void CardPackCountsUsesResetsAndShuffles()
    {
        BettingCardPack pack = new BettingCardPack();
        // Two cards of 1.5 and one of 2; remaining values are counted per distinct value.
        pack.GenerateBettingCards(new[] { 1.5f, 2f, 1.5f });
        Assert.Equal(new Dictionary<float, int> { { 1.5f, 2 }, { 2f, 1 } }, pack.GetRemainingBettingValues());

        // Using index 2 marks that very card object as used and drops one 1.5 from the remaining
        // counts, while the total stays at 3.
        BettingCard used = pack.UseCardAt(2);
        Assert.True(used.IsUsed);
        Assert.Same(pack.BettingCards[2], used);
        Assert.Equal(new Dictionary<float, int> { { 1.5f, 1 }, { 2f, 1 } }, pack.GetRemainingBettingValues());
        Assert.Equal(2, pack.GetRemainingCards());
        Assert.Equal(3, pack.GetTotalCardCount());
        // A 1.5 card applied to 200 points gives 1.5 × 200 = 300.
        Assert.Equal(300f, used.GetAppliedPoints(200f));

        // Re-initialising makes all three cards available again.
        pack.InitializeCurrentCards();
        Assert.Equal(3, pack.GetRemainingCards());

        List<BettingCard> before = pack.BettingCards.ToList();
        pack.Shuffle();
        Assert.Equal(3, pack.GetTotalCardCount());
        // Shuffling only reorders: the pack keeps the same three card objects.
        Assert.True(before.ToHashSet().SetEquals(pack.BettingCards));
    }

    [Fact]
    public void BenefitRowShowsTheDescriptionAndTheValue()
    {
        // The en-US culture makes both count texts format 1234567 with comma group separators.
        CultureInfo.CurrentCulture = new CultureInfo("en-US");
        UIBenefit row = Make<UIBenefit>("Benefit");
        Text title = Make<Text>("Title"), count = Make<Text>("Count"), shadow = Make<Text>("Shadow");
        Set(row, "m_textTitle", title);
        Set(row, "m_textCount", count);
        Set(row, "m_textCountShadow", shadow);

        // The title comes from the string table under benefit_desc; benefit_value fills both the
        // count and its shadow.
        row.SetBenefit(new VipBenefitData { benefit_desc = "vip_benefit_gold", benefit_type = 1, benefit_value = 1234567 });
        Assert.Equal("Bonus gold per day", title.text);
        Assert.Equal("1,234,567", count.text);
        Assert.Equal("1,234,567", shadow.text);

        row.Display(false);
        Assert.False(row.gameObject.activeSelf);
        row.Display(true);
        Assert.True(row.gameObject.activeSelf);
    }

    [Fact]
    public void BuffBagRemovesOneEntryOfADuplicate()
    {
        BuffInfo a = new BuffInfo(), b = new BuffInfo();
        UserBuffBag bag = new UserBuffBag();
        bag.AddBuff(a);
        bag.AddBuffList(new List<BuffInfo> { b, a });

        // The bag holds a, b, a; removing a takes out only its first entry and leaves b, a.
        bag.RemoveBuff(a);
        Assert.Equal(new[] { b, a }, bag.BuffList);

        bag.Clear();
        Assert.Empty(bag.BuffList);
    }

    [Fact]
    public void CharacterBagFindsUpdatesAndRemoves()
    {
        UserCharacterBag bag = new UserCharacterBag();
        ClientCharacter first = new ClientCharacter(1, 100);
        bag.AddCharacter(first);
        bag.AddCharacter(new CharacterInfo { characterId = 2, dataId = 200 });

        // FindCharacter looks up by character id when given a ulong and by data id when given an
        // int.
        Assert.Equal(200, bag.FindCharacter(2UL).DataId);
        Assert.Equal(2UL, bag.FindCharacter(200).CharacterId);
        Assert.Same(first, bag.GetSelectedCharacter(0));

        // The update replaces the entry with id 2 in place, at index 1, so the old data id 200 no
        // longer matches.
        ClientCharacter updated = bag.UpdateCharacter(new CharacterInfo { characterId = 2, dataId = 201 });
        Assert.Same(bag.Characters[1], updated);
        Assert.Equal(201, updated.DataId);
        Assert.Null(bag.FindCharacter(200));

        bag.RemoveCharacter(first);
        Assert.Equal(new[] { updated }, bag.Characters);
        bag.RemoveAllCharacters();
        Assert.Empty(bag.Characters);
    }
}
