using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using genkhord.Controls;

namespace genkhord
{
    public partial class ScratchPad : Form
    {
        CancellationTokenSource playCts;

        /// <summary> Beats per minute from the tempo box, 120 when it holds no number </summary>
        int bpm
        {
            get
            {
                // The tempo is clamped to 20 to 300: "500" plays at 300.
                return int.TryParse(tempo_toolStripTextBox.Text, out int v) ? Math.Max(20, Math.Min(300, v)) : 120;
            }
        }

        /// <summary>
        /// Plays the chain of chords from the play start, striking each chord on the beats that
        /// the rhythm marks, with the melody notes, at the tempo box's BPM, and moves the play
        /// line. Called while playing, it stops instead. With dontStopKeepContinuousPlayMode the
        /// chain plays again and again until stopped. True when it played to the end.
        /// </summary>
        public async Task<bool> AutoPlayAsync(bool dontStopKeepContinuousPlayMode = false)
        {
            // A second call while playing acts as the stop button.
            if (IsPlayingMidi)
            {
                StopAutoPlayAllScratchPad();
                return false;
            }
            // Other pads stop first, so only one pad plays at a time.
            StopAutoPlayAllScratchPad();
            ChordItem start = ThePlayStartItem ?? GetLeftEndItem();
            if (start == null) return false;
            var chain = new List<ChordItem>();
            // The Contains check stops the loop if the NextChordItem links form a cycle.
            for (ChordItem ci = start; ci != null && !chain.Contains(ci); ci = ci.NextChordItem)
            {
                chain.Add(ci);
            }
            // Kept in a local, so a later play that replaces playCts does not change this run's
            // token.
            var cts = playCts = new CancellationTokenSource();
            IsPlayingMidi = true;
            AutoPlay_toolStripButton.Text = "■";
            bool finished;
            try
            {
                do
                {
                    // Each pass of the continuous mode starts again from the start chord's tick.
                    finished = await playChain(chain, GetTickFromChordItem(start), cts.Token);
                } while (finished && dontStopKeepContinuousPlayMode);
            }
            finally
            {
                IsPlayingMidi = false;
                M.AllNotesOff(-1);
                AutoPlay_toolStripButton.Text = "▶";
                if (!IsDisposed) UpdateDisplay(false);
            }
            return finished;
        }

        /// <summary> The beats of a rhythm: '♩' strikes the chord, 'x' holds it </summary>
        static string rhythmPattern(string rhythm)
        {
            switch (rhythm)
            {
                // One character per beat, repeated over the chord's beats by the modulo below.
                case MainForm.wholeNote: return "♩xxx";
                case MainForm.twoHalfNotes: return "♩x♩x";
                case MainForm.halfNote: return "♩x";
                default: return string.IsNullOrEmpty(rhythm) ? "♩" : rhythm;
            }
        }

        async Task<bool> playChain(List<ChordItem> chain, int tick0, CancellationToken token)
        {
            const int step = 120;
            string pattern = rhythmPattern(CurrentRhythm);
            // At 120 BPM with a timebase of 480, each tick lasts 60000 / 120 / 480 ≈ 1.04 ms.
            double msPerTick = 60000.0 / bpm / SeqControl.Timebase;
            var sw = Stopwatch.StartNew();
            var sounding = new List<Note>();
            int tick = tick0;
            foreach (ChordItem ci in chain)
            {
                int len = ci.Beats * SeqControl.Timebase;
                for (int t = 0; t < len; t += step)
                {
                    if (token.IsCancellationRequested || IsDisposed) return false;
                    // Strikes fall only where t is a whole beat, so Timebase must be a multiple of
                    // step, or beats are skipped.
                    if (t % SeqControl.Timebase == 0 && pattern[t / SeqControl.Timebase % pattern.Length] == '♩')
                    {
                        M.VelocityOverride = seqControl1.ChordVelocity;
                        ClickItem(ci);
                        // -1 clears the override, so chords struck outside auto-play use their
                        // usual velocity.
                        M.VelocityOverride = -1;
                    }
                    // ToList is needed because the loop removes items from sounding.
                    foreach (Note n in sounding.Where(n => n.TickEnd <= tick).ToList())
                    {
                        M.NoteOff(n.Key, M.MelodyMidiCh);
                        sounding.Remove(n);
                    }
                    // Each step starts the melody notes in [tick, tick + step), so every note
                    // starts exactly once.
                    foreach (Note n in seqControl1.Notes.Where(n => n.IsEnabled && n.Tick >= tick && n.Tick < tick + step).ToList())
                    {
                        M.NoteOn(n.Key, seqControl1.MelodyVelocity, M.MelodyMidiCh);
                        sounding.Add(n);
                    }
                    currentSeekingX = ci.X + (int)((double)ci.Width * t / len);
                    if (showSeq) seqControl1.UpdatePlayLine(tick);
                    UpdateDisplay1();
                    tick += step;
                    // The wait is measured from the stopwatch against the planned time, so delays
                    // do not build up drift. A late step waits nothing and catches up.
                    int due = (int)((tick - tick0) * msPerTick - sw.ElapsedMilliseconds);
                    if (due > 0)
                    {
                        try
                        {
                            await Task.Delay(due, token);
                        }
                        catch (TaskCanceledException)
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        void stopAutoPlay()
        {
            playCts?.Cancel();
        }

        /// <summary> Stops the auto-play of every pad </summary>
        public void StopAutoPlayAllScratchPad()
        {
            // ToList copies the list in case it changes during the loop.
            foreach (ScratchPad sp in M.ScratchPads.ToList())
            {
                sp.stopAutoPlay();
            }
            // This pad is stopped too, whether or not it is in ScratchPads.
            stopAutoPlay();
        }

        private void autoPlay_toolStripButton2_MouseDown(object sender, MouseEventArgs e)
        {
            // The task is not awaited, and the chain repeats until stopped.
            AutoPlayAsync(true);
        }

        private void tempo_toolStripTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                e.Handled = true;
                // Enter returns focus to the pad instead of being typed.
                FocusIt();
            }
            else if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
            {
                // Only digits and control keys reach the box.
                e.Handled = true;
            }
        }

        private void tempo_toolStripTextBox_MouseDown(object sender, MouseEventArgs e)
        {
            tempo_toolStripTextBox.SelectAll();
        }

        private void tempo_toolStripTextBox_TextChanged(object sender, EventArgs e)
        {
            // The text turns red when it is not the tempo actually used, because it is empty or
            // out of range.
            bool valid = int.TryParse(tempo_toolStripTextBox.Text, out int v) && v == bpm;
            tempo_toolStripTextBox.ForeColor = valid ? Color.White : Color.Red;
            IsDirty = true;
        }
    }
}
