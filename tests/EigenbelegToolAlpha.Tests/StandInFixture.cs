/*
 * Starts the HTTP and SMTP helper processes at most once per test process, and kills them again
 * when the process exits or the domain unloads. The constructor first locates the stubs folder and
 * installs certificates when they are missing. Next it writes a copy of the JSON data that names
 * the chosen SMTP port, and then starts each executable. Start returns only after a TCP connection
 * to the process's port succeeds. A non-null MailFolder, guarded by the static lock, marks that
 * the processes are already running.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Newtonsoft.Json.Linq;
using Xunit;

namespace EigenbelegToolAlpha.Tests
{
    /// <summary>
    /// Starts the HTTP stand-in (stubs/ApiStandIn, with StandInData.json) and the SMTP stand-in (stubs/SmtpStandIn)
    /// once, before the first test of the collection: the API stand-in on the port of the appSettings
    /// (CredentialsUrl, *BaseUrl), the SMTP stand-in on a free port that the stand-in's credentials name.
    /// The stand-ins are built through the ProjectReferences of the test project.
    /// </summary>
    public class StandInFixture
    {
        /// <summary>
        /// The install script runs only while server.pfx is absent here, so on a machine that
        /// already has it no install happens.
        /// </summary>
        private const string CertDir = "/var/lib/eigenbeleg-standins";
        private static readonly object Lock = new object();
        /// <summary>
        /// Filled by Start under the constructor's lock and emptied by Stop.
        /// </summary>
        private static readonly List<Process> Processes = new List<Process>();

        /// <summary>Folder where the SMTP stand-in stores each received mail as .eml.</summary>
        public static string MailFolder { get; private set; }

        public StandInFixture()
        {
            // The lock plus the MailFolder check keep a second construction of the fixture from
            // starting the processes again.
            lock (Lock)
            {
                if (MailFolder != null)
                    return;

                string root = AppDomain.CurrentDomain.BaseDirectory;
                // Walks upward from the test output folder, one parent at a time, until a folder
                // that contains "stubs" is found.
                while (!Directory.Exists(Path.Combine(root, "stubs")))
                    root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
                string stubs = Path.Combine(root, "stubs");
                if (!File.Exists(Path.Combine(CertDir, "server.pfx")))
                    Run("bash", $"\"{Path.Combine(stubs, "install-certs.sh")}\"");

                // The API port is taken from the CredentialsUrl setting so the application and the
                // ApiStandIn process agree on it; the SMTP port is any port free on loopback right
                // now.
                int apiPort = new Uri(ConfigurationManager.AppSettings["CredentialsUrl"]).Port, smtpPort = FreePort();
                // The folder name carries the API port, so runs configured with different ports
                // keep separate data, mail and logs.
                string work = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "eigenbeleg-standins-" + apiPort)).FullName;
                var data = JObject.Parse(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "StandInData.json")));
                // Writes the chosen port into the credentials served by ApiStandIn, so code that
                // reads its mail settings from there reaches the SmtpStandIn process started
                // below.
                data["credentials"]["Email"]["SmtpPort"] = smtpPort;
                string dataFile = Path.Combine(work, "data.json");
                File.WriteAllText(dataFile, data.ToString());
                MailFolder = Path.Combine(work, "mail");

                // The handlers are registered before either Start, so a process that did start is
                // still killed if the second Start throws.
                AppDomain.CurrentDomain.ProcessExit += (s, e) => Stop();
                AppDomain.CurrentDomain.DomainUnload += (s, e) => Stop();
                Start(stubs, "ApiStandIn", $"\"{dataFile}\" {apiPort}", apiPort, work);
                Start(stubs, "SmtpStandIn", $"\"{MailFolder}\" {smtpPort} \"{Path.Combine(CertDir, "server.pfx")}\"", smtpPort, work);
            }
        }

        /// <summary>
        /// Takes the most recently written exe of that name anywhere under the stub's bin folder,
        /// so whichever build configuration was built last is used. Its output and errors go to
        /// work/name.log, and the method returns once the port accepts a connection.
        /// </summary>
        private static void Start(string stubs, string name, string args, int port, string work)
        {
            string exe = Directory.GetFiles(Path.Combine(stubs, name, "bin"), name + ".exe", SearchOption.AllDirectories)
                .OrderByDescending(File.GetLastWriteTimeUtc).First();
            // The type Mono.Runtime exists only under Mono; there the exe is passed as the first
            // argument to the mono launcher instead of being run directly.
            bool mono = Type.GetType("Mono.Runtime") != null;
            var process = new Process
            {
                StartInfo = new ProcessStartInfo(mono ? "mono" : exe, mono ? $"\"{exe}\" {args}" : args)
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                }
            };
            // Synchronized because output and error lines arrive on separate threads but write to
            // the same log file.
            var log = TextWriter.Synchronized(new StreamWriter(Path.Combine(work, name + ".log")) { AutoFlush = true });
            process.OutputDataReceived += (s, e) => { if (e.Data != null) log.WriteLine(e.Data); };
            process.ErrorDataReceived += (s, e) => { if (e.Data != null) log.WriteLine(e.Data); };
            process.Start();
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            Processes.Add(process);

            // Tries up to 300 times with 100 ms pauses, about 30 seconds in all, and leaves early
            // if the process has already exited.
            for (int i = 0; i < 300; i++)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", port))
                        return;
                }
                catch (SocketException)
                {
                    if (process.HasExited)
                        break;
                    Thread.Sleep(100);
                }
            }
            // Reached on timeout or when the process exited before opening its port; the log named
            // in the message holds its output.
            throw new InvalidOperationException($"{name} did not start on port {port}, see {work}/{name}.log");
        }

        private static void Stop()
        {
            foreach (Process process in Processes)
            {
                // HasExited and Kill throw InvalidOperationException when the process is no longer
                // associated or has gone; ignoring it lets the remaining processes still be
                // killed.
                try
                {
                    if (!process.HasExited)
                        process.Kill();
                }
                catch (InvalidOperationException)
                {
                }
            }
            // Both ProcessExit and DomainUnload call Stop, so the second call finds an empty list.
            Processes.Clear();
        }

        /// <summary>
        /// Binding to port 0 makes the system choose a free port; the listener is closed again
        /// before SmtpStandIn binds the same number.
        /// </summary>
        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Blocks until the script ends, so server.pfx exists before SmtpStandIn is started with
        /// it.
        /// </summary>
        private static void Run(string file, string args)
        {
            using (var process = Process.Start(new ProcessStartInfo(file, args) { UseShellExecute = false }))
                process.WaitForExit();
        }
    }
}
