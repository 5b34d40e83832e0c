using System;
using UnityEngine;

// The host's part: builds what the "Login" scene holds, then runs the engine stand-in's frames.
// Usage: dotnet run --project start [-- --frames N]   (stops after N frames, 600 by default)
public static class Program
{
    public static int Main(string[] args)
    {
        int frames = 600;
        int at = Array.IndexOf(args, "--frames");
        if (at >= 0 && at + 1 < args.Length) frames = int.Parse(args[at + 1]);

        LoginScene.Build();
        int ran = EngineHost.Run(frames);
        Console.WriteLine("start: ran " + ran + " frames");
        return 0;
    }
}
