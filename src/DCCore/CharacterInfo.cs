/*
 * Plain record pairing a character id with its data-table id.
 */
namespace DCCore
{
    public class CharacterInfo
    {
        public ulong characterId;
        public int dataId;
    }
}
