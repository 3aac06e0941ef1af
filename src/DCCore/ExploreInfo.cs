/*
 * Record of one exploration slot: its data id, expiry time and state code.
 */
namespace DCCore.Data
{
    public class ExploreInfo
    {
        public uint slot;
        public uint dataId;
        /// <summary>Unix seconds.</summary>
        public long expireTimstamp;
        /// <summary>An ExploreState.</summary>
        public uint state;
    }
}
