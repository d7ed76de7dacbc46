/*
 * Starts a python3 module as a child process on a free loopback port and waits until it accepts
 * TCP connections. Tests serve files through Http and build request addresses from Url. Dispose
 * kills the process and waits for it to exit.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Tests.Common
{
    /// <summary>A server module of Debian's python3 (http.server, pyftpdlib, aiosmtpd) listening on a free port of this machine.</summary>
    public sealed class LocalServer : IDisposable
    {
        readonly Process process;
        public readonly int Port;

        /// <param name="arguments">The module's arguments; {0} is the port.</param>
        public LocalServer(string module, string arguments)
        {
            // The port is picked first because it is formatted into the module's arguments as {0}.
            Port = FreePort();
            process = Process.Start(new ProcessStartInfo("/usr/bin/python3", "-m " + module + " " + string.Format(arguments, Port)) { UseShellExecute = false, RedirectStandardError = true, RedirectStandardOutput = true });
            // Makes up to 100 connection attempts 100 ms apart, about 10 seconds. It returns on
            // the first success and throws if none succeeds.
            for (int i = 0; i < 100; i++)
            {
                try { using (new TcpClient("localhost", Port)) return; }
                catch (SocketException) { Thread.Sleep(100); }
            }
            throw new InvalidOperationException(module + " did not start");
        }

        public static int FreePort()
        {
            // Port 0 lets the operating system choose a free port. The listener is stopped at once
            // so the server can bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>python3 -m http.server serving the folder.</summary>
        public static LocalServer Http(string folder)
        {
            // The initializer sets Folder only after the constructor has waited for the server.
            return new LocalServer("http.server", "{0} --bind 127.0.0.1 --directory " + folder) { Folder = folder };
        }

        public string Folder { get; private set; }

        /// <summary>
        /// Ends with a slash so callers can append file names directly, as in Url + "ships.kmz".
        /// </summary>
        public string Url { get { return "http://127.0.0.1:" + Port + "/"; } }

        public void Dispose()
        {
            process.Kill();
            process.WaitForExit();
            process.Dispose();
        }
    }
}
