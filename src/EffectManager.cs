using UnityEngine;
using PelbeLor.Library;

/// <summary>Holds the effects, parented under it.</summary>
public class EffectManager : TMonoSingleton<EffectManager>
{
    public void Clear()
    {
        foreach (Transform child in transform)
            Destroy(child.gameObject);
    }
}
