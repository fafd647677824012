/*
 * Starts a Python script under python3 with the given link paths as arguments and blocks until the
 * last link exists on disk. Each line the script prints is collected into Log. Count reads Log
 * under the same lock the output handler takes, because output lines arrive on another thread.
 * Dispose kills the process, waits for it and deletes every link path.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace MeldaRio.Tests
{
    /// <summary>
    /// The stand-in ISF board of stubs/isf-board. The README's test command starts one at Port;
    /// a test that needs to read a board's log starts its own at other links.
    /// </summary>
    sealed class Board : IDisposable
    {
        public const string Port = "/dev/ttyACM9";
        public readonly List<string> Log = new List<string>();
        readonly Process process;
        readonly string[] links;

        public static string RepoPath(string relative)
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the test binary's folder until a parent holding "stubs" is found. If
            // none exists, GetDirectoryName ends at null and Path.Combine throws.
            while (!Directory.Exists(Path.Combine(dir, "stubs")))
                dir = Path.GetDirectoryName(dir);
            return Path.Combine(dir, relative);
        }

        public Board(params string[] links)
        {
            this.links = links;
            // -u makes Python's stdout unbuffered, so each line reaches OutputDataReceived as it
            // is printed rather than when the script exits.
            process = Process.Start(new ProcessStartInfo("python3", "-u " + RepoPath("stubs/isf-board/isf_board.py") + " " + string.Join(" ", links))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            // A null Data marks the end of the stream and is not logged.
            process.OutputDataReceived += (s, e) => { lock (Log) if (e.Data != null) Log.Add(e.Data); };
            process.BeginOutputReadLine();
            // Polls every 50 ms until the last link appears. An empty links array throws here.
            while (!File.Exists(links[links.Length - 1]))
                Thread.Sleep(50);
        }

        public int Count(string line)
        {
            lock (Log)
                return Log.FindAll(l => l == line).Count;
        }

        public void Dispose()
        {
            process.Kill();
            process.WaitForExit();
            foreach (string link in links)
                File.Delete(link);
        }
    }
}
