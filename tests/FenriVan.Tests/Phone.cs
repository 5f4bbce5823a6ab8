/*
 * Test base and fixture that run the app in-process on the console platform. Run feeds input lines
 * to the host's MainActivity and captures all it writes. The fixture starts the lexicon server on
 * a free loopback port and points the app at it through FENRIVAN_LEXURL. Preferences go to a
 * per-process temp folder that is deleted before each test.
 */
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using FenriVan.Droid;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FenriVan.Tests
{
    // the app as the host starts it, on the console platform, with its own preferences file
    public abstract class Phone
    {
        static readonly string ConfigHome = Path.Combine(Path.GetTempPath(), "FenriVan.Tests." + Environment.ProcessId);

        /// <summary>
        /// A module initializer runs before any test code, so the first Preferences access already
        /// sees this folder; on Linux, .NET resolves the application-data folder from
        /// XDG_CONFIG_HOME.
        /// </summary>
        [ModuleInitializer]
        internal static void KeepPreferencesApart() => Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", ConfigHome);

        protected Phone()
        {
            if (Directory.Exists(ConfigHome)) Directory.Delete(ConfigHome, true);
        }

        // types the lines into the app under a German UI and returns all that it printed
        protected static string Run(params string[] input)
        {
            var (stdin, stdout, culture) = (Console.In, Console.Out, CultureInfo.CurrentUICulture);
            var output = new StringWriter();
            Console.SetIn(new StringReader(string.Join("\n", input)));
            Console.SetOut(output);
            CultureInfo.CurrentUICulture = new CultureInfo("de-DE");
            // Restoring Console and culture in finally keeps a failing run from leaking into later
            // tests. These are process-wide, which is why test parallelization is disabled above.
            try { new MainActivity().Run(); }
            finally { Console.SetIn(stdin); Console.SetOut(stdout); CultureInfo.CurrentUICulture = culture; }
            return output.ToString();
        }

        protected static string LastPage(string output) => output.Substring(output.LastIndexOf("=== "));
    }

    public sealed class LexServerFixture : IDisposable
    {
        readonly IDisposable _server;

        public LexServerFixture()
        {
            // Binding to port 0 lets the OS choose a free loopback port, which is released again
            // for LexServer to take.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            _server = FenriVan.LexServer.LexServer.Start(port);
            Environment.SetEnvironmentVariable("FENRIVAN_LEXURL", $"http://127.0.0.1:{port}/api/v2/lex/suche/");
        }

        public void Dispose() => _server.Dispose();
    }
}
