/*
 * Loads the game's data tables from JSON TextAssets under Resources and defines the enums whose
 * numeric codes those tables and messages use. Each storage class takes a path prefix, appends its
 * own table name and reads once in its constructor through LogicTable.Read, keeping the result for
 * its lifetime. Tables keyed by id come back as dictionaries with int keys. The storages with no
 * fields take the prefix and load nothing.
 */
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace DCCore.Logic
{
    /// <summary>Reads a data table: a JSON TextAsset under Resources.</summary>
    static class LogicTable
    {
        /// <summary>
        /// Shared by every Read. IncludeFields is needed because the table classes expose public
        /// fields, which System.Text.Json otherwise skips, leaving every value at its default.
        /// </summary>
        private static readonly JsonSerializerOptions s_options = new JsonSerializerOptions { IncludeFields = true };

        public static T Read<T>(string path)
        {
            // Resources.Load returns null when no TextAsset sits at the path, so a missing table
            // throws here instead of yielding an empty result. Malformed JSON throws
            // JsonException.
            return JsonSerializer.Deserialize<T>(Resources.Load<TextAsset>(path).text, s_options);
        }
    }

    /// <summary>
    /// Stored as a uint in TutorialInfo.state: kStart is 0 and kEnd is 1, so a TutorialInfo whose
    /// state was never set reads as kStart.
    /// </summary>
    public enum TutorialState
    {
        kStart,
        kEnd,
    }

    /// <summary>How a tutorial starts or ends; 0 is neither (a start of 0 is the main flow).</summary>
    public enum TutorialClearState
    {
        kSucceed = 1,
        kOnFinish = 2,
    }

    public enum SimpleOOEnable
    {
        kEnable = 1,
    }

    public enum ExploreTimeType
    {
        kBasedOnRealTime = 1,
    }

    public enum ExploreState
    {
        kInProgress = 1,
    }

    /// <summary>
    /// Key-to-text lookup read once from the Strings table under the prefix. For example, a prefix
    /// of Tables/ reads the TextAsset Tables/Strings.
    /// </summary>
    public class StringBagStorage
    {
        private readonly Dictionary<string, string> m_strings;

        public StringBagStorage(string path)
        {
            m_strings = LogicTable.Read<Dictionary<string, string>>(path + "Strings");
        }

        public string GetString(string key)
        {
            // The indexer throws KeyNotFoundException for an absent key, so callers must pass keys
            // that the table holds, such as a VipBenefitData.benefit_desc.
            return m_strings[key];
        }
    }

    /// <summary>
    /// Filled from one JSON object. Matching of field names is case-sensitive by default, so a key
    /// spelled differently or left out leaves its field at zero.
    /// </summary>
    public class GlobalValueData
    {
        /// <summary>Hours.</summary>
        public int time_offset;
        public uint pvp_enable_aos;
    }

    public class GlobalValueDataStorage
    {
        public GlobalValueDataStorage(string path)
        {
            // This table is a single object, not a keyed map, so one GlobalValueData instance
            // serves every reader of this storage.
            GlobalValueData = LogicTable.Read<GlobalValueData>(path + "GlobalValueData");
        }

        public GlobalValueData GlobalValueData { get; private set; }
    }

    /// <summary>
    /// One row of the tutorial table. GameServer treats the keys of TutorialDataDict as tutorial
    /// ids.
    /// </summary>
    public class TutorialData
    {
        public int start;
        public int end;
        public int ui_index;
        public int player_level;
    }

    public class TutorialDataStorage
    {
        public TutorialDataStorage(string path)
        {
            // JSON property names must be numeric strings, which System.Text.Json parses into int
            // keys. For example, an entry named "4" lands under key 4. A non-numeric name makes
            // the read throw.
            TutorialDataDict = LogicTable.Read<Dictionary<int, TutorialData>>(path + "TutorialData");
        }

        public Dictionary<int, TutorialData> TutorialDataDict { get; private set; }
    }

    public class ExploreData
    {
        public int time_type;
    }

    /// <summary>By slot.</summary>
    public class ExploreDataStorage
    {
        public ExploreDataStorage(string path)
        {
            ExploreDataDict = LogicTable.Read<Dictionary<int, ExploreData>>(path + "ExploreData");
        }

        public Dictionary<int, ExploreData> ExploreDataDict { get; private set; }
    }

    /// <summary>
    /// It has no fields, so each row deserializes to an empty object and only the dictionary keys
    /// carry data.
    /// </summary>
    public class ExploreQuestData
    {
    }

    /// <summary>By quest id.</summary>
    public class ExploreQuestDataStorage
    {
        public ExploreQuestDataStorage(string path)
        {
            ExploreQuestDataDict = LogicTable.Read<Dictionary<int, ExploreQuestData>>(path + "ExploreQuestData");
        }

        public Dictionary<int, ExploreQuestData> ExploreQuestDataDict { get; private set; }
    }

    public class VipBenefitData
    {
        /// <summary>A string-table key.</summary>
        public string benefit_desc;
        /// <summary>
        /// benefit_type and benefit_value arrive as plain ints, and nothing here maps them to an
        /// enum.
        /// </summary>
        public int benefit_type;
        public int benefit_value;
    }

    // The tables whose contents nothing in this part of the client reads.
    public class AccountDataStorage { public AccountDataStorage(string path) { } }
    /// <summary>
    /// Like AccountDataStorage above, each constructor here ignores its path, so creating these
    /// storages never touches Resources.
    /// </summary>
    public class VipDataStorage { public VipDataStorage(string path) { } }
    public class SceneDataStorage { public SceneDataStorage(string path) { } }
    public class SlotProbDataStorage { public SlotProbDataStorage(string path) { } }
    public class SlotMachineDataStorage { public SlotMachineDataStorage(string path) { } }
    public class SlotMachineStoryDataStorage { public SlotMachineStoryDataStorage(string path) { } }
    public class WheelDataStorage { public WheelDataStorage(string path) { } }
    public class MonsterDataStorage { public MonsterDataStorage(string path) { } }
    public class CreatureBatchSetDataStorage { public CreatureBatchSetDataStorage(string path) { } }
    public class CharacterDataStorage { public CharacterDataStorage(string path) { } }
    public class CreaturePropertiesStorage { public CreaturePropertiesStorage(string path) { } }
    public class ItemDataStorage { public ItemDataStorage(string path) { } }
    public class EquipmentDataStorage { public EquipmentDataStorage(string path) { } }
    public class EquipEnhanceDataStorage { public EquipEnhanceDataStorage(string path) { } }
    public class EquipAbilityDataStorage { public EquipAbilityDataStorage(string path) { } }
    public class CraftDataStorage { public CraftDataStorage(string path) { } }
    public class PackageTableDataStorage { public PackageTableDataStorage(string path) { } }
    public class SkillActiveDataStorage { public SkillActiveDataStorage(string path) { } }
    public class SkillPassiveDataStorage { public SkillPassiveDataStorage(string path) { } }
    public class SkillLeaderDataStorage { public SkillLeaderDataStorage(string path) { } }
    public class SkillMonsterDataStorage { public SkillMonsterDataStorage(string path) { } }
    public class MissionDataStorage { public MissionDataStorage(string path) { } }
    public class ProductDataStorage { public ProductDataStorage(string path) { } }
    public class LoadingTipDataStorage { public LoadingTipDataStorage(string path) { } }
    public class EffectDataStorage { public EffectDataStorage(string path) { } }
    public class MonsterCardDataStorage { public MonsterCardDataStorage(string path) { } }
    public class MonsterCardStatusDataStorage { public MonsterCardStatusDataStorage(string path) { } }
    public class StoryDataStorage { public StoryDataStorage(string path) { } }
    public class PushDataStorage { public PushDataStorage(string path) { } }
    public class BattleStoryDataStorage { public BattleStoryDataStorage(string path) { } }
    public class SpinboardDataStorage { public SpinboardDataStorage(string path) { } }
    public class ChapterPositionDataStorage { public ChapterPositionDataStorage(string path) { } }
    public class BattleInfiniteDataStorage { public BattleInfiniteDataStorage(string path) { } }
    public class ContentsRankDataStorage { public ContentsRankDataStorage(string path) { } }
    public class BattleDayOfWeekDataStorage { public BattleDayOfWeekDataStorage(string path) { } }
    public class BattleFieldRaidDataStorage { public BattleFieldRaidDataStorage(string path) { } }
    public class GuildEmblemDataStorage { public GuildEmblemDataStorage(string path) { } }
    public class GuildDataStorage { public GuildDataStorage(string path) { } }
    public class GuildValueDataStorage { public GuildValueDataStorage(string path) { } }
    public class GuildSkillDataStorage { public GuildSkillDataStorage(string path) { } }
    public class BattleGuildRaidDataStorage { public BattleGuildRaidDataStorage(string path) { } }
    public class AttendanceDataStorage { public AttendanceDataStorage(string path) { } }
    public class BattleWeekDataStorage { public BattleWeekDataStorage(string path) { } }
    public class RandomGiftDataStorage { public RandomGiftDataStorage(string path) { } }
    public class WordFilterDataStorage { public WordFilterDataStorage(string path) { } }
    public class DownloadStoryTellingDataStorage { public DownloadStoryTellingDataStorage(string path) { } }
    public class GameServiceAchivementDataStorage { public GameServiceAchivementDataStorage(string path) { } }
    public class SkillSoundDataStorage { public SkillSoundDataStorage(string path) { } }
    public class IAPDataStorage { public IAPDataStorage(string path) { } }
    public class StoreHudEventIconDataStorage { public StoreHudEventIconDataStorage(string path) { } }
    public class StoreHudPopupDataStorage { public StoreHudPopupDataStorage(string path) { } }
    public class StoreBannerDataStorage { public StoreBannerDataStorage(string path) { } }
    public class MissionMainDataStorage { public MissionMainDataStorage(string path) { } }
    public class EventListDataStorage { public EventListDataStorage(string path) { } }
    public class EventWordCollectDataStorage { public EventWordCollectDataStorage(string path) { } }
}
