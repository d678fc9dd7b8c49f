/*
 * The host: plays the Unity engine's part for the game. It registers the scenes and prefabs,
 * boots the first scene (or the one named), then turns typed commands into input, one a line.
 */
using System;

public static class Program
{
    public static int Main(string[] args)
    {
        var host = new Host();
        host.Boot(args);
        host.RunCommands(Console.In);
        return 0;
    }
}
