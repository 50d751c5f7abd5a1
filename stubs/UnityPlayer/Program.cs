// Stand-in for the Unity player's start: loads the boot scene, then runs the commands read one a line from the file named on
// the command line or from standard input; ends at Application.Quit or at the end of the input (which quits). Exit code 1 when
// a command failed (a run from a file or a pipe stops at the first failure).
using System;
using System.IO;
using UnityEngine;

namespace UnityPlayer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var player = new Player(Console.Out);
            player.Boot();
            bool stopOnFailure = args.Length > 0 || Console.IsInputRedirected;
            int code = 0;
            using (TextReader input = args.Length > 0 ? File.OpenText(args[0]) : Console.In)
            {
                string line;
                while (!Engine.IsQuitting && (line = input.ReadLine()) != null)
                    if (!player.Execute(line))
                    {
                        code = 1;
                        if (stopOnFailure) break;
                    }
            }
            Application.Quit();
            Engine.RunFrame();
            Console.Out.Flush();
            // the game's network threads must not keep the process alive
            Environment.Exit(code);
            return code;
        }
    }
}
