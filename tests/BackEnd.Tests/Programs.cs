using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

namespace BackEnd.Tests
{
    // Starts a built program of the solution under mono and keeps what it prints.
    public class RunningProgram : IDisposable
    {
        public readonly Process Process;
        public readonly List<string> Output = new List<string>();

        public static string BuiltExe(string sProjectFolder, string sExeName)
        {
            // The test output folder, e.g. .../bin/Debug/<target>, gives both the configuration
            // (its parent's name, Debug) and the target folder name, so the result is
            // <root>/stubs/bin/Debug/<target>/EngineStandIn.exe.
            DirectoryInfo testBin = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\'));
            string sConfiguration = testBin.Parent.Name;
            DirectoryInfo root = testBin;
            // Walks up one folder at a time until reaching the one that holds BackEnd.slnx, so
            // that file must sit in some ancestor folder.
            while (!File.Exists(Path.Combine(root.FullName, "BackEnd.slnx")))
                root = root.Parent;
            return Path.Combine(root.FullName, sProjectFolder, "bin", sConfiguration, testBin.Name, sExeName);
        }

        public RunningProgram(string sExe, string sArgs)
        {
            ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + sExe + "\" " + sArgs);
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            psi.RedirectStandardError = true;
            psi.WorkingDirectory = Path.GetDirectoryName(sExe);
            Process = new Process { StartInfo = psi };
            // Both streams add to the same list from thread-pool callbacks, hence the lock; a null
            // line marks the end of a stream and is skipped.
            Process.OutputDataReceived += (s, e) => { if (e.Data != null) lock (Output) Output.Add(e.Data); };
            Process.ErrorDataReceived += (s, e) => { if (e.Data != null) lock (Output) Output.Add(e.Data); };
            Process.Start();
            Process.BeginOutputReadLine();
            Process.BeginErrorReadLine();
        }

        public bool WaitForLine(string sPart, int iTimeoutMs)
        {
            // Polls every 50 ms across the whole joined output, so a line printed before this call
            // also counts as a match.
            DateTime until = DateTime.Now.AddMilliseconds(iTimeoutMs);
            while (DateTime.Now < until)
            {
                if (Text().Contains(sPart))
                    return true;
                Thread.Sleep(50);
            }
            return false;
        }

        public string Text()
        {
            lock (Output) return string.Join("\n", Output);
        }

        public void Dispose()
        {
            // Kills the process only if it is still running, then waits at most 5 s for it to
            // exit.
            if (!Process.HasExited)
                Process.Kill();
            Process.WaitForExit(5000);
        }
    }

    // The engine stand-in (stubs/), started once for the tests that talk to the engine.
    public class EngineFixture : IDisposable
    {
        public readonly RunningProgram Engine;

        public EngineFixture()
        {
            Engine = new RunningProgram(RunningProgram.BuiltExe("stubs", "EngineStandIn.exe"), "");
            if (!Engine.WaitForLine("engine stand-in ready", 30000))
                throw new Exception("engine stand-in did not start: " + Engine.Text());
        }

        public void Dispose()
        {
            Engine.Dispose();
        }
    }

    [CollectionDefinition("engine")]
    public class EngineCollection : ICollectionFixture<EngineFixture> { }
}
