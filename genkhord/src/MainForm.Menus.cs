/*
 * Builds and runs the main window's menus and the instrument chooser. initMenus fills the key
 * menus, hooks the notation and note-name items, and records the English text of the form's
 * controls, which the English menu item uses later to undo a translation. The MIDI out and MIDI in
 * lists are rebuilt from the device lists each time they open. openMidiIn owns the one open input
 * device and sends its messages, on the UI thread, to midiInMessage. That method keeps the set of
 * held keys and drives the chord finder from it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using NAudio.Midi;

namespace genkhord
{
    /// <summary>
    /// The main window's own menus: key, semitone notation, note names, language, MIDI devices,
    /// view options, exit; and the instrument chooser.
    /// </summary>
    public partial class MainForm
    {
        /// <summary> English caption and tooltip of each control, kept to switch the language back </summary>
        List<(object item, string text, string tip)> englishCaptions;
        /// <summary>
        /// The open MIDI input device; it is null while input is off or after the device failed to
        /// open.
        /// </summary>
        MidiIn midiIn;

        /// <summary>
        /// The caption list records whatever text and tooltips the controls show when this runs.
        /// Only items held in fields are recorded, so the key items added here are not.
        /// </summary>
        void initMenus()
        {
            for (int k = 0; k < 12; k++)
            {
                // The loop variable is copied so that each handler captures its own key rather
                // than the last one.
                int key = k;
                major_toolStripMenuItem.DropDownItems.Add(keyName_major[k], null, (s, e) => SetTheKey(key, true, true));
            }
            string[] minorKeys = { "Am", "B♭m", "Bm", "Cm", "C♯m", "Dm", "E♭m", "Em", "Fm", "F♯m", "Gm", "G#m" };
            for (int k = 0; k < 12; k++)
            {
                // Index k maps to (k + 9) % 12, so each value is the tonic's pitch class with C as
                // 0. For example, "Am" at k=0 gives 9 and "Cm" at k=3 gives 0.
                int key = (k + 9) % 12;
                minor_toolStripMenuItem.DropDownItems.Add(minorKeys[k], null, (s, e) => SetTheKey(key, false, true));
            }
            foreach (ToolStripMenuItem m in semitone_toolStripMenuItem.DropDownItems)
            {
                m.Click += (s, e) =>
                {
                    // Each item's Tag must hold an Enum_semitone_notations value, or this unboxing
                    // cast throws.
                    semitone_notation = (Enum_semitone_notations)m.Tag;
                    UpdateChordButtons();
                    UpdateDisplay_PUB();
                    updateToolWindowsForKey();
                };
            }
            foreach (ToolStripMenuItem m in noteNames_toolStripMenuItem.DropDownItems)
            {
                m.Click += (s, e) => setScaleNameMode((EScaleNameModes)m.Tag);
            }
            // Non-public instance fields of the form are read by reflection. Tool strip items and
            // controls keep their text and tooltip, and any other field becomes a null triple that
            // the filter drops.
            englishCaptions = GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance).Select(f => f.GetValue(this))
                .Select(o => o is ToolStripItem t ? (o, t.Text, t.ToolTipText) : o is Control c ? (o, c.Text, toolTip1.GetToolTip(c)) : (null, null, null))
                .Where(x => x.Item1 != null).ToList();
        }

        /// <summary>
        /// Check marks are set each time the menu opens, so they follow changes made from anywhere.
        /// </summary>
        void semitone_toolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            foreach (ToolStripMenuItem m in semitone_toolStripMenuItem.DropDownItems)
            {
                m.Checked = (Enum_semitone_notations)m.Tag == semitone_notation;
            }
        }

        void noteNames_toolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            foreach (ToolStripMenuItem m in noteNames_toolStripMenuItem.DropDownItems)
            {
                m.Checked = (EScaleNameModes)m.Tag == ScaleNameMode;
            }
        }

        /// <summary> Note names: CDE, then fixed Do Re Mi, then movable Do, then CDE again </summary>
        public void ChangeScaleNameMode()
        {
            // Adding 1 modulo 3 wraps the third mode back to the first: 2 becomes 0.
            setScaleNameMode((EScaleNameModes)(((int)ScaleNameMode + 1) % 3));
        }

        /// <summary>
        /// Shared by the menu items and ChangeScaleNameMode, so both redraw the buttons, the
        /// display and the tool windows in the same way.
        /// </summary>
        void setScaleNameMode(EScaleNameModes mode)
        {
            ScaleNameMode = mode;
            UpdateChordButtons();
            UpdateDisplay_PUB();
            updateToolWindowsForKey();
        }

        void languageToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            englishToolStripMenuItem.Checked = !IsJapanese;
            japaneseToolStripMenuItem.Checked = IsJapanese;
        }

        void japaneseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Returning early stops the conversion from running on text that is already Japanese.
            if (IsJapanese) return;
            IsJapanese = true;
            Localizer.Conv(this, Localizer.Dict_mw);
            tabPanel1.Invalidate();
        }

        /// <summary> Puts back the English captions that were translated, not those changed since </summary>
        void englishToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!IsJapanese) return;
            IsJapanese = false;
            // Gives the Japanese text from Dict_mw for an English string, or the string itself
            // when it is null or has no entry.
            string jp(string en) => en != null && Localizer.Dict_mw.TryGetValue(en, out var j) ? j : en;
            foreach (var (item, text, tip) in englishCaptions)
            {
                if (item is ToolStripItem t)
                {
                    // Text is restored only where it still equals the translation of the recorded
                    // English. A caption set to something else since then is left as it is.
                    if (t.Text == jp(text)) t.Text = text;
                    if (t.ToolTipText == jp(tip)) t.ToolTipText = tip;
                }
                else if (item is Control c)
                {
                    if (c.Text == jp(text)) c.Text = text;
                    if (toolTip1.GetToolTip(c) == jp(tip)) toolTip1.SetToolTip(c, tip);
                }
            }
            tabPanel1.Invalidate();
        }

        /// <summary> Lists the MIDI output devices; the one chosen plays from the next note on </summary>
        void midiOutToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            // The list is cleared and rebuilt on each opening, so devices connected since the last
            // opening are shown.
            midiOutToolStripMenuItem.DropDownItems.Clear();
            string[] devices = Audio.MidiOutDevices();
            for (int i = 0; i < devices.Length; i++)
            {
                int id = i;
                // The check compares the device index only; the name is stored next to it when a
                // device is chosen.
                var item = new ToolStripMenuItem(devices[i]) { Checked = i == SubConfig.midiout_device_id };
                item.Click += (s2, e2) =>
                {
                    SubConfig.midiout_device_id = id;
                    // The closure holds the same devices array the menu was built from, so the id
                    // and the name agree.
                    SubConfig.midiout_device_name = devices[id];
                    ChangeSound(Enum_Sound.MIDI);
                };
                midiOutToolStripMenuItem.DropDownItems.Add(item);
            }
            // With no devices, a disabled "Default" item keeps the drop-down from being empty.
            if (devices.Length == 0)
            {
                midiOutToolStripMenuItem.DropDownItems.Add(new ToolStripMenuItem("Default") { Enabled = false });
            }
        }

        /// <summary> Off, or a MIDI input device whose keys go to the finder (and sound with echo back) </summary>
        void midiInToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            midiInToolStripMenuItem.DropDownItems.Clear();
            var off = new ToolStripMenuItem(Localizer.T("Off", "オフ")) { Checked = !SubConfig.midiin_enabled };
            off.Click += (s2, e2) => openMidiIn(false, true);
            midiInToolStripMenuItem.DropDownItems.Add(off);
            string[] devices = Audio.MidiInDevices();
            for (int i = 0; i < devices.Length; i++)
            {
                int id = i;
                // A device is checked only while input is enabled and its index matches the stored
                // one.
                var item = new ToolStripMenuItem(devices[i]) { Checked = SubConfig.midiin_enabled && i == SubConfig.midiin_device_id };
                item.Click += (s2, e2) =>
                {
                    SubConfig.midiin_device_id = id;
                    SubConfig.midiin_device_name = devices[id];
                    openMidiIn(true, true);
                };
                midiInToolStripMenuItem.DropDownItems.Add(item);
            }
        }

        /// <summary> Opens the MIDI input of the settings; tell: say so when it cannot be opened </summary>
        void openMidiIn(bool enable, bool tell)
        {
            // The old device is disposed before a new one is opened, so at most one input is held
            // at a time.
            SubConfig.midiin_enabled = enable;
            midiIn?.Dispose();
            midiIn = null;
            if (!enable) return;
            try
            {
                midiIn = new MidiIn(SubConfig.midiin_device_id);
                // BeginInvoke queues each message onto the UI thread, so midiInHeld and the
                // controls are only touched there.
                midiIn.MessageReceived += (s, e) => BeginInvoke((Action)(() => midiInMessage(e.MidiEvent)));
                midiIn.Start();
            }
            catch (Exception ex)
            {
                // Resetting the flag makes the menu show Off after a failed open. The message box
                // appears only when tell is set.
                SubConfig.midiin_enabled = false;
                if (tell) MessageBox.Show(this, ex.Message, "MIDI In");
            }
        }

        /// <summary> A key of the MIDI input: the finder gets the keys held; with echo back they sound </summary>
        void midiInMessage(MidiEvent ev)
        {
            if (!(ev is NoteEvent ne) || (ev.CommandCode != MidiCommandCode.NoteOn && ev.CommandCode != MidiCommandCode.NoteOff)) return;
            // A NoteOn with velocity 0 counts as a release, as in MIDI running status.
            bool on = ev.CommandCode == MidiCommandCode.NoteOn && ne.Velocity > 0;
            // A set makes a repeated note-on count once, and a release of a key not held does
            // nothing.
            if (on) midiInHeld.Add(ne.NoteNumber);
            else midiInHeld.Remove(ne.NoteNumber);
            if (SubConfig.midiin_echoback == Enum_MidiEchoBack.On)
            {
                if (on) NoteOn(ne.NoteNumber, ne.Velocity);
                else NoteOff(ne.NoteNumber);
            }
            // The twelve pitch classes are rebuilt from the held keys. For example, held notes 60,
            // 64 and 67 set indices 0, 4 and 7.
            Array.Clear(findKey, 0, 12);
            foreach (int n in midiInHeld) findKey[n % 12] = true;
            CurrentTabMode = TabModes.FinderMode;
            // The lowest held note is passed on, or -1 when no key is held.
            calcFind(false, true, midiInHeld.Count == 0 ? -1 : midiInHeld.Min());
            tabPanel1.Invalidate();
        }
        readonly HashSet<int> midiInHeld = new HashSet<int>();

        void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        void compactModeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Reads the item's check state after the click and then lays the grid out again.
            compact_mode = compactModeToolStripMenuItem.Checked;
            layoutGrid();
        }

        void uniformSpacing_ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            uniform_spacing = uniformSpacing_ToolStripMenuItem.Checked;
            layoutGrid();
        }

        void updatePrgLabel()
        {
            int p = ProgramChangeValue;
            prgLabel.Text = p.ToString();
            // Program values count from 1, so 1 to 128 give a name and any other value gives an
            // empty label.
            instrumentLabel.Text = p >= 1 && p <= gmInstruments.Length ? gmInstruments[p - 1] : "";
        }

        /// <summary> The General MIDI instruments by family, the one playing checked </summary>
        void instrumentLabel_MouseDown(object sender, MouseEventArgs e)
        {
            // A new menu is built on every mouse-down, so the check mark follows the current
            // program.
            var menu = new ContextMenuStrip();
            for (int family = 0; family < 16; family++)
            {
                // Each submenu is captioned with the first instrument of its family of eight.
                var sub = new ToolStripMenuItem(gmInstruments[family * 8]);
                // Family f lists programs 8f+1 to 8f+8. For example, family 1 gives 9 to 16, which
                // are names 8 to 15.
                for (int p = family * 8 + 1; p <= family * 8 + 8; p++)
                {
                    int prg = p;
                    sub.DropDownItems.Add(new ToolStripMenuItem(p + " " + gmInstruments[p - 1], null, (s, e2) => ProgramChangeValue = prg) { Checked = p == ProgramChangeValue });
                }
                menu.Items.Add(sub);
            }
            menu.Show(instrumentLabel, e.Location);
        }

        /// <summary>
        /// The 128 General MIDI program names, eight per family, indexed by program number minus 1.
        /// </summary>
        static readonly string[] gmInstruments = {
            "Acoustic Grand Piano", "Bright Acoustic Piano", "Electric Grand Piano", "Honky-tonk Piano", "Electric Piano 1", "Electric Piano 2", "Harpsichord", "Clavinet",
            "Celesta", "Glockenspiel", "Music Box", "Vibraphone", "Marimba", "Xylophone", "Tubular Bells", "Dulcimer",
            "Drawbar Organ", "Percussive Organ", "Rock Organ", "Church Organ", "Reed Organ", "Accordion", "Harmonica", "Tango Accordion",
            "Acoustic Guitar (nylon)", "Acoustic Guitar (steel)", "Electric Guitar (jazz)", "Electric Guitar (clean)", "Electric Guitar (muted)", "Overdriven Guitar", "Distortion Guitar", "Guitar Harmonics",
            "Acoustic Bass", "Electric Bass (finger)", "Electric Bass (pick)", "Fretless Bass", "Slap Bass 1", "Slap Bass 2", "Synth Bass 1", "Synth Bass 2",
            "Violin", "Viola", "Cello", "Contrabass", "Tremolo Strings", "Pizzicato Strings", "Orchestral Harp", "Timpani",
            "String Ensemble 1", "String Ensemble 2", "Synth Strings 1", "Synth Strings 2", "Choir Aahs", "Voice Oohs", "Synth Voice", "Orchestra Hit",
            "Trumpet", "Trombone", "Tuba", "Muted Trumpet", "French Horn", "Brass Section", "Synth Brass 1", "Synth Brass 2",
            "Soprano Sax", "Alto Sax", "Tenor Sax", "Baritone Sax", "Oboe", "English Horn", "Bassoon", "Clarinet",
            "Piccolo", "Flute", "Recorder", "Pan Flute", "Blown Bottle", "Shakuhachi", "Whistle", "Ocarina",
            "Lead 1 (square)", "Lead 2 (sawtooth)", "Lead 3 (calliope)", "Lead 4 (chiff)", "Lead 5 (charang)", "Lead 6 (voice)", "Lead 7 (fifths)", "Lead 8 (bass + lead)",
            "Pad 1 (new age)", "Pad 2 (warm)", "Pad 3 (polysynth)", "Pad 4 (choir)", "Pad 5 (bowed)", "Pad 6 (metallic)", "Pad 7 (halo)", "Pad 8 (sweep)",
            "FX 1 (rain)", "FX 2 (soundtrack)", "FX 3 (crystal)", "FX 4 (atmosphere)", "FX 5 (brightness)", "FX 6 (goblins)", "FX 7 (echoes)", "FX 8 (sci-fi)",
            "Sitar", "Banjo", "Shamisen", "Koto", "Kalimba", "Bagpipe", "Fiddle", "Shanai",
            "Tinkle Bell", "Agogo", "Steel Drums", "Woodblock", "Taiko Drum", "Melodic Tom", "Synth Drum", "Reverse Cymbal",
            "Guitar Fret Noise", "Breath Noise", "Seashore", "Bird Tweet", "Telephone Ring", "Helicopter", "Applause", "Gunshot",
        };
    }
}
