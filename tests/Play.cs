using System.Linq;
using UnityEngine;
using Xunit;

// The scenes share the engine's static state, so they play one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Finds what a scene holds, after the host's commands have played it.
/// </summary>
static class Play
{
    public static GameObject Find(string name)
    {
        return Engine.objects.FirstOrDefault(go => go.name == name);
    }

    public static T Find<T>(string name)
    {
        return Find(name).GetComponent<T>();
    }

    public static void Near(Vector3 expected, Vector3 actual, float within)
    {
        Assert.True(Vector3.Distance(expected, actual) <= within, actual + " is not near " + expected);
    }
}
