/*
 * Builds and holds the data-table storage objects as a Unity singleton component, and exposes each
 * through a getter. Construction is split across several entry points. Initialize builds the scene
 * and string-bag storages. Four public Load methods build small groups on demand.
 * LoadLogicDataRoutine builds the remaining 47, one per frame, and reports progress through a
 * callback. Each of the 60 fields is assigned by exactly one of these paths, so a getter returns
 * null until the path that owns its field has run. No loader checks whether its storages already
 * exist, so calling one again replaces them with new instances.
 */
using System;
using System.Collections;

using UnityEngine;

using PelbeLor.Library;
using DCCore.Logic;

/// <summary>
/// Logic.dll에 있는 DataTable 읽어들이는 매니져 클래스
/// </summary>
public class LogicDataManager : TMonoSingleton<LogicDataManager>
{
    /// <summary>
    /// Prefix joined to the string-bag folder name in loadSystem. Nothing else here reads it, and
    /// DatabasePath does not return it.
    /// </summary>
    const string m_kDatabasePath = "";

    /// <summary>
    /// Storage references, all null until assigned. Each field has a single writer: loadSystem, one
    /// of the four public Load methods, or loadLogicDataRoutine. The comment on each loader lists
    /// its set.
    /// </summary>
    AccountDataStorage m_accountDataStorage;
    VipDataStorage m_vipDataStorage;
    StringBagStorage m_stringBagStorage;
    SceneDataStorage m_sceneDataStorage;
    SlotProbDataStorage m_slotProbDataStorage;
    SlotMachineDataStorage m_slotMachineDataStorage;
    SlotMachineStoryDataStorage m_slotMachineStoryDataStorage;
    WheelDataStorage m_wheelDataStorage;
    MonsterDataStorage m_monsterDataStorage;
    CreatureBatchSetDataStorage m_creatureBatchSetDataStorage;
    CharacterDataStorage m_characterDataStorage;
    CreaturePropertiesStorage m_creaturePropertiesStorage;
    ItemDataStorage m_itemDataStorage;
    EquipmentDataStorage m_equipmentDataStorage;
    EquipEnhanceDataStorage m_equipEnhanceDataStorage;
    EquipAbilityDataStorage m_equipAbilityDataStorage;
    CraftDataStorage m_craftDataStorage;
    PackageTableDataStorage m_packageTableDataStorage;
    SkillActiveDataStorage m_skillActiveDataStorage;
    SkillPassiveDataStorage m_skillPassiveDataStorage;
    SkillLeaderDataStorage m_skillLeaderDataStorage;
    SkillMonsterDataStorage m_skillMonsterDataStorage;
    MissionDataStorage m_missionDataStorage;
    ProductDataStorage m_productDataStorage;
    LoadingTipDataStorage m_loadingTipDataStorage;
    EffectDataStorage m_effectDataStorage;
    TutorialDataStorage m_tutorialDataStorage;
    MonsterCardDataStorage m_monsterCardDataStorage;
    MonsterCardStatusDataStorage m_monsterCardStatusDataStorage;
    StoryDataStorage m_storyDataStorage;
    PushDataStorage m_pushDataStorage;
    BattleStoryDataStorage m_battleStoryDataStorage;
    GlobalValueDataStorage m_globalValueDataStorage;
    SpinboardDataStorage m_spinboardDataStorage;
    ChapterPositionDataStorage m_chapterPositionDataStorage;
    BattleInfiniteDataStorage m_battleInfiniteDataStorage;
    ContentsRankDataStorage m_contentsRankDataStorage;
    BattleDayOfWeekDataStorage m_battleDayOfWeekDataStorage;
    BattleFieldRaidDataStorage m_battleFieldRaidDataStorage;
    GuildEmblemDataStorage m_guildEmblemDataStorage;
    GuildDataStorage m_guildDataStorage;
    GuildValueDataStorage m_guildValueDataStorage;
    GuildSkillDataStorage m_guildSkillDataStorage;
    BattleGuildRaidDataStorage m_battleGuildRaidDataStorage;
    ExploreDataStorage m_exploreDataStorage;
    ExploreQuestDataStorage m_exploreQuestDataStorage;
    AttendanceDataStorage m_attendanceDataStorage;
    BattleWeekDataStorage m_battleWeekDataStorage;
    RandomGiftDataStorage m_randomGiftDataStorage;
    WordFilterDataStorage m_wordFilterDataStorage;
    DownloadStoryTellingDataStorage m_downloadStoryTellingDataStorage;
    GameServiceAchivementDataStorage m_gameServiceAchivementDataStorage;
    SkillSoundDataStorage m_skillSoundDataStorage;
    IAPDataStorage m_iapDataStorage;
    StoreHudEventIconDataStorage m_storeHudEventIconDataStorage;
    StoreHudPopupDataStorage m_storeHudPopupDataStorage;
    StoreBannerDataStorage m_storeBannerDataStorage;
    MissionMainDataStorage m_missionMainDataStorage;
    EventListDataStorage m_eventListDataStorage;
    EventWordCollectDataStorage m_eventWordCollectDataStorage;

