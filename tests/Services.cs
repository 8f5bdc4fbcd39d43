/*
 * Runs a Python services script from the repository as one child process shared by every test in
 * the run. Before launching it, the script writes a JSON seed file of users, Git tokens and
 * database administrators into the test root. Start takes a lock so only the first caller spawns
 * the process and waits for its port to accept connections. Every call, first or later, then
 * points the provisioning, GWAM and GitHub URLs of ConfigManager's configuration at BaseUrl.
 * Preferences and Get build on BaseUrl, so they need Start to have run first.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using GitElteraLibrary.Managers;
using Newtonsoft.Json.Linq;

namespace GitDevelopmentCreator.Tests
{
    /// <summary>
    /// Starts stubs/services once for the run, on 53973 or a free port when that is taken, seeded
    /// with the users, Git tokens and database administrators below, and points the program's
    /// configuration at it.
    /// </summary>
    public static class Services
    {
        /// <summary>
        /// These values are written into the seed and reused by tests to log in and to fill
        /// database credentials, so the two sides always match.
        /// </summary>
        public const string User = "tester@example.com";
        public const string Password = "Tester-Pa55";
        public const string GitToken = "ghp_tester";
        public const string GitTokenExpiration = "2031-05-17 23:59:20 UTC";
        public const string DbLogin = "sa";
        public const string DbPassword = "Admin-1";

        static readonly object startLock = new object();
        /// <summary>
        /// Stays null until the first Start and serves as the started flag; being static, it is
        /// shared by every test class in the run.
        /// </summary>
        static Process process;

        public static string BaseUrl { get; private set; }

        public static void Start()
        {
            // Runs on every call and before the lock, because the seed and volume paths below are
            // built from TestEnvironment.Root.
            TestEnvironment.Init();
            lock (startLock)
            {
                if (process == null)
                {
                    // Prefers the fixed port; if 53973 is already bound, PortFree returns false
                    // and the OS-chosen port from FreePort is used.
                    int port = PortFree(53973) ? 53973 : FreePort();
                    string seed = Path.Combine(TestEnvironment.Root, "seed.json");
                    // Seed shape: users[{Username, Password}], gitTokens[{Token, Expiration}],
                    // databaseAdministrators[{Provider, Server, Login, Password}], with Provider
                    // "1" as the tests also send.
                    File.WriteAllText(seed, new JObject(
                        new JProperty("users", new JArray(new JObject(new JProperty("Username", User), new JProperty("Password", Password)))),
                        new JProperty("gitTokens", new JArray(new JObject(new JProperty("Token", GitToken), new JProperty("Expiration", GitTokenExpiration)))),
                        new JProperty("databaseAdministrators", new JArray(new JObject(new JProperty("Provider", "1"), new JProperty("Server", "localhost"),
                            new JProperty("Login", DbLogin), new JProperty("Password", DbPassword))))).ToString());
                    // Arguments are the script path, the seed path, --port and a volume folder
                    // under Root; the paths are quoted so spaces survive.
                    var info = new ProcessStartInfo("python3", "\"" + Path.Combine(TestEnvironment.RepoRoot, "stubs", "services", "services.py") + "\" \"" + seed + "\" --port " + port +
                        " --volume \"" + Path.Combine(TestEnvironment.Root, "volume") + "\"")
                    {
                        UseShellExecute = false,
                        RedirectStandardOutput = true,
                        RedirectStandardError = true
                    };
                    process = Process.Start(info);
                    process.OutputDataReceived += (s, e) => { };
                    process.ErrorDataReceived += (s, e) => { };
                    // The handlers discard every line, but reading asynchronously keeps the
                    // redirected pipes drained so the child never stalls on a full buffer.
                    process.BeginOutputReadLine();
                    process.BeginErrorReadLine();
                    // Kills the child when the test host exits; InvalidOperationException is
                    // swallowed for a process that has already ended.
                    AppDomain.CurrentDomain.ProcessExit += (s, e) => { try { process.Kill(); } catch (InvalidOperationException) { } };
                    AppDomain.CurrentDomain.DomainUnload += (s, e) => { try { process.Kill(); } catch (InvalidOperationException) { } };
                    // Ends in a slash, so routes are appended without a leading one.
                    BaseUrl = "http://localhost:" + port + "/";
                    // Blocks for up to 100 connection attempts, 100 ms apart.
                    WaitUntilListening(port);
                }
                // Rewritten on each call, so a test that changed these URLs gets them reset by the
                // next Start.
                var config = ConfigManager.ConfigInstance;
                config.ProvisioningApiUrl = BaseUrl + "provisioning/api/";
                config.GWAMUrl = BaseUrl + "gwam/";
                // Unlike the other two URLs, this one has no trailing slash.
                config.GitHubApiUrl = BaseUrl + "github";
                config.StatsServer = string.Empty;
            }
        }

        public static SingleWorkspacePreferences Preferences(string workspace)
        {
            return new SingleWorkspacePreferences(workspace) { DotnetDBMngUrl = BaseUrl.TrimEnd('/') };
        }

        /// <summary>
        /// Blocks on the request and parses the body as JSON; GetStringAsync throws on a
        /// non-success status.
        /// </summary>
        public static JToken Get(string route)
        {
            using (var client = new HttpClient())
                return JToken.Parse(client.GetStringAsync(BaseUrl + route).Result);
        }

        /// <summary>
        /// A port counts as free when a loopback listener can bind it; a SocketException means
        /// something else holds it.
        /// </summary>
        static bool PortFree(int port)
        {
            try
            {
                var listener = new TcpListener(IPAddress.Loopback, port);
                listener.Start();
                listener.Stop();
                return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }

        static int FreePort()
        {
            // Port 0 makes the OS pick a free port, which is released right away so the script can
            // bind it.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        static void WaitUntilListening(int port)
        {
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    using (var client = new TcpClient())
                    {
                        client.Connect(IPAddress.Loopback, port);
                        return;
                    }
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
            // Reached only after every attempt was refused.
            throw new InvalidOperationException("The services stand-in did not start on port " + port);
        }
    }
}
