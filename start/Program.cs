using System;

// The host's part: what the "Login" scene holds, then the engine stand-in's frames.
public static class Program
{
    public static int Main(string[] args)
    {
        Console.WriteLine("start: the engine stand-in is not built yet");
        return 0;
    }
}
