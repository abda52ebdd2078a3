using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace genkhord
{
    partial class MainForm
    {
        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            components = new Container();
            toolTip1 = new ToolTip(components);
            menuStrip1 = new MenuStrip();
            mainMenu_toolStripMenuItem = new ToolStripMenuItem();
            newScratchpadToolStripMenuItem = new ToolStripMenuItem();
            reopenMenu_toolStripMenuItem1 = new ToolStripMenuItem();
            textpadToolStripMenuItem = new ToolStripMenuItem();
            audioMonitorToolStripMenuItem = new ToolStripMenuItem();
            graphToolToolStripMenuItem = new ToolStripMenuItem();
            modulationToolToolStripMenuItem = new ToolStripMenuItem();
            modeToolToolStripMenuItem = new ToolStripMenuItem();
            scaleToolToolStripMenuItem = new ToolStripMenuItem();
            guitarChordsBookToolStripMenuItem = new ToolStripMenuItem();
            gameToolStripMenuItem = new ToolStripMenuItem();
            compactModeToolStripMenuItem = new ToolStripMenuItem();
            uniformSpacing_ToolStripMenuItem = new ToolStripMenuItem();
            languageToolStripMenuItem = new ToolStripMenuItem();
            englishToolStripMenuItem = new ToolStripMenuItem();
            japaneseToolStripMenuItem = new ToolStripMenuItem();
            midiOutToolStripMenuItem = new ToolStripMenuItem();
            midiInToolStripMenuItem = new ToolStripMenuItem();
            geminiAPISettingsToolStripMenuItem = new ToolStripMenuItem();
            reloadChordDataToolStripMenuItem = new ToolStripMenuItem();
            exportChordDataToolStripMenuItem = new ToolStripMenuItem();
            resetSettingsToolStripMenuItem = new ToolStripMenuItem();
            checkForUpdatesAutomaticallyToolStripMenuItem = new ToolStripMenuItem();
            installTheLatestVersionNowToolStripMenuItem = new ToolStripMenuItem();
            genkhordToolStripMenuItem = new ToolStripMenuItem();
            exitToolStripMenuItem = new ToolStripMenuItem();
            key_toolStripMenuItem = new ToolStripMenuItem();
            major_toolStripMenuItem = new ToolStripMenuItem();
            minor_toolStripMenuItem = new ToolStripMenuItem();
            semitone_toolStripMenuItem = new ToolStripMenuItem();
            sharp_toolStripMenuItem = new ToolStripMenuItem();
            flat_toolStripMenuItem = new ToolStripMenuItem();
            byKey_toolStripMenuItem = new ToolStripMenuItem();
            byKeyDouble_toolStripMenuItem = new ToolStripMenuItem();
            noteNames_toolStripMenuItem = new ToolStripMenuItem();
            cde_toolStripMenuItem = new ToolStripMenuItem();
            doReMi_toolStripMenuItem = new ToolStripMenuItem();
            movableDo_toolStripMenuItem = new ToolStripMenuItem();
            star_toolStripMenuItem = new ToolStripMenuItem();
            rythm_toolStripDropDownButton1 = new ToolStripDropDownButton();
            newScratchpad_button = new NoFocusButton();
            reopen_button = new NoFocusButton();
            modeToolButton = new NoFocusButton();
            scaleToolButton = new NoFocusButton();
            graphTool_button = new NoFocusButton();
            modulationHelper_button = new NoFocusButton();
            game_button = new NoFocusButton();
            guitarButton = new NoFocusButton();
            chordDetector_button = new NoFocusButton();
            ejecetButton = new NoFocusButton();
            checkForUpdate_button = new NoFocusButton();
            tabPanel1 = new Panel();
            omitBass_checkBox = new NoFocusCheckBox();
            omit1_checkBox = new NoFocusCheckBox();
            omit3_checkBox = new NoFocusCheckBox();
            omit5_checkBox = new NoFocusCheckBox();
            sus4_checkBox = new NoFocusCheckBox();
            seventh_checkBox = new NoFocusCheckBox();
            inv_checkBox = new NoFocusCheckBox();
            cls_checkBox = new NoFocusCheckBox();
            chromatic_checkBox = new NoFocusCheckBox();
            windowMode_checkBox = new NoFocusCheckBox();
            topMostCheckBox = new NoFocusCheckBox();
            chordLock_smallButton = new SmallButton();
            pictureBox2 = new PictureBox();
            major_button = new NoFocusButton();
            minor_button = new NoFocusButton();
            miniPianoPictureBox = new PictureBox();
            miniGuitar_pictureBox = new PictureBox();
            prgMinusButton = new NoFocusButton();
            prgLabel = new Label();
            prgPlusButton = new NoFocusButton();
            instrumentLabel = new Label();
            octave_wheelPot = new WheelPot();
            velocity_wheelPot = new WheelPot();
            volume_wheelPot = new WheelPot();
            smallPianoRoll1 = new SmallPianoRoll();
            history_label = new Label();
            dropHere_label = new Label();
            pictureBox1 = new PictureBox();
            menuStrip1.SuspendLayout();
            ((ISupportInitialize)pictureBox1).BeginInit();
            ((ISupportInitialize)pictureBox2).BeginInit();
            ((ISupportInitialize)miniPianoPictureBox).BeginInit();
            ((ISupportInitialize)miniGuitar_pictureBox).BeginInit();
            SuspendLayout();
            // 
            // menuStrip1
            // 
            menuStrip1.Items.AddRange(new ToolStripItem[] { mainMenu_toolStripMenuItem, key_toolStripMenuItem, semitone_toolStripMenuItem, noteNames_toolStripMenuItem, star_toolStripMenuItem, rythm_toolStripDropDownButton1 });
            menuStrip1.Location = new Point(0, 0);
            menuStrip1.Name = "menuStrip1";
            menuStrip1.Size = new Size(700, 24);
            // 
            // mainMenu_toolStripMenuItem
            // 
            mainMenu_toolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                newScratchpadToolStripMenuItem, reopenMenu_toolStripMenuItem1, textpadToolStripMenuItem, new ToolStripSeparator(),
                audioMonitorToolStripMenuItem, graphToolToolStripMenuItem, modulationToolToolStripMenuItem, modeToolToolStripMenuItem,
                scaleToolToolStripMenuItem, guitarChordsBookToolStripMenuItem,
                gameToolStripMenuItem, new ToolStripSeparator(),
                compactModeToolStripMenuItem, uniformSpacing_ToolStripMenuItem, languageToolStripMenuItem, midiOutToolStripMenuItem,
                midiInToolStripMenuItem, geminiAPISettingsToolStripMenuItem, reloadChordDataToolStripMenuItem, exportChordDataToolStripMenuItem,
                resetSettingsToolStripMenuItem, new ToolStripSeparator(),
                checkForUpdatesAutomaticallyToolStripMenuItem, installTheLatestVersionNowToolStripMenuItem, genkhordToolStripMenuItem,
                new ToolStripSeparator(), exitToolStripMenuItem });
            mainMenu_toolStripMenuItem.Name = "mainMenu_toolStripMenuItem";
            mainMenu_toolStripMenuItem.Text = "Main Menu";
            newScratchpadToolStripMenuItem.Text = "New Scratchpad";
            reopenMenu_toolStripMenuItem1.Text = "Reopen Scratchpad";
            reopenMenu_toolStripMenuItem1.DropDownItems.Add("No scratchpad").Enabled = false;
            textpadToolStripMenuItem.Text = "Textpad";
            audioMonitorToolStripMenuItem.Text = "Audio Monitor...";
            graphToolToolStripMenuItem.Text = "Graph Tool...";
            modulationToolToolStripMenuItem.Text = "Modulation Tool...";
            modeToolToolStripMenuItem.Text = "Mode Tool...";
            scaleToolToolStripMenuItem.Text = "Scale Tool...";
            guitarChordsBookToolStripMenuItem.Text = "Guitar Chords Book...";
            gameToolStripMenuItem.Text = "🎮...";
            compactModeToolStripMenuItem.CheckOnClick = true;
            compactModeToolStripMenuItem.Text = "Compact Mode";
            compactModeToolStripMenuItem.Click += compactModeToolStripMenuItem_Click;
            uniformSpacing_ToolStripMenuItem.CheckOnClick = true;
            uniformSpacing_ToolStripMenuItem.Text = "Unify Button Heights";
            uniformSpacing_ToolStripMenuItem.Click += uniformSpacing_ToolStripMenuItem_Click;
            languageToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { englishToolStripMenuItem, japaneseToolStripMenuItem });
            languageToolStripMenuItem.Text = "Language 言語";
            languageToolStripMenuItem.DropDownOpening += languageToolStripMenuItem_DropDownOpening;
            englishToolStripMenuItem.Text = "English 英語";
            englishToolStripMenuItem.Click += englishToolStripMenuItem_Click;
            japaneseToolStripMenuItem.Text = "Japanese 日本語";
            japaneseToolStripMenuItem.Click += japaneseToolStripMenuItem_Click;
            midiOutToolStripMenuItem.Text = "MIDI Out";
            midiOutToolStripMenuItem.DropDownItems.Add("Default");
            midiOutToolStripMenuItem.DropDownOpening += midiOutToolStripMenuItem_DropDownOpening;
            midiInToolStripMenuItem.Text = "MIDI In";
            midiInToolStripMenuItem.DropDownItems.Add("Off");
            midiInToolStripMenuItem.DropDownOpening += midiInToolStripMenuItem_DropDownOpening;
            geminiAPISettingsToolStripMenuItem.Text = "Gemini API Settings...";
            reloadChordDataToolStripMenuItem.Text = "&Reload Chord Data";
            exportChordDataToolStripMenuItem.Text = "&Export Chord Data";
            resetSettingsToolStripMenuItem.Text = "Reset Settings...";
            checkForUpdatesAutomaticallyToolStripMenuItem.Text = "Check for updates automatically✨";
            installTheLatestVersionNowToolStripMenuItem.Text = "Install the Latest Version Now!";
            genkhordToolStripMenuItem.Text = "About Genkhord(Check updates)...";
            exitToolStripMenuItem.Text = "E&xit";
            exitToolStripMenuItem.Click += exitToolStripMenuItem_Click;
            // 
            // key_toolStripMenuItem
            // 
            key_toolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { major_toolStripMenuItem, minor_toolStripMenuItem });
            key_toolStripMenuItem.Name = "key_toolStripMenuItem";
            key_toolStripMenuItem.Text = "Key:C";
            major_toolStripMenuItem.Text = "Major";
            minor_toolStripMenuItem.Text = "Minor";
            // 
            // semitone_toolStripMenuItem
            // 
            semitone_toolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { sharp_toolStripMenuItem, flat_toolStripMenuItem, byKey_toolStripMenuItem, byKeyDouble_toolStripMenuItem });
            semitone_toolStripMenuItem.Text = "Semitone";
            semitone_toolStripMenuItem.DropDownOpening += semitone_toolStripMenuItem_DropDownOpening;
            sharp_toolStripMenuItem.Text = "♯";
            sharp_toolStripMenuItem.Tag = Enum_semitone_notations.Sharp;
            flat_toolStripMenuItem.Text = "♭";
            flat_toolStripMenuItem.Tag = Enum_semitone_notations.Flat;
            byKey_toolStripMenuItem.Text = "by Key";
            byKey_toolStripMenuItem.Tag = Enum_semitone_notations.ByKey;
            byKeyDouble_toolStripMenuItem.Text = "by Key (double sharp/flat)";
            byKeyDouble_toolStripMenuItem.Tag = Enum_semitone_notations.ByKeyDouble;
            // 
            // noteNames_toolStripMenuItem
            // 
            noteNames_toolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { cde_toolStripMenuItem, doReMi_toolStripMenuItem, movableDo_toolStripMenuItem });
            noteNames_toolStripMenuItem.Text = "Note Names";
            noteNames_toolStripMenuItem.DropDownOpening += noteNames_toolStripMenuItem_DropDownOpening;
            cde_toolStripMenuItem.Text = "CDEFGAB";
            cde_toolStripMenuItem.Tag = EScaleNameModes.CDE;
            doReMi_toolStripMenuItem.Text = "ドレミファソラシ";
            doReMi_toolStripMenuItem.Tag = EScaleNameModes.DoReMi;
            movableDo_toolStripMenuItem.Text = "ドレミファソラシ(移動ド)";
            movableDo_toolStripMenuItem.Tag = EScaleNameModes.MovableDo;
            // 
            // star_toolStripMenuItem
            // 
            star_toolStripMenuItem.Text = "Preset";
            star_toolStripMenuItem.DropDownItems.Add("...");
            // 
            // rythm_toolStripDropDownButton1
            // 
            rythm_toolStripDropDownButton1.ImageScaling = ToolStripItemImageScaling.None;
            rythm_toolStripDropDownButton1.Name = "rythm_toolStripDropDownButton1";
            // 
            // the tool buttons
            // 
            layoutButton(newScratchpad_button, nameof(newScratchpad_button), "Scratchpad", 4, 28, 72, "Create a new scratchpad");
            layoutButton(reopen_button, nameof(reopen_button), "Reopen(0)", 78, 28, 70, "Reopen the closed scratchpad");
            layoutButton(modeToolButton, nameof(modeToolButton), "Mode", 154, 28, 50, "Mode Tool");
            layoutButton(scaleToolButton, nameof(scaleToolButton), "Scale", 206, 28, 50, "Scale Tool");
            layoutButton(graphTool_button, nameof(graphTool_button), "Graph", 258, 28, 50, "Graph Tool");
            layoutButton(modulationHelper_button, nameof(modulationHelper_button), "Modulation", 310, 28, 72, "Modulation Helper");
            layoutButton(game_button, nameof(game_button), "Games", 384, 28, 50, "ゲーム");
            layoutButton(guitarButton, nameof(guitarButton), "Guitar", 436, 28, 50, "Guitar Chords Book");
            layoutButton(chordDetector_button, nameof(chordDetector_button), "🎧", 608, 28, 28, "Audio Monitor(RMB: Single Window Mode)");
            layoutButton(ejecetButton, nameof(ejecetButton), "⏏", 638, 28, 28, "Open an MP3/WAV file");
            layoutButton(checkForUpdate_button, nameof(checkForUpdate_button), "", 668, 28, 28, "Check for updates");
            checkForUpdate_button.BackColor = Color.FromArgb(80, 80, 80);
            checkForUpdate_button.Image = Properties.Resources.download;
            // 
            // tabPanel1
            // 
            tabPanel1.Location = new Point(4, 58);
            tabPanel1.Name = "tabPanel1";
            tabPanel1.Size = new Size(160, 26);
            tabPanel1.Paint += tabPanel1_Paint;
            tabPanel1.MouseDown += tabPanel1_MouseDown;
            toolTip1.SetToolTip(tabPanel1, "Find");
            // 
            // the option toggles
            // 
            layoutToggle(omitBass_checkBox, nameof(omitBass_checkBox), "noB", 170, "Omit Bass");
            layoutToggle(omit1_checkBox, nameof(omit1_checkBox), "no1", 206, "Omit 1st");
            layoutToggle(omit3_checkBox, nameof(omit3_checkBox), "no3", 242, "Omit 3rd");
            layoutToggle(omit5_checkBox, nameof(omit5_checkBox), "no5", 278, "Omit 5th");
            layoutToggle(sus4_checkBox, nameof(sus4_checkBox), "sus4", 314, "sus4");
            layoutToggle(seventh_checkBox, nameof(seventh_checkBox), "7th", 350, "7th");
            layoutToggle(inv_checkBox, nameof(inv_checkBox), "Inv", 386, "Root Position Inversion");
            layoutToggle(cls_checkBox, nameof(cls_checkBox), "Open", 422, "Open Voicing");
            layoutToggle(chromatic_checkBox, nameof(chromatic_checkBox), "Chr", 458, "Circle of semitone mode");
            layoutToggle(windowMode_checkBox, nameof(windowMode_checkBox), "Own", 560, "Window Mode");
            layoutToggle(topMostCheckBox, nameof(topMostCheckBox), "Top", 596, "Top Most");
            topMostCheckBox.CheckedChanged += topMostCheckBox_CheckedChanged;
            chordLock_smallButton.Location = new Point(640, 58);
            chordLock_smallButton.Name = "chordLock_smallButton";
            toolTip1.SetToolTip(chordLock_smallButton.Label, "Chord Lock");
            // 
            // pictureBox2 (the key box)
            // 
            pictureBox2.BackColor = Color.Black;
            pictureBox2.Location = new Point(4, 90);
            pictureBox2.Name = "pictureBox2";
            pictureBox2.Size = new Size(96, 50);
            pictureBox2.Paint += pictureBox2_Paint;
            pictureBox2.MouseDown += pictureBox2_MouseDown;
            toolTip1.SetToolTip(pictureBox2, "For minor keys, click here to set it to the first degree.");
            layoutButton(major_button, nameof(major_button), "Major", 102, 90, 56, "");
            major_button.Height = 24;
            major_button.Click += (s, e) => SetTheKey(theKey, true, true);
            layoutButton(minor_button, nameof(minor_button), "Minor", 102, 116, 56, "");
            minor_button.Height = 24;
            minor_button.Click += (s, e) => SetTheKey(theKey, false, true);
            // 
            // miniPianoPictureBox
            // 
            miniPianoPictureBox.BackgroundImage = miniPianoImage();
            miniPianoPictureBox.Location = new Point(164, 90);
            miniPianoPictureBox.Name = "miniPianoPictureBox";
            miniPianoPictureBox.Size = new Size(181, 50);
            // 
            // miniGuitar_pictureBox
            // 
            miniGuitar_pictureBox.BackColor = Color.FromArgb(60, 40, 20);
            miniGuitar_pictureBox.Location = new Point(350, 90);
            miniGuitar_pictureBox.Name = "miniGuitar_pictureBox";
            miniGuitar_pictureBox.Size = new Size(110, 50);
            miniGuitar_pictureBox.Paint += miniGuitar_pictureBox_Paint;
            // 
            // program change and instrument
            // 
            layoutButton(prgMinusButton, nameof(prgMinusButton), "-", 466, 90, 22, "Prg-");
            prgLabel.Location = new Point(490, 94);
            prgLabel.Name = "prgLabel";
            prgLabel.Size = new Size(30, 18);
            prgLabel.TextAlign = ContentAlignment.MiddleCenter;
            layoutButton(prgPlusButton, nameof(prgPlusButton), "+", 522, 90, 22, "Prg+");
            instrumentLabel.Location = new Point(466, 120);
            instrumentLabel.Name = "instrumentLabel";
            instrumentLabel.Size = new Size(110, 18);
            instrumentLabel.MouseDown += instrumentLabel_MouseDown;
            // 
            // the knobs
            // 
            layoutKnob(octave_wheelPot, nameof(octave_wheelPot), 584, -2, 2, SubConfig.oct, "Octave");
            layoutKnob(velocity_wheelPot, nameof(velocity_wheelPot), 622, 1, 127, SubConfig.velocity, "Velocity");
            layoutKnob(volume_wheelPot, nameof(volume_wheelPot), 660, 0, 127, SubConfig.vol, "Volume");
            // 
            // the history
            // 
            smallPianoRoll1.Location = new Point(4, 146);
            smallPianoRoll1.Name = "smallPianoRoll1";
            smallPianoRoll1.Size = new Size(240, 24);
            history_label.AutoEllipsis = true;
            history_label.Location = new Point(250, 150);
            history_label.Name = "history_label";
            history_label.Size = new Size(290, 18);
            dropHere_label.ForeColor = Color.Gray;
            dropHere_label.Location = new Point(544, 150);
            dropHere_label.Name = "dropHere_label";
            dropHere_label.Size = new Size(152, 18);
            dropHere_label.Text = "Drop an MP3/WAV  file here!";
            // 
            // pictureBox1 (the chord grid)
            // 
            pictureBox1.BackColor = Color.Black;
            pictureBox1.Location = new Point(4, 174);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new Size(672, 400);
            pictureBox1.Paint += pictureBox1_Paint;
            pictureBox1.MouseDown += pictureBox1_MouseDown;
            pictureBox1.MouseMove += pictureBox1_MouseMove;
            pictureBox1.MouseUp += pictureBox1_MouseUp;
            pictureBox1.DoubleClick += pictureBox1_DoubleClick;
            toolTip1.SetToolTip(pictureBox1, "D&D to generate 'Guide MIDI'");
            // 
            // MainForm
            // 
            AllowDrop = true;
            AutoScaleMode = AutoScaleMode.None;
            BackColor = Color.FromArgb(40, 40, 40);
            ClientSize = new Size(700, 580);
            ForeColor = Color.Silver;
            Controls.AddRange(new Control[] { pictureBox1, dropHere_label, history_label, smallPianoRoll1, volume_wheelPot, velocity_wheelPot,
                octave_wheelPot, instrumentLabel, prgPlusButton, prgLabel, prgMinusButton, miniGuitar_pictureBox, miniPianoPictureBox, minor_button,
                major_button, pictureBox2, chordLock_smallButton, topMostCheckBox, windowMode_checkBox, chromatic_checkBox, cls_checkBox, inv_checkBox,
                seventh_checkBox, sus4_checkBox, omit5_checkBox, omit3_checkBox, omit1_checkBox, omitBass_checkBox, tabPanel1, checkForUpdate_button,
                ejecetButton, chordDetector_button, guitarButton, game_button, modulationHelper_button, graphTool_button,
                scaleToolButton, modeToolButton, reopen_button, newScratchpad_button, menuStrip1 });
            Icon = Properties.Resources.Genkhord_icon_256_16;
            MainMenuStrip = menuStrip1;
            Name = "MainForm";
            Text = "Genkhord";
            FormClosing += MainForm_FormClosing;
            menuStrip1.ResumeLayout(false);
            menuStrip1.PerformLayout();
            ((ISupportInitialize)pictureBox1).EndInit();
            ((ISupportInitialize)pictureBox2).EndInit();
            ((ISupportInitialize)miniPianoPictureBox).EndInit();
            ((ISupportInitialize)miniGuitar_pictureBox).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        void layoutButton(Button b, string name, string text, int x, int y, int w, string tip)
        {
            b.Name = name;
            b.FlatStyle = FlatStyle.Flat;
            b.Font = new Font("Arial", 8F);
            b.Location = new Point(x, y);
            b.Size = new Size(w, 26);
            b.Text = text;
            b.UseVisualStyleBackColor = false;
            if (tip != "") toolTip1.SetToolTip(b, tip);
        }

        void layoutToggle(CheckBox c, string name, string text, int x, string tip)
        {
            c.Name = name;
            c.Appearance = Appearance.Button;
            c.FlatStyle = FlatStyle.Flat;
            c.FlatAppearance.CheckedBackColor = Color.Firebrick;
            // Mono paints no CheckedBackColor: the back colour shows the state
            c.CheckedChanged += (s, e) => c.BackColor = c.Checked ? c.FlatAppearance.CheckedBackColor : Color.Empty;
            c.Font = new Font("Arial", 8F);
            c.Location = new Point(x, 58);
            c.Size = new Size(34, 26);
            c.Text = text;
            c.TextAlign = ContentAlignment.MiddleCenter;
            toolTip1.SetToolTip(c, tip);
        }

        void layoutKnob(WheelPot p, string name, int x, int min, int max, int value, string tip)
        {
            p.Name = name;
            p.Location = new Point(x, 92);
            p.Size = new Size(34, 34);
            p.Minimum = min;
            p.Maximum = max;
            p.Value = value;
            p.ValueChanged += knob_ValueChanged;
            toolTip1.SetToolTip(p, tip);
        }

        #endregion

        private ToolTip toolTip1;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem mainMenu_toolStripMenuItem;
        private ToolStripMenuItem newScratchpadToolStripMenuItem;
        private ToolStripMenuItem reopenMenu_toolStripMenuItem1;
        private ToolStripMenuItem textpadToolStripMenuItem;
        private ToolStripMenuItem audioMonitorToolStripMenuItem;
        private ToolStripMenuItem graphToolToolStripMenuItem;
        private ToolStripMenuItem modulationToolToolStripMenuItem;
        private ToolStripMenuItem modeToolToolStripMenuItem;
        private ToolStripMenuItem scaleToolToolStripMenuItem;
        private ToolStripMenuItem guitarChordsBookToolStripMenuItem;
        private ToolStripMenuItem gameToolStripMenuItem;
        private ToolStripMenuItem compactModeToolStripMenuItem;
        private ToolStripMenuItem uniformSpacing_ToolStripMenuItem;
        private ToolStripMenuItem languageToolStripMenuItem;
        private ToolStripMenuItem englishToolStripMenuItem;
        private ToolStripMenuItem japaneseToolStripMenuItem;
        private ToolStripMenuItem midiOutToolStripMenuItem;
        private ToolStripMenuItem midiInToolStripMenuItem;
        private ToolStripMenuItem geminiAPISettingsToolStripMenuItem;
        private ToolStripMenuItem reloadChordDataToolStripMenuItem;
        private ToolStripMenuItem exportChordDataToolStripMenuItem;
        private ToolStripMenuItem resetSettingsToolStripMenuItem;
        private ToolStripMenuItem checkForUpdatesAutomaticallyToolStripMenuItem;
        private ToolStripMenuItem installTheLatestVersionNowToolStripMenuItem;
        private ToolStripMenuItem genkhordToolStripMenuItem;
        private ToolStripMenuItem exitToolStripMenuItem;
        private ToolStripMenuItem key_toolStripMenuItem;
        private ToolStripMenuItem major_toolStripMenuItem;
        private ToolStripMenuItem minor_toolStripMenuItem;
        private ToolStripMenuItem semitone_toolStripMenuItem;
        private ToolStripMenuItem sharp_toolStripMenuItem;
        private ToolStripMenuItem flat_toolStripMenuItem;
        private ToolStripMenuItem byKey_toolStripMenuItem;
        private ToolStripMenuItem byKeyDouble_toolStripMenuItem;
        private ToolStripMenuItem noteNames_toolStripMenuItem;
        private ToolStripMenuItem cde_toolStripMenuItem;
        private ToolStripMenuItem doReMi_toolStripMenuItem;
        private ToolStripMenuItem movableDo_toolStripMenuItem;
        private ToolStripMenuItem star_toolStripMenuItem;
        private ToolStripDropDownButton rythm_toolStripDropDownButton1;
        private NoFocusButton newScratchpad_button;
        private NoFocusButton reopen_button;
        private NoFocusButton modeToolButton;
        private NoFocusButton scaleToolButton;
        private NoFocusButton graphTool_button;
        private NoFocusButton modulationHelper_button;
        private NoFocusButton game_button;
        private NoFocusButton guitarButton;
        private NoFocusButton chordDetector_button;
        private NoFocusButton ejecetButton;
        private NoFocusButton checkForUpdate_button;
        private Panel tabPanel1;
        private NoFocusCheckBox omitBass_checkBox;
        private NoFocusCheckBox omit1_checkBox;
        private NoFocusCheckBox omit3_checkBox;
        private NoFocusCheckBox omit5_checkBox;
        private NoFocusCheckBox sus4_checkBox;
        private NoFocusCheckBox seventh_checkBox;
        private NoFocusCheckBox inv_checkBox;
        private NoFocusCheckBox cls_checkBox;
        private NoFocusCheckBox chromatic_checkBox;
        private NoFocusCheckBox windowMode_checkBox;
        private NoFocusCheckBox topMostCheckBox;
        private SmallButton chordLock_smallButton;
        private PictureBox pictureBox2;
        private NoFocusButton major_button;
        private NoFocusButton minor_button;
        private PictureBox miniPianoPictureBox;
        private PictureBox miniGuitar_pictureBox;
        private NoFocusButton prgMinusButton;
        private Label prgLabel;
        private NoFocusButton prgPlusButton;
        private Label instrumentLabel;
        private WheelPot octave_wheelPot;
        private WheelPot velocity_wheelPot;
        private WheelPot volume_wheelPot;
        private SmallPianoRoll smallPianoRoll1;
        private Label history_label;
        private Label dropHere_label;
        private PictureBox pictureBox1;
    }
}
