using UnityEngine;
using PelbeLor.Library;

/// <summary>Holds the dungeon, parented under it.</summary>
public class DungeonManager : TMonoSingleton<DungeonManager>
{
    public void ClearDungeon()
    {
        foreach (Transform child in transform)
            Destroy(child.gameObject);
    }
}
