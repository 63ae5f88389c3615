using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

namespace PexesoHra.Tests
{
    /// <summary>
    /// Plays the built game under Mono on the display (Xvfb), driven with xdotool, from a
    /// temporary copy of the build output with one pair on 2 columns and 1 row.
    /// </summary>
    public class GameTests : IDisposable
    {
        private readonly string Folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private readonly Process Game;
        private readonly int xa;
        private readonly int ya;

        public GameTests()
        {
            string build = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/');
            Directory.CreateDirectory(Folder);
            foreach (string dir in Directory.GetDirectories(build, "*", SearchOption.AllDirectories))
                Directory.CreateDirectory(dir.Replace(build, Folder));
            foreach (string file in Directory.GetFiles(build, "*", SearchOption.AllDirectories))
                File.Copy(file, file.Replace(build, Folder));
            File.WriteAllText(Path.Combine(Folder, "App.dat"), "2$1$150$False$False$255$255$255$Vyhral si$skuska$0.2");

            Game = Process.Start(new ProcessStartInfo("mono", "PexesoHra.exe") { WorkingDirectory = Folder, UseShellExecute = false });
            string window = WaitForWindow();
            // With no window manager the window stays at (100, 100); the test clicks relative to (0, 0).
            Run("xdotool", "windowmove", window, "0", "0");
            foreach (string line in Run("xdotool", "getwindowgeometry", "--shell", window).Split('\n'))
            {
                if (line.StartsWith("WIDTH="))
                    xa = int.Parse(line.Substring(6));
                if (line.StartsWith("HEIGHT="))
                    ya = int.Parse(line.Substring(7));
            }
        }

        public void Dispose()
        {
            if (!Game.HasExited)
                Game.Kill();
            // A restarted game runs the copy by its full path.
            Run("pkill", "-f", Folder);
            Directory.Delete(Folder, true);
        }

        [Fact]
        public void EscapeEndsTheGame()
        {
            Run("xdotool", "key", "Escape");
            Assert.True(Game.WaitForExit(10000));
            Assert.Equal(0, Game.ExitCode);
        }

        [Fact]
        public void ExitOnTheWinWindowEndsTheGame()
        {
            PlayThePair();
            Click(xa / 2 + 172 + 64, ya / 2 + 120 + 64);
            Assert.True(Game.WaitForExit(10000));
        }

        [Fact]
        public void RestartOnTheWinWindowStartsANewGameAndEndsThisOne()
        {
            PlayThePair();
            Click(xa / 2 - 300 + 64, ya / 2 + 120 + 64);
            Assert.True(Game.WaitForExit(10000));
            Assert.NotEqual("", Run("pgrep", "-f", Folder + "/PexesoHra.exe"));
        }

        [Fact]
        public void CloseButtonEndsTheGame()
        {
            Click(xa - 15, 15);
            Assert.True(Game.WaitForExit(10000));
        }

        private void PlayThePair()
        {
            // Cards stand at ((x1 - size) / 2) + i * x1, 80, as Program.cs places them.
            int x1 = xa / 2;
            Click((x1 - 150) / 2 + 75, 80 + 75);
            Thread.Sleep(500);
            Click((x1 - 150) / 2 + x1 + 75, 80 + 75);
            // The reveal, the removal of the pair and the mouse pause after the second pick.
            Thread.Sleep(1500);
        }

        private static void Click(int x, int y)
        {
            // The game reads the button state once a frame, so the button is held for a while.
            Run("xdotool", "mousemove", x.ToString(), y.ToString(), "mousedown", "1", "sleep", "0.15", "mouseup", "1");
        }

        private string WaitForWindow()
        {
            // SDL replaces its first window while it starts, so wait until the one found stays.
            string window = "";
            for (int i = 0; i < 60; i++)
            {
                Thread.Sleep(500);
                string found = Run("xdotool", "search", "--pid", Game.Id.ToString()).Trim();
                if (found != "" && found == window)
                    return window;
                window = found;
            }
            Game.Kill();
            throw new TimeoutException("The game's window did not show.");
        }

        private static string Run(string program, params string[] args)
        {
            ProcessStartInfo info = new ProcessStartInfo(program, string.Join(" ", args)) { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process process = Process.Start(info))
            {
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }
    }
}
