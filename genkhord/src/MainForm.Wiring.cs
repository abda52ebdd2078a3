/*
 * Connects the main window's controls to their handlers and brings up its state at start. Settings
 * load while the window is still being built. The key is applied then, while the window position,
 * MIDI input, the reopened tool windows and the last session wait for the Load and Shown events.
 * The presetAnimating flag is shared by the preset animation and notifyPresets: while a preset
 * plays on the grid, its own clicks do not change the preset's targets. The notify methods pass
 * grid events to every scratchpad, and updateToolWindowsForKey passes key changes to any open tool
 * window.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace genkhord
{
    /// <summary>
    /// The main window's start: its menus, buttons and mini piano and guitar are hooked to their
    /// handlers, the settings are read, and the windows left open at the last exit open again;
    /// and the calls that tell the tool windows, scratchpads and presets what the main window did.
    /// </summary>
    public partial class MainForm
    {
        /// <summary>
        /// The constructor calls this after InitializeComponent and wireToggles but before
        /// syncControls. loadConfigs therefore fills the settings before syncControls shows them on
        /// the toggles, knobs and grid.
        /// </summary>
        void wireMainFormHandlers()
        {
            StartTime = DateTime.Now;
            miniPianoPictureBox.MouseWheel += MiniPianoPictureBox_MouseWheel;
            miniGuitar_pictureBox.MouseWheel += MiniGuitar_pictureBox_MouseWheel;
            Util.FocusOnEnter(miniPianoPictureBox);
            Util.FocusOnEnter(miniGuitar_pictureBox);
            miniGuitar_pictureBox.MouseDown += miniGuitar_pictureBox_MouseDown;
            miniGuitar_pictureBox.MouseUp += miniGuitar_pictureBox_MouseUp;
            miniPianoPictureBox.Paint += miniPianoPictureBox_Paint;
            miniPianoPictureBox.MouseDown += miniPianoPictureBox_MouseDown;
            miniPianoPictureBox.MouseMove += miniPianoPictureBox_MouseMove;
            miniPianoPictureBox.MouseUp += miniPianoPictureBox_MouseUp;
            rythm_toolStripDropDownButton1.DropDownOpening += rythm_toolStripDropDownButton1_DropDownOpening;
            graphToolToolStripMenuItem.Click += graphToolToolStripMenuItem_Click;
            graphTool_button.Click += graphTool_button_Click;
            modulationToolToolStripMenuItem.Click += modulationToolToolStripMenuItem_Click;
            modulationHelper_button.Click += modulationHelper_button_Click;
            modeToolToolStripMenuItem.Click += modeToolToolStripMenuItem_Click;
            modeToolButton.Click += modeToolButton_Click;
            scaleToolToolStripMenuItem.Click += scaleToolToolStripMenuItem_Click;
            scaleToolButton.Click += scaleToolButton_Click;
            guitarChordsBookToolStripMenuItem.Click += guitarButton_Click;
            checkForUpdate_button.MouseDown += checkForUpdate_button_MouseDown;
            checkForUpdatesAutomaticallyToolStripMenuItem.Click += checkForUpdatesAutomaticallyToolStripMenuItem_Click;
            game_button.Click += game_button_Click;
            gameToolStripMenuItem.Click += gameToolStripMenuItem_Click;
            resetSettingsToolStripMenuItem.Click += resetSettingsToolStripMenuItem_Click;
            reopenMenu_toolStripMenuItem1.DropDownOpening += reopenMenu_toolStripMenuItem1_DropDownOpening;
            chordDetector_button.Click += chordDetector_button_Click;
            chordDetector_button.MouseDown += chordDetector_button_MouseDown;
            ejecetButton.MouseDown += ejecetButton_MouseDown;
            audioMonitorToolStripMenuItem.Click += audioMonitorToolStripMenuItem_Click;
            DragEnter += MainForm_DragEnter;
            DragDrop += MainForm_DragDrop;
            star_toolStripMenuItem.DropDownOpening += star_toolStripMenuItem_DropDownOpening;
            star_toolStripMenuItem.MouseDown += star_toolStripMenuItem_MouseDown;
            star_toolStripMenuItem.Click += star_toolStripMenuItem_Click;
            prgMinusButton.MouseDown += prgMinusButton_MouseDown;
            prgPlusButton.MouseDown += prgPlusButton_MouseDown;
            prgLabel.MouseDown += prgLabel_MouseDown;

            loadConfigs();
            // Load is raised after the constructor and before the window first appears, so the
            // saved position is applied before anything is drawn.
            Load += (s, e) =>
            {
                SetWindowPosition(this, SubConfig.posMainWindow);
                if (SubConfig.midiin_enabled)
                {
                    openMidiIn(true, false);
                }
            };
            // addHistory is false, so applying the saved key at start adds no history entry. The
            // call still rebuilds the chord buttons and the key box.
            SetTheKey(theKey, theMajor, false);
            checkUpdates();
            // Shown comes after Load, so tool windows reopen only once the main window is on
            // screen. The session loads after they have opened.
            Shown += (s, e) =>
            {
                reopenWindows();
                loadSession();
            };
        }

        /// <summary> Opens again the tool windows that were open at the last exit </summary>
        void reopenWindows()
        {
            if (SubConfig.winGraph) graphToolToolStripMenuItem_Click(null, null);
            if (SubConfig.winModulationHelper) modulationToolToolStripMenuItem_Click(null, null);
            if (SubConfig.winModeTool) modeToolToolStripMenuItem_Click(null, null);
            if (SubConfig.winScaleTool) scaleToolToolStripMenuItem_Click(null, null);
            if (SubConfig.winGames) startGame();
            if (SubConfig.winGuitarPad) guitarButton_Click(null, null);
            if (SubConfig.winTextPad) textpadToolStripMenuItem_Click(null, null);
            if (SubConfig.winChordProgression) openChordProgressionWindow();
            // In player mode the detector is not reopened, even if it was open at exit.
            if (SubConfig.winDetector && !Program.IsPlayer) chordDetector_button_MouseDown(null, null);
        }

        void notifyPresets(int btIdx)
        {
            // The animation's own ClickChordButton calls pass through here, and this flag keeps
            // them from retargeting the preset that is playing.
            if (!presetAnimating)
            {
                ChordPreset.UpdateTargets(btIdx);
            }
        }

        /// <summary> Place of a button in the chosen preset, -1 when it is not there </summary>
        int presetOrderOf(int btIdx)
        {
            var target = ChordPreset.GetCurrentTarget();
            // Gives -1 both when no preset is chosen and when FindIndex misses. pictureBox1_Paint
            // marks a cell only when this is not -1, and draws order + 1 as its number.
            return target == null ? -1 : target.ChordInfos.FindIndex(ci => ci.ButtonIndex == btIdx);
        }

        bool presetAnimating;

        /// <summary> Plays the chosen preset's chords one after another on the grid, one bar of the rhythm each </summary>
        async Task StartChordPresetAnimation()
        {
            var target = ChordPreset.GetCurrentTarget();
            // The flag is set before the first await on the UI thread, so a second start while one
            // is running returns here.
            if (target == null || presetAnimating) return;
            presetAnimating = true;
            try
            {
                foreach (var ci in target.ChordInfos)
                {
                    ClickChordButton(ci.ButtonIndex, true, ci.BassOverRidden, ci.TensionOffsetOverridden, true, true);
                    // Waits 500 ms for each unit of the rhythm length; a length of 4 holds each
                    // chord for 2000 ms.
                    await Task.Delay(GetCurrentRhythmLength() * 500);
                    // Releases the chord before the next one is pressed.
                    DoMouseUp2(false);
                }
            }
            finally
            {
                // Cleared in finally, so a throwing click cannot leave the flag set. A flag left
                // set would block later animations and keep notifyPresets from ever updating
                // targets.
                presetAnimating = false;
            }
        }

        void notifyFinder()
        {
            // Loops over a ToList copy, so a scratchpad that changes ScratchPads while it is being
            // notified does not break the loop.
            foreach (var sp in ScratchPads.ToList())
            {
                sp.NotifyFinder();
            }
        }

        void notifyDoubleClick(int btIdx)
        {
            foreach (var sp in ScratchPads.ToList())
            {
                sp.NotifyDoubleClick(btIdx);
            }
        }

        void updateToolWindowsForKey()
        {
            Graph.Instance?.UpdateNodes();
            // ModeTool follows the main key only when syncToMain is set. The ?. call does nothing
            // while Instance is null.
            if (ModeTool.syncToMain)
            {
                ModeTool.Instance?.UpdateTonic(theKey);
            }
            ModulationHelper.Instance?.UpdateDisplay();
            if (ScaleTool.syncToMain)
            {
                ScaleTool.Instance?.UpdateTonic(theKey);
            }
        }
    }
}
