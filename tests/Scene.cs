using System.Reflection;
using PelbeLor.Library;
using UnityEngine;
using Xunit;

// The engine stand-in is one static scene: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty scene.</summary>
public abstract class Scene
{
    protected Scene()
    {
        Host.Clear();
    }

    protected static void Frames(int count, float deltaTime = 0.25f)
    {
        for (int i = 0; i < count; i++)
            Host.RunFrame(deltaTime);
    }

    /// <summary>Sets a serialized field, as a scene file does before Awake.</summary>
    protected static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
    }

    /// <summary>The tables the title screen loads before the main scene.</summary>
    protected static LogicDataManager LoadTables()
    {
        LogicDataManager manager = TMonoSingleton<LogicDataManager>.Instance;
        manager.StartCoroutine(manager.LoadLogicDataRoutine((int current, int total) => { }));
        Frames(47);
        manager.LoadGlobalValueLogicData();
        return manager;
    }

    protected static T Make<T>(string name) where T : Component
    {
        return new GameObject(name).AddComponent<T>();
    }
}
