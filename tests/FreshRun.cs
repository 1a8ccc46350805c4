using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnitySampleAssets._2D;
using Xunit;

// The game keeps its state in static fields: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a new run of the program: an empty PlayerPrefs store and every static field
/// back at its first value, with its collections, random source and saved state made anew.
/// </summary>
public abstract class FreshRun
{
    static readonly List<(FieldInfo field, object first)> statics = new List<(FieldInfo, object)>();

    static FreshRun()
    {
        File.Delete("PlayerPrefs.json");
        foreach (var assembly in new[] { typeof(UnityEngine.Object).Assembly, typeof(GameState).Assembly })
            foreach (var type in assembly.GetTypes().Where(t => !t.IsGenericTypeDefinition && !t.Name.StartsWith("<")))
                foreach (var f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                    if (!f.IsLiteral && !f.IsInitOnly)
                        statics.Add((f, f.GetValue(null)));
    }

    protected FreshRun()
    {
        File.Delete("PlayerPrefs.json");
        foreach (var (field, first) in statics)
            field.SetValue(null, first is null || first is string || first.GetType().IsValueType ? first : Activator.CreateInstance(first.GetType()));
        Scenes.Register();
        UnityEngine.Random.InitState(1);
    }

    protected static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
            Engine.Frame();
    }

    protected static void Load(int buildIndex)
    {
        SceneManager.LoadScene(buildIndex);
        Engine.Frame();
    }

    protected static int Printed(string line) => Debug.printed.Count(l => l == line);

    protected static GlobalSceneSettings Settings => UnityEngine.Object.FindObjectOfType<GlobalSceneSettings>();

    /// <summary>The game scene, its help image tapped and one step run: the player stands on the ground.</summary>
    protected static PlatformerCharacter2D Play()
    {
        Load(2);
        Program.Click("help")();
        Frames(2);
        return UnityEngine.Object.FindObjectOfType<PlatformerCharacter2D>();
    }

    /// <summary>Sends the player falling into the death zone, and runs that step.</summary>
    protected static void Fall(PlatformerCharacter2D player)
    {
        player.transform.position = new Vector3(player.transform.position.x, -8.5f, 0);
        player.GetComponent<Rigidbody2D>().velocity = new Vector2(4, -6);
        Engine.Frame();
    }
}
