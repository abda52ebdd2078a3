/*
 * Editing commands of the scratch pad, run from its menus and toolbar: key frames and the pad's
 * key and mode, adding diatonic or random chords, substituting and splitting chords, the
 * clipboard, and a few display toggles. Most commands take an undo snapshot with SaveToUndo before
 * touching ChordItems or KeyItems, then refresh the title and the display. Every key or mode
 * change goes through changeKeys, which gets the change as a lambda plus a flag. A spot clicked
 * for a context menu is turned into pad coordinates as startPoint minus theOffsetX/theOffsetY.
 * Copied text is parsed back by ScratchPadItems, and pasteCore adds what it holds moved by an
 * offset.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;

namespace genkhord
{
    public partial class ScratchPad : Form
    {
        /// <summary>
        /// One generator shared by every random pick here: starting degrees, next-chord candidates
        /// and substitutes.
        /// </summary>
        static readonly Random random = new Random();

        /// <summary>
        /// Read at the moment it is used, so handlers copy it into a local before the change runs.
        /// </summary>
        bool ctrlDown => (Control.ModifierKeys & Keys.Control) != 0;

        #region Keys and modes

        /// <summary> A new key frame at the clicked spot; with ChordKeepMode the chords in it keep their names </summary>
        private void AddKeyStripMenuItem_Click(object sender, EventArgs e)
        {
            // Quits before the undo snapshot when the item text is not a key, so nothing is
            // recorded.
            if (!parseKeyText(((ToolStripItem)sender).Text, out int tonic, out int mode)) return;
            SaveToUndo();
            // Placed at the clicked spot in pad coordinates, four default chord slots wide and one
            // chord high, with a gap of padding.
            var ki = new KeyItem()
            {
                X = startPoint.X - theOffsetX,
                Y = startPoint.Y - theOffsetY,
                Width = (defaultWidth + ChordItemDefaultXGap) * 4,
                Height = defaultHeight + ChordItemDefaultXGap * 2,
                Tonic = tonic,
                ModeIndex = mode,
            };
            ki.Align();
            // The add runs inside changeKeys; the flag is the pad's current ChordKeepMode setting.
            changeKeys(() => KeyItems.Add(ki), ChordKeepMode);
        }

        /// <summary> A key frame around the selected chords; they keep their names, or with Ctrl are transposed </summary>
        private void multiItem_ModulateToKey_toolStripMenuItem_Click(object sender, EventArgs e)
        {
            var sel = ChordItems.Where(a => a.IsSelected).ToList();
            // The empty check must come first: Aggregate over an empty sequence would throw.
            if (sel.Count == 0 || !parseKeyText(((ToolStripItem)sender).Text, out int tonic, out int mode)) return;
            bool transpose = ctrlDown;
            SaveToUndo();
            Rectangle r = sel.Select(a => a.Rect).Aggregate(Rectangle.Union);
            // Half a gap is added on each side so the frame encloses the chords rather than
            // touching their edges.
            r.Inflate(ChordItemDefaultXGap / 2, ChordItemDefaultXGap / 2);
            var ki = new KeyItem() { X = r.X, Y = r.Y, Width = r.Width, Height = r.Height, Tonic = tonic, ModeIndex = mode };
            ki.Align();
            // The flag is true unless Ctrl was held.
            changeKeys(() => KeyItems.Add(ki), !transpose);
        }

        private void modulateKeyItem_toolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The frame the context menu was opened on wins; otherwise
            // getSelectedKeyItemAllSelectedChords supplies one, and null means there is nothing to
            // change.
            KeyItem ki = selectedKeyItemForModulation ?? getSelectedKeyItemAllSelectedChords();
            if (ki == null || !parseKeyText(((ToolStripItem)sender).Text, out int tonic, out int mode)) return;
            bool transpose = ctrlDown;
            SaveToUndo();
            changeKeys(() => { ki.Tonic = tonic; ki.ModeIndex = mode; }, !transpose);
        }

        private void deleteKeyItem_toolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveToUndo();
            // Removes every selected frame and the one the menu was opened on; the reference is
            // then cleared so it no longer points at a removed frame.
            changeKeys(() => KeyItems.RemoveAll(k => k.IsSelected || k == selectedKeyItemForModulation), ChordKeepMode);
            selectedKeyItemForModulation = null;
        }

        /// <summary> Removes the frame; its chords keep sounding as they did, in the key around them </summary>
        private void demodulateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveToUndo();
            // Same removal as delete, but the flag is always true instead of following
            // ChordKeepMode.
            changeKeys(() => KeyItems.RemoveAll(k => k.IsSelected || k == selectedKeyItemForModulation), true);
            selectedKeyItemForModulation = null;
        }

        private void cMajorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The toolbar's key menu and the context menu share setDefaultKey.
            setDefaultKey(((ToolStripItem)sender).Text);
        }

        private void defaultKeyMenuItem_Click(object sender, EventArgs e)
        {
            setDefaultKey(((ToolStripItem)sender).Text);
        }

        /// <summary>
        /// The pad's key: the chords keep their names; with Ctrl the whole pad (key frames too) is
        /// transposed; with Shift a key frame is made instead.
        /// </summary>
        void setDefaultKey(string text)
        {
            if (!parseKeyText(text, out int tonic, out int mode)) return;
            // Shift makes a frame around the selected chords, or with no selection a four-slot
            // frame at the clicked spot; the pad's own key stays as it was.
            if ((Control.ModifierKeys & Keys.Shift) != 0)
            {
                var sel = ChordItems.Where(a => a.IsSelected).ToList();
                SaveToUndo();
                Rectangle r = sel.Count > 0 ? sel.Select(a => a.Rect).Aggregate(Rectangle.Union)
                    : new Rectangle(startPoint.X - theOffsetX, startPoint.Y - theOffsetY, (defaultWidth + ChordItemDefaultXGap) * 4, defaultHeight);
                r.Inflate(ChordItemDefaultXGap / 2, ChordItemDefaultXGap / 2);
                var ki = new KeyItem() { X = r.X, Y = r.Y, Width = r.Width, Height = r.Height, Tonic = tonic, ModeIndex = mode };
                ki.Align();
                changeKeys(() => KeyItems.Add(ki), true);
                return;
            }
            bool transpose = ctrlDown;
            // Semitones up from the old key to the new; the +12 keeps the operand non-negative
            // before the modulo. For example, old key 9 and new tonic 2 give (2 − 9 + 12) % 12 =
            // 5, so a frame on 7 moves to 0.
            int delta = (tonic - DefaultKey + 12) % 12;
            SaveToUndo();
            changeKeys(() =>
            {
                DefaultKey = tonic;
                DefaultModeIndex = mode;
                if (transpose)
                {
                    // Frames move by the same interval only when Ctrl is held; otherwise they keep
                    // their tonics.
                    foreach (KeyItem ki in KeyItems) ki.Tonic = (ki.Tonic + delta) % 12;
                }
            }, !transpose);
        }

        /// <summary>
        /// Checks the one item whose key and mode both match the pad's; items whose text does not
        /// parse as a key are left unchanged.
        /// </summary>
        void checkKeyItems(ToolStripItemCollection items)
        {
            foreach (ToolStripItem item in items)
            {
                if (item is ToolStripMenuItem mi && parseKeyText(mi.Text, out int tonic, out int mode))
                {
                    mi.Checked = tonic == DefaultKey && mode == DefaultModeIndex;
                }
            }
        }

        private void defaultKeyContextMenuStrip_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            checkKeyItems(defaultKeyContextMenuStrip.Items);
        }

        private void defaultKey_toolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            checkKeyItems(defaultKey_toolStripMenuItem.DropDownItems);
        }

        private void churchMode_toolStripMenuItem_MouseDown(object sender, MouseEventArgs e)
        {
            int i = 0;
            foreach (ToolStripMenuItem mi in churchMode_toolStripMenuItem.DropDownItems)
            {
                // The i-th item is checked when i equals DefaultModeIndex, so the menu order must
                // match the indices 0 to 6 that setMode uses.
                mi.Checked = i++ == DefaultModeIndex;
            }
        }

        void setMode(int modeIndex)
        {
            SaveToUndo();
            // Only the mode changes; the flag is always true.
            changeKeys(() => DefaultModeIndex = modeIndex, true);
        }

        /// <summary>
        /// Mode indices run from Ionian 0 to Locrian 6.
        /// </summary>
        private void ionianToolStripMenuItem_Click(object sender, EventArgs e) { setMode(0); }
        private void dorianToolStripMenuItem_Click(object sender, EventArgs e) { setMode(1); }
        private void phrygianToolStripMenuItem_Click(object sender, EventArgs e) { setMode(2); }
        private void lydianToolStripMenuItem_Click(object sender, EventArgs e) { setMode(3); }
        private void mixolydianToolStripMenuItem_Click(object sender, EventArgs e) { setMode(4); }
        private void aeolianToolStripMenuItem_Click(object sender, EventArgs e) { setMode(5); }
        private void locrianToolStripMenuItem_Click(object sender, EventArgs e) { setMode(6); }

        #endregion

        #region Adding chords

        /// <summary> Adds the diatonic chord of a degree (0 = I) at the clicked spot, in the key that holds it </summary>
        void addDegree(int degree, bool noChord = false)
        {
            SaveToUndo();
            // A throwaway item at the clicked spot, given to modItem to find the key that holds
            // that spot; it is never added to the pad.
            var probe = new ChordItem() { X = startPoint.X - theOffsetX, Y = startPoint.Y - theOffsetY, Width = defaultWidth, Height = defaultHeight };
            int tonic = modItem(probe, false);
            // A negative chord type is clamped to 0.
            int chord = Math.Max(0, diatonicChordType(probe.ModeIndex, degree));
            // Button index = chord type × 12 + root, where root = (tonic + the degree's scale
            // step) % 12. For example, tonic 2 and a step of 7 give root 9.
            ChordItem ci = addChordAt(chord * 12 + (tonic + modeScales[probe.ModeIndex][degree]) % 12, -1, 0, probe.X, probe.Y);
            // A no-chord item is still built on degree I, with only its flag set.
            ci.IsNoChord = noChord;
            clearSelection();
            ci.IsSelected = true;
            LastItem = ci;
            UpdateDisplay();
            // The chord is made live before it is sounded and the shared click handling runs.
            MakeLive(ci);
            sound(ci);
            clickItemCommon(ci);
            UpdateTitle(true);
        }

        /// <summary>
        /// Created on first use and reused afterwards; it ends the note started by sound.
        /// </summary>
        Timer soundOffTimer;

        /// <summary> Sounds a chord briefly, outside a mouse press </summary>
        void sound(ChordItem ci)
        {
            // ClickItem starts the chord as a mouse press would; the timer later releases it.
            ClickItem(ci);
            UpdateDisplay(false);
            if (soundOffTimer == null)
            {
                // Constructing with components adds the timer to the form's container, so it is
                // disposed with the form.
                soundOffTimer = new Timer(components) { Interval = 600 };
                soundOffTimer.Tick += (s, e) =>
                {
                    soundOffTimer.Stop();
                    // The release is skipped while MIDI is playing or the mouse is in another
                    // mode, so neither is cut off.
                    if (!IsPlayingMidi && MouseMode == MouseModes.Default)
                    {
                        M.DoMouseUp2(PedalMode);
                    }
                };
            }
            // Stop then Start restarts the countdown, so a chord sounded quickly after another
            // still gets the full 600 ms.
            soundOffTimer.Stop();
            soundOffTimer.Start();
        }

        private void add1_toolStripMenuItem36_Click(object sender, EventArgs e) { addDegree(0); }
        private void add2_toolStripMenuItem35_Click(object sender, EventArgs e) { addDegree(1); }
        private void add3_toolStripMenuItem34_Click(object sender, EventArgs e) { addDegree(2); }
        private void add4_toolStripMenuItem33_Click(object sender, EventArgs e) { addDegree(3); }
        private void add5_toolStripMenuItem29_Click(object sender, EventArgs e) { addDegree(4); }
        private void add6_toolStripMenuItem6_Click(object sender, EventArgs e) { addDegree(5); }
        private void add7_toolStripMenuItem_Click(object sender, EventArgs e) { addDegree(6); }
        /// <summary>
        /// No-chord uses degree 0.
        /// </summary>
        private void addnochord_toolStripMenuItem_Click(object sender, EventArgs e) { addDegree(0, true); }

        /// <summary> A chain of chords of the pad's key, each one a chord that may follow the one before </summary>
        List<SubChord> randomProgression(int count, ChordItem after)
        {
            var list = new List<SubChord>();
            ChordItem prev = after;
            for (int n = 0; n < count; n++)
            {
                SubChord sc;
                // With no previous chord, or after a no-chord, the chain starts on degree 0 or
                // degree 5 of the pad's key, each with equal chance.
                if (prev == null || prev.IsNoChord)
                {
                    int d = random.Next(2) == 0 ? 0 : 5;
                    sc = new SubChord() { Key = (DefaultKey + modeScales[DefaultModeIndex][d]) % 12, Chord = Math.Max(0, diatonicChordType(DefaultModeIndex, d)) };
                }
                else
                {
                    var cands = new List<SubChord>();
                    getConnectableChordsAll(prev, ref cands);
                    // The loop stops when nothing can follow, so the list can hold fewer than
                    // count chords.
                    if (cands.Count == 0) break;
                    // Squaring a uniform value in [0, 1) biases picks toward the front of the
                    // candidate list. Half of all picks fall in the first quarter, and the index
                    // stays below Count; for example, u = 0.5 with 10 candidates gives index 2.
                    sc = cands[(int)(Math.Pow(random.NextDouble(), 2) * cands.Count)];
                }
                list.Add(sc);
                // A bare item describing the picked chord becomes the next predecessor, carrying
                // Trans and ModeIndex forward, or taking the pad's key on the first step.
                prev = new ChordItem() { ModdedKey = sc.Key, Chord = sc.Chord, Trans = prev?.Trans ?? DefaultKey, ModeIndex = prev?.ModeIndex ?? DefaultModeIndex };
            }
            return list;
        }

        /// <summary> A random progression: in place of the selected chords, else of the whole pad </summary>
        private void diceAll_Click(object sender, EventArgs e)
        {
            SaveToUndo();
            var sel = ChordItems.Where(a => a.IsSelected).ToList();
            if (sel.Count > 0)
            {
                // The chain continues from the last live, unselected chord in list order lying
                // left of the first selected chord; null starts a fresh chain.
                var prog = randomProgression(sel.Count, ChordItems.LastOrDefault(a => a.X < sel[0].X && !a.IsSelected && a.IsLive));
                // If the chain stopped early, the remaining selected chords keep their chords.
                for (int n = 0; n < prog.Count; n++)
                {
                    // The root is stored relative to the tonic that modItem finds for that chord.
                    // For example, absolute key 9 in a local key of 4 gives (9 − 4 + 12) % 12 = 5.
                    sel[n].FromButtonIndex(prog[n].Chord * 12 + (prog[n].Key - modItem(sel[n], false) + 12) % 12);
                }
            }
            else
            {
                // Only the chords are replaced: four new ones from x = 70 on the chord row, while
                // key frames stay. Each x advances by the added chord's width plus the gap.
                ChordItems.Clear();
                int x = 70;
                foreach (SubChord sc in randomProgression(4, null))
                {
                    x += addChordAt(sc.Chord * 12 + sc.Key, -1, 0, x, chordRowY).Width + ChordItemDefaultXGap;
                }
                resetPlayLine();
            }
            UpdateTitle(true);
            UpdateDisplay();
            update_hScrollBar();
        }

        /// <summary> Four random chords after the end of the chain </summary>
        void appendRandomProgression()
        {
            ChordItem last = getChainEnd();
            SaveToUndo();
            // After the chain's end on its row, or at the start of the chord row when the pad has
            // no chain; the progression also continues from that chord.
            int x = last == null ? 70 : last.X + last.Width + ChordItemDefaultXGap;
            int y = last == null ? chordRowY : last.Y;
            foreach (SubChord sc in randomProgression(4, last))
            {
                x += addChordAt(sc.Chord * 12 + sc.Key, -1, 0, x, y).Width + ChordItemDefaultXGap;
            }
            UpdateTitle(true);
            UpdateDisplay();
            update_hScrollBar();
        }

        #endregion

        #region Changing chords

        /// <summary> Fills a Substitute or Variant menu for the selected chord </summary>
        void createReplaceMenuItems(object sender, bool sameRoot)
        {
            var menu = (ToolStripMenuItem)sender;
            // Rebuilt on every opening. With no single selected chord the menu stays empty,
            // because the return comes before the "(none)" entry.
            menu.DropDownItems.Clear();
            ChordItem ci = selectOne();
            if (ci == null) return;
            // modItem runs on ci before calcSubstitute and before the names, which read ci.Trans
            // and ci.ModeIndex.
            modItem(ci);
            calcSubstitute(ci, out List<SubChord> all, out List<SubChord> same);
            foreach (SubChord sc in sameRoot ? same : all)
            {
                // Bass = root + the chord type's bassVector, modulo 12.
                string name = M.CreateChordName2(sc.Key, sc.Chord, (sc.Key + M.ChordStructs[sc.Chord].bassVector) % 12, 0, ci.Trans, ci.ModeIndex);
                menu.DropDownItems.Add(name, null, (s, e) =>
                {
                    SaveToUndo();
                    // Each entry captures its own sc and the same ci; the root passed is sc.Key −
                    // ci.Trans, which can be negative.
                    replace(ci, sc.Key - ci.Trans, sc.Chord, -1, 0);
                });
            }
            if (menu.DropDownItems.Count == 0)
            {
                menu.DropDownItems.Add(new ToolStripMenuItem("(none)") { Enabled = false });
            }
        }

        /// <summary> Gives each selected chord a random substitute (or, with sameRoot, a random variant) </summary>
        void randomReplace(bool sameRoot, IEnumerable<ChordItem> items, bool saveUndo = true)
        {
            // Materialized once, so a selection query is not enumerated again while chords change;
            // an empty list returns before any undo snapshot.
            var list = items.ToList();
            if (list.Count == 0) return;
            if (saveUndo) SaveToUndo();
            foreach (ChordItem ci in list)
            {
                modItem(ci);
                calcSubstitute(ci, out List<SubChord> all, out List<SubChord> same);
                var cands = sameRoot ? same : all;
                // Chords without candidates keep their current chord.
                if (cands.Count == 0) continue;
                SubChord sc = cands[random.Next(cands.Count)];
                // Same index formula as the dice: chord type × 12 + the root relative to ci.Trans,
                // with +12 keeping it non-negative.
                ci.FromButtonIndex(sc.Chord * 12 + (sc.Key - ci.Trans + 12) % 12);
            }
            UpdateTitle(true);
            UpdateDisplay();
            // Only the first chord of the list is sounded and clicked.
            sound(list[0]);
            clickItemCommon(list[0]);
        }

        private void randomSubstituteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // selectLeastOne runs first, before the selection is read.
            selectLeastOne();
            randomReplace(false, ChordItems.Where(a => a.IsSelected));
        }

        private void randomTypeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            selectLeastOne();
            randomReplace(true, ChordItems.Where(a => a.IsSelected));
        }

        /// <summary> Splits each selected chord of two beats or more into two halves; returns the right halves </summary>
        List<ChordItem> divide()
        {
            var halves = new List<ChordItem>();
            // ToList is needed because the loop adds to ChordItems, which would break a live
            // enumeration. One-beat chords are skipped.
            foreach (ChordItem ci in ChordItems.Where(a => a.IsSelected && a.Beats >= 2).ToList())
            {
                // Half the width, rounded down to whole beats. For example, with BeatWidth 20 and
                // Width 60: 60 / 2 = 30, 30 / 20 = 1, so the left half gets 20 and the right half
                // keeps 40.
                int w = ci.Width / 2 / ChordItem.BeatWidth * ChordItem.BeatWidth;
                // The new item is the left half, copying sound and tension fields; the existing
                // item turns into the right half, so it keeps its own other state.
                ChordItems.Add(new ChordItem()
                {
                    X = ci.X, Y = ci.Y, Width = w, Height = ci.Height, Key = ci.Key, Chord = ci.Chord, Bass = ci.Bass, BassVector = ci.BassVector,
                    Vector = ci.Vector, TensionOffsetIndex = ci.TensionOffsetIndex, IsNoChord = ci.IsNoChord, Beats = w / ChordItem.BeatWidth,
                });
                ci.X += w;
                ci.Width -= w;
                // The right half's beat count is recomputed from its reduced width.
                ci.Width2Beats();
                halves.Add(ci);
            }
            return halves;
        }

        private void divideToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveToUndo();
            divide();
            UpdateTitle(true);
            UpdateDisplay();
        }

        private void divideAndRandomize_toolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveToUndo();
            var halves = divide();
            // Afterward only the right halves are selected. randomReplace is told not to snapshot,
            // because one was taken above.
            foreach (ChordItem ci in ChordItems) ci.IsSelected = halves.Contains(ci);
            // The right halves then get random substitutes.
            randomReplace(false, halves, false);
        }

        /// <summary>
        /// Fills the pad with a preset's chords. Their roots count from the key in which the
        /// preset was read, so they keep their degrees: in the pad's key with b, else in the main
        /// window's key, which the pad then takes.
        /// </summary>
        public void LoadPreset(ChordPresetItem p, bool b)
        {
            if (!b)
            {
                // Without b the pad takes the main window's key, with mode 5 (Aeolian) when
                // Minor3Major0 is 3 and 0 otherwise.
                DefaultKey = M.theKey;
                DefaultModeIndex = M.Minor3Major0 == 3 ? 5 : 0;
            }
            ChordItems.Clear();
            // Both chords and key frames are cleared, so the preset starts on a bare pad.
            KeyItems.Clear();
            int x = 70;
            foreach (MainForm.ChordInfo info in p.ChordInfos)
            {
                // a bass override is a sounding note, the index a degree of the main window's key
                int bass = info.BassOverRidden < 0 ? -1 : info.BassOverRidden - M.theKey + 12;
                ChordItem ci = CreateChordItem(info.ButtonIndex, 0, x, chordRowY, -1, bass, info.TensionOffsetOverridden);
                ci.Align();
                // Chords are laid left to right from x = 70, each followed by a gap.
                x += ci.Width + ChordItemDefaultXGap;
            }
            // A title already typed in is kept.
            if (string.IsNullOrWhiteSpace(TitleText))
            {
                TitleText = Localizer.T(p.Name_EN, p.Name_JP);
            }
            resetPlayLine();
            updateKeyTexts();
            UpdateTitle(true);
            UpdateAllBeats();
            UpdateDisplay();
            update_hScrollBar();
        }

        private void setStartToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setPlayLine();
        }

        #endregion

        #region Clipboard

        /// <summary>
        /// The selected chords and key frames as text: their names on the first line (for other
        /// programs), then one line each as the file holds them. Null when nothing is selected.
        /// </summary>
        string getCopyText()
        {
            var chords = ChordItems.Where(a => a.IsSelected).ToList();
            var keys = KeyItems.Where(a => a.IsSelected).ToList();
            if (chords.Count == 0 && keys.Count == 0) return null;
            // With only frames selected, this first line is empty.
            var lines = new List<string>() { string.Join(" ", chords.Select(a => a.ModdedName)) };
            // Keeps the serialized chord lines whose field at index 13 is "1" and the key lines
            // ending in ",1".
            lines.AddRange(SerializeChordAndKey().Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries)
                .Where(l => l.StartsWith("!Chord,") && l.Split(',')[13] == "1" || l.StartsWith("!KeyItem,") && l.EndsWith(",1")));
            return string.Join("\r\n", lines);
        }

        /// <summary>
        /// Adds the items of a copied text moved by (dx, dy), selected (and the others not); a
        /// text of chord names adds those chords after the chain. b takes an undo snapshot first.
        /// </summary>
        void pasteCore(string text, int dx, int dy, bool b)
        {
            // Empty text does nothing and records no undo.
            if (string.IsNullOrEmpty(text)) return;
            if (b) SaveToUndo();
            var pad = new ScratchPadItems(text);
            // Text with no serialized items is read as chord names. They go after the last item in
            // list order and become the selection, and dx and dy are not used.
            if (pad.Chords.Count == 0 && pad.Keys.Count == 0)
            {
                ChordItem last = ChordItems.LastOrDefault();
                clearSelection();
                addChordsFromText(text, last == null ? 70 : last.X + last.Width + ChordItemDefaultXGap, last?.Y ?? chordRowY).ForEach(a => a.IsSelected = true);
                return;
            }
            clearSelection();
            foreach (ChordItem ci in pad.Chords)
            {
                ci.X += dx;
                ci.Y += dy;
                ci.IsSelected = true;
                ChordItems.Add(ci);
            }
            foreach (KeyItem ki in pad.Keys)
            {
                ki.X += dx;
                ki.Y += dy;
                ki.IsSelected = true;
                KeyItems.Add(ki);
            }
            UpdateTitle(true);
            UpdateDisplay();
        }

        /// <summary> The chords and key frames that a copied text holds, and the rectangle around them </summary>
        class ScratchPadItems
        {
            public List<ChordItem> Chords = new List<ChordItem>();
            public List<KeyItem> Keys = new List<KeyItem>();
            public Rectangle Bounds;

            public ScratchPadItems(string text)
            {
                foreach (string line in (text ?? "").Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    // Each line fills the two lists; the extra list is a throwaway.
                    readItemLine(line, Chords, Keys, new List<int>());
                }
                var rects = Chords.Select(a => a.Rect).Concat(Keys.Select(a => a.Rect)).ToList();
                // Empty when the text held no items, so callers' offsets then come from a zero
                // rectangle.
                Bounds = rects.Count > 0 ? rects.Aggregate(Rectangle.Union) : Rectangle.Empty;
            }
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string text = getCopyText();
            if (text != null) Clipboard.SetText(text);
        }

        private void cutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string text = getCopyText();
            if (text == null) return;
            Clipboard.SetText(text);
            SaveToUndo();
            deleteSelectedItems();
            UpdateTitle(true);
            UpdateDisplay();
        }

        /// <summary> Pastes after the end of the pad </summary>
        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string text = Clipboard.GetText();
            var b = new ScratchPadItems(text).Bounds;
            // Lands after the rightmost chord. The copy keeps its own y unless the pad is empty,
            // in which case it moves onto the chord row. For example, a copy whose bounds start at
            // x = 100 and a right edge of 400 give dx = 300.
            int right = ChordItems.Count == 0 ? 70 : ChordItems.Max(a => a.X + a.Width) + ChordItemDefaultXGap;
            pasteCore(text, right - b.X, ChordItems.Count == 0 ? chordRowY - b.Y : 0, true);
        }

        /// <summary> Pastes at the clicked spot </summary>
        private void pasteToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            string text = Clipboard.GetText();
            var b = new ScratchPadItems(text).Bounds;
            // Moves the copy's top-left corner to the clicked spot.
            pasteCore(text, startPoint.X - theOffsetX - b.X, startPoint.Y - theOffsetY - b.Y, true);
        }

        /// <summary> A copy of the selection under it, as alternatives </summary>
        private void DuplicateItem_toolStripButton1_Click(object sender, EventArgs e)
        {
            string text = getCopyText();
            if (text == null) return;
            // Same x, one copy height plus half a gap lower.
            pasteCore(text, 0, new ScratchPadItems(text).Bounds.Height + ChordItemDefaultXGap / 2, true);
        }

        private void repeatToolStripMenuItem_Click(object sender, EventArgs e)
        {
            repeat();
        }

        /// <summary> Plays the selection twice: a copy goes right after it and what follows moves along </summary>
        void repeat()
        {
            // When nothing is selected, selectLeastOne picks something and the text is read again.
            if (getCopyText() == null) selectLeastOne();
            string text = getCopyText();
            if (text == null) return;
            SaveToUndo();
            var b = new ScratchPadItems(text).Bounds;
            int shift = b.Width + ChordItemDefaultXGap;
            // Everything at or right of the selection's right edge moves by its width plus a gap,
            // making room for the copy. For example, bounds from 100 with width 200 give Right
            // 300, so items at x ≥ 300 move by 200 + gap, and the copy then starts at 300 + gap.
            foreach (ChordItem ci in ChordItems.Where(a => !a.IsSelected && a.X >= b.Right)) ci.X += shift;
            foreach (KeyItem ki in KeyItems.Where(a => !a.IsSelected && a.X >= b.Right)) ki.X += shift;
            // No second snapshot: the shift and the paste share the one taken above.
            pasteCore(text, shift, 0, false);
        }

        private void selectAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // A selection change only, with no undo snapshot.
            ChordItems.ForEach(a => a.IsSelected = true);
            KeyItems.ForEach(a => a.IsSelected = true);
            UpdateDisplay(false);
        }

        private void alignToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveToUndo();
            // Every chord is aligned and resized to whole beats, then frames are aligned, and
            // regularPostion runs last.
            ChordItems.ForEach(a => { a.Align(); a.Width2Beats(); });
            KeyItems.ForEach(a => a.Align());
            regularPostion();
            UpdateDisplay();
        }

        #endregion

        #region Menus and toggles

        private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Paste is enabled only when the clipboard holds text.
            pasteToolStripMenuItem.Enabled = Clipboard.ContainsText();
            updateUndoRedoEnabler();
        }

        private void multiItems_contextMenuStrip_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            bool any = ChordItems.Any(a => a.IsSelected);
            foreach (ToolStripItem item in multiItems_contextMenuStrip.Items)
            {
                item.Enabled = any;
            }
            // The menu does not open at all when no chord is selected.
            e.Cancel = !any;
        }

        private void clear_toolStripButton_Click(object sender, EventArgs e)
        {
            // Clears only after a Yes answer.
            if (MessageBox.Show(Localizer.T("Do you want to clear this scratchpad?", "このスクラッチパッドをクリアしますか?"), "Scratchpad", MessageBoxButtons.YesNo) != DialogResult.Yes)
            {
                return;
            }
            clear();
            updateSubstitutesStrip(null);
            UpdateTitle(true);
        }

        private void backgroundColorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (var dialog = new ColorDialog() { Color = BackgroundColor })
            {
                if (dialog.ShowDialog() != DialogResult.OK) return;
                // The snapshot is taken only after OK, so a cancelled dialog leaves no undo step.
                SaveToUndo(true);
                BackgroundColor = dialog.Color;
            }
            UpdateDisplay(false);
            ParentContainer?.Invalidate(true);
        }

        private void chordOrDegree_toolStripButton_Click(object sender, EventArgs e)
        {
            ChordKeepMode = !ChordKeepMode;
            // The button shows "I" while chords keep their names and "C" otherwise.
            chordOrDegree_toolStripButton.Text = ChordKeepMode ? "I" : "C";
        }

        private void pedalToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PedalMode = !PedalMode;
            pedalToolStripMenuItem.BackColor = PedalMode ? Color.Orange : Color.DeepSkyBlue;
            // Leaving pedal mode silences every held note.
            if (!PedalMode) M.AllNotesOff(-1);
        }

        private void ShowSeqToolStripMenuItem_Click(object sender, EventArgs e)
        {
            showSeq = !showSeq;
            M.showSeq = showSeq;
            FitSeqControl();
        }

        private void ShowToolBarsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            showSubstitutes = !showSubstitutes;
            originalChord_toolStrip2.Visible = showSubstitutes;
            toolStripButton2.BackColor = showSubstitutes ? Color.DeepSkyBlue : Color.Gray;
            pictureBox1.Invalidate();
        }

        void QuickTextsVisibility(bool visible)
        {
            // Assigns only on a change, so an already matching state is not set again.
            if (quickText_toolStripComboBox1.DroppedDown != visible)
            {
                quickText_toolStripComboBox1.DroppedDown = visible;
            }
        }

        #endregion
    }
}