	/// <summary>
	/// Returns a fixed value and reads neither m_kDatabasePath nor any loader argument, so changing
	/// the constant does not change this property.
	/// </summary>
	public string DatabasePath { get { return string.Empty; } }

    /// <summary>
    /// Each getter returns its field as is, with no loading and no null check. Callers must run the
    /// owning loader first. AccountDataStorage, for example, is set only by the frame-spread
    /// routine, so reading it before that routine reaches its 24th step gives null.
    /// </summary>
    public AccountDataStorage AccountDataStorage { get { return m_accountDataStorage; } }
    public VipDataStorage VipDataStorage { get { return m_vipDataStorage; } }
    public StringBagStorage StringBagStorage { get { return m_stringBagStorage; } }
    public SceneDataStorage SceneDataStorage { get { return m_sceneDataStorage; } }
    public SlotProbDataStorage SlotProbDataStorage { get { return m_slotProbDataStorage; } }
    public SlotMachineDataStorage SlotMachineDataStorage { get { return m_slotMachineDataStorage; } }
    public SlotMachineStoryDataStorage SlotMachineStoryDataStorage { get { return m_slotMachineStoryDataStorage; } }
    public WheelDataStorage WheelDataStorage { get { return m_wheelDataStorage; } }
    public MonsterDataStorage MonsterDataStorage { get { return m_monsterDataStorage; } }
    public CreatureBatchSetDataStorage CreatureBatchSetDataStorage { get { return m_creatureBatchSetDataStorage; } }
    public CharacterDataStorage CharacterDataStorage { get { return m_characterDataStorage; } }
    public CreaturePropertiesStorage CreaturePropertiesStorage { get { return m_creaturePropertiesStorage; } }
    public ItemDataStorage ItemDataStorage { get { return m_itemDataStorage; } }
    public EquipmentDataStorage EquipmentDataStorage { get { return m_equipmentDataStorage; } }
    public EquipEnhanceDataStorage EquipEnhanceDataStorage { get { return m_equipEnhanceDataStorage; } }
    public EquipAbilityDataStorage EquipAbilityDataStorage { get { return m_equipAbilityDataStorage; } }
    public CraftDataStorage CraftDataStorage { get { return m_craftDataStorage; } }
    public PackageTableDataStorage PackageTableDataStorage { get { return m_packageTableDataStorage; } }
    public SkillActiveDataStorage SkillActiveDataStorage { get { return m_skillActiveDataStorage; } }
    public SkillPassiveDataStorage SkillPassiveDataStorage { get { return m_skillPassiveDataStorage; } }
    public SkillLeaderDataStorage SkillLeaderDataStorage { get { return m_skillLeaderDataStorage; } }
    public SkillMonsterDataStorage SkillMonsterDataStorage { get { return m_skillMonsterDataStorage; } }
    public MissionDataStorage MissionDataStorage { get { return m_missionDataStorage; } }
    public ProductDataStorage ProductDataStorage { get { return m_productDataStorage; } }
    public LoadingTipDataStorage LoadingTipDataStorage { get { return m_loadingTipDataStorage; } }
    public EffectDataStorage EffectDataStorage { get { return m_effectDataStorage; } }
    public TutorialDataStorage TutorialDataStorage { get { return m_tutorialDataStorage; } }
    public MonsterCardDataStorage MonsterCardDataStorage { get { return m_monsterCardDataStorage; } }
    public MonsterCardStatusDataStorage MonsterCardStatusDataStorage { get { return m_monsterCardStatusDataStorage; } }
    public StoryDataStorage StoryDataStorage { get { return m_storyDataStorage; } }
    public PushDataStorage PushDataStorage { get { return m_pushDataStorage; } }
    public BattleStoryDataStorage BattleStoryDataStorage { get { return m_battleStoryDataStorage; } }
    public GlobalValueDataStorage GlobalValueDataStorage { get { return m_globalValueDataStorage; } }
    public SpinboardDataStorage SpinboardDataStorage { get { return m_spinboardDataStorage; } }
    public ChapterPositionDataStorage ChapterPositionDataStorage { get { return m_chapterPositionDataStorage; } }
    public BattleInfiniteDataStorage BattleInfiniteDataStorage { get { return m_battleInfiniteDataStorage; } }
    public ContentsRankDataStorage ContentsRankDataStorage { get { return m_contentsRankDataStorage; } }
    public BattleDayOfWeekDataStorage BattleDayOfWeekDataStorage { get { return m_battleDayOfWeekDataStorage; } }
    public BattleFieldRaidDataStorage BattleFieldRaidDataStorage { get { return m_battleFieldRaidDataStorage; } }
    public GuildEmblemDataStorage GuildEmblemDataStorage { get { return m_guildEmblemDataStorage; } }
    public GuildDataStorage GuildDataStorage { get { return m_guildDataStorage; } }
    public GuildValueDataStorage GuildValueDataStorage { get { return m_guildValueDataStorage; } }
    public GuildSkillDataStorage GuildSkillDataStorage { get { return m_guildSkillDataStorage; } }
    public BattleGuildRaidDataStorage BattleGuildRaidDataStorage { get { return m_battleGuildRaidDataStorage; } }
    public ExploreDataStorage ExploreDataStorage { get { return m_exploreDataStorage; } }
    public ExploreQuestDataStorage ExploreQuestDataStorage { get { return m_exploreQuestDataStorage; } }
    public AttendanceDataStorage AttendanceDataStorage { get { return m_attendanceDataStorage; } }
    public BattleWeekDataStorage BattleWeekDataStorage { get { return m_battleWeekDataStorage; } }
    public RandomGiftDataStorage RandomGiftDataStorage { get { return m_randomGiftDataStorage; } }
    public WordFilterDataStorage WordFilterDataStorage { get { return m_wordFilterDataStorage; } }
    public DownloadStoryTellingDataStorage DownloadStoryTellingDataStorage { get { return m_downloadStoryTellingDataStorage; } }
    public GameServiceAchivementDataStorage GameServiceAchivementDataStorage { get { return m_gameServiceAchivementDataStorage; } }
    public SkillSoundDataStorage SkillSoundDataStorage { get { return m_skillSoundDataStorage; } }
    public IAPDataStorage IAPDataStorage { get { return m_iapDataStorage; } }
    public StoreHudEventIconDataStorage StoreHudEventIconDataStorage { get { return m_storeHudEventIconDataStorage; } }
    public StoreHudPopupDataStorage StoreHudPopupDataStorage { get { return m_storeHudPopupDataStorage; } }
    public StoreBannerDataStorage StoreBannerDataStorage { get { return m_storeBannerDataStorage; } }
    public MissionMainDataStorage MissionMainDataStorage { get { return m_missionMainDataStorage; } }
    public EventListDataStorage EventListDataStorage { get { return m_eventListDataStorage; } }
    public EventWordCollectDataStorage EventWordCollectDataStorage { get { return m_eventWordCollectDataStorage; } }


