/*
 * Runs the game in this process the way the start command does: a fresh data folder, the host
 * booted with the start options, typed commands, and what a person would see captured as text.
 * Each run puts the game's static state back as a new process would have it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameRun
{
    public readonly string DataPath;
    public readonly Host Host = new Host();
    readonly StringWriter output = new StringWriter();

    public GameRun(params string[] args) : this(NewDataFolder(), args)
    {
    }

    /// <summary>Boots the game on an existing data folder (a restart).</summary>
    public GameRun(string dataPath, params string[] args)
    {
        DataPath = dataPath;
        StaticState.Restore();
        Application.SetPersistentDataPath(dataPath);
        Console.SetOut(output);
        Host.Boot(args);
    }

    public static string NewDataFolder()
    {
        string path = Path.Combine(Path.GetTempPath(), "garden-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(path);
        return path;
    }

    /// <summary>Runs the typed commands and returns what they printed.</summary>
    public string Run(params string[] commands)
    {
        int start = output.GetStringBuilder().Length;
        Host.RunCommands(new StringReader(string.Join("\n", commands)));
        return output.GetStringBuilder().ToString(start, output.GetStringBuilder().Length - start);
    }

    /// <summary>Everything printed since the boot.</summary>
    public string Output => output.ToString();
}

/// <summary>
/// The game's static fields as a fresh process has them: taken once after every static
/// constructor has run, put back before each boot (collections emptied and refilled).
/// </summary>
static class StaticState
{
    static List<Tuple<FieldInfo, object, object>> initial;

    public static void Restore()
    {
        if (initial == null)
        {
            initial = new List<Tuple<FieldInfo, object, object>>();
            foreach (Type type in typeof(Main).Assembly.GetTypes().Where(t => !t.IsGenericTypeDefinition))
            {
                RuntimeHelpers.RunClassConstructor(type.TypeHandle);
                foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (f.IsLiteral) continue;
                    object value = f.GetValue(null);
                    Take(f, null, value);
                    // A plain object of the game's own (CSprite.CSpriteList) keeps its lists too.
                    if (value != null && value.GetType().Assembly == type.Assembly && !(value is UnityEngine.Object))
                        foreach (FieldInfo g in value.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                            if (g.GetValue(value) is IList) Take(g, value, g.GetValue(value));
                }
            }
            return;
        }
        foreach (var entry in initial)
        {
            FieldInfo f = entry.Item1;
            object owner = entry.Item3;
            if (entry.Item2 is List<object> items && f.GetValue(owner) is IList list)
            {
                list.Clear();
                foreach (object item in items) list.Add(item);
            }
            else if (!f.IsInitOnly)
            {
                f.SetValue(owner, entry.Item2);
            }
        }
    }

    static void Take(FieldInfo f, object owner, object value)
    {
        initial.Add(Tuple.Create(f, value is IList ? (object)((IList)value).Cast<object>().ToList() : value, owner));
    }
}
