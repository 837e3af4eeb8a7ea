/*
 * Loads a JSON seed into ServerState and starts a local HTTP listener that answers every request
 * with 200 and counts it. The telemetry setting and the insights address are pointed at that
 * listener, and then the boot scene is built. Frames are stepped until GameManager reports either
 * finished loading or an error code, printing each manager the first time it shows initialized.
 * The exit code is 0 when loading finished, and 1 on a load error or when stepping ends without
 * either.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using RainierClientSDK;
using UnityEngine;

// The engine's part of the start: builds the boot scene, seeds the server stand-in, steps frames until loading finishes.
public static class Program
{
    public static int Main(string[] args)
    {
        // The first argument is the seed path; with no arguments, server.json next to the
        // executable is used.
        string seed = args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "server.json");
        ServerState.LoadJson(File.ReadAllText(seed));

        // Collector stand-in on this machine: telemetry and insights posts are answered 200 and counted.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        // Binding to port 0 makes the OS pick a free port, which is read and then released so that
        // HttpListener can claim it.
        probe.Start();
        string collector = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}/";
        probe.Stop();
        using var listener = new HttpListener();
        listener.Prefixes.Add(collector);
        listener.Start();
        int posts = 0;
        new Thread(() =>
        {
            // GetContext throws once the listener stops at the end of Main; the filter catches
            // only that case, which ends the loop.
            try
            {
                while (true)
                {
                    var context = listener.GetContext();
                    // Interlocked because the count is written on this thread and read on the main
                    // thread.
                    Interlocked.Increment(ref posts);
                    context.Response.StatusCode = 200;
                    context.Response.Close();
                }
            }
            catch (Exception) when (!listener.IsListening) { }
        }) { IsBackground = true }.Start();
        // Telemetry posts from the game go to the local listener; the insights manager was given
        // the same address plus "insights".
        ServerState.Current.configDocuments["game-settings_0.0"]["settings"]["telemetry_url"] = collector;

        var game = BootScene.Build("ash", "pika", collector + "insights");

        var reported = new System.Collections.Generic.HashSet<ManagerBase>();
        EngineHost.StepUntil(() =>
        {
            // reported.Add is false for a manager that was already printed, so each name is
            // printed once across all steps.
            foreach (var manager in game.managers.Where(m => m.initialized && reported.Add(m)))
                Console.WriteLine($"initialized {manager.GetType().Name}");
            return game.finishedLoading || game.loadErrorCode != null;
        }, 20000, 0.1f);

        Console.WriteLine($"collector posts: {posts}");
        // A timeout leaves both finishedLoading false and loadErrorCode null, which is why "timed
        // out" is the fallback text.
        if (!game.finishedLoading)
        {
            Console.WriteLine($"loading failed: {game.loadErrorCode ?? "timed out"}");
            return 1;
        }
        Console.WriteLine($"loading finished: {game.managers.Count} managers");
        return 0;
    }
}