	/// <summary>
	/// Builds only the scene and string-bag storages. Every other getter still returns null
	/// afterwards until its own loader is called.
	/// </summary>
	public override void Initialize()
	{
        // Runs synchronously, so both storages exist when Initialize returns.
        loadSystem(string.Empty);
	}

    /// <summary>
    /// The body is empty, so no field is cleared here and this instance keeps its references to the
    /// storages.
    /// </summary>
    public override void Destroy()
    {
    }

    /// <summary>
    /// Builds the two storages Initialize needs. Its path argument is not read. The scene storage
    /// gets string.Empty, and the string-bag storage gets m_kDatabasePath with its folder name
    /// appended.
    /// </summary>
    void loadSystem(string path)
    {
        // The scene storage is built first. If its constructor throws, the string-bag field below
        // is never assigned.
        m_sceneDataStorage          = new SceneDataStorage(string.Empty);
        // The only storage in this class given a composed argument: the constant prefix followed
        // by a folder name ending in a slash.
        m_stringBagStorage              = new StringBagStorage(m_kDatabasePath + "StringBag/");
    }

    /// <summary>
    /// Builds just the IAP storage, outside the bulk routine, so the IAPDataStorage getter returns
    /// it as soon as this method returns. A second call replaces the earlier instance.
    /// </summary>
    public void LoadIAPDataStorage()
    {
        m_iapDataStorage = new IAPDataStorage(string.Empty);
    }

