using System;
using System.Diagnostics;
using System.IO;

namespace ER825Normalisation.Tests
{
    /// <summary>
    /// Runs the ER825 stand-in, stubs/er825sim.py, on a port of its own.
    /// </summary>
    class Sim : IDisposable
    {
        readonly Process P;
        public readonly string Port = Path.Combine(Path.GetTempPath(), "er825-" + Guid.NewGuid().ToString("N"));

        public Sim(string args = "")
        {
            var dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "stubs", "er825sim.py")))
                dir = Path.GetDirectoryName(dir);
            P = Process.Start(new ProcessStartInfo("python3", "\"" + Path.Combine(dir, "stubs", "er825sim.py") + "\" \"" + Port + "\" " + args)
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
            });
            P.StandardOutput.ReadLine();
        }

        /// <summary>
        /// Type a line on the stand-in's standard input.
        /// </summary>
        public void Type(string line)
        {
            P.StandardInput.WriteLine(line);
            P.StandardInput.Flush();
        }

        public void Dispose()
        {
            P.Kill();
            P.WaitForExit();
            File.Delete(Port);
        }
    }
}
