using Assets.Code;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test on an empty scene, or on the example's scene, and runs frames as the engine does.
/// </summary>
static class Game
{
    public static void Clear()
    {
        Engine.objects.Clear();
        Input.held.Clear();
        Input.axes.Clear();
        Engine.Frame(0.02f);
        PlayerStats.weaponType = PlayerStats.Weapons.MACHINEGUN;
        PlayerStats.isInverted = false;
    }

    public static void Load()
    {
        Clear();
        Level.Build();
    }

    public static void Run(int frames, params string[] held)
    {
        Input.held.Clear();
        Input.held.UnionWith(held);
        for (int i = 0; i < frames; i++)
        {
            Engine.Frame(0.02f);
        }
    }

    public static GameObject Body(string tag, Vector3 position)
    {
        GameObject body = new GameObject(tag) { tag = tag };
        body.transform.position = position;
        body.AddComponent<SphereCollider>();
        return body;
    }
}
