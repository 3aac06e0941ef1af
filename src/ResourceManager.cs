/*
 * Singleton wrapper over Resources.Load; a missing asset comes back null.
 */
using UnityEngine;
using PelbeLor.Library;

public class ResourceManager : TMonoSingleton<ResourceManager>
{
    public T Load<T>(string path) where T : Object
    {
        return Resources.Load<T>(path);
    }
}
