using UnityEngine;
using PelbeLor.Library;

/// <summary>Holds the renderers, parented under it.</summary>
public class RendererManager : TMonoSingleton<RendererManager>
{
    public void Clear()
    {
        foreach (Transform child in transform)
            Destroy(child.gameObject);
    }
}
