using System;
using System.IO;
using LuaInterface;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Helpers
{
    // Runs the action with the console captured and gives what it printed.
    public static string Log(Action action)
    {
        TextWriter old = Console.Out;
        var writer = new StringWriter();
        Console.SetOut(writer);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(old);
        }
        return writer.ToString();
    }

    public static void Frames(int count, float deltaTime = 0.1f)
    {
        for (int i = 0; i < count; i++)
            EngineLoop.RunFrame(deltaTime);
    }

    // A new scene whose Main has run its first frame, as the program starts.
    public static void StartGame()
    {
        EngineLoop.Clear();
        new GameObject("Main").AddComponent<Main>();
        EngineLoop.RunFrame(0.02f);
    }

    public static LuaState BoundLua()
    {
        var lua = new LuaState();
        LuaBinder.Bind(lua);
        return lua;
    }
}
