// Stand-in for the lexicon server (not reachable from here): answers GET /api/v2/lex/suche/{term}/ from its embedded lex.json.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace FenriVan.LexServer
{
    public sealed class LexServer : IDisposable
    {
        const string Prefix = "/api/v2/lex/suche/";
        const string None = "{\"Canform\":\"Keine Einträge gefunden\",\"CanformPlus\":\"Keine Einträge gefunden\"}";

        readonly HttpListener listener = new HttpListener();
        readonly List<(string Canform, string Json)> entries = new List<(string, string)>();

        LexServer(int port)
        {
            using (var stream = typeof(LexServer).Assembly.GetManifestResourceStream("lex.json"))
            using (var doc = JsonDocument.Parse(stream))
                foreach (var e in doc.RootElement.EnumerateArray())
                    entries.Add((e.GetProperty("Canform").GetString(), e.GetRawText()));
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
        }

        public static LexServer Start(int port)
        {
            var server = new LexServer(port);
            Task.Run(server.Serve);
            return server;
        }

        async Task Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try { context = await listener.GetContextAsync(); }
                catch (Exception) when (!listener.IsListening) { return; }
                _ = Task.Run(() => Answer(context));
            }
        }

        void Answer(HttpListenerContext context)
        {
            var response = context.Response;
            var path = context.Request.RawUrl.Split('?')[0];
            var term = path.Length > Prefix.Length + 1 && path.StartsWith(Prefix) && path.EndsWith("/") ? Uri.UnescapeDataString(path.Substring(Prefix.Length, path.Length - Prefix.Length - 1)) : null;
            if (context.Request.HttpMethod != "GET" || term == null || term.Contains('/'))
                response.StatusCode = 404;
            else
            {
                var found = entries.Where(e => e.Canform != null && e.Canform.Contains(term, StringComparison.OrdinalIgnoreCase)).Select(e => e.Json).ToList();
                var body = Encoding.UTF8.GetBytes("[" + (found.Count > 0 ? string.Join(",", found) : None) + "]");
                response.ContentType = "application/json; charset=utf-8";
                response.ContentLength64 = body.Length;
                response.OutputStream.Write(body, 0, body.Length);
            }
            response.Close();
        }

        public void Dispose() => listener.Close();

        public static void Main(string[] args)
        {
            using (Start(int.Parse(args[0])))
                Thread.Sleep(Timeout.Infinite);
        }
    }
}
