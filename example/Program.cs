// Starts in MainMenu and reads commands from the file named on the command line, or from stdin.
using System;
using System.IO;
using UnityEngine;

namespace Example
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            Scenes.Register();
            Host.Load("MainMenu");
            TextReader input = args.Length > 0 ? File.OpenText(args[0]) : Console.In;
            new Commands(Console.Out).Run(input);
        }
    }
}