    /// <summary>
    /// Sets only the DownloadStoryTellingDataStorage field, synchronously, on the caller's frame.
    /// </summary>
    public void LoadDownLoadStoryTellingLogicData()
    {
        m_downloadStoryTellingDataStorage = new DownloadStoryTellingDataStorage(string.Empty);
    }

    /// <summary>
    /// Builds the three store HUD and banner storages together in one synchronous call. All three
    /// getters are non-null after it returns. If one constructor throws, the fields after it keep
    /// their earlier values.
    /// </summary>
    public void LoadSotreBannerData()
    {
        m_storeHudEventIconDataStorage = new StoreHudEventIconDataStorage(string.Empty);
        m_storeHudPopupDataStorage = new StoreHudPopupDataStorage(string.Empty);
        m_storeBannerDataStorage = new StoreBannerDataStorage(string.Empty);
    }

    /// <summary>
    /// Builds six storages in one synchronous step: global value, guild value, explore, explore
    /// quest, mission and guild. The bulk routine builds none of them, so this must run separately
    /// before their getters are read.
    /// </summary>
    public void LoadGlobalValueLogicData()
    {
        m_globalValueDataStorage = new GlobalValueDataStorage(string.Empty);
        m_guildValueDataStorage = new GuildValueDataStorage(string.Empty);
        m_exploreDataStorage = new ExploreDataStorage(string.Empty);
        m_exploreQuestDataStorage = new ExploreQuestDataStorage(string.Empty);

        // Mission and guild come after the explore storages, so a throw in any earlier constructor
        // here leaves both unassigned.
        m_missionDataStorage = new MissionDataStorage(string.Empty);

        m_guildDataStorage = new GuildDataStorage(string.Empty);
    }

    /// <summary>
    /// Public entry for the bulk load. Yielding the started coroutine makes a caller that runs this
    /// enumerator as a Unity coroutine wait until all 47 storages are built. The coroutine runs on
    /// this component, so it stops if the GameObject is deactivated or destroyed partway, and the
    /// later fields stay null.
    /// </summary>
    public IEnumerator LoadLogicDataRoutine(Action<int, int> task)
    {
        // The inner routine gets string.Empty as its path, and task is passed through unchanged.
        // Task must not be null, or the first progress report throws.
        yield return StartCoroutine(loadLogicDataRoutine(string.Empty, task));
    }

