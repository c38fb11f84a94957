using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>Tests that touch the engine stand-in's static state run one at a time, in this collection.</summary>
[CollectionDefinition("Engine", DisableParallelization = true)]
public class EngineCollection { }

public static class Support
{
    /// <summary>A fresh engine with no objects; the game's own statics that outlive a scene are reset too.</summary>
    public static void FreshEngine()
    {
        Engine.Reset();
        typeof(GameMain).GetField("IsExist", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
    }

    /// <summary>A scene object made as a scene file would make it: the whole layout first, then Awake.</summary>
    public static GameObject Build(string layout)
    {
        GameObject root = Layout.Read(layout, true)[0];
        Engine.AwakeTree(root);
        return root;
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
            Engine.Step(1 / 60f);
    }

    /// <summary>What the action prints.</summary>
    public static string Printed(Action action)
    {
        TextWriter before = Console.Out;
        var printed = new StringWriter();
        Console.SetOut(printed);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(before);
        }
        return printed.ToString();
    }

    /// <summary>Runs the game as the README starts it, one process a run, and returns what it printed.</summary>
    public static string Play(string script)
    {
        var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Host.dll"))
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            WorkingDirectory = AppContext.BaseDirectory,
        };
        using Process game = Process.Start(start);
        game.StandardInput.Write(script.Replace(";", "\n") + "\nquit\n");
        game.StandardInput.Close();
        string output = game.StandardOutput.ReadToEnd();
        game.WaitForExit();
        Assert.DoesNotContain("EXCEPTION", output);
        Assert.DoesNotContain("ERROR", output);
        return output;
    }
}
