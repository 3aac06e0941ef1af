/*
 * Keeps the user's characters in a list and offers add, remove, lookup by server character id or
 * data id, and in-place update from server info.
 */
using System.Collections.Generic;
using PelbeLor.Library;
using DCCore;
using DCCore.Logic;
using DCClient.Data;

public class UserCharacterBag
{
    // 유저가 가지고 있는 캐릭터들 리스트
	public List<ClientCharacter> Characters { get; private set; }

    public UserCharacterBag()
    {
		Characters = new List<ClientCharacter>();
    }

    // 유저가 캐릭터를 획득
    public void AddCharacter(ClientCharacter character)
    {
        Characters.Add(character);
    }

	/// <summary>
	/// Builds the client object from only the character id and data id in the info.
	/// </summary>
	public void AddCharacter(CharacterInfo characterInfo)
	{
		Characters.Add (new ClientCharacter (characterInfo.characterId, characterInfo.dataId));
	}

    // 유저가 가지고 있는 캐릭터 제거 (결합)
    public void RemoveCharacter(ClientCharacter character)
    {
        Characters.Remove(character);
    }

    // 유저가 가지고 있는 캐릭터 정보 전체 삭제
    public void RemoveAllCharacters()
    {
        Characters.Clear();
    }

    // 선택한 캐릭터 반환
    public ClientCharacter GetSelectedCharacter(int index)
    {
        return Characters[index];
    }

    /// <summary>
    /// The ulong overload matches character ids, while an int argument picks the data id overload
    /// below; both return null when nothing matches.
    /// </summary>
    public ClientCharacter FindCharacter(ulong characterId)
    {
        return Characters.Find((ClientCharacter character) =>
        {
            return characterId == character.CharacterId;
        });
    }

    // 데이터 ID로 캐릭터 Find
    public ClientCharacter FindCharacter(int dataId)
    {
        return Characters.Find((ClientCharacter character) =>
        {
            return dataId == character.DataId;
        });
    }

    // 캐릭터 정보 업데이트
    public ClientCharacter UpdateCharacter(CharacterInfo characterInfo)
    {
        // Expects a character with this id to exist, since FindIndex returns -1 otherwise and the
        // indexing below throws. The stored object is updated and returned, not replaced.
        int index = Characters.FindIndex((ClientCharacter character) =>
        {
			return characterInfo.characterId == character.CharacterId;
        });

		Characters [index].UpdateCharacter (new ClientCharacter (characterInfo.characterId,characterInfo.dataId));

        return Characters[index];
    }
}