    /// <summary>
    /// Constructs one storage per frame. Each step assigns a field, reports progress, then yields
    /// null so Unity resumes the routine on the next frame. This keeps each frame's work to a
    /// single constructor and lets the callback run between steps. The first step runs at once when
    /// the coroutine starts, so the 47th runs about 46 frames later.
    /// </summary>
    IEnumerator loadLogicDataRoutine(string path, Action<int, int> task)
    {
        // The total passed with every report. It must equal the number of construct-and-report
        // steps below, currently 47, so that the final call is task(47, 47). Adding or removing a
        // step without changing this value makes the reported fraction end short of the total or
        // go past it.
        int numberOfDataStorages    = 47;
        // Post-incremented at each report, so the first call passes 1 and the counter reads 48
        // after the last one. A callback that computes current / total gets 1/47 first and 47/47
        // last.
        int currentDataStorageNumber = 1;
        
        // The field is assigned before task runs, so when the callback sees step n, that step's
        // storage is already readable through its getter. If a constructor throws, the routine
        // ends there and no further steps or reports happen.
        m_monsterDataStorage        = new MonsterDataStorage(path);            task(currentDataStorageNumber++, numberOfDataStorages);
        // Yielding null resumes on the next frame. Without these yields, everything would be built
        // in one frame while still reporting each step.
        yield return null;
        m_slotProbDataStorage       = new SlotProbDataStorage(path);           task(currentDataStorageNumber++, numberOfDataStorages);
        yield return null;
        m_slotMachineDataStorage    = new SlotMachineDataStorage(path);        task(currentDataStorageNumber++, numberOfDataStorages);
        yield return null;
        m_slotMachineStoryDataStorage = new SlotMachineStoryDataStorage(path); task(currentDataStorageNumber++, numberOfDataStorages);
        yield return null;
        m_wheelDataStorage          = new WheelDataStorage(path);              task(currentDataStorageNumber++, numberOfDataStorages);
        yield return null;
        m_creatureBatchSetDataStorage  = new CreatureBatchSetDataStorage(path);   task(currentDataStorageNumber++, numberOfDataStorages);
        yield return null;
        m_characterDataStorage      = new CharacterDataStorage(path);          task(currentDataStorageNumber++, numberOfDataStorages);
        yield return null;
        m_creaturePropertiesStorage = new CreaturePropertiesStorage(path);     task(currentDataStorageNumber++, numberOfDataStorages);
        yield return null;
        m_itemDataStorage           = new ItemDataStorage(path);               task(currentDataStorageNumber++, numberOfDataStorages);
        yield return null;
        m_equipmentDataStorage      = new EquipmentDataStorage(path);          task(currentDataStorageNumber++, numberOfDataStorages);
        yield return null;
        m_equipEnhanceDataStorage   = new EquipEnhanceDataStorage(path);       task(currentDataStorageNumber++, numberOfDataStorages);
        yield return null;
        m_equipAbilityDataStorage   = new EquipAbilityDataStorage(path);       task(currentDataStorageNumber++, numberOfDataStorages);
        yield return null;
        m_packageTableDataStorage   = new PackageTableDataStorage(path);       task(currentDataStorageNumber++, numberOfDataStorages);
        yield return null;
        m_skillPassiveDataStorage   = new SkillPassiveDataStorage(path);       task(currentDataStorageNumber++, numberOfDataStorages);
        yield return null;
        m_skillLeaderDataStorage    = new SkillLeaderDataStorage(path);        task(currentDataStorageNumber++, numberOfDataStorages);
        yield return null;
        m_skillMonsterDataStorage   = new SkillMonsterDataStorage(path);       task(currentDataStorageNumber++, numberOfDataStorages);
        yield return null;
        m_skillActiveDataStorage    = new SkillActiveDataStorage(path);        task(currentDataStorageNumber++, numberOfDataStorages);
        yield return null;
        m_productDataStorage        = new ProductDataStorage(path);            task(currentDataStorageNumber++, numberOfDataStorages);
        yield return null;
        m_vipDataStorage            = new VipDataStorage(path);                task(currentDataStorageNumber++, numberOfDataStorages);
        yield return null;
        m_loadingTipDataStorage     = new LoadingTipDataStorage(path);         task(currentDataStorageNumber++, numberOfDataStorages);
        yield return null;
        m_effectDataStorage         = new EffectDataStorage(path);             task(currentDataStorageNumber++, numberOfDataStorages);
        yield return null;
        m_tutorialDataStorage       = new TutorialDataStorage(path);           task(currentDataStorageNumber++, numberOfDataStorages);
        yield return null;
        m_monsterCardDataStorage    = new MonsterCardDataStorage(path);        task(currentDataStorageNumber++, numberOfDataStorages);
        yield return null;

        // This step passes string.Empty instead of the routine's path argument, unlike its
        // neighbours. It still counts as step 24 of 47.
        m_accountDataStorage        = new AccountDataStorage(string.Empty);        task(currentDataStorageNumber++, numberOfDataStorages);
        yield return null;

        m_monsterCardStatusDataStorage = new MonsterCardStatusDataStorage(path);  task(currentDataStorageNumber++, numberOfDataStorages);
        yield return null;
        m_storyDataStorage          = new StoryDataStorage(path);              task(currentDataStorageNumber++, numberOfDataStorages);
        yield return null;
        m_pushDataStorage           = new PushDataStorage(path);               task(currentDataStorageNumber++, numberOfDataStorages);
        yield return null;
        m_battleStoryDataStorage    = new BattleStoryDataStorage(path);        task(currentDataStorageNumber++, numberOfDataStorages);
        yield return null;
        m_spinboardDataStorage      = new SpinboardDataStorage(path);          task(currentDataStorageNumber++, numberOfDataStorages);
        yield return null;
        m_chapterPositionDataStorage = new ChapterPositionDataStorage(path);   task(currentDataStorageNumber++, numberOfDataStorages);
        yield return null;
        m_craftDataStorage = new CraftDataStorage(path); task(currentDataStorageNumber++, numberOfDataStorages);
        yield return null;
        // From here each step spans three lines, but the pattern is the same: assign, report with
        // the post-incremented counter, yield.
        m_battleInfiniteDataStorage = new BattleInfiniteDataStorage(path);
        task(currentDataStorageNumber++, numberOfDataStorages);
        yield return null;
        m_contentsRankDataStorage = new ContentsRankDataStorage(path);
        task(currentDataStorageNumber++, numberOfDataStorages);
        yield return null;
        m_battleDayOfWeekDataStorage = new BattleDayOfWeekDataStorage(path);
        task(currentDataStorageNumber++, numberOfDataStorages);
        yield return null;
        m_battleFieldRaidDataStorage = new BattleFieldRaidDataStorage(path);
        task(currentDataStorageNumber++, numberOfDataStorages);
        yield return null;
        m_guildEmblemDataStorage = new GuildEmblemDataStorage(path);
        task(currentDataStorageNumber++, numberOfDataStorages);
        yield return null;
        m_guildSkillDataStorage = new GuildSkillDataStorage(path);
        task(currentDataStorageNumber++, numberOfDataStorages);
        yield return null;
        m_battleGuildRaidDataStorage = new BattleGuildRaidDataStorage(path);
        task(currentDataStorageNumber++, numberOfDataStorages);
        yield return null;

        m_attendanceDataStorage = new AttendanceDataStorage(path);
        task(currentDataStorageNumber++, numberOfDataStorages);
        yield return null;
        m_battleWeekDataStorage = new BattleWeekDataStorage(path);
        task(currentDataStorageNumber++, numberOfDataStorages);
        yield return null;
        m_randomGiftDataStorage = new RandomGiftDataStorage(path);
        task(currentDataStorageNumber++, numberOfDataStorages);
        yield return null;

        m_wordFilterDataStorage = new WordFilterDataStorage(path);
        task(currentDataStorageNumber++, numberOfDataStorages);
        yield return null;

        m_gameServiceAchivementDataStorage = new GameServiceAchivementDataStorage(path);
        task(currentDataStorageNumber++, numberOfDataStorages);
        yield return null;

        m_skillSoundDataStorage = new SkillSoundDataStorage(path);
        task(currentDataStorageNumber++, numberOfDataStorages);
        yield return null;

        m_missionMainDataStorage = new MissionMainDataStorage(path);
        task(currentDataStorageNumber++, numberOfDataStorages);
        yield return null;

        m_eventListDataStorage = new EventListDataStorage(path);
        task(currentDataStorageNumber++, numberOfDataStorages);
        yield return null;
        // Step 47, the last one, reports (47, 47). After the closing yield the routine ends, which
        // completes the yield in LoadLogicDataRoutine.
        m_eventWordCollectDataStorage = new EventWordCollectDataStorage(path);
        task(currentDataStorageNumber++, numberOfDataStorages);
        yield return null;
    }
}
