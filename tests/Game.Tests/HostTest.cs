/*
 * Base class for the game tests. Its constructor clears the static Host. Its helpers build
 * components, run frames of a chosen length and compare vectors within 0.01.
 */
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
        // Host is static and shared between tests, so every test begins by clearing it; this is
        // also why parallel test runs are turned off.
        Host.Reset();
    }

    protected static T Make<T>(string name = "GameObject") where T : Component, new()
    {
        return new GameObject(name).AddComponent<T>();
    }

    /// <summary>
    /// Builds a card draw whose flip menu is its own object, with an Animator and nine inactive
    /// cards named Card0 to Card8.
    /// </summary>
    protected static EpicCharRandom CardDraw()
    {
        EpicCharRandom draw = Make<EpicCharRandom>();
        draw.flipMenu = draw.gameObject;
        draw.anim = draw.gameObject.AddComponent<Animator>();
        draw.cards = new GameObject[9];
        for (int i = 0; i < 9; i++)
        {
            draw.cards[i] = new GameObject("Card" + i);
            draw.cards[i].SetActive(false);
        }
        return draw;
    }

    protected static void Frames(int count, float length = 0.02f)
    {
        for (int i = 0; i < count; i++)
        {
            Host.Frame(length);
        }
    }

    protected static void AssertNear(Vector3 expected, Vector3 actual)
    {
        Assert.True(Vector3.Distance(expected, actual) < 0.01f, "expected " + expected + ", got " + actual);
    }
}
