/*
 * A client-side character record: it pairs a numeric character id with a data-table id, and
 * UpdateCharacter overwrites both with the values of another record.
 */
namespace DCClient.Data
{
    public class ClientMonsterCard
    {
    }

    public class ClientCharacter
    {
        public ClientCharacter(ulong characterId, int dataId)
        {
            CharacterId = characterId;
            DataId = dataId;
        }

        public ulong CharacterId { get; private set; }
        public int DataId { get; private set; }

        public void UpdateCharacter(ClientCharacter character)
        {
            CharacterId = character.CharacterId;
            DataId = character.DataId;
        }
    }
}
