using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a cleared stand-in: no objects, saved values, input or time.
/// </summary>
public abstract class HostTest
{
    protected HostTest()
    {
        Host.Reset();
    }

    protected static T Make<T>(string name = "GameObject") where T : Component, new()
    {
        return new GameObject(name).AddComponent<T>();
    }
}
