/*
 * Chord-editing commands, keyboard routing and tick/position lookup for the scratch pad form. Play
 * positions are found by walking the chord chain from GetLeftEndItem through NextChordItem and
 * adding Beats × SeqControl.Timebase for each item. Most edit commands follow the same order:
 * SaveToUndo before any change, apply the change to every selected ChordItem, call modItem and
 * ClickItem only for the first selected one, then UpdateDisplay. Undo and redo keep serialized
 * snapshots on two stacks and restore them through Deserialize. Horizontal mouse-wheel messages
 * scroll the view by moving every item's X instead of using a scroll offset.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using VirtualTreeView;
using static genkhord.MainForm;
using System.Windows.Forms.VisualStyles;
using System.Media;
using genkhord.Controls;
using Markdig;
using System.Xml.Linq;

namespace genkhord
{
    public partial class ScratchPad : Form
    {
        /// <summary>
        /// The setter refreshes the sequencer play line only while showSeq is true, but it always
        /// stores the value. SetPlayStartTick writes the backing field directly and so skips this
        /// refresh.
        /// </summary>
        public int ThePlayStartTick
        {
            get { return thePlayStartTick; }
            set
            {
                thePlayStartTick = value;
                if (showSeq)
                {
                    seqControl1.UpdatePlayLine(thePlayStartTick);
                    seqControl1.UpdateDisplay();
                }
            }
        }

        /// <summary>
        /// 再生位置を指定して、対応するChordItemを返す
        /// </summary>
        /// <param name="tick"></param>
        /// <returns></returns>
        public ChordItem SetPlayStartTick(int tick)
        {
            // The tick is stored even when no item covers it. In that case the method returns
            // null, leaving ThePlayStartItem and the display unchanged.
            thePlayStartTick = tick;
            ChordItem item = GetChordItemFromTick(tick);
            if (item == null)
            {
                return null;
            }
            // The item's X is combined with theOffsetX to get the drawn position, and the start
            // marker is drawn 3 pixels to the left of it.
            int targetX = item.X + theOffsetX;

            ThePlayStartItem = item;
            playStartItem_x = targetX - 3;
            UpdateDisplay(false);

            return item;
        }

        // 指定したtickを含むChordItemを返す
        public ChordItem GetChordItemFromTick(int targetTick)
        {
            // Items are visited in chain order from the left end, each covering the half-open
            // range [tick, tick + Beats × Timebase). For example, if Timebase were 480, items of 4
            // and 2 beats would cover 0–1919 and 1920–2879, so tick 2000 returns the second one.
            // Ticks that are negative or past the end return null.
            if (this.ChordItems.Count == 0)
            {
                return null;
            }
            int tick = 0;
            ChordItem ci0 = GetLeftEndItem();
            for (ChordItem ci = ci0; ci != null; ci = ci.NextChordItem)
            {
                int thisItemLength = ci.Beats * SeqControl.Timebase; // ticks per beat
                if (targetTick >= tick && targetTick < tick + thisItemLength)
                {
                    return ci;
                }
                tick += thisItemLength;
            }
            return null;
        }


        public int GetPlayLineTick()
        {
            // The tick is written back through the property rather than the field, so the
            // sequencer play line is refreshed as well when it is shown. A null start item gives
            // tick 0.
            int ret = GetTickFromChordItem(ThePlayStartItem);
            this.ThePlayStartTick = ret;
            return ret;
        }

        private int GetTickFromChordItem(ChordItem i_ci)
        {
            if(i_ci == null)
            {
                return 0;
            }
            // The result is the summed length of all items before the given one. If the item is
            // not reachable from the left end, the loop runs out and returns the length of the
            // whole chain.
            int tick = 0;
            ChordItem ci0 = GetLeftEndItem();
            for (ChordItem ci = ci0; ci != null; ci = ci.NextChordItem)
            {
                int thisItemLength = ci.Beats * SeqControl.Timebase; // ticks per beat
                if(ci == i_ci)
                {
                    break;
                }
                tick += thisItemLength;
            }
            return tick;
        }

        public void SetPlayStartItem(ChordItem ci)
        {
            ThePlayStartItem = ci;
            updatePlayLine(false);
        }


        private void playAndPause_toolStripMenuItem_MouseDown(object sender, MouseEventArgs e)
        {
            // Auto-play is stopped on every scratch pad before this one toggles playback, so only
            // one pad drives playback from this button.
            StopAutoPlayAllScratchPad();
            this.PlayAndPause(1);
        }

        /// <summary>
        /// 閉じる
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void closeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ParentContainer.Close();
        }

        // 全スクラッチパッドを閉じる
        private void closeAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            M.CloseAllScratchpadContainers();
        }

        /// <summary>
        /// 背景パターン画像
        /// </summary>
        public Image BackImage { get; set; } = null;


        private void deleteToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // In sequencer mode the delete applies to notes, and this path takes no undo snapshot
            // of its own.
            if (seqMode())
            {
                this.seqControl1.deleteNotes();
                return;
            }
            // The snapshot is taken before removal so that Undo can bring the deleted items back.
            SaveToUndo();
            deleteSelectedItems();
            this.UpdateTitle(true);
            UpdateDisplay();
            ResetDefaultSize();
        }

        private bool seqMode()
        {
            return PaneMode == PaneModes.Seq;
        }

        private void deleteSelectedItems()
        {
            // Both lists are walked backwards so that RemoveAt does not shift indexes that have
            // not been visited yet. Removing any selected KeyItem also sets the flag, so the play
            // line is reset whenever a key item is deleted, not only when the start chord is
            // deleted.
            bool isRemovedPlayStartItem = false;

            // コードアイテム
            for (int i = ChordItems.Count - 1; i >= 0; i--)
            {
                ChordItem ci = ChordItems[i];
                if (ci.IsSelected == false) continue;
                if (ci == ThePlayStartItem)
                {
                    isRemovedPlayStartItem = true;
                }
                ChordItems.RemoveAt(i);

            }
            // キーアイテム
            for (int i = KeyItems.Count - 1; i >= 0; i--)
            {
                KeyItem ki = KeyItems[i];
                if (ki.IsSelected == false) continue;
                KeyItems.RemoveAt(i);
                isRemovedPlayStartItem = true;
            }

            if (isRemovedPlayStartItem == true)
            {
                // 再生位置をリセットする
                resetPlayLine();
            }
        }

        private void undo_toolStripMenuItem2_Click(object sender, EventArgs e)
        {
            Undo();
        }

        private void redo_ToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            Redo();
        }


        // キー操作
        public void HandleKeyDown(object sender, KeyEventArgs e)
        {

            // Keys typed into the lyrics box are left alone so that text editing is not turned
            // into commands.
            if (seqControl1.lyrics_textBox.Focused)
            {
                return;
            }

            // Ctrl+Shift combinations are checked first, so Ctrl+Shift+C copies the prompt instead
            // of falling through to plain Ctrl+C. Other Ctrl+Shift keys fall through to the later
            // switches.
            if (e.Control && e.Shift)
            {
                switch (e.KeyCode)
                {
                    case Keys.C:
                        copyPromptToolStripMenuItem_Click(sender, null);
                        e.Handled = true;
                        return;
                    case Keys.S:
                        saveAsToolStripMenuItem_Click(sender, null);
                        e.Handled = true;
                        return;
                    default: break;
                }
            }
            if (e.Alt)
            {
                switch (e.KeyCode)
                {
                    case Keys.C:
                        copilotToolStripMenuItem_Click(sender, null);
                        e.Handled = true;
                        return;
                    default: break;
                }
            }
            // Control.ModifierKeys reads the live modifier state and must equal Control exactly,
            // so Ctrl+Shift or Ctrl+Alt never reaches these cases.
            if (Control.ModifierKeys == Keys.Control)
            {
                switch (e.KeyCode)
                {
                    case Keys.R:
                        repeatToolStripMenuItem_Click(sender, null);
                        e.Handled = true;
                        return;
                    case Keys.O:
                        openToolStripMenuItem_Click(sender, null);
                        e.Handled = true;
                        return;
                    case Keys.N: // Control + N
                        newScratchpadToolStripMenuItem_Click(sender, null);
                        e.Handled = true;
                        return;
                    case Keys.S: // Control + S
                        saveToolStripMenuItem_Click(sender, null);
                        e.Handled = true;
                        return;

                    case Keys.Z: // Control + Z
                                 // 元に戻す操作
                        undoToolStripMenuItem_Click(sender, null);
                        e.Handled = true;
                        return;

                    case Keys.Y: // Control + Y
                                 // やり直し操作
                        redoToolStripMenuItem_Click(sender, null);
                        e.Handled = true;
                        return;

                    case Keys.X: // Control + X
                                 // 切り取り操作
                        cutToolStripMenuItem_Click(sender, null);
                        e.Handled = true;
                        return;

                    case Keys.C: // Control + C
                                 // コピー操作
                        copyToolStripMenuItem_Click(sender, null);
                        e.Handled = true;
                        return;

                    case Keys.V: // Control + V
                                 // 貼り付け操作
                        pasteToolStripMenuItem_Click(sender, null);
                        e.Handled = true;
                        return;

                    case Keys.A: // Control + A
                                 // すべて選択
                        selectAllToolStripMenuItem_Click(sender, null);
                        e.Handled = true;
                        return;
                }
            }


            // KeyData includes modifiers, so only unmodified Delete, Space and Enter match here.
            switch (e.KeyData)
            {
                case Keys.Delete:
                    deleteToolStripMenuItem1_Click(null, null);
                    e.Handled = true;
                    return;
                case Keys.Space:
                case Keys.Enter:
                    AutoPlayAsync(true);
                    e.Handled = true;
                    return;
                default:
                    break;
            }
            // KeyCode ignores modifiers, so for example Shift+F1 or Ctrl+F1 still transposes down.
            switch (e.KeyCode)
            {
                case Keys.F1:
                    transposeMinusToolStripMenuItem_Click(sender, null);
                    e.Handled = true;
                    return;
                case Keys.F2:
                    transposePlusToolStripMenuItem_Click(sender, null);
                    e.Handled = true;
                    return;
                case Keys.F3:
                    prevChordToolStripMenuItem_Click(sender, null);
                    e.Handled = true;
                    return;
                case Keys.F4:
                    nextChordToolStripMenuItem_Click(sender, null);
                    e.Handled = true;
                    return;
                case Keys.F5:
                    randomSubstituteToolStripMenuItem_Click(sender, null);
                    e.Handled = true;
                    return;
                case Keys.F6:
                    randomTypeToolStripMenuItem_Click(sender, null);
                    e.Handled = true;
                    return;
                case Keys.F7:
                    diceAll_Click(sender, null);
                    e.Handled = true;
                    return;
                default:
                    break;
            }

            // Keys not handled above go to the sequencer in Seq mode. In Chord mode only D is
            // acted on, and e.Handled is not set for it.
            if (PaneMode == PaneModes.Seq)
            {
                seqControl1.HandleKeyDown(e);
            }
            else if (PaneMode == PaneModes.Chord)
            {
                // ChordPadにレイアウトされている時はここがファイナル
                switch (e.KeyCode)
                {
                    case Keys.D:
                        repeat();
                        break;
                }
            }
        }

        public void FocusIt()
        {
            pictureBox1.Focus();
        }

        // スクラッチパッド上でキー操作されたら
        private void ScratchPad_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Arrows, Tab and Delete are marked as input keys so that they reach the KeyDown
            // handling instead of moving focus. The match is on KeyData, so modified arrows are
            // not marked.
            if (seqControl1.lyrics_textBox.Focused)
            {
                return;
            }
            switch (e.KeyData)
            {
                case Keys.Up:
                case Keys.Down:
                case Keys.Left:
                case Keys.Right:
                case Keys.Tab:
                case Keys.Delete:
                    e.IsInputKey = true;
                    break;
            }
        }

        protected override void WndProc(ref Message m)
        {
            // Horizontal wheel messages are consumed here and not passed to base while not
            // seeking. During seeking, and for every other message, the base handler runs.
            const int WM_MOUSEHWHEEL = 0x020E;


            if (m.Msg == WM_MOUSEHWHEEL && isSeeking == false)
            {
                long p = m.WParam.ToInt64();
                // The high word of WParam carries the wheel delta as a signed 16-bit value. Read
                // unsigned, 0–32767 are non-negative deltas and 32768–65535 are negative ones, so
                // each notch moves the view by a fixed 100 pixels whatever its size.
                long pp = (p >> 16) & 0xffff;

                int delta;
                if (pp >= 0 && pp < 32768)
                { 
                    delta = -100; // Left
                }
                else
                {
                    delta = 100; // Right
                }

                // Every chord and key item moves, selected or not, and each one is re-aligned
                // after its X changes. The play line and scroll bar are then recomputed from the
                // new positions.
                foreach (ChordItem item in ChordItems)
                {
                    item.X += delta;
                    item.Align();
                }
                foreach (KeyItem key in KeyItems)
                {
                    key.X += delta;
                    key.Align();
                }
                updatePlayLine(false);

                update_hScrollBar();
                UpdateDisplay(false);

            }
            else
            {
                base.WndProc(ref m);
            }
        }

        public bool GetLyricsFocused()
        {
            return seqControl1.lyrics_textBox.Focused;
        }

        // transpose test
        private void flat_toolStripButton2_MouseDown(object sender, MouseEventArgs e)
        {
            // Only selected chord items are counted. With none selected, selectLeastOne supplies
            // one item, and the button does nothing if it returns null.
            if (countSelectetItems() != 0)
            {
                transposeSelectedItems(-1);
            }
            else
            {
                ChordItem ci = selectLeastOne();
                if (ci == null)
                {
                    return;
                }
                this.transpose(-1, ci);
            }
        }

        private void sharp_toolStripButton1_MouseDown(object sender, MouseEventArgs e)
        {
            if (countSelectetItems() != 0)
            {
                transposeSelectedItems(1);
            }
            else
            {
                ChordItem ci = selectLeastOne();
                if (ci == null)
                {
                    return;
                }
                this.transpose(1, ci);
            }
        }


        /// <summary>
        /// The F1/F2 menu path goes straight to transposeSelectedItems and has no fallback to a
        /// single item when nothing is selected.
        /// </summary>
        private void transposePlusToolStripMenuItem_Click(object sender, EventArgs e)
        {
            transposeSelectedItems(1);

        }

        private void transposeMinusToolStripMenuItem_Click(object sender, EventArgs e)
        {
            transposeSelectedItems(-1);
        }

        /// <summary>
        /// Counts selected ChordItems only; selected KeyItems are not included.
        /// </summary>
        private int countSelectetItems()
        {
            int cnt = 0;
            foreach (ChordItem ci in ChordItems)
            {
                if (ci.IsSelected)
                {
                    cnt++;
                }
            }
            return cnt;
        }

        private void transposeSelectedKeyItem(int delta)
        {
            if (KeyItems.Count == 0)
            {
                return;
            }

            // A snapshot is taken whenever there are key items, even if none of them is selected.
            SaveToUndo();

            foreach (KeyItem ki in KeyItems)
            {

                if (ki.IsSelected)
                {
                    // Adding 12 before the modulo keeps the tonic in 0..11 for a delta of -1:
                    // tonic 0 becomes 11, and tonic 11 with +1 becomes 0.
                    ki.Tonic = (ki.Tonic + delta + 12) % 12;
                    ki.Name = createKeyItemTitle(ki.Tonic, ki.ModeIndex);

                    // chordkeepmode
                    if (ChordKeepMode)
                    {
                        // キーアイテムと重なっているコードを変更しない
                        foreach (ChordItem ci in ChordItems)
                        {
                            if (ki.Rect.IntersectsWith(ci.Rect))
                            {
                                // Overlapping chords get Key moved by -delta, and adding 36 keeps
                                // the operand non-negative. For example, Key 0 with delta +1
                                // becomes 11. A chord that overlaps two selected key items is
                                // shifted once for each.
                                ci.Key = (36 + ci.Key - delta) % 12;
                                modItem(ci, true);
                            }
                        }
                    }
                }
            }

            UpdateDisplay();
            UpdateTitle(true);
        }
        private void transposeSelectedItems(int delta)
        {
            if (this.ChordItems.Count == 0) return;

            SaveToUndo();

            int execCnt = 0;
            foreach (ChordItem ci in this.ChordItems)
            {
                if (ci.IsSelected)
                {
                    // Key wraps within 0..11. Bass is reduced to a pitch class and put back into
                    // 36..47: Bass 47 with +1 gives (48+12)%12 = 0, so 36.
                    ci.Key = (ci.Key + delta + 12) % 12;
                    ci.Bass = 36 + (ci.Bass + delta + 12) % 12;
                    ci.CreateDegreeName();
                    // modItem(ci, false) runs for every selected item. The first one also gets the
                    // plain modItem call and ClickItem, which makes it the clicked item.
                    modItem(ci, false);
                    if (execCnt == 0)
                    {
                        modItem(ci);
                        ClickItem(ci);
                    }
                    execCnt++;
                }
            }

            // When nothing is current, the first selected item is used. This can still be null if
            // no item is selected, and that null is what the following calls receive.
            if (CurrentItem == null)
            {
                CurrentItem = this.ChordItems.FirstOrDefault(x => x.IsSelected);
            }
            // Connectable chords, the substitutes strip and the chord buttons are rebuilt from
            // CurrentItem after the loop, so they reflect the transposed values.
            this.getConnectableChordsAll(CurrentItem, ref SubChords_connectable);
            this.updateSubstitutesStrip(CurrentItem);
            this.updateChordQButtons(CurrentItem);

            UpdateTitle(true);
            UpdateDisplay();
            // Sequencer notes are transposed by the same delta only while the sequencer is shown.
            if (showSeq)
            {
                this.seqControl1.TransposeSelectedNotes(delta);
            }
        }
        /// <summary>
        /// ルート音の移調
        /// </summary>
        /// <param name="delta">移調量（-1 or +1）</param>
        private void transpose(int delta, ChordItem ci)
        {
            SaveToUndo();

            // Key and Bass use the same wrapping as the multi-item transpose: Key stays in 0..11
            // and Bass in 36..47.
            ci.Key = (ci.Key + delta + 12) % 12;
            ci.Bass = 36 + (ci.Bass + delta + 12) % 12;
            ci.CreateDegreeName();
            this.modItem(ci);
            this.ClickItem(ci);
            UpdateDisplay();
            if (showSeq)
            {
                this.seqControl1.TransposeSelectedNotes(delta);
            }
        }

        // 1つ前のコード
        private void prevChordToolStripMenuItem_Click(object sender, EventArgs e)
        {
            nextChord(-1);
        }

        // 1つ後のコードに進める
        private void nextChordToolStripMenuItem_Click(object sender, EventArgs e)
        {
            nextChord(1);
        }

        /// <summary>
        /// 次のコードメニューボタン
        /// </summary>
        /// <param name="delta">次のコードなら1、前のコードなら-1</param>
        private void nextChord(int delta)
        {
            if (this.ChordItems.Count == 0) return;

            SaveToUndo();

            int execCnt = 0;
            foreach (ChordItem ci in this.ChordItems)
            {
                if (ci.IsSelected)
                {
                    // Adding ChordStructs.Count before the modulo lets delta -1 wrap from index 0
                    // to the last structure, and +1 wrap from the last back to 0.
                    ci.Chord = (ci.Chord + delta + M.ChordStructs.Count) % M.ChordStructs.Count;
                    ci.Vector = M.ChordStructs[ci.Chord].Vector;
                    ci.BassVector = M.ChordStructs[ci.Chord].bassVector;
                    // Vector and BassVector are reloaded from the new structure, and Bass is
                    // rebuilt from Key plus BassVector in 36..47. For example, Key 9 with
                    // BassVector 4 gives 36 + 1 = 37.
                    ci.Bass = 36 + (ci.Key + ci.BassVector + 12) % 12;
                    ci.CreateDegreeName();
                    if (execCnt == 0)
                    {
                        modItem(ci);
                        ClickItem(ci);
                    }
                    execCnt++;
                }
            }
            UpdateDisplay();
        }

        private void tensionsToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            // This menu is rebuilt every time it opens, because its entries depend on the chosen
            // chord. The bass, root and type menus are built only once.
            this.tensionsToolStripMenuItem.DropDownItems.Clear();

            ChordItem ci0 = this.selectOne();
            if (ci0 == null)
            {
                return;
            }
            List<int> tensionOffsets;
            // calcTensions returns indexes into M.TensionIntervalsListList; chords filtered out
            // there do not appear in the menu.
            calcTensions(ci0, out tensionOffsets);

            for (int i = 0; i < tensionOffsets.Count; i++)
            {
                // The first entry by position is labelled "(none)" and the rest are named from
                // TensionNameList. Each handler captures its own copy of the index string, so
                // every menu item applies its own tension index.
                int _idx = tensionOffsets[i];
                List<int> mml = M.TensionIntervalsListList[i];
                string idx_string = _idx.ToString();
                this.tensionsToolStripMenuItem.DropDownItems.Add(
                    (i == 0) ? "(none)" : M.TensionNameList[_idx],
                    null, (s2, e2) => { makeTension(int.Parse(idx_string)); }
                );
            }
        }

        /// <summary>
        /// Sets the same tension index on every selected chord. Only the first one is passed to
        /// modItem and ClickItem.
        /// </summary>
        private void makeTension(int idx)
        {

            if (this.ChordItems.Count == 0) return;

            SaveToUndo();

            int execCnt = 0;
            foreach (ChordItem ci in this.ChordItems)
            {
                if (ci.IsSelected)
                {
                    ci.TensionOffsetIndex = idx;
                    ci.CreateDegreeName();
                    if (execCnt == 0)
                    {
                        modItem(ci);
                        ClickItem(ci);
                    }
                    execCnt++;
                }
            }
            UpdateDisplay();
        }

        /// <summary>
        /// Single-item form: it takes a snapshot and applies the index to one given chord, ignoring
        /// selection. A null chord returns before any snapshot.
        /// </summary>
        private void makeTension(int idx, ChordItem ci)
        {

            if (ci == null) return;

            SaveToUndo();

            ci.TensionOffsetIndex = idx;
            ci.CreateDegreeName();
            {
                modItem(ci);
                ClickItem(ci);
            }

            UpdateDisplay();
        }

        private void bassToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            // Once the menu holds more than one entry it has already been built, so opening it
            // again keeps the existing handlers.
            if (this.bassToolStripMenuItem.DropDownItems.Count > 1)
            {
                return;
            }
            // A single existing entry is cleared before the 12 pitch names are added.
            this.bassToolStripMenuItem.DropDownItems.Clear();
            for (int i = 0; i < 12; i++)
            {
                string idxstr = i.ToString();
                this.bassToolStripMenuItem.DropDownItems.Add(
                   M.keyName[i],
                    null, (s2, e2) => { makeBass(int.Parse(idxstr)); }
                );
            }
        }

        private void makeBass(int bass)
        {
            if (this.ChordItems.Count == 0) return;

            SaveToUndo();

            int execCnt = 0;
            foreach (ChordItem ci in this.ChordItems)
            {
                if (ci.IsSelected)
                {
                    int oldKey = this.modItem(ci);
                    // The chosen pitch class is converted using the key returned by modItem. For
                    // example, oldKey 2 and bass 0 give (12 - 2 + 0) % 12 = 10.
                    int newBass = (12 - oldKey + bass) % 12;
                    // BassVector is the distance from the chord's Key to that bass, wrapped to
                    // 0..11. With Key 5 it is (12 + 10 - 5) % 12 = 5, and Bass becomes 36 + (5 +
                    // 5) % 12 = 46.
                    ci.BassVector = (12 + newBass - ci.Key) % 12;
                    ci.Bass = 36 + (ci.Key + ci.BassVector + 12) % 12;
                    // A chord structure with this bass interval is looked up. If none matches,
                    // Chord keeps its old value while BassVector and Bass still change.
                    this.modifyBass(ci);
                    ci.CreateDegreeName();
                    if (execCnt == 0)
                    {
                        modItem(ci);
                        ClickItem(ci);
                    }
                    execCnt++;
                }
            }
            UpdateDisplay();
        }

        // Bassを与えられてParallelの拡張フォームで、適当にそこに現れるはずのコードを当てはめる
        private bool modifyBass(ChordItem ci)
        {
            // A root-position bass leaves Chord unchanged and reports false.
            if (ci.BassVector == 0) return false;
            int idx = 0;
            // Returns the index of the first structure whose bassVector and Vector both match. The
            // search order decides the result when several structures match.
            foreach (ChordStruct cs in M.ChordStructs)
            {
                if (cs.bassVector == ci.BassVector)
                {
                    if (cs.Vector == ci.Vector)
                    {
                        ci.Chord = idx;
                        return true;
                    }
                }
                idx++;
            }
            return false;
        }

        private void rootToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            if (this.rootToolStripMenuItem.DropDownItems.Count > 1)
            {
                return;
            }
            this.rootToolStripMenuItem.DropDownItems.Clear();
            for (int i = 0; i < 12; i++)
            {
                string idxstr = i.ToString();
                this.rootToolStripMenuItem.DropDownItems.Add(
                   M.keyName[i],
                    null, (s2, e2) => { makeRoot(int.Parse(idxstr)); }
                );
            }
            // The transpose entries only show F1/F2 as text; the keys themselves are handled in
            // HandleKeyDown.
            this.rootToolStripMenuItem.DropDownItems.Add(new ToolStripSeparator());
            // These entries act on the selection through transposeSelectedItems, unlike the pitch
            // entries above, which call makeRoot.
            var transposeFlatMenuItem = new ToolStripMenuItem(
               "Transpose ♭",
               null,
               (s3, e3) => transposeSelectedItems(-1)
            )
            {
                ShortcutKeyDisplayString = "F1"
            };
            this.rootToolStripMenuItem.DropDownItems.Add(transposeFlatMenuItem);
            var transposeSharpMenuItem = new ToolStripMenuItem(
               "Transpose ♯",
               null,
               (s3, e3) => transposeSelectedItems(1)
            )
            {
                ShortcutKeyDisplayString = "F2"
            };
            this.rootToolStripMenuItem.DropDownItems.Add(transposeSharpMenuItem);
        }

        private void makeRoot(int root)
        {
            if (this.ChordItems.Count == 0) return;

            SaveToUndo();

            int execCnt = 0;
            foreach (ChordItem ci in this.ChordItems)
            {
                if (ci.IsSelected)
                {
                    int oldKey = this.modItem(ci);
                    // The chosen pitch class is made relative to the key returned by modItem. For
                    // example, root 7 and oldKey 2 give Key 5.
                    ci.Key = (root - oldKey + 12) % 12;
                    // BassVector is kept, so the bass moves with the new root.
                    ci.Bass = 36 + (ci.Key + ci.BassVector + 12) % 12;
                    ci.CreateDegreeName();
                    if (execCnt == 0)
                    {
                        modItem(ci);
                        ClickItem(ci);
                    }
                    execCnt++;
                }
            }
            UpdateDisplay();
        }

        private void typeToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            if (this.typeToolStripMenuItem.DropDownItems.Count > 1)
            {
                return;
            }
            this.typeToolStripMenuItem.DropDownItems.Clear();
            for (int i = 0; i < M.ChordStructs.Count; i++)
            {
                string idxstr = i.ToString();
                // An empty or blank structure name is shown as "M".
                string name = M.ChordStructs[i].Name.Trim();
                if (name == "")
                {
                    name = "M";
                }
                // Structures with a non-zero bassVector are left out of the menu. The handler
                // still uses the original index into ChordStructs, so gaps in the menu do not
                // shift the selection.
                if (M.ChordStructs[i].bassVector != 0)
                {
                    continue;
                }
                this.typeToolStripMenuItem.DropDownItems.Add(
                   name,
                    null, (s2, e2) => { makeType(int.Parse(idxstr)); }
                );
            }
        }

        private void makeType(int type_)
        {
            if (this.ChordItems.Count == 0) return;
            SaveToUndo();
            int execCnt = 0;
            foreach (ChordItem ci in this.ChordItems)
            {
                if (ci.IsSelected)
                {
                    // Only Chord and Vector change; BassVector and Bass are left as they were.
                    ci.Chord = type_;
                    ci.Vector = M.ChordStructs[ci.Chord].Vector;
                    ci.CreateDegreeName();
                    if (execCnt == 0)
                    {
                        modItem(ci);
                        ClickItem(ci);
                    }
                    execCnt++;
                }
            }
            UpdateDisplay();
        }

        private void negativeHarmonyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.ChordItems.Count == 0) return;
            SaveToUndo();
            //モジュレーションコントローラのキーから、negativeHarmonyの対応表を作成する
            int[] re = getNegativeTable(M.theKey - M.Minor3Major0);
            int execCnt = 0;
            foreach (ChordItem ci in this.ChordItems)
            {
                if (ci.IsSelected)
                {
                    negative(ci, re);
                    ci.CreateDegreeName();
                    if (execCnt == 0)
                    {
                        modItem(ci);
                        ClickItem(ci);
                    }
                    execCnt++;
                }
            }
            UpdateDisplay();
        }

        // 対応表を当てはめて、当てはまるコードを作って返す
        private void negative(ChordItem ci, int[] negativeTable)
        {
            // oldKey is the difference between ModdedKey and Key. It is used at the end to turn
            // the found absolute key back into the stored Key.
            int oldKey = ci.ModdedKey - ci.Key;
            List<int> list = new List<int>();
            // The root and each interval from Vector are mapped through the table into pitch
            // classes, so the list size is one plus the Vector length.
            list.Add(negativeTable[(12 + ci.ModdedKey) % 12]);
            foreach (char intervalChar in ci.Vector)
            {
                int interval = M.GetIntervalFromChar(intervalChar);
                int rr = negativeTable[(12 + ci.ModdedKey + interval) % 12];
                list.Add((12 + rr) % 12);
            }
            // Sorting makes the list order-independent; sameList only checks membership anyway.
            list.Sort();

            int ch;
            int ke;
            // If no structure matches, the chord is left untouched.
            if (findChord(list, out ch, out ke))
            {
                // Example: with ModdedKey 7 and Key 2, oldKey is 5, so a found key 4 is stored as
                // (12 + 4 - 5) % 12 = 11. The chord is stored in root position with no tension.
                ke = (12 + ke - oldKey) % 12;
                ci.Bass = ke + 36;
                ci.Key = ke;
                ci.BassVector = 0;
                ci.Chord = ch;
                ci.Vector = M.ChordStructs[ch].Vector;
                ci.TensionOffsetIndex = 0; // No tensions
            }
            return;
        }

        /// <summary>
        /// 所属する構成音列と一致するコードと基準となるキーポジションを探す
        /// </summary>
        /// <returns>見つかったらtrue そうでなかったらfalse</returns>
        private bool findChord(List<int> list, out int o_chord, out int o_key)
        {
            o_chord = -1;
            o_key = -1;
            // Keys are tried in the outer loop, so the lowest transposition that matches wins, and
            // ties go to the lowest structure index. ChordList_12_0 is indexed with the
            // ChordStructs count.
            for (int k = 0; k < 12; k++)
            {
                for (int c = 0; c < M.ChordStructs.Count; c++)
                {
                    bool b = sameList(list, M.ChordList_12_0[c], k);
                    if (b)
                    {
                        o_key = k;
                        o_chord = c;
                        return true;
                    }
                }
            }
            return false;
        }
        private bool sameList(List<int> aa, List<int> bb, int offset)
        {
            // Lists of different sizes never match.
            if (aa.Count != bb.Count) return false;
            int theCnt = 0;
            // Each bb entry is shifted by offset and looked up in aa. For example, with aa
            // {2,5,9}, bb {0,3,7} and offset 2, all 3 entries hit, so it matches.
            foreach (int item in bb)
            {
                if (aa.Contains((item + offset) % 12))
                {
                    theCnt++;
                }
            }
            return theCnt == aa.Count;
        }
        // モジュレーションコントローラのキーを元に作る対応表
        private int[] getNegativeTable(int key)
        {
            // Each table entry adds a fixed step from this array to the input pitch class,
            // choosing the step by the distance from key.
            int[] neg = { 7, 5, 3, 1, -1, -3, -5, -7, 3, 1, -1, -3 };
            int[] re = new int[12];
            for (int i = 0; i < 12; i++)
            {
                // For key 0, i = 0 gives 7 and i = 4 gives (12 + 4 - 1) % 12 = 3. For key 2, i = 2
                // gives 9. Keys of 12 or less keep tmpki non-negative.
                int tmpki = (i - key + 12) % 12;
                re[i] = (12 + i + neg[tmpki]) % 12;
            }
            return re;
        }

        private void tritoneSubstitutionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.ChordItems.Count == 0) return;
            SaveToUndo();
            int execCnt = 0;
            foreach (ChordItem ci in this.ChordItems)
            {
                if (ci.IsSelected)
                {
                    // Moves the root by 6 semitones, so Key 7 becomes 1, and Bass follows through
                    // BassVector.
                    ci.Key = (12 + ci.Key + 6) % 12;
                    ci.Bass = 36 + (ci.Key + ci.BassVector + 12) % 12;
                    ci.CreateDegreeName();
                    if (execCnt == 0)
                    {
                        modItem(ci);
                        ClickItem(ci);
                    }
                    execCnt++;
                }
            }
            UpdateDisplay();
        }

        private void secondaryDominantsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            secondaryDominant(false);
        }

        private void tritoneSustituteSecondaryDominantToolStripMenuItem_Click(object sender, EventArgs e)
        {
            secondaryDominant(true);
        }

        private void secondaryDominant(bool tritone)
        {
            if (this.ChordItems.Count == 0) return;
            SaveToUndo();
            List<ChordItem> newCia = new List<ChordItem>();

            foreach (ChordItem ci in this.ChordItems)
            {
                if (ci.IsSelected)
                {
                    // With tritone set, the selected chord is first moved by 6 semitones, so the
                    // new chord is built from the moved key.
                    if (tritone)
                    {
                        ci.Key = (12 + ci.Key + 6) % 12;
                        ci.Bass = 36 + (ci.Key + ci.BassVector + 12) % 12;
                        ci.CreateDegreeName();
                    }
                    // M._7 is used as the new chord's type unless it is 0, in which case the
                    // selected chord's own type is copied.
                    int dominant = (M._7 == 0) ? ci.Chord : M._7;
                    // The new chord takes the left half of the original's width, with its key 5
                    // semitones below (Key 0 gives 7) and Bass moved the same way within 36..47
                    // (Bass 36 gives 43).
                    ChordItem newci = new ChordItem
                    {
                        X = ci.X,
                        Y = ci.Y,
                        Width = ci.Width / 2,
                        Height = ci.Height,
                        Key = (ci.Key - 5 + 12) % 12,
                        Chord = dominant,
                        Vector = M.ChordStructs[dominant].Vector,
                        BassVector = ci.BassVector,
                        Bass = 36 + (ci.Bass - 5 + 12) % 12,
                        TensionOffsetIndex = ci.TensionOffsetIndex
                    };
                    newci.CreateDegreeName();
                    newci.Width2Beats();
                    newCia.Add(newci);

                    // Integer division halves the width, and the original shifts right past the
                    // new chord plus 2 pixels. For example, width 101 leaves both at 50.
                    // Width2Beats then recomputes the beat length from the new width.
                    ci.X = ci.X + ci.Width / 2 + 2;
                    ci.Width = ci.Width / 2;
                    ci.Width2Beats();
                }
            }
            // New chords are added only after the loop, because adding to ChordItems while it is
            // being enumerated would throw. They go to the end of the list; their place on screen
            // comes from X.
            foreach (ChordItem nci in newCia)
            {
                ChordItems.Add(nci);
            }
            UpdateTitle(true);
            updatePlayLine(true);
            UpdateDisplay();
        }

        //---------------------------------
        #region New Undo method

        // Undoバッファにプッシュ(変化前に呼ぶ)
        public void SaveToUndo(bool allData = false)
        {
            // By default only chords and keys are saved; allData saves the full Serialize(false)
            // form. Any auto-play is stopped and the pad is marked dirty. The redo stack is left
            // as it is.
            string d = allData ? Serialize(false) : SerializeChordAndKey();

            // Each call pushes one entry, so edits that call SaveToUndo more than once add several
            // undo steps.
            UndoBuffer.Push(d);
            StopAutoPlayAllScratchPad();
            updateUndoRedoEnabler();
            IsDirty = true;
        }
        private void undoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Undo();
        }

        private void redoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Redo();
        }

        // Undo操作
        public void Undo()
        {
            if (UndoBuffer.Count < 1)
            {
                return;
            }

            // 現ファイルをリドゥバッファにプッシュ
            RedoBuffer.Push(Serialize(false));
            // バッファからプル
            string oldFileState = UndoBuffer.Pop();    // 古いファイル状態を取得


            // The current full state goes onto the redo stack before the popped snapshot is
            // applied, and that snapshot may be the chord-and-key-only form. An empty undo stack
            // does nothing.
            Deserialize(oldFileState, 0, false, false);
            updateUndoRedoEnabler();
        }

        // Redo操作
        public void Redo()
        {
            // redoBufferからプルしてundoバッファにプッシュ
            if (RedoBuffer.Count < 1)
            {
                return;
            }
            // This mirrors Undo: the current full state goes onto the undo stack before the redo
            // snapshot is restored. An empty redo stack does nothing.
            UndoBuffer.Push(Serialize(false));

            string newFileState = RedoBuffer.Pop();    // 新しいファイル状態を取得

            Deserialize(newFileState, 0, false, false);
            updateUndoRedoEnabler();
        }

        #endregion

        //---------------------------------
        private void updateUndoRedoEnabler()
        {
            // The undo controls are all enabled together, and likewise the redo controls, based
            // only on whether each stack holds anything.
            this.undo_toolStripMenuItem8.Enabled = this.undo_toolStripMenuItem2.Enabled = this.undo_toolStripButton3.Enabled = UndoBuffer.Count > 0;
            this.redo_toolStripMenuItem9.Enabled = this.redo_ToolStripMenuItem1.Enabled = this.redo_toolStripButton2.Enabled = RedoBuffer.Count > 0;
        }

        private void findSubstituteToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            createReplaceMenuItems(sender, false);
        }

        private void findSameRootSubstituteToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            createReplaceMenuItems(sender, true);
        }

        private void calcTensions(ChordItem inputChordItem, out List<int> tensionOffsets)
        {
            // majorscal is true for M._m and M._m7, and minorscale for M._M7 and M._M. The other
            // flags test the chord's ChordList_12_0 contents: 1, 2 or 3 for domarunt, 5 or 6 for
            // diminish, and 8 or 9 for sus.
            tensionOffsets = new List<int>();

            // マイナー系のコードか
            bool majorscal = inputChordItem.Chord == M._m || inputChordItem.Chord == M._m7;
            // メジャー系のコードか
            bool minorscale = inputChordItem.Chord == M._M7 || inputChordItem.Chord == M._M;
            // ドミナント系か
            bool domarunt = (M.ChordList_12_0[inputChordItem.Chord].Contains(1) || 
                M.ChordList_12_0[inputChordItem.Chord].Contains(2) || 
                M.ChordList_12_0[inputChordItem.Chord].Contains(3));
            // ハーフディミニッシュか
            bool halfdim5 = inputChordItem.Chord == M._m7_5;
            // ディミニッシュか
            bool diminish = M.ChordList_12_0[inputChordItem.Chord].Contains(5) || M.ChordList_12_0[inputChordItem.Chord].Contains(6);
            // サスコードか
            bool sus = (M.ChordList_12_0[inputChordItem.Chord].Contains(8) || M.ChordList_12_0[inputChordItem.Chord].Contains(9));



            for (int i = 0; i < M.TensionIntervalsListList.Count; i++)
            {
                // The branches are checked in order and the first match decides. A majorscal chord
                // with 14 is always added, even if a later branch would exclude it.
                List<int> mml = M.TensionIntervalsListList[i];
                // 条件に合うテンションはそのまま付ける
                if (majorscal && mml.Contains(14))
                {
                    tensionOffsets.Add(i);
                    continue;
                }
                else if(halfdim5 && mml.Contains(17))
                {
                    tensionOffsets.Add(i);
                    continue;
                }
                else if (minorscale && (mml.Contains(13)|| mml.Contains(15)))
                {
                    continue;
                }
                else if (domarunt && (mml.Contains(13) || mml.Contains(14) || mml.Contains(15)))
                {
                    continue;
                }
                else if (diminish && (mml.Contains(17) || mml.Contains(18)))
                {
                    continue;
                }
                else if (sus && (mml.Contains(20) || mml.Contains(21)))
                {
                    continue;
                }

                // avoid tone がある時は、そのテンションを外す
                if (M.HitChordScaleRefs?.Count >= 1)
                {
                    // Only the first HitChordScaleRefs entry is consulted. A tension is dropped if
                    // it contains any avoid tone plus 12; for example, avoid tone 5 removes lists
                    // containing 17. A null or empty list skips this filter.
                    bool _f = false;
                    foreach (int item in M.HitChordScaleRefs[0].Scale.AvoidTone)
                    {
                        // テンションがアヴォイド音を含む場合は、そのテンションを外す
                        if (mml.Contains(item + 12))
                        {
                            _f = true;
                            break;
                        }
                    }

                    if (_f)
                    {
                        continue;
                    }
                }

                // Tensions that no branch excluded and that hit no avoid tone are offered, so the
                // result keeps the order of TensionIntervalsListList.
                tensionOffsets.Add(i);
            }
        }

    }
}
