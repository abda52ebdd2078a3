/*
 * Builds a text prompt from the chord chain and the default key, and either sends it to the Gemini
 * generateContent endpoint or copies it to the clipboard and starts another assistant's program.
 * For Gemini, the stored key is decrypted, the prompt is posted with a request for a JSON-only
 * answer, and the reply text goes through loadAnswer. loadAnswer replaces the pad's progression
 * and melody with the answer's chords and melody, then shows its comment in a modeless window. The
 * same prompt is used by the copy and preview menu items. The quick-text box adds typed chord
 * names to the chain, or sends any other text to Gemini as a question.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;

namespace genkhord
{
    public partial class ScratchPad : Form
    {
        /// <summary>
        /// One client is shared by every request of every pad, so all calls go through the same
        /// connection pool.
        /// </summary>
        static readonly HttpClient http = new HttpClient();

        /// <summary> Address of the AI service: the setting GENKHORD_AI_URL, else Google's Gemini API </summary>
        static string aiServiceAddress
        {
            get { return Environment.GetEnvironmentVariable("GENKHORD_AI_URL") ?? "https://generativelanguage.googleapis.com"; }
        }

        /// <summary> The chords of the chain, as "[C] | [G] | [Am]" </summary>
        string progressionText()
        {
            var names = new List<string>();
            // The walk starts at the chain's left end and follows NextChordItem. Capping it at
            // ChordItems.Count names stops it even if the links form a loop.
            for (ChordItem ci = GetLeftEndItem(); ci != null && names.Count < ChordItems.Count; ci = ci.NextChordItem)
            {
                names.Add("[" + ci.ModdedName + "]");
            }
            return string.Join(" | ", names);
        }

        string createPrompt()
        {
            string progression = progressionText();
            // Both the English and the Japanese prompt embed the same progression and key text.
            string key = createKeyItemTitleLong(DefaultKey, DefaultModeIndex);
            return Localizer.T("How about this chord progression? " + progression + ". The key is " + key + ". Please evaluate it and suggest improvements.",
                "このコード進行どう? " + progression + "。キーは" + key + "です。評価して改善点を教えて。");
        }

        /// <summary>
        /// Sends the question to the AI service with the stored key, and loads the progression
        /// and melody of its answer into the pad (unless opinionOnly); its comment is shown.
        /// </summary>
        internal async Task askGemini(string ask, string progression, bool opinionOnly = false)
        {
            string key;
            try
            {
                // ProtectedData with CurrentUser scope only decrypts for the Windows user who
                // encrypted it. A missing, malformed or foreign value throws, and the catch below
                // treats that as "no key set".
                key = Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(Program.GeminiApiKey_Crypt), null, DataProtectionScope.CurrentUser));
            }
            catch
            {
                MessageBox.Show(Localizer.T("Please set Gemini API settings in the menu.", "GeminiのAPI設定をメニューから行ってください。"));
                return;
            }
            // The current progression is added only when the question doesn't already hold it.
            // Prompts from createPrompt already hold it, so it isn't sent twice. The fixed JSON
            // shape that follows is what loadAnswer parses.
            string prompt = ask + "\n" + (ask.Contains(progression) ? "" : Localizer.T("Current progression: ", "今のコード進行: ") + progression + "\n") +
                "Answer in JSON only: {\"comment\": \"your answer\", \"chords\": [{\"name\": \"C\"}], \"melody\": [{\"pitch\": \"C4\", \"duration\": 0.5}]} " +
                "where chords is the whole progression with your suggestion applied and melody is an optional melody over it (duration in seconds).";
            var body = new JObject { ["contents"] = new JArray(new JObject { ["parts"] = new JArray(new JObject { ["text"] = prompt }) }) };
            if (Program.WebSearch)
            {
                // Adding the google_search tool lets the model ground its answer in web results.
                body["tools"] = new JArray(new JObject { ["google_search"] = new JObject() });
            }
            Cursor = Cursors.WaitCursor;
            try
            {
                // TrimEnd('/') keeps a base address given with a trailing slash from producing
                // "//v1beta".
                using (var req = new HttpRequestMessage(HttpMethod.Post, $"{aiServiceAddress.TrimEnd('/')}/v1beta/models/{Program.AiModel}:generateContent"))
                {
                    req.Headers.Add("x-goog-api-key", key);
                    req.Content = new StringContent(body.ToString(), Encoding.UTF8, "application/json");
                    var res = await http.SendAsync(req);
                    string json = await res.Content.ReadAsStringAsync();
                    if (!res.IsSuccessStatusCode)
                    {
                        // On an HTTP error, the raw response body is shown so that the service's
                        // own error message is visible.
                        showAnswer(json);
                        return;
                    }
                    // Each step is null-conditional, so a reply without candidates or parts gives
                    // "" instead of throwing. Text from several parts is joined in order.
                    var parts = JObject.Parse(json)["candidates"]?[0]?["content"]?["parts"];
                    loadAnswer(parts == null ? "" : string.Concat(parts.Select(p => (string)p["text"])), opinionOnly);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                // Setting the cursor back to null here resets the wait cursor whether the call
                // succeeded, failed or returned early.
                Cursor = null;
            }
        }

        void loadAnswer(string answer, bool opinionOnly)
        {
            // The JSON is cut from the first '{' to the last '}', so text around it, such as a
            // code fence, is ignored. For "```json\n{...}\n```", only "{...}" is parsed.
            int a = answer.IndexOf('{'), b = answer.LastIndexOf('}');
            JObject o = null;
            try
            {
                if (a >= 0 && b > a) o = JObject.Parse(answer.Substring(a, b - a + 1));
            }
            catch (Newtonsoft.Json.JsonException)
            {
            }
            // If no braces are found or the JSON doesn't parse, the whole answer is shown as plain
            // text and the pad is left unchanged.
            if (o == null)
            {
                showAnswer(answer);
                return;
            }
            // An empty or missing chords array keeps the current progression, and opinionOnly
            // skips both loads.
            if (!opinionOnly && o["chords"] is JArray chords && chords.Count > 0)
            {
                LoadChordProgression(chords.ToString());
            }
            if (!opinionOnly && o["melody"] is JArray melody && melody.Count > 0)
            {
                LoadMelody(melody.ToString(), bpm);
                // The melody is loaded at the pad's current bpm. The sequencer is brought up
                // through its menu handler so that the melody can be seen.
                if (!showSeq) ShowSeqToolStripMenuItem_Click(this, EventArgs.Empty);
            }
            showAnswer((string)o["comment"] ?? "");
        }

        /// <summary> Shows an answer beside the pad without stopping it </summary>
        void showAnswer(string text)
        {
            // Line ends are first reduced to "\n" and then widened to "\r\n". A multiline TextBox
            // needs "\r\n", and doing it in two steps avoids doubling ones that are already
            // "\r\n".
            var box = new TextBox() { Multiline = true, ReadOnly = true, Dock = DockStyle.Fill, ScrollBars = ScrollBars.Vertical, Text = text.Replace("\r\n", "\n").Replace("\n", "\r\n") };
            var form = new Form() { Text = "AI", ClientSize = new Size(420, 240), StartPosition = FormStartPosition.CenterParent };
            form.Controls.Add(box);
            // Show, not ShowDialog, so the pad stays usable. The window is owned by
            // ParentContainer when there is one, so it stays above it.
            form.Show((IWin32Window)ParentContainer ?? this);
        }

        private void copilotToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The prompt is built once when the menu opens, and each item's handler captures it.
            string prompt = createPrompt();
            var menu = new ContextMenuStrip();
            foreach (string name in new[] { "Gemini", "Copilot", "ChatGPT" })
            {
                // The last assistant used is shown checked.
                var item = new ToolStripMenuItem(name, null, (s, e2) => askAI(name, prompt)) { Checked = name == LastGPT };
                menu.Items.Add(item);
            }
            menu.Show(Cursor.Position);
        }

        /// <summary> Gemini is asked directly; Copilot and ChatGPT get the prompt on the clipboard and are started </summary>
        async void askAI(string name, string prompt)
        {
            // The choice is remembered before any check, so it stays checked even if the ask
            // fails.
            LastGPT = name;
            if (name == "Gemini")
            {
                if (!Program.UseGemini)
                {
                    MessageBox.Show(Localizer.T("Please set Gemini API settings in the menu.", "GeminiのAPI設定をメニューから行ってください。"));
                    return;
                }
                await askGemini(prompt, progressionText());
                return;
            }
            // The clipboard is filled before the executable is checked, so the prompt is available
            // even when no program is set.
            Clipboard.SetText(prompt);
            string exe = name == "Copilot" ? CopilotExe : ChatGPTExe;
            if (string.IsNullOrEmpty(exe))
            {
                MessageBox.Show(Localizer.T("The prompt is on the clipboard. Set " + name + "Exe in the settings to start " + name + ".", "プロンプトをクリップボードにコピーしました。"));
                return;
            }
            try
            {
                Process.Start(exe);
            }
            catch (Exception ex)
            {
                MessageBox.Show(exe + "\n" + ex.Message);
            }
        }

        private void copilot_toolStripButton1_Click(object sender, EventArgs e)
        {
            copilotToolStripMenuItem_Click(sender, e);
        }

        private void copyPromptToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Clipboard.SetText(createPrompt());
        }

        private void toolStripMenuItem29_DropDownOpening(object sender, EventArgs e)
        {
            chatGptPreviewTextBox.Text = createPrompt();
        }

        private void geminiAPISettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowGeminiSettings(this);
        }

        /// <summary>
        /// The user's Gemini key (kept encrypted for this user), model and web search. A blank
        /// key field keeps the stored key.
        /// </summary>
        public static void ShowGeminiSettings(IWin32Window owner)
        {
            using (var form = new Form() { Text = Localizer.T("Gemini API Settings", "Gemini API 設定"), FormBorderStyle = FormBorderStyle.FixedDialog, MaximizeBox = false, MinimizeBox = false, StartPosition = FormStartPosition.CenterParent, ClientSize = new Size(420, 170) })
            {
                var keyBox = new TextBox() { Left = 120, Top = 12, Width = 285, UseSystemPasswordChar = true };
                var model = new ComboBox() { Left = 120, Top = 44, Width = 285, Text = Program.AiModel };
                model.Items.AddRange(new object[] { "gemini-2.5-flash", "gemini-2.5-pro", "gemini-2.0-flash" });
                var web = new CheckBox() { Left = 120, Top = 76, AutoSize = true, Text = Localizer.T("Web search", "ウェブ検索"), Checked = Program.WebSearch };
                // The box starts checked when Gemini is already on or when no key is stored yet.
                var use = new CheckBox() { Left = 120, Top = 100, AutoSize = true, Text = Localizer.T("Use Gemini", "Geminiを使う"), Checked = Program.UseGemini || string.IsNullOrWhiteSpace(Program.GeminiApiKey_Crypt) };
                var ok = new Button() { Left = 240, Top = 132, Text = "OK", DialogResult = DialogResult.OK };
                var cancel = new Button() { Left = 330, Top = 132, Text = Localizer.T("Cancel", "キャンセル"), DialogResult = DialogResult.Cancel };
                form.Controls.AddRange(new Control[] {
                    new Label() { Left = 12, Top = 15, AutoSize = true, Text = Localizer.T("API key", "APIキー") },
                    new Label() { Left = 12, Top = 47, AutoSize = true, Text = Localizer.T("Model", "モデル") },
                    keyBox, model, web, use, ok, cancel });
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                if (form.ShowDialog(owner) != DialogResult.OK) return;
                // A blank key field leaves the stored encrypted key as it is. A new key is
                // trimmed, encrypted for this user and stored as Base64.
                if (keyBox.Text.Trim() != "")
                {
                    Program.GeminiApiKey_Crypt = Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(keyBox.Text.Trim()), null, DataProtectionScope.CurrentUser));
                }
                // A blank model field keeps the previous model.
                if (model.Text.Trim() != "") Program.AiModel = model.Text.Trim();
                Program.WebSearch = web.Checked;
                // Gemini stays off without a stored key, even if the box is checked.
                Program.UseGemini = use.Checked && !string.IsNullOrWhiteSpace(Program.GeminiApiKey_Crypt);
            }
        }

        /// <summary>
        /// Enter: chord names are added after the chain; any other text is a question for the AI
        /// about the pad.
        /// </summary>
        private void quickText_toolStripComboBox1_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only Enter acts. Marking it handled keeps the combo box from taking the key itself.
            if (e.KeyChar != '\r') return;
            e.Handled = true;
            string text = quickText_toolStripComboBox1.Text.Trim();
            if (text == "") return;
            var tokens = text.Split(new[] { ' ', '|', ',' }, StringSplitOptions.RemoveEmptyEntries);
            // The text counts as chords only if every token is a chord name. "C G Am" is added to
            // the chain, while "make it sadder" goes to the AI.
            if (tokens.All(t => M.GetButtonIndexFromChordNameEX(t, true, 0) != null))
            {
                ChordItem last = getChainEnd();
                SaveToUndo();
                // New chords start one default gap right of the chain's end. With no chain, they
                // start at x 70 on chordRowY.
                addChordsFromText(text, last == null ? 70 : last.X + last.Width + ChordItemDefaultXGap, last?.Y ?? chordRowY);
                quickText_toolStripComboBox1.Text = "";
            }
            else if (Program.UseGemini)
            {
                // The key is added to the question. askGemini adds the progression because the
                // typed text doesn't contain it.
                askGemini(text + " " + Localizer.T("The key is ", "キーは") + createKeyItemTitleLong(DefaultKey, DefaultModeIndex) + ".", progressionText());
            }
            else
            {
                MessageBox.Show(Localizer.T("Please set Gemini API settings in the menu.", "GeminiのAPI設定をメニューから行ってください。"));
            }
        }

        /// <summary> Offers sample requests for the AI </summary>
        private void quickText_toolStripComboBox1_MouseDown(object sender, MouseEventArgs e)
        {
            // The samples are filled in only once, while the list is empty. After that, the same
            // eight stay.
            if (quickText_toolStripComboBox1.Items.Count == 0)
            {
                quickText_toolStripComboBox1.Items.AddRange(SamplePrompts.GetRandomPrompts(8).ToArray());
            }
        }

        /// <summary> The box widens to show what it holds </summary>
        private void quickText_toolStripComboBox1_TextChanged(object sender, EventArgs e)
        {
            int w = TextRenderer.MeasureText(quickText_toolStripComboBox1.Text, quickText_toolStripComboBox1.Font).Width + 30;
            // The width is the text's width plus 30, clamped to 70–400. Text measuring 100 px
            // gives 130, and text measuring 500 px gives 400.
            quickText_toolStripComboBox1.Width = Math.Max(70, Math.Min(400, w));
        }
    }
}
