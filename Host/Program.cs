// The host example: does the game's part. It loads every built part through the BepInEx stand-in's
// chainloader, prints what each plugin registered, then plays a battle file on the game stand-in.
using System;
using System.IO;

namespace GALROVIA.Host
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Plugins.Load(Console.Out);
            if (args.Length > 0)
                new BattleFile(Console.Out).Play(File.ReadAllLines(args[0]));
            return 0;
        }
    }
}
