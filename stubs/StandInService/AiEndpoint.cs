// STAND-IN AI ENDPOINT: answers the scratchpad's "generateContent" requests (the shape of the
// Gemini API) for runs and tests here, where no AI service can be had. It is not an AI: it reads
// the chords written as [C] | [G] | [Am] in the prompt and works its answer out of them by plain
// rules: "next" appends the chord a fourth above the last one, "position N" swaps chord N for
// its relative major/minor, any other request ends the progression on its first chord. A prompt
// without chords gets I-V-vi-IV (or i-VI-III-VII) in the key it names ("in A minor"), else in C.
// The melody is the root and fifth of each chord. Requests without an x-goog-api-key header are
// refused.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace StandInService
{
    public static class AiEndpoint
    {
        /// <summary> Path prefix of the requests, followed by "{model}:generateContent" </summary>
        public const string PathPrefix = "/v1beta/models/";

        static readonly string[] names = { "C", "Db", "D", "Eb", "E", "F", "Gb", "G", "Ab", "A", "Bb", "B" };

        public static void Handle(HttpListenerContext c)
        {
            if (string.IsNullOrEmpty(c.Request.Headers["x-goog-api-key"]))
            {
                c.Response.StatusCode = 401;
                Program.Reply(c, "{\"error\":{\"message\":\"API key missing\"}}");
                return;
            }
            string body;
            using (var r = new System.IO.StreamReader(c.Request.InputStream, Encoding.UTF8))
            {
                body = r.ReadToEnd();
            }
            var m = Regex.Match(body, "\"text\"\\s*:\\s*\"((?:[^\"\\\\]|\\\\.)*)\"");
            string prompt = m.Success ? Regex.Unescape(m.Groups[1].Value) : "";
            string answer = Answer(prompt);
            Program.Reply(c, Encoding.UTF8.GetBytes("{\"candidates\":[{\"content\":{\"role\":\"model\",\"parts\":[{\"text\":\"" + Escape(answer) + "\"}]}}]}"), "application/json");
        }

        /// <summary> The answer to a prompt, as the JSON text that the prompt asks for </summary>
        public static string Answer(string prompt)
        {
            // the chords of the request; the format example in the prompt ({"name": "C"}) is not one
            var chords = Regex.Matches(prompt, @"\[([A-G][^\]\s]*)\]").Cast<Match>().Select(a => a.Groups[1].Value).ToList();
            string comment;
            if (chords.Count == 0)
            {
                var key = Regex.Match(prompt, @"\b([A-G])([#♯b♭]?) ?(major|minor|Major)\b");
                int tonic = key.Success ? Root(key.Groups[1].Value + key.Groups[2].Value) : 0;
                bool minor = key.Success && key.Groups[3].Value == "minor";
                chords = minor
                    ? new[] { 0, 8, 3, 10 }.Select((d, i) => names[(tonic + d) % 12] + (i == 0 ? "m" : "")).ToList()
                    : new[] { 0, 7, 9, 5 }.Select((d, i) => names[(tonic + d) % 12] + (i == 2 ? "m" : "")).ToList();
                comment = "A four-chord progression in " + names[tonic] + (minor ? " minor" : " major") + ".";
            }
            else if (Regex.IsMatch(prompt, @"\bnext\b", RegexOptions.IgnoreCase))
            {
                string last = chords[chords.Count - 1];
                string next = names[(Root(last) + 5) % 12] + Quality(chords[0]);
                chords.Add(next);
                comment = next + " follows " + last + " a fourth up.";
            }
            else if (Regex.Match(prompt, @"position (\d+)") is Match pos && pos.Success && int.Parse(pos.Groups[1].Value) - 1 < chords.Count)
            {
                int i = int.Parse(pos.Groups[1].Value) - 1;
                string old = chords[i];
                chords[i] = Quality(old).StartsWith("m") && !Quality(old).StartsWith("maj")
                    ? names[(Root(old) + 3) % 12]
                    : names[(Root(old) + 9) % 12] + "m";
                comment = chords[i] + " is the relative of " + old + ".";
            }
            else
            {
                string last = chords[chords.Count - 1];
                if (last != chords[0]) chords.Add(chords[0]);
                comment = "The progression has " + (chords.Count) + " chords and now ends on " + chords[0] + ", where it began.";
            }
            var melody = chords.SelectMany(ch => new[] { Root(ch), Root(ch) + 7 })
                .Select(k => "{\"pitch\":\"" + names[k % 12] + (4 + k / 12) + "\",\"duration\":1.0}");
            return "{\"comment\":\"" + Escape(comment) + "\",\"chords\":[" + string.Join(",", chords.Select(ch => "{\"name\":\"" + Escape(ch) + "\"}")) +
                "],\"melody\":[" + string.Join(",", melody) + "]}";
        }

        /// <summary> Pitch class of a chord's root, as in "F#m7" = 6 </summary>
        static int Root(string chord)
        {
            int r = "C D EF G A B".IndexOf(chord[0]);
            if (chord.Length > 1 && (chord[1] == '#' || chord[1] == '♯')) r++;
            if (chord.Length > 1 && (chord[1] == 'b' || chord[1] == '♭')) r--;
            return (r + 12) % 12;
        }

        /// <summary> What follows the root, as in "F#m7" = "m7" </summary>
        static string Quality(string chord)
        {
            int n = chord.Length > 1 && "#♯b♭".IndexOf(chord[1]) >= 0 ? 2 : 1;
            return chord.Substring(n).Split('/')[0];
        }

        static string Escape(string s)
        {
            var sb = new StringBuilder();
            foreach (char ch in s)
            {
                if (ch == '"' || ch == '\\') sb.Append('\\').Append(ch);
                else if (ch < ' ') sb.AppendFormat("\\u{0:x4}", (int)ch);
                else sb.Append(ch);
            }
            return sb.ToString();
        }
    }
}
