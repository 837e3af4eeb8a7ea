using System;
using System.IO;
using System.Linq;
using RainierClientSDK;
using UnityEngine;

// The engine's part of the start: builds the boot scene, seeds the server stand-in, steps frames until loading finishes.
public static class Program
{
    public static int Main(string[] args)
    {
        string seed = args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "server.json");
        ServerState.LoadJson(File.ReadAllText(seed));
        var game = BootScene.Build("ash", "pika");

        var reported = new System.Collections.Generic.HashSet<ManagerBase>();
        bool done = EngineHost.StepUntil(() =>
        {
            foreach (var manager in game.managers.Where(m => m.initialized && reported.Add(m)))
                Console.WriteLine($"initialized {manager.GetType().Name}");
            return game.finishedLoading || game.loadErrorCode != null;
        }, 20000, 0.1f);

        if (!game.finishedLoading)
        {
            Console.WriteLine($"loading failed: {game.loadErrorCode ?? "timed out"}");
            return 1;
        }
        Console.WriteLine($"loading finished: {game.managers.Count} managers");
        return 0;
    }
}
