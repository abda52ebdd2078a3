// STAND-IN SERVICE: a small local HTTP service for runs and tests here, standing in for the
// services that the program asks over the network and that can't be had here (the update
// service behind About, the AI service behind the scratchpad's questions). It listens on this
// machine only.
//   StandInService.exe [prefix] [releases folder]
//   prefix: default STANDIN_PREFIX or http://localhost:8765/ (point GENKHORD_UPDATE_URL at <prefix>update/
//   and GENKHORD_AI_URL at the prefix)
//   releases folder: default STANDIN_RELEASES or "releases" beside the exe; it holds the files that
//   the update service offers, named <name>-<version>.<ext> (e.g. genkhord-1.0.1.zip).
// Requests are dispatched by path through Routes; a new endpoint is one more entry there.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

namespace StandInService
{
    public static class Program
    {
        public static string ReleasesDir = Environment.GetEnvironmentVariable("STANDIN_RELEASES")
            ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "releases");

        /// <summary> Request handlers by path; a path ending in "/" also takes the paths below it </summary>
        public static readonly Dictionary<string, Action<HttpListenerContext>> Routes = new Dictionary<string, Action<HttpListenerContext>>
        {
            // the highest version offered
            ["/update/version"] = c => Reply(c, LatestRelease()?.Item2.ToString()),
            // the file of that version
            ["/update/latest"] = c =>
            {
                string path = LatestRelease()?.Item1;
                if (path == null) { Reply(c, null); return; }
                c.Response.AddHeader("Content-Disposition", "attachment; filename=\"" + Path.GetFileName(path) + "\"");
                Reply(c, File.ReadAllBytes(path), "application/octet-stream");
            },
            // the AI service of the scratchpad
            [AiEndpoint.PathPrefix] = AiEndpoint.Handle,
        };

        public static void Main(string[] args)
        {
            if (args.Length > 1) ReleasesDir = args[1];
            string prefix = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("STANDIN_PREFIX") ?? "http://localhost:8765/";
            Start(prefix);
            Console.WriteLine("StandInService listening on " + prefix + ", releases in " + ReleasesDir);
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary> Starts serving on the prefix (e.g. http://localhost:8765/) in the background </summary>
        public static HttpListener Start(string prefix)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext c;
                    try { c = listener.GetContext(); } catch (Exception) { break; }
                    ThreadPool.QueueUserWorkItem(_ => Handle(c));
                }
            }) { IsBackground = true }.Start();
            return listener;
        }

        static void Handle(HttpListenerContext c)
        {
            try
            {
                // an exact path, else the longest route ending in "/" that the path starts with
                string path = c.Request.Url.AbsolutePath;
                if (!Routes.TryGetValue(path, out var handler))
                {
                    handler = Routes.Where(r => r.Key.EndsWith("/") && path.StartsWith(r.Key))
                        .OrderByDescending(r => r.Key.Length).Select(r => r.Value).FirstOrDefault();
                }
                if (handler != null) handler(c);
                else Reply(c, null);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                c.Response.StatusCode = 500;
            }
            finally
            {
                c.Response.Close();
            }
        }

        /// <summary> Writes a text answer; null answers 404 </summary>
        public static void Reply(HttpListenerContext c, string text)
        {
            if (text == null) { c.Response.StatusCode = 404; return; }
            Reply(c, Encoding.UTF8.GetBytes(text), "text/plain; charset=utf-8");
        }

        public static void Reply(HttpListenerContext c, byte[] body, string contentType)
        {
            c.Response.ContentType = contentType;
            c.Response.ContentLength64 = body.Length;
            c.Response.OutputStream.Write(body, 0, body.Length);
        }

        /// <summary> The file with the highest version in the releases folder, with that version </summary>
        static Tuple<string, Version> LatestRelease()
        {
            if (!Directory.Exists(ReleasesDir)) return null;
            return Directory.GetFiles(ReleasesDir)
                .Select(f => Tuple.Create(f, releaseVersion(f)))
                .Where(t => t.Item2 != null)
                .OrderByDescending(t => t.Item2)
                .FirstOrDefault();
        }

        /// <summary> The version in a name such as genkhord-1.0.1.zip, or null </summary>
        static Version releaseVersion(string path)
        {
            string name = Path.GetFileName(path);
            int dash = name.LastIndexOf('-');
            if (dash < 0) return null;
            string rest = name.Substring(dash + 1);
            // the version is the longest leading run of digits and dots, less a trailing dot
            string digits = new string(rest.TakeWhile(ch => char.IsDigit(ch) || ch == '.').ToArray()).TrimEnd('.');
            return Version.TryParse(digits, out Version v) ? v : null;
        }
    }
}
