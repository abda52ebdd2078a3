using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace genkhord.Controls
{
    public partial class SeqControl : UserControl
    {
        const string clipHeader = "!gkNotes/";

        readonly List<Note> seekingNotes = new List<Note>();

        Timer zoomTimer;
        ZoomModes zoomMode = ZoomModes.Default;
        ZoomAnimationTarget zoomFrom, zoomTo, zoomSaved;
        int zoomFrame;
        const int zoomFrames = 8;

        /// <summary> The selected notes, or all notes when none is selected </summary>
        private List<Note> targets()
        {
            var sel = Notes.Where(a => a.IsSelected).ToList();
            return sel.Count > 0 ? sel : Notes.ToList();
        }

        /// <summary> Applies a tool to the target notes as one undoable step </summary>
        private void edit(Action<List<Note>> tool, List<Note> ns = null)
        {
            ns = ns ?? targets();
            if (ns.Count == 0) return;
            saveUndo();
            tool(ns);
            afterEdit();
        }

        // ---- lengths and shapes ----

        private void longButton_MouseDown(object sender, MouseEventArgs e)
        {
            edit(ns => ns.ForEach(n => n.Len += snapTick));
        }

        private void shortButton_MouseDown(object sender, MouseEventArgs e)
        {
            edit(ns => ns.Where(n => n.Len > snapTick).ToList().ForEach(n => n.Len -= snapTick));
        }

        /// <summary> Double: twice as long and twice as far from the start of the targets </summary>
        private void doubleButton_MouseDown(object sender, MouseEventArgs e)
        {
            edit(ns =>
            {
                int left = ns.Min(a => a.Tick);
                ns.ForEach(n => { n.Tick = left + (n.Tick - left) * 2; n.Len *= 2; });
            });
        }

        private void halfButton_MouseDown(object sender, MouseEventArgs e)
        {
            edit(ns =>
            {
                int left = ns.Min(a => a.Tick);
                ns.ForEach(n => { n.Tick = left + (n.Tick - left) / 2; n.Len = Math.Max(1, n.Len / 2); });
            });
        }

        /// <summary> Reverse: mirrored in time within the span of the targets </summary>
        private void reverseButton_MouseDown(object sender, MouseEventArgs e)
        {
            edit(ns =>
            {
                int left = ns.Min(a => a.Tick), right = ns.Max(a => a.TickEnd);
                ns.ForEach(n => n.Tick = left + right - n.TickEnd);
            });
        }

        /// <summary> Invert: mirrored in pitch between the highest and the lowest target </summary>
        private void invertButton_MouseDown(object sender, MouseEventArgs e)
        {
            edit(ns =>
            {
                int top = ns.Max(a => a.Key), bottom = ns.Min(a => a.Key);
                ns.ForEach(n => n.Key = top + bottom - n.Key);
            });
        }

        private void split(Note n, int parts)
        {
            int len = n.Len / parts;
            if (len < 1) return;
            for (int i = parts - 1; i >= 1; i--)
            {
                var d = Note.Duplicate(n);
                d.Tick = n.Tick + len * i;
                d.Len = i == parts - 1 ? n.Len - len * i : len;
                d.IsSelected = n.IsSelected;
                d.IsEnabled = n.IsEnabled;
                Notes.Add(d);
            }
            n.Len = len;
        }

        private void divButton_MouseDown(object sender, MouseEventArgs e)
        {
            edit(ns => ns.ForEach(n => split(n, 2)));
        }

        /// <summary> Tuplet: each target becomes three equal notes </summary>
        private void TupletButton_Click(object sender, EventArgs e)
        {
            edit(ns => ns.ForEach(n => split(n, 3)));
        }

        /// <summary> Tie: the selected notes of one pitch become one note from the first start to the last end </summary>
        private void tieButton_MouseDown(object sender, MouseEventArgs e)
        {
            edit(ns =>
            {
                foreach (var g in ns.GroupBy(a => new { a.Key, a.Chan }).Where(a => a.Count() > 1))
                {
                    var first = g.OrderBy(a => a.Tick).First();
                    first.Len = g.Max(a => a.TickEnd) - first.Tick;
                    Notes.RemoveAll(a => a != first && g.Contains(a));
                }
            }, Notes.Where(a => a.IsSelected).ToList());
        }

        internal static void Quantize(Note n, int snap)
        {
            int t1 = (int)Math.Floor((double)n.Tick / snap + 0.5) * snap;
            int t2 = (int)Math.Floor((double)n.TickEnd / snap + 0.5) * snap;
            n.Tick = t1;
            n.Len = Math.Max(snap, t2 - t1);
        }

        /// <summary> Quantize: start and end to the nearest snap step, at least one step long </summary>
        private void quantizeButton_MouseDown(object sender, MouseEventArgs e)
        {
            edit(ns => ns.ForEach(n => Quantize(n, snapTick)));
        }

        /// <summary> Repeat: a copy of the targets right after their span (in whole snap steps), selected </summary>
        private void duplicateButton_MouseDown(object sender, MouseEventArgs e)
        {
            edit(ns =>
            {
                noteRange.Update(ns, Rectangle.Empty, snapTick);
                int span = noteRange.rightTick - noteRange.leftTick;
                foreach (var n in ns)
                {
                    var d = Note.Duplicate(n);
                    d.Tick += span;
                    d.IsEnabled = n.IsEnabled;
                    d.IsSelected = true;
                    n.IsSelected = false;
                    Notes.Add(d);
                }
            });
        }

        private void clearNoteButton_MouseDown(object sender, MouseEventArgs e)
        {
            edit(ns => Notes.Clear(), Notes.ToList());
        }

        // ---- fitting to chords and scale ----

        /// <summary> Fit chord➔note: each target moves to the nearest tone of the chord it starts under </summary>
        private void downButton_MouseDown(object sender, MouseEventArgs e)
        {
            rebuildChordBits();
            edit(ns => ns.ForEach(n => n.Key = NearestKey(n.Key, chordBitAt(n.Tick)?.Bits ?? 0)));
        }

        private void fit2scaleButton_MouseDown(object sender, MouseEventArgs e)
        {
            uint bits = ScaleBits(scaleKey, scaleIndex);
            edit(ns => ns.ForEach(n => n.Key = NearestKey(n.Key, bits)));
        }

        /// <summary>
        /// Fit note➔chord: each chord under the target notes becomes the chord of the scale (3 or 4
        /// tones, root position) that covers most note length; the chord stays on a tie, and among
        /// the others fewer tones win.
        /// </summary>
        private void upButton_MouseDown(object sender, MouseEventArgs e)
        {
            var pad = Pad;
            if (pad == null) return;
            rebuildChordBits();
            var ns = targets().Where(a => a.IsEnabled && a.Chan != HarmonyChan).ToList();
            var cbs = chordBits.Where(cb => !cb.ChordItem.IsNoChord && ns.Any(n => n.Tick < cb.TickEnd && cb.Tick < n.TickEnd)).ToList();
            if (cbs.Count == 0) return;
            pad.SaveToUndo(true);
            foreach (var cb in cbs)
            {
                int root, chord;
                if (!bestChord(cb, ns, out root, out chord)) continue;
                var ci = cb.ChordItem;
                int offset = Util.regularkey(ci.ModdedKey - ci.Key);
                ci.Key = Util.regularkey(root - offset);
                ci.Chord = chord;
                ci.Vector = M.ChordStructs[chord].Vector;
                ci.BassVector = 0;
                ci.Bass = 36 + ci.Key;
                pad.modItem(ci);
            }
            pad.IsDirty = true;
            pad.UpdateTitle(true);
            pad.Invalidate(true);
            UpdateDisplay();
        }

        private bool bestChord(ChordBit cb, List<Note> ns, out int root, out int chord)
        {
            root = cb.ChordItem.ModdedKey;
            chord = cb.ChordItem.Chord;
            // note length per pitch class under the chord
            var w = new int[12];
            foreach (var n in ns)
            {
                int o = Math.Min(n.TickEnd, cb.TickEnd) - Math.Max(n.Tick, cb.Tick);
                if (o > 0) w[Util.regularkey(n.Key)] += o;
            }
            Func<uint, int> score = bits => Enumerable.Range(0, 12).Where(k => hasKey(bits, k)).Sum(k => w[k]);
            int best = score(chordToneBits(root, chord)), bestCount = 0;
            bool found = false;
            for (int c = 0; c < M.ChordStructs.Count; c++)
            {
                int count = M.ChordList_12_0[c].Count();
                if (M.ChordStructs[c].bassVector != 0 || count < 3 || count > 4) continue;
                for (int r = 0; r < 12; r++)
                {
                    int k = Util.regularkey(scaleKey + r);
                    uint bits = chordToneBits(k, c);
                    if ((bits & ~cb.ToneBits) != 0) continue;
                    int s = score(bits);
                    if (s > best || (s == best && found && count < bestCount))
                    {
                        best = s;
                        bestCount = count;
                        root = k;
                        chord = c;
                        found = true;
                    }
                }
            }
            return found;
        }

        // ---- generation ----

        /// <summary> The span of the chords selected on the pad, else the whole chord timeline (else four bars) </summary>
        private void diceSpan(out int t0, out int t1)
        {
            var sel = chordBits.Where(cb => cb.ChordItem.IsSelected).ToList();
            if (sel.Count == 0) sel = chordBits;
            t0 = sel.Count > 0 ? sel.Min(cb => cb.Tick) : 0;
            t1 = sel.Count > 0 ? sel.Max(cb => cb.TickEnd) : Timebase * 16;
        }

        /// <summary> Generate, by the input mode: a new melody (Normal), the gaps filled (Random Fill), harmony added (Random Harmony) </summary>
        private void diceButton_MouseDown(object sender, MouseEventArgs e)
        {
            rebuildChordBits();
            int t0, t1;
            diceSpan(out t0, out t1);
            saveUndo();
            ClearSelection();
            switch (inputMode)
            {
                case InputModes.Harmony:
                    harmonize(t0, t1);
                    break;
                case InputModes.GenerativeFill:
                    fill(t0, t1, (int)Math.Round(centerKey_d));
                    break;
                default:
                    Notes.RemoveAll(a => a.Chan != HarmonyChan && t0 <= a.Tick && a.Tick < t1);
                    fill(t0, t1, (int)Math.Round(centerKey_d));
                    break;
            }
            afterEdit();
        }

        /// <summary>
        /// Random Fill: the gaps between normal notes in [t0, t1) get random notes, moving by at
        /// most 5 semitones from the last one and staying within 9 of the first; on a beat a chord
        /// tone, elsewhere a scale tone that is not an avoid tone.
        /// </summary>
        private void fill(int t0, int t1, int key)
        {
            var rnd = Util.Random;
            int lo = key - 9, hi = key + 9;
            int[] lens = { 1, 2, 2, 4 };
            int unit = Math.Max(snapTick, 120);
            int t = t0;
            while (t < t1)
            {
                var busy = Notes.FirstOrDefault(a => a.Chan != HarmonyChan && a.Tick <= t && t < a.TickEnd);
                if (busy != null)
                {
                    t = busy.TickEnd;
                    continue;
                }
                int next = Notes.Where(a => a.Chan != HarmonyChan && a.Tick > t).Select(a => a.Tick).DefaultIfEmpty(t1).Min();
                int len = Math.Min(unit * lens[rnd.Next(lens.Length)], Math.Min(t1, next) - t);
                var cb = chordBitAt(t);
                uint bits = cb == null ? ScaleBits(scaleKey, scaleIndex)
                    : (t % Timebase == 0 && cb.Bits != 0) ? cb.Bits : cb.ToneBits & ~cb.AvoidBits;
                var keys = Enumerable.Range(key - 5, 11).Where(k => lo <= k && k <= hi && hasKey(bits, k)).ToList();
                if (keys.Count > 0) key = keys[rnd.Next(keys.Count)];
                Notes.Add(new Note(key, t, len) { IsSelected = true });
                t += len;
            }
        }

        /// <summary> Random Harmony: each normal note in [t0, t1) without a harmony gets a random chord tone 3 to 9 semitones below </summary>
        private void harmonize(int t0, int t1)
        {
            var rnd = Util.Random;
            foreach (var n in Notes.Where(a => a.Chan != HarmonyChan && a.IsEnabled && t0 <= a.Tick && a.Tick < t1).ToList())
            {
                if (Notes.Any(a => a.Chan == HarmonyChan && a.Tick == n.Tick)) continue;
                var cb = chordBitAt(n.Tick);
                uint bits = cb != null && cb.Bits != 0 ? cb.Bits : ScaleBits(scaleKey, scaleIndex);
                var keys = Enumerable.Range(n.Key - 9, 7).Where(k => k >= 0 && hasKey(bits, k)).ToList();
                if (keys.Count == 0) continue;
                Notes.Add(new Note(keys[rnd.Next(keys.Count)], n.Tick, n.Len, HarmonyChan) { IsSelected = true });
            }
        }

        // ---- modes and settings ----

        private void normalCheckBox_MouseDown(object sender, MouseEventArgs e)
        {
            InputMode = InputModes.Normal;
        }

        private void generativeFillCheckBox_MouseDown(object sender, MouseEventArgs e)
        {
            InputMode = InputModes.GenerativeFill;
        }

        private void harmonyCheckBox_MouseDown(object sender, MouseEventArgs e)
        {
            InputMode = InputModes.Harmony;
        }

        private void snapCheckBox_MouseDown(object sender, MouseEventArgs e)
        {
            snapCheckBox.Checked = IsSnapStatic = !IsSnapStatic;
        }

        private void freeMoveCheckBox_MouseDown(object sender, MouseEventArgs e)
        {
            freeMoveCheckBox.Checked = IsSeqFreeMoving = !IsSeqFreeMoving;
        }

        private void scaleColorCheckBox_MouseDown(object sender, MouseEventArgs e)
        {
            scaleColorCheckBox.Checked = IsScaleColorStatic = !IsScaleColorStatic;
            invalidateAll();
        }

        ContextMenuStrip snapMenu;

        private void snapTickButton_MouseDown(object sender, MouseEventArgs e)
        {
            if (snapMenu == null)
            {
                snapMenu = new ContextMenuStrip(components);
                foreach (var q in qts)
                {
                    var item = new ToolStripMenuItem(q.Label) { Tag = q.Tick };
                    item.Click += (s, e2) => { snapTick = q.Tick; snapTickButton.Text = q.Label; invalidateAll(); };
                    snapMenu.Items.Add(item);
                }
            }
            foreach (ToolStripMenuItem item in snapMenu.Items)
            {
                item.Checked = (int)item.Tag == snapTick;
            }
            snapMenu.Show(snapTickButton, 0, snapTickButton.Height);
        }

        private void scaleButton_MouseDown(object sender, MouseEventArgs e)
        {
            var menu = new ContextMenuStrip();
            for (int k = 0; k < 12; k++)
            {
                var keyItem = new ToolStripMenuItem(M.keyName[k]) { Checked = k == scaleKey };
                for (int i = 0; i < genkhord.Scale.ModeNames.Length; i++)
                {
                    int key = k, index = i;
                    var item = new ToolStripMenuItem(genkhord.Scale.ModeNames[i]) { Checked = k == scaleKey && i == scaleIndex };
                    item.Click += (s, e2) => { ScaleKey = key; ScaleIndex = index; Pad?.UpdateTitle(true); };
                    keyItem.DropDownItems.Add(item);
                }
                menu.Items.Add(keyItem);
            }
            menu.Show(scaleButton, new Point(0, 0), ToolStripDropDownDirection.AboveRight);
        }

        // ---- note menu ----

        /// <summary> Mute: the targets are muted, or unmuted when all are muted already </summary>
        private void enableToolStripMenuItem_Click(object sender, EventArgs e)
        {
            edit(ns =>
            {
                bool mute = ns.Any(a => a.IsEnabled);
                ns.ForEach(n => n.IsEnabled = !mute);
            }, Notes.Where(a => a.IsSelected).ToList());
        }

        private void quantizeQToolStripMenuItem_Click(object sender, EventArgs e)
        {
            quantizeButton_MouseDown(sender, null);
        }

        private void tieToolStripMenuItem_Click(object sender, EventArgs e)
        {
            tieButton_MouseDown(sender, null);
        }

        private void divideToolStripMenuItem_Click(object sender, EventArgs e)
        {
            divButton_MouseDown(sender, null);
        }

        private void duplicateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            duplicateButton_MouseDown(sender, null);
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var ns = Notes.Where(a => a.IsSelected).ToList();
            if (ns.Count == 0) return;
            int left = (int)Math.Floor((double)ns.Min(a => a.Tick) / snapTick) * snapTick;
            Clipboard.SetText(clipHeader + string.Concat(ns.Select(a => a.Serialize(-left))));
        }

        private void cutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            copyToolStripMenuItem_Click(sender, e);
            deleteNotes();
        }

        /// <summary> Pastes copied notes at the last click on the roll, selected </summary>
        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string s = Clipboard.GetText();
            if (!s.StartsWith(clipHeader)) return;
            var list = new List<Note>();
            foreach (var rec in s.Substring(clipHeader.Length).Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var n = new Note();
                if (n.Deserialize(rec))
                {
                    n.Tick += pasteTick;
                    list.Add(n);
                }
            }
            if (list.Count > 0) addNotes(list);
        }

        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            deleteNotes();
        }

        /// <summary> The harmony notes (Chan 1) or the normal notes among the targets </summary>
        private List<Note> targets(bool harmony)
        {
            return targets().Where(a => (a.Chan == HarmonyChan) == harmony).ToList();
        }

        private void deleteHamonyNoteToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            edit(ns => Notes.RemoveAll(ns.Contains), targets(true));
        }

        private void transformToNomalNoteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            edit(ns => ns.ForEach(n => n.Chan = 0), targets(true));
        }

        private void deleteNormalNoteToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            edit(ns => Notes.RemoveAll(ns.Contains), targets(false));
        }

        private void transformToHamonyNoteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            edit(ns => ns.ForEach(n => n.Chan = HarmonyChan), targets(false));
        }

        // ---- play ----

        /// <summary> ▶ starts the pad's play (chords and melody) from its play start, or stops it </summary>
        private void playButton_MouseDown(object sender, MouseEventArgs e)
        {
            Pad?.AutoPlayAsync(true);
        }

        /// <summary> Velocity of the melody: full up to the middle of the chord:melody balance knob, less toward the chord end </summary>
        public int MelodyVelocity
        {
            get { return (int)Math.Round(127 * Math.Min(1, 2 * balanceWheelPot.Value)); }
        }

        /// <summary> Velocity of the chords beside the melody: as set (-1) up to the middle of the knob, less toward the melody end </summary>
        public int ChordVelocity
        {
            get
            {
                double v = balanceWheelPot.Value;
                return v <= 0.5 ? -1 : (int)Math.Round(MainForm.SubConfig.velocity * 2 * (1 - v));
            }
        }

        /// <summary> While seeking, the notes under the tick sound and the others stop </summary>
        private void soundNotesAt(int tick)
        {
            if (M == null) return;
            var now = Notes.Where(a => a.IsEnabled && a.Tick <= tick && tick < a.TickEnd).ToList();
            foreach (var n in seekingNotes.Except(now).ToList())
            {
                M.NoteOff(n.Key, M.MelodyMidiCh);
                seekingNotes.Remove(n);
            }
            foreach (var n in now.Except(seekingNotes).ToList())
            {
                M.NoteOn(n.Key, MelodyVelocity, M.MelodyMidiCh);
                seekingNotes.Add(n);
            }
        }

        // ---- zoom and focus ----

        ZoomAnimationTarget currentView()
        {
            return new ZoomAnimationTarget { keyheight_d = keyHeight_d, deltatick = Timebase / qwidth_d, tick = leftTick, centerkey_d = centerKey_d, rect = pictureBox1.ClientRectangle };
        }

        void applyView(ZoomAnimationTarget v)
        {
            KeyHeight_d = v.keyheight_d;
            Qwidth_d = Timebase / v.deltatick;
            LeftTick = (int)Math.Round(v.tick);
            CenterKey_d = v.centerkey_d;
        }

        /// <summary> Horizontal zoom about the middle of the roll </summary>
        private void zoomX(double factor)
        {
            zoomMode = ZoomModes.Default;
            int mid = x2tick(pictureBox1.Width / 2);
            Qwidth_d = qwidth_d * factor;
            LeftTick = mid - (int)(pictureBox1.Width / 2 * Timebase / qwidth_d);
        }

        private void button_xm_MouseDown(object sender, MouseEventArgs e)
        {
            zoomX(1 / 1.25);
        }

        private void button_xp_MouseDown(object sender, MouseEventArgs e)
        {
            zoomX(1.25);
        }

        private void button_ym_MouseDown(object sender, MouseEventArgs e)
        {
            zoomMode = ZoomModes.Default;
            KeyHeight_d = keyHeight_d / 1.25;
        }

        private void button_yp_MouseDown(object sender, MouseEventArgs e)
        {
            zoomMode = ZoomModes.Default;
            KeyHeight_d = keyHeight_d * 1.25;
        }

        /// <summary> Focus: zooms to the targets (else the chords), and back to the earlier view when pressed again </summary>
        private void button_fit_MouseDown(object sender, MouseEventArgs e)
        {
            if (zoomMode == ZoomModes.Zoomed)
            {
                startZoom(zoomSaved, ZoomModes.ZoomOut);
                return;
            }
            zoomSaved = currentView();
            rebuildChordBits();
            var ns = targets();
            int t0 = 0, t1 = chordBits.Count > 0 ? chordBits[chordBits.Count - 1].TickEnd : Timebase * 16, k0 = 60, k1 = 72;
            if (ns.Count > 0)
            {
                t0 = ns.Min(a => a.Tick);
                t1 = ns.Max(a => a.TickEnd);
                k0 = ns.Min(a => a.Key);
                k1 = ns.Max(a => a.Key);
            }
            var v = new ZoomAnimationTarget
            {
                deltatick = (t1 - t0 + Timebase) / (double)Math.Max(1, pictureBox1.Width),
                tick = t0 - Timebase / 2,
                keyheight_d = Math.Max(1, pictureBox1.Height) / (k1 - k0 + 5.0),
                centerkey_d = (k0 + k1) / 2.0,
            };
            startZoom(v, ZoomModes.ZoomIn);
        }

        void startZoom(ZoomAnimationTarget to, ZoomModes m)
        {
            zoomFrom = currentView();
            zoomTo = to;
            zoomFrame = 0;
            zoomMode = m;
            zoomTimer.Start();
        }

        private void zoomTimer_Tick(object sender, EventArgs e)
        {
            if (++zoomFrame >= zoomFrames)
            {
                finishZoom();
                return;
            }
            double r = (double)zoomFrame / zoomFrames;
            Func<double, double, double> mix = (a, b) => a + (b - a) * r;
            applyView(new ZoomAnimationTarget
            {
                keyheight_d = mix(zoomFrom.keyheight_d, zoomTo.keyheight_d),
                deltatick = mix(zoomFrom.deltatick, zoomTo.deltatick),
                tick = mix(zoomFrom.tick, zoomTo.tick),
                centerkey_d = mix(zoomFrom.centerkey_d, zoomTo.centerkey_d),
            });
        }

        void finishZoom()
        {
            zoomTimer.Stop();
            applyView(zoomTo);
            zoomMode = zoomMode == ZoomModes.ZoomIn ? ZoomModes.Zoomed : ZoomModes.Default;
        }

        // ---- lyrics ----

        /// <summary> The words of the lyrics box, split at spaces, go one by one to the sounding normal notes in time order </summary>
        private void assignLyrics()
        {
            var words = lyrics_textBox.Text.Split(new[] { ' ', '　', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            int i = 0;
            foreach (var n in Notes.OrderBy(a => a.Tick).ThenByDescending(a => a.Key))
            {
                bool takes = n.IsEnabled && n.Chan != HarmonyChan && i < words.Length;
                n.TextIndex = takes ? i : -1;
                n.Text = takes ? words[i++] : null;
            }
        }

        private void lyrics_textBox_TextChanged(object sender, EventArgs e)
        {
            assignLyrics();
            if (lyrics_textBox.Focused)
            {
                Pad?.UpdateTitle(true);
            }
            pictureBox1.Invalidate();
        }

        /// <summary> Asks the pad's AI service about the lyrics over the pad's chord progression </summary>
        private async void lyricChatButton_Click(object sender, EventArgs e)
        {
            var pad = Pad;
            if (pad == null || string.IsNullOrWhiteSpace(LyricsText)) return;
            if (!Program.UseGemini)
            {
                MessageBox.Show(Localizer.T("Please set Gemini API settings in the menu.", "GeminiのAPI設定をメニューから行ってください。"));
                return;
            }
            rebuildChordBits();
            string progression = string.Join(" | ", chordBits.Select(a => "[" + a.ChordItem.ModdedName + "]"));
            string ask = Localizer.T(
                $"What do you think of these lyrics? \"{LyricsText}\" They are sung over the chord progression {progression}. If you have any suggestions for improvement, please let me know.",
                $"この歌詞について意見を聞かせて。「{LyricsText}」コード進行は{progression}です。改善点があれば教えて。");
            await pad.askGemini(ask, progression, true);
        }
    }
}
