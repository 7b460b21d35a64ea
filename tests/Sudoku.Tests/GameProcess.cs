using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace Sudoku.Tests
{
    /// <summary>
    /// The built game started as a user starts it (mono Sudoku.exe) with a home folder of its own:
    /// pad lines go to its standard input and what it prints is read back.
    /// </summary>
    sealed class GameProcess : IDisposable
    {
        readonly Process process;
        readonly BlockingCollection<string> output = new BlockingCollection<string>();
        readonly StringBuilder errors = new StringBuilder();

        public string Home { get; }
        public string SaveFolder { get { return Path.Combine(Home, "SavedGames", "Sudoku", "AllPlayers", "CouplesSudokuGameSaves"); } }

        public GameProcess(string home = null, string language = "en_US.UTF-8")
        {
            Home = home ?? Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "sudoku-" + Guid.NewGuid().ToString("N"))).FullName;
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Sudoku.exe");
            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + exe + "\"")
            {
                WorkingDirectory = Path.GetDirectoryName(exe),
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                StandardOutputEncoding = Encoding.UTF8,
            };
            info.EnvironmentVariables["HOME"] = Home;
            info.EnvironmentVariables["LANG"] = language;
            info.EnvironmentVariables["MONO_THREADS_SUSPEND"] = "hybrid";
            process = Process.Start(info);
            process.OutputDataReceived += (sender, e) => { if (e.Data != null) output.Add(e.Data); else output.CompleteAdding(); };
            process.ErrorDataReceived += (sender, e) => { lock (errors) errors.AppendLine(e.Data); };
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
        }

        public void Send(params string[] lines)
        {
            foreach (string line in lines)
                process.StandardInput.WriteLine(line);
            process.StandardInput.Flush();
        }

        /// <summary>The next printed line that starts with the prefix; earlier lines are skipped.</summary>
        public string Next(string prefix, int seconds = 400)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            string line;
            while (output.TryTake(out line, Math.Max(0, (int)(end - DateTime.Now).TotalMilliseconds)))
                if (line.StartsWith(prefix))
                    return line;
            process.WaitForExit(5000);
            lock (errors)
                throw new TimeoutException("no line starting with \"" + prefix + "\"\n" + (process.HasExited ? "exit " + process.ExitCode : "running") + "\n" + errors);
        }

        /// <summary>The draws of the last frame, after every line sent before.</summary>
        public List<string> Screen()
        {
            Send("screen");
            Next("frame ");
            List<string> lines = new List<string>();
            for (string line = Next(""); line != "end"; line = Next(""))
                lines.Add(line);
            return lines;
        }

        /// <summary>New game from the main menu with the setup menu's lines, then the screen once
        /// the scroll is open.</summary>
        public List<string> NewGame(params string[] setup)
        {
            Send("wait 1500", "A", "wait 1500");
            Send(setup);
            Send("A", "wait 3000");
            return Screen();
        }

        public int ExitCode(int seconds = 30)
        {
            Assert.True(process.WaitForExit(seconds * 1000), "the game did not exit");
            return process.ExitCode;
        }

        public void Dispose()
        {
            if (!process.HasExited)
                process.Kill();
            process.WaitForExit();
        }
    }
}
