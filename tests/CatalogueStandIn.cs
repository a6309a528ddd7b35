using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Threading;

namespace PelteDex.Tests
{
    /// <summary>
    /// Test fixture: the stand-ins of the catalogue service at the addresses the add-in's settings default to,
    /// Redis (redis-server) on 127.0.0.1:6380 and stubs/CatalogueServer/server.py on 127.0.0.1:5077, started
    /// when their ports are closed (an already running pair, e.g. from start.sh, is used as it is) and stopped
    /// at the end if this fixture started them.
    /// </summary>
    public sealed class CatalogueStandIn : IDisposable
    {
        public const int RedisPort = 6380;
        public const int ServerPort = 5077;

        /// <summary>The folder the server stores support requests in (start.sh's default too).</summary>
        public static readonly string RequestsFolder = Path.Combine(Path.GetTempPath(), "catalogue-stand-in", "support-requests");

        private readonly List<Process> started = new List<Process>();

        public CatalogueStandIn()
        {
            if (!Listening(RedisPort))
            {
                Start("redis-server", $"--bind 127.0.0.1 --port {RedisPort} --save \"\" --appendonly no", RedisPort);
            }
            if (!Listening(ServerPort))
            {
                Start("python3", $"\"{ServerScript()}\" --port {ServerPort} --redis 127.0.0.1:{RedisPort} --requests \"{RequestsFolder}\"", ServerPort);
            }
        }

        /// <summary>The catalogue server alone on <paramref name="port"/>, answering from the data file <paramref name="data"/>.</summary>
        internal CatalogueStandIn(int port, string data)
        {
            Start("python3", $"\"{ServerScript()}\" --port {port} --data \"{data}\" --requests \"{RequestsFolder}\"", port);
        }

        public static bool Listening(int port)
        {
            try
            {
                using (var client = new TcpClient())
                {
                    return client.ConnectAsync("127.0.0.1", port).Wait(500) && client.Connected;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static string ServerScript([CallerFilePath] string thisFile = "")
        {
            return Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(thisFile)), "stubs", "CatalogueServer", "server.py");
        }

        private void Start(string program, string arguments, int port)
        {
            var process = Process.Start(new ProcessStartInfo(program, arguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            });
            process.OutputDataReceived += (s, e) => { };
            process.ErrorDataReceived += (s, e) => { };
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            started.Add(process);
            for (int i = 0; i < 100 && !Listening(port); i++)
            {
                if (process.HasExited)
                {
                    throw new InvalidOperationException($"{program} ended with {process.ExitCode}");
                }
                Thread.Sleep(100);
            }
        }

        public void Dispose()
        {
            started.Reverse();
            foreach (Process process in started)
            {
                try
                {
                    if (!process.HasExited)
                    {
                        process.Kill();
                        process.WaitForExit(5000);
                    }
                }
                catch (Exception)
                {
                }
            }
            started.Clear();
        }
    }
}
