using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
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
    }
}
