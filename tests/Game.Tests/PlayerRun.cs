using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace Game.Tests
{
    /// <summary>Starts the Player the way a player does, in its own process with a fresh data folder, feeds it commands and returns what it printed.</summary>
    static class PlayerRun
    {
        public static string NewDataDir()
        {
            var dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <param name="commands">Player commands, one a line.</param>
        /// <param name="scene">The scene to open, Init when null.</param>
        /// <param name="dataDir">The data folder; a fresh one when null.</param>
        /// <param name="channel">The channel code the device answers; the default channel when null.</param>
        public static string Run(string commands, string scene = null, string dataDir = null, string channel = null)
        {
            var info = new ProcessStartInfo("dotnet")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
            };
            info.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Player.dll"));
            if (scene != null) info.ArgumentList.Add(scene);
            info.Environment["GAME_DATA_DIR"] = dataDir ?? NewDataDir();
            if (channel != null) info.Environment["GAME_CHANNEL"] = channel;

            using var process = Process.Start(info);
            var error = process.StandardError.ReadToEndAsync();
            var output = process.StandardOutput.ReadToEndAsync();
            process.StandardInput.Write(commands.Replace("\r", ""));
            process.StandardInput.Close();
            if (!process.WaitForExit(120000))
            {
                process.Kill(true);
                throw new TimeoutException("the Player did not end:\n" + output.Result);
            }
            return output.Result + error.Result;
        }

        /// <summary>Opens the cheat panel, seeds the stage (and gold) and starts the game from Init, then runs the commands.</summary>
        public static string FromStage(int stage, string commands, int gold = 0, string dataDir = null)
        {
            return Run($"type StageLevelInputField {stage}\ntype GoldInputField {gold}\nclick StartButton\nwait 1\n" + commands, "Cheat", dataDir);
        }
    }

    /// <summary>Reads the Player's printout: the screens `show` printed, their open and clickable names, counts of a log line.</summary>
    static class Shows
    {
        public static string[] Of(string output)
        {
            return output.Replace("\r", "").Split("> show\n").Skip(1)
                .Select(s => s.IndexOf("\n> ") < 0 ? s : s.Substring(0, s.IndexOf("\n> "))).ToArray();
        }

        public static string[] Open(string screen) { return Names(screen, "  open: "); }

        public static string[] Clickable(string screen) { return Names(screen, "  clickable: "); }

        public static int Count(string output, string text) { return output.Split(text).Length - 1; }

        /// <summary>The number after `label: ` on a screen.</summary>
        public static int Number(string screen, string label) { return int.Parse(Regex.Match(screen, Regex.Escape(label) + @": (\d+)").Groups[1].Value); }

        static string[] Names(string screen, string prefix)
        {
            var line = screen.Split('\n').First(l => l.StartsWith(prefix));
            return line.Substring(prefix.Length).Split(", ");
        }
    }
}
