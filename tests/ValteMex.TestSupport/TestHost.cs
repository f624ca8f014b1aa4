using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace ValteMex.TestSupport
{
    /// <summary>
    /// Starts the programs the tests run beside them and waits for their listeners on 127.0.0.1.
    /// </summary>
    public static class TestHost
    {
        /// <summary>
        /// Starts the program with MONO_IOMAP=all and the given variables, reading and dropping its output.
        /// </summary>
        public static Process Start(string program, string arguments, IDictionary<string, string> environment = null)
        {
            var startInfo = new ProcessStartInfo(program, arguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            startInfo.EnvironmentVariables["MONO_IOMAP"] = "all";
            if (environment != null)
            {
                foreach (var variable in environment)
                    startInfo.EnvironmentVariables[variable.Key] = variable.Value;
            }
            Process process = Process.Start(startInfo);
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            return process;
        }

        public static void Stop(Process process)
        {
            if (process != null && !process.HasExited)
            {
                process.Kill();
                process.WaitForExit();
            }
        }

        public static bool Listens(int port)
        {
            try
            {
                using (new TcpClient("127.0.0.1", port))
                    return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }

        /// <summary>
        /// Waits up to a minute for the process to listen on the port; stops it when it does not.
        /// </summary>
        public static void WaitForListener(int port, Process process)
        {
            DateTime deadline = DateTime.UtcNow.AddSeconds(60);
            while (!Listens(port))
            {
                if (process.HasExited || DateTime.UtcNow > deadline)
                {
                    Stop(process);
                    throw new InvalidOperationException(process.StartInfo.FileName + " " + process.StartInfo.Arguments + " did not start.");
                }
                Thread.Sleep(200);
            }
        }

        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Copies the files of a build folder whose relative paths <paramref name="take"/> takes (all when it is null).
        /// </summary>
        public static void Copy(string source, string target, Func<string, bool> take)
        {
            foreach (string file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
            {
                string relative = file.Substring(source.Length).TrimStart(Path.DirectorySeparatorChar);
                if (take != null && !take(relative))
                    continue;
                Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(target, relative)));
                File.Copy(file, Path.Combine(target, relative));
            }
        }
    }
}
