using System;
using UnityEngine;

/// <summary>
/// The start: builds the scene for the build edition given (Free, Premium or Custom; Free when
/// none), runs it until the first screens settle, then runs one command a line from standard input
/// until "quit", the end of input, or the game quitting.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        eEXTERNAL_Build_Type edition = eEXTERNAL_Build_Type.Free;
        if (args.Length > 0 && !Enum.TryParse(args[0], true, out edition))
        {
            Console.Error.WriteLine("usage: example [Free|Premium|Custom]");
            return 2;
        }
        bool echo = Console.IsInputRedirected;
        Engine.Print("tennis, " + edition + " edition. " + Host.Help);
        Scene.Build(edition);
        Host.WaitSettled(5f);
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            if (echo && line.Trim().Length > 0)
                Engine.Print("> " + line.Trim());
            if (!Host.Run(line))
                break;
        }
        if (Engine.QuitRequested)
            Engine.Print("the game quit");
        return 0;
    }
}
