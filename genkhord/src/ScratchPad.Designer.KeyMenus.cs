/*
 * Continues the form's designer setup: every key-signature menu item shares one Click handler, and
 * the chord and multi-selection context menus get their items and handlers.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Net.Http;
using System.Security.Cryptography;
using System.Runtime.CompilerServices;



namespace genkhord
{
    public delegate void ChordItemDelegate(ChordItem citem);
    public delegate void MultiChordsDelegate();

    public partial class ScratchPad : Form
    {
        private void InitializeComponentPart3()
        {
            // 
            // bMajorToolStripMenuItem2
            // 
            this.bMajorToolStripMenuItem2.Size = new System.Drawing.Size(315, 34);
            this.bMajorToolStripMenuItem2.Text = "B Major";
            this.bMajorToolStripMenuItem2.Click += new System.EventHandler(this.cMajorToolStripMenuItem_Click);
            // 
            // fMajorToolStripMenuItem1
            // 
            this.fMajorToolStripMenuItem1.Name = "fMajorToolStripMenuItem1";
            this.fMajorToolStripMenuItem1.ShortcutKeyDisplayString = "♭";
            this.fMajorToolStripMenuItem1.Size = new System.Drawing.Size(315, 34);
            this.fMajorToolStripMenuItem1.Text = "F Major";
            this.fMajorToolStripMenuItem1.Click += new System.EventHandler(this.cMajorToolStripMenuItem_Click);
            // 
            // bMajorToolStripMenuItem3
            // 
            this.bMajorToolStripMenuItem3.Name = "bMajorToolStripMenuItem3";
            this.bMajorToolStripMenuItem3.ShortcutKeyDisplayString = "♭♭";
            this.bMajorToolStripMenuItem3.Size = new System.Drawing.Size(315, 34);
            this.bMajorToolStripMenuItem3.Text = "B♭ Major";
            this.bMajorToolStripMenuItem3.Click += new System.EventHandler(this.cMajorToolStripMenuItem_Click);
            // 
            // eMajorToolStripMenuItem3
            // 
            this.eMajorToolStripMenuItem3.Name = "eMajorToolStripMenuItem3";
            this.eMajorToolStripMenuItem3.ShortcutKeyDisplayString = "♭♭♭";
            this.eMajorToolStripMenuItem3.Size = new System.Drawing.Size(315, 34);
            this.eMajorToolStripMenuItem3.Text = "E♭ Major";
            this.eMajorToolStripMenuItem3.Click += new System.EventHandler(this.cMajorToolStripMenuItem_Click);
            // 
            // aMajorToolStripMenuItem3
            // 
            this.aMajorToolStripMenuItem3.Name = "aMajorToolStripMenuItem3";
            this.aMajorToolStripMenuItem3.ShortcutKeyDisplayString = "♭♭♭♭";
            this.aMajorToolStripMenuItem3.Size = new System.Drawing.Size(315, 34);
            this.aMajorToolStripMenuItem3.Text = "A♭ Major";
            this.aMajorToolStripMenuItem3.Click += new System.EventHandler(this.cMajorToolStripMenuItem_Click);
            // 
            // dMajorToolStripMenuItem2
            // 
            this.dMajorToolStripMenuItem2.Name = "dMajorToolStripMenuItem2";
            this.dMajorToolStripMenuItem2.ShortcutKeyDisplayString = "♭♭♭♭♭";
            this.dMajorToolStripMenuItem2.Size = new System.Drawing.Size(315, 34);
            this.dMajorToolStripMenuItem2.Text = "D♭ Major";
            this.dMajorToolStripMenuItem2.Click += new System.EventHandler(this.cMajorToolStripMenuItem_Click);
            // 
            // gMajorToolStripMenuItem3
            // 
            this.gMajorToolStripMenuItem3.Name = "gMajorToolStripMenuItem3";
            this.gMajorToolStripMenuItem3.ShortcutKeyDisplayString = "♭♭♭♭♭♭";
            this.gMajorToolStripMenuItem3.Size = new System.Drawing.Size(315, 34);
            this.gMajorToolStripMenuItem3.Text = "G♭ Major";
            this.gMajorToolStripMenuItem3.Click += new System.EventHandler(this.cMajorToolStripMenuItem_Click);
            // 
            // toolStripSeparator37
            // 
            this.toolStripSeparator37.Name = "toolStripSeparator37";
            this.toolStripSeparator37.Size = new System.Drawing.Size(312, 6);
            // 
            // aMinorToolStripMenuItem1
            // 
            this.aMinorToolStripMenuItem1.Name = "aMinorToolStripMenuItem1";
            this.aMinorToolStripMenuItem1.Size = new System.Drawing.Size(315, 34);
            this.aMinorToolStripMenuItem1.Text = "A minor";
            this.aMinorToolStripMenuItem1.Click += new System.EventHandler(this.cMajorToolStripMenuItem_Click);
            // 
            // eMinorToolStripMenuItem2
            // 
            this.eMinorToolStripMenuItem2.Name = "eMinorToolStripMenuItem2";
            this.eMinorToolStripMenuItem2.ShortcutKeyDisplayString = "♯";
            this.eMinorToolStripMenuItem2.Size = new System.Drawing.Size(315, 34);
            this.eMinorToolStripMenuItem2.Text = "E minor";
            this.eMinorToolStripMenuItem2.Click += new System.EventHandler(this.cMajorToolStripMenuItem_Click);
            // 
            // bMinorToolStripMenuItem2
            // 
            this.bMinorToolStripMenuItem2.Name = "bMinorToolStripMenuItem2";
            this.bMinorToolStripMenuItem2.ShortcutKeyDisplayString = "♯♯";
            this.bMinorToolStripMenuItem2.Size = new System.Drawing.Size(315, 34);
            this.bMinorToolStripMenuItem2.Text = "B minor";
            this.bMinorToolStripMenuItem2.Click += new System.EventHandler(this.cMajorToolStripMenuItem_Click);
            // 
            // fMinorToolStripMenuItem2
            // 
            this.fMinorToolStripMenuItem2.Name = "fMinorToolStripMenuItem2";
            this.fMinorToolStripMenuItem2.ShortcutKeyDisplayString = "♯♯♯";
            this.fMinorToolStripMenuItem2.Size = new System.Drawing.Size(315, 34);
            this.fMinorToolStripMenuItem2.Text = "F♯ minor";
            this.fMinorToolStripMenuItem2.Click += new System.EventHandler(this.cMajorToolStripMenuItem_Click);
            // 
            // cMinorToolStripMenuItem2
            // 
            this.cMinorToolStripMenuItem2.Name = "cMinorToolStripMenuItem2";
            this.cMinorToolStripMenuItem2.ShortcutKeyDisplayString = "♯♯♯♯";
            this.cMinorToolStripMenuItem2.Size = new System.Drawing.Size(315, 34);
            this.cMinorToolStripMenuItem2.Text = "C♯ minor";
            this.cMinorToolStripMenuItem2.Click += new System.EventHandler(this.cMajorToolStripMenuItem_Click);
            // 
            // gMinorToolStripMenuItem2
            // 
            this.gMinorToolStripMenuItem2.Name = "gMinorToolStripMenuItem2";
            this.gMinorToolStripMenuItem2.ShortcutKeyDisplayString = "♯♯♯♯♯";
            this.gMinorToolStripMenuItem2.Size = new System.Drawing.Size(315, 34);
            this.gMinorToolStripMenuItem2.Text = "G♯ minor";
            this.gMinorToolStripMenuItem2.Click += new System.EventHandler(this.cMajorToolStripMenuItem_Click);
            // 
            // dMinorToolStripMenuItem1
            // 
            this.dMinorToolStripMenuItem1.Name = "dMinorToolStripMenuItem1";
            this.dMinorToolStripMenuItem1.ShortcutKeyDisplayString = "♭";
            this.dMinorToolStripMenuItem1.Size = new System.Drawing.Size(315, 34);
            this.dMinorToolStripMenuItem1.Text = "D minor";
            this.dMinorToolStripMenuItem1.Click += new System.EventHandler(this.cMajorToolStripMenuItem_Click);
            // 
            // gMinorToolStripMenuItem3
            // 
            this.gMinorToolStripMenuItem3.Name = "gMinorToolStripMenuItem3";
            this.gMinorToolStripMenuItem3.ShortcutKeyDisplayString = "♭♭";
            this.gMinorToolStripMenuItem3.Size = new System.Drawing.Size(315, 34);
            this.gMinorToolStripMenuItem3.Text = "G minor";
            this.gMinorToolStripMenuItem3.Click += new System.EventHandler(this.cMajorToolStripMenuItem_Click);
            // 
            // cMinorToolStripMenuItem3
            // 
            this.cMinorToolStripMenuItem3.Name = "cMinorToolStripMenuItem3";
            this.cMinorToolStripMenuItem3.ShortcutKeyDisplayString = "♭♭♭";
            this.cMinorToolStripMenuItem3.Size = new System.Drawing.Size(315, 34);
            this.cMinorToolStripMenuItem3.Text = "C minor";
            this.cMinorToolStripMenuItem3.Click += new System.EventHandler(this.cMajorToolStripMenuItem_Click);
            // 
            // fMinorToolStripMenuItem3
            // 
            this.fMinorToolStripMenuItem3.Name = "fMinorToolStripMenuItem3";
            this.fMinorToolStripMenuItem3.ShortcutKeyDisplayString = "♭♭♭♭";
            this.fMinorToolStripMenuItem3.Size = new System.Drawing.Size(315, 34);
            this.fMinorToolStripMenuItem3.Text = "F minor";
            this.fMinorToolStripMenuItem3.Click += new System.EventHandler(this.cMajorToolStripMenuItem_Click);
            // 
            // bMinorToolStripMenuItem3
            // 
            this.bMinorToolStripMenuItem3.Name = "bMinorToolStripMenuItem3";
            this.bMinorToolStripMenuItem3.ShortcutKeyDisplayString = "♭♭♭♭♭";
            this.bMinorToolStripMenuItem3.Size = new System.Drawing.Size(315, 34);
            this.bMinorToolStripMenuItem3.Text = "B♭ minor";
            this.bMinorToolStripMenuItem3.Click += new System.EventHandler(this.cMajorToolStripMenuItem_Click);
            // 
            // eMinorToolStripMenuItem3
            // 
            this.eMinorToolStripMenuItem3.Name = "eMinorToolStripMenuItem3";
            this.eMinorToolStripMenuItem3.ShortcutKeyDisplayString = "♭♭♭♭♭♭";
            this.eMinorToolStripMenuItem3.Size = new System.Drawing.Size(315, 34);
            this.eMinorToolStripMenuItem3.Text = "E♭ minor";
            this.eMinorToolStripMenuItem3.Click += new System.EventHandler(this.cMajorToolStripMenuItem_Click);
            // 
            // toolStripSeparator40
            // 
            this.toolStripSeparator40.Name = "toolStripSeparator40";
            this.toolStripSeparator40.Size = new System.Drawing.Size(312, 6);
            // 
            // ctrlKeepsChordNameToolStripMenuItem
            // 
            this.ctrlKeepsChordNameToolStripMenuItem.Enabled = false;
            this.ctrlKeepsChordNameToolStripMenuItem.Name = "ctrlKeepsChordNameToolStripMenuItem";
            this.ctrlKeepsChordNameToolStripMenuItem.Size = new System.Drawing.Size(315, 34);
            this.ctrlKeepsChordNameToolStripMenuItem.Text = "+Ctrl : transpose";
            // 
            // churchMode_toolStripMenuItem
            // 
            this.churchMode_toolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ionianToolStripMenuItem,
            this.dorianToolStripMenuItem,
            this.phrygianToolStripMenuItem,
            this.lydianToolStripMenuItem,
            this.mixolydianToolStripMenuItem,
            this.aeolianToolStripMenuItem,
            this.locrianToolStripMenuItem});
            this.churchMode_toolStripMenuItem.Font = new System.Drawing.Font("Yu Gothic UI", 10F);
            this.churchMode_toolStripMenuItem.Name = "churchMode_toolStripMenuItem";
            this.churchMode_toolStripMenuItem.Size = new System.Drawing.Size(100, 39);
            this.churchMode_toolStripMenuItem.Text = "Major";
            this.churchMode_toolStripMenuItem.MouseDown += new System.Windows.Forms.MouseEventHandler(this.churchMode_toolStripMenuItem_MouseDown);
            //
            // ionianToolStripMenuItem
            //
            this.ionianToolStripMenuItem.ForeColor = System.Drawing.Color.Gray;
            this.ionianToolStripMenuItem.Name = "ionianToolStripMenuItem";
            this.ionianToolStripMenuItem.Size = new System.Drawing.Size(211, 36);
            this.ionianToolStripMenuItem.Text = "(Major)";
            this.ionianToolStripMenuItem.Click += new System.EventHandler(this.ionianToolStripMenuItem_Click);
            //
            // dorianToolStripMenuItem
            //
            this.dorianToolStripMenuItem.Name = "dorianToolStripMenuItem";
            this.dorianToolStripMenuItem.Size = new System.Drawing.Size(211, 36);
            this.dorianToolStripMenuItem.Text = "Dorian";
            this.dorianToolStripMenuItem.Click += new System.EventHandler(this.dorianToolStripMenuItem_Click);
            //
            // phrygianToolStripMenuItem
            //
            this.phrygianToolStripMenuItem.Name = "phrygianToolStripMenuItem";
            this.phrygianToolStripMenuItem.Size = new System.Drawing.Size(211, 36);
            this.phrygianToolStripMenuItem.Text = "Phrygian";
            this.phrygianToolStripMenuItem.Click += new System.EventHandler(this.phrygianToolStripMenuItem_Click);
            //
            // lydianToolStripMenuItem
            //
            this.lydianToolStripMenuItem.Name = "lydianToolStripMenuItem";
            this.lydianToolStripMenuItem.Size = new System.Drawing.Size(211, 36);
            this.lydianToolStripMenuItem.Text = "Lydian";
            this.lydianToolStripMenuItem.Click += new System.EventHandler(this.lydianToolStripMenuItem_Click);
            //
            // mixolydianToolStripMenuItem
            //
            this.mixolydianToolStripMenuItem.Name = "mixolydianToolStripMenuItem";
            this.mixolydianToolStripMenuItem.Size = new System.Drawing.Size(211, 36);
            this.mixolydianToolStripMenuItem.Text = "Mixolydian";
            this.mixolydianToolStripMenuItem.Click += new System.EventHandler(this.mixolydianToolStripMenuItem_Click);
            //
            // aeolianToolStripMenuItem
            //
            this.aeolianToolStripMenuItem.ForeColor = System.Drawing.Color.Gray;
            this.aeolianToolStripMenuItem.Name = "aeolianToolStripMenuItem";
            this.aeolianToolStripMenuItem.Size = new System.Drawing.Size(211, 36);
            this.aeolianToolStripMenuItem.Text = "(minor)";
            this.aeolianToolStripMenuItem.Click += new System.EventHandler(this.aeolianToolStripMenuItem_Click);
            //
            // locrianToolStripMenuItem
            //
            this.locrianToolStripMenuItem.Name = "locrianToolStripMenuItem";
            this.locrianToolStripMenuItem.Size = new System.Drawing.Size(211, 36);
            this.locrianToolStripMenuItem.Text = "Locrian";
            this.locrianToolStripMenuItem.Click += new System.EventHandler(this.locrianToolStripMenuItem_Click);
            // 
            // quickText_toolStripComboBox1
            // 
            this.quickText_toolStripComboBox1.AutoSize = false;
            this.quickText_toolStripComboBox1.BackColor = System.Drawing.Color.Black;
            this.quickText_toolStripComboBox1.DropDownHeight = 800;
            this.quickText_toolStripComboBox1.DropDownWidth = 25;
            this.quickText_toolStripComboBox1.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.quickText_toolStripComboBox1.Font = new System.Drawing.Font("Yu Gothic UI", 10.5F);
            this.quickText_toolStripComboBox1.ForeColor = System.Drawing.Color.White;
            this.quickText_toolStripComboBox1.IntegralHeight = false;
            this.quickText_toolStripComboBox1.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.quickText_toolStripComboBox1.MaxLength = 20;
            this.quickText_toolStripComboBox1.Name = "quickText_toolStripComboBox1";
            this.quickText_toolStripComboBox1.Size = new System.Drawing.Size(70, 38);
            this.quickText_toolStripComboBox1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.quickText_toolStripComboBox1_KeyPress);
            this.quickText_toolStripComboBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.quickText_toolStripComboBox1_MouseDown);
            this.quickText_toolStripComboBox1.MouseEnter += new System.EventHandler(this.quickText_toolStripComboBox1_MouseEnter);
            this.quickText_toolStripComboBox1.TextChanged += new System.EventHandler(this.quickText_toolStripComboBox1_TextChanged);
            //
            // preset_toolStripButton
            //
            this.preset_toolStripButton.Font = new System.Drawing.Font("Yu Gothic UI", 11F);
            this.preset_toolStripButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.preset_toolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.preset_toolStripButton.Name = "preset_toolStripButton";
            this.preset_toolStripButton.Size = new System.Drawing.Size(39, 34);
            this.preset_toolStripButton.Text = "★";
            this.preset_toolStripButton.Click += new System.EventHandler(this.preset_toolStripButton_Click);
            //
            // copilot_toolStripButton1
            //
            this.copilot_toolStripButton1.Font = new System.Drawing.Font("Yu Gothic UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
            this.copilot_toolStripButton1.Image = global::genkhord.Properties.Resources.chat_small;
            this.copilot_toolStripButton1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.copilot_toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.copilot_toolStripButton1.Name = "copilot_toolStripButton1";
            this.copilot_toolStripButton1.Size = new System.Drawing.Size(34, 34);
            this.copilot_toolStripButton1.Click += new System.EventHandler(this.copilot_toolStripButton1_Click);
            // 
            // ShowSeqToolStripMenuItem
            // 
            this.ShowSeqToolStripMenuItem.AutoSize = false;
            this.ShowSeqToolStripMenuItem.BackColor = System.Drawing.Color.DeepSkyBlue;
            this.ShowSeqToolStripMenuItem.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.ShowSeqToolStripMenuItem.Image = global::genkhord.Properties.Resources.pianoroll;
            this.ShowSeqToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.ShowSeqToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ShowSeqToolStripMenuItem.Margin = new System.Windows.Forms.Padding(2, 1, 0, 2);
            this.ShowSeqToolStripMenuItem.Name = "ShowSeqToolStripMenuItem";
            this.ShowSeqToolStripMenuItem.Size = new System.Drawing.Size(25, 25);
            this.ShowSeqToolStripMenuItem.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.ShowSeqToolStripMenuItem.ToolTipText = "Show Melody Track";
            this.ShowSeqToolStripMenuItem.Click += new System.EventHandler(this.ShowSeqToolStripMenuItem_Click);
            // 
            // chordOrDegree_toolStripButton
            // 
            this.chordOrDegree_toolStripButton.BackColor = System.Drawing.Color.LightYellow;
            this.chordOrDegree_toolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.chordOrDegree_toolStripButton.Font = new System.Drawing.Font("Yu Gothic UI", 9F);
            this.chordOrDegree_toolStripButton.ForeColor = System.Drawing.Color.Black;
            this.chordOrDegree_toolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.chordOrDegree_toolStripButton.Margin = new System.Windows.Forms.Padding(5, 1, 0, 2);
            this.chordOrDegree_toolStripButton.Name = "chordOrDegree_toolStripButton";
            this.chordOrDegree_toolStripButton.Size = new System.Drawing.Size(34, 29);
            this.chordOrDegree_toolStripButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.chordOrDegree_toolStripButton.Text = "C";
            this.chordOrDegree_toolStripButton.ToolTipText = "I=keep chord names / C=keep degree names";
            this.chordOrDegree_toolStripButton.Click += new System.EventHandler(this.chordOrDegree_toolStripButton_Click);
            // 
            // pedalToolStripMenuItem
            // 
            this.pedalToolStripMenuItem.BackColor = System.Drawing.Color.DeepSkyBlue;
            this.pedalToolStripMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.pedalToolStripMenuItem.Font = new System.Drawing.Font("Yu Gothic UI", 9F);
            this.pedalToolStripMenuItem.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.pedalToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.pedalToolStripMenuItem.Margin = new System.Windows.Forms.Padding(5, 1, 0, 2);
            this.pedalToolStripMenuItem.Name = "pedalToolStripMenuItem";
            this.pedalToolStripMenuItem.Size = new System.Drawing.Size(41, 29);
            this.pedalToolStripMenuItem.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.pedalToolStripMenuItem.Text = "🦶";
            this.pedalToolStripMenuItem.ToolTipText = "Sustain Pedal";
            this.pedalToolStripMenuItem.Click += new System.EventHandler(this.pedalToolStripMenuItem_Click);
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.BackColor = System.Drawing.Color.Gray;
            this.toolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton2.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.toolStripButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton2.Margin = new System.Windows.Forms.Padding(2, 1, 0, 2);
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Size = new System.Drawing.Size(41, 29);
            this.toolStripButton2.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.toolStripButton2.Text = "💎";
            this.toolStripButton2.ToolTipText = "Substitution Chords";
            this.toolStripButton2.Visible = false;
            this.toolStripButton2.Click += new System.EventHandler(this.ShowToolBarsToolStripMenuItem_Click);
            // 
            // chordItem_contextMenuStrip
            // 
            this.chordItem_contextMenuStrip.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.chordItem_contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.setStartToolStripMenuItem,
            this.toolStripSeparator43,
            this.divideToolStripMenuItem,
            this.divideAndRandomize_toolStripMenuItem,
            this.rehamonizeToolStripMenuItem,
            this.replaceToolStripMenuItem,
            this.replaceToolStripMenuItem1,
            this.noChordToolStripMenuItem,
            this.addARandomProgressionToolStripMenuItem,
            this.toolStripSeparator8,
            this.rootToolStripMenuItem,
            this.typeToolStripMenuItem,
            this.tensionsToolStripMenuItem,
            this.bassToolStripMenuItem,
            this.toolStripSeparator2,
            this.toolStripMenuItem69,
            this.toolStripMenuItem89,
            this.deleteToolStripMenuItem1,
            this.duplicateToolStripMenuItem1,
            this.repeatToolStripMenuItem1,
            this.toolStripSeparator49,
            this.askAIForNextToolStripMenuItem,
            this.askAIForAlternativeToolStripMenuItem});
            this.chordItem_contextMenuStrip.Name = "chordItem_contextMenuStrip";
            this.chordItem_contextMenuStrip.Size = new System.Drawing.Size(266, 636);
            // 
            // setStartToolStripMenuItem
            // 
            this.setStartToolStripMenuItem.Image = global::genkhord.Properties.Resources.starticon;
            this.setStartToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.setStartToolStripMenuItem.Name = "setStartToolStripMenuItem";
            this.setStartToolStripMenuItem.Size = new System.Drawing.Size(265, 32);
            this.setStartToolStripMenuItem.Text = "Set as Start";
            this.setStartToolStripMenuItem.Click += new System.EventHandler(this.setStartToolStripMenuItem_Click);
            // 
            // toolStripSeparator43
            // 
            this.toolStripSeparator43.Name = "toolStripSeparator43";
            this.toolStripSeparator43.Size = new System.Drawing.Size(262, 6);
            // 
            // divideToolStripMenuItem
            // 
            this.divideToolStripMenuItem.Name = "divideToolStripMenuItem";
            this.divideToolStripMenuItem.Size = new System.Drawing.Size(265, 32);
            this.divideToolStripMenuItem.Text = "Divide";
            this.divideToolStripMenuItem.Click += new System.EventHandler(this.divideToolStripMenuItem_Click);
            // 
            // divideAndRandomize_toolStripMenuItem
            // 
            this.divideAndRandomize_toolStripMenuItem.Name = "divideAndRandomize_toolStripMenuItem";
            this.divideAndRandomize_toolStripMenuItem.Size = new System.Drawing.Size(265, 32);
            this.divideAndRandomize_toolStripMenuItem.Text = "Divide and Randomize";
            this.divideAndRandomize_toolStripMenuItem.Click += new System.EventHandler(this.divideAndRandomize_toolStripMenuItem_Click);
            // 
            // rehamonizeToolStripMenuItem
            // 
            this.rehamonizeToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tritoneSubstitutionToolStripMenuItem,
            this.toolStripSeparator10,
            this.secondaryDominantsToolStripMenuItem,
            this.tritoneSustituteSecondaryDominantToolStripMenuItem,
            this.toolStripSeparator9,
            this.negativeHarmonyToolStripMenuItem,
            this.toolStripSeparator3,
            this.eXPERIMENTALToolStripMenuItem});
            this.rehamonizeToolStripMenuItem.Name = "rehamonizeToolStripMenuItem";
            this.rehamonizeToolStripMenuItem.Size = new System.Drawing.Size(265, 32);
            this.rehamonizeToolStripMenuItem.Text = "Reharmonize";
            // 
            // tritoneSubstitutionToolStripMenuItem
            // 
            this.tritoneSubstitutionToolStripMenuItem.Name = "tritoneSubstitutionToolStripMenuItem";
            this.tritoneSubstitutionToolStripMenuItem.Size = new System.Drawing.Size(441, 34);
            this.tritoneSubstitutionToolStripMenuItem.Text = "Tritone Substitute ";
            this.tritoneSubstitutionToolStripMenuItem.Click += new System.EventHandler(this.tritoneSubstitutionToolStripMenuItem_Click);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            this.toolStripSeparator10.Size = new System.Drawing.Size(438, 6);
            // 
            // secondaryDominantsToolStripMenuItem
            // 
            this.secondaryDominantsToolStripMenuItem.Name = "secondaryDominantsToolStripMenuItem";
            this.secondaryDominantsToolStripMenuItem.Size = new System.Drawing.Size(441, 34);
            this.secondaryDominantsToolStripMenuItem.Text = "Secondary Dominant";
            this.secondaryDominantsToolStripMenuItem.Click += new System.EventHandler(this.secondaryDominantsToolStripMenuItem_Click);
            // 
            // tritoneSustituteSecondaryDominantToolStripMenuItem
            // 
            this.tritoneSustituteSecondaryDominantToolStripMenuItem.Name = "tritoneSustituteSecondaryDominantToolStripMenuItem";
            this.tritoneSustituteSecondaryDominantToolStripMenuItem.Size = new System.Drawing.Size(441, 34);
            this.tritoneSustituteSecondaryDominantToolStripMenuItem.Text = "Tritone Substitute + Secondary Dominant";
            this.tritoneSustituteSecondaryDominantToolStripMenuItem.Click += new System.EventHandler(this.tritoneSustituteSecondaryDominantToolStripMenuItem_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(438, 6);
            // 
            // negativeHarmonyToolStripMenuItem
            // 
            this.negativeHarmonyToolStripMenuItem.Name = "negativeHarmonyToolStripMenuItem";
            this.negativeHarmonyToolStripMenuItem.Size = new System.Drawing.Size(441, 34);
            this.negativeHarmonyToolStripMenuItem.Text = "Negative";
            this.negativeHarmonyToolStripMenuItem.Click += new System.EventHandler(this.negativeHarmonyToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(438, 6);
            // 
            // eXPERIMENTALToolStripMenuItem
            // 
            this.eXPERIMENTALToolStripMenuItem.Enabled = false;
            this.eXPERIMENTALToolStripMenuItem.ForeColor = System.Drawing.Color.FromArgb(192,0,0);
            this.eXPERIMENTALToolStripMenuItem.Name = "eXPERIMENTALToolStripMenuItem";
            this.eXPERIMENTALToolStripMenuItem.Size = new System.Drawing.Size(441, 34);
            this.eXPERIMENTALToolStripMenuItem.Text = "*** EXPERIMENTAL ***";
            // 
            // replaceToolStripMenuItem
            // 
            this.replaceToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dummyToolStripMenuItem5});
            this.replaceToolStripMenuItem.Name = "replaceToolStripMenuItem";
            this.replaceToolStripMenuItem.Size = new System.Drawing.Size(265, 32);
            this.replaceToolStripMenuItem.Text = "Substitute";
            this.replaceToolStripMenuItem.DropDownOpening += new System.EventHandler(this.findSubstituteToolStripMenuItem_DropDownOpening);
            // 
            // dummyToolStripMenuItem5
            // 
            this.dummyToolStripMenuItem5.Name = "dummyToolStripMenuItem5";
            this.dummyToolStripMenuItem5.Size = new System.Drawing.Size(176, 34);
            this.dummyToolStripMenuItem5.Text = "dummy";
            // 
            // replaceToolStripMenuItem1
            // 
            this.replaceToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dummyToolStripMenuItem4});
            this.replaceToolStripMenuItem1.Name = "replaceToolStripMenuItem1";
            this.replaceToolStripMenuItem1.Size = new System.Drawing.Size(265, 32);
            this.replaceToolStripMenuItem1.Text = "Variant";
            this.replaceToolStripMenuItem1.DropDownOpening += new System.EventHandler(this.findSameRootSubstituteToolStripMenuItem_DropDownOpening);
            // 
            // dummyToolStripMenuItem4
            // 
            this.dummyToolStripMenuItem4.Name = "dummyToolStripMenuItem4";
            this.dummyToolStripMenuItem4.Size = new System.Drawing.Size(176, 34);
            this.dummyToolStripMenuItem4.Text = "dummy";
            // 
            // noChordToolStripMenuItem
            // 
            this.noChordToolStripMenuItem.Name = "noChordToolStripMenuItem";
            this.noChordToolStripMenuItem.Size = new System.Drawing.Size(265, 32);
            this.noChordToolStripMenuItem.Text = "No Chord";
            this.noChordToolStripMenuItem.Click += new System.EventHandler(this.noChordToolStripMenuItem_Click);
            // 
            // addARandomProgressionToolStripMenuItem
            // 
            this.addARandomProgressionToolStripMenuItem.Name = "addARandomProgressionToolStripMenuItem";
            this.addARandomProgressionToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F7;
            this.addARandomProgressionToolStripMenuItem.Size = new System.Drawing.Size(265, 32);
            this.addARandomProgressionToolStripMenuItem.Text = "🎲";
            this.addARandomProgressionToolStripMenuItem.Click += new System.EventHandler(this.diceAll_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(262, 6);
            // 
            // rootToolStripMenuItem
            // 
            this.rootToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dummyToolStripMenuItem2});
            this.rootToolStripMenuItem.Name = "rootToolStripMenuItem";
            this.rootToolStripMenuItem.Size = new System.Drawing.Size(265, 32);
            this.rootToolStripMenuItem.Text = "Root";
            this.rootToolStripMenuItem.DropDownOpening += new System.EventHandler(this.rootToolStripMenuItem_DropDownOpening);
            // 
            // dummyToolStripMenuItem2
            // 
            this.dummyToolStripMenuItem2.Name = "dummyToolStripMenuItem2";
            this.dummyToolStripMenuItem2.Size = new System.Drawing.Size(176, 34);
            this.dummyToolStripMenuItem2.Text = "dummy";
            // 
            // typeToolStripMenuItem
            // 
            this.typeToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dummyToolStripMenuItem3});
            this.typeToolStripMenuItem.Name = "typeToolStripMenuItem";
            this.typeToolStripMenuItem.Size = new System.Drawing.Size(265, 32);
            this.typeToolStripMenuItem.Text = "Type";
            this.typeToolStripMenuItem.DropDownOpening += new System.EventHandler(this.typeToolStripMenuItem_DropDownOpening);
            // 
            // dummyToolStripMenuItem3
            // 
            this.dummyToolStripMenuItem3.Name = "dummyToolStripMenuItem3";
            this.dummyToolStripMenuItem3.Size = new System.Drawing.Size(176, 34);
            this.dummyToolStripMenuItem3.Text = "dummy";
            // 
            // tensionsToolStripMenuItem
            // 
            this.tensionsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dummyToolStripMenuItem1});
            this.tensionsToolStripMenuItem.Name = "tensionsToolStripMenuItem";
            this.tensionsToolStripMenuItem.Size = new System.Drawing.Size(265, 32);
            this.tensionsToolStripMenuItem.Text = "Tension";
            this.tensionsToolStripMenuItem.DropDownOpening += new System.EventHandler(this.tensionsToolStripMenuItem_DropDownOpening);
            // 
            // dummyToolStripMenuItem1
            // 
            this.dummyToolStripMenuItem1.Name = "dummyToolStripMenuItem1";
            this.dummyToolStripMenuItem1.Size = new System.Drawing.Size(176, 34);
            this.dummyToolStripMenuItem1.Text = "dummy";
            // 
            // bassToolStripMenuItem
            // 
            this.bassToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dummyToolStripMenuItem});
            this.bassToolStripMenuItem.Name = "bassToolStripMenuItem";
            this.bassToolStripMenuItem.Size = new System.Drawing.Size(265, 32);
            this.bassToolStripMenuItem.Text = "Bass ";
            this.bassToolStripMenuItem.DropDownOpening += new System.EventHandler(this.bassToolStripMenuItem_DropDownOpening);
            // 
            // dummyToolStripMenuItem
            // 
            this.dummyToolStripMenuItem.Name = "dummyToolStripMenuItem";
            this.dummyToolStripMenuItem.Size = new System.Drawing.Size(176, 34);
            this.dummyToolStripMenuItem.Text = "dummy";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(262, 6);
            // 
            // toolStripMenuItem69
            // 
            this.toolStripMenuItem69.Name = "toolStripMenuItem69";
            this.toolStripMenuItem69.ShortcutKeys = System.Windows.Forms.Keys.X | System.Windows.Forms.Keys.Control;
            this.toolStripMenuItem69.Size = new System.Drawing.Size(265, 32);
            this.toolStripMenuItem69.Text = "Cut";
            this.toolStripMenuItem69.Click += new System.EventHandler(this.cutToolStripMenuItem_Click);
            // 
            // toolStripMenuItem89
            // 
            this.toolStripMenuItem89.Name = "toolStripMenuItem89";
            this.toolStripMenuItem89.ShortcutKeys = System.Windows.Forms.Keys.C | System.Windows.Forms.Keys.Control;
            this.toolStripMenuItem89.Size = new System.Drawing.Size(265, 32);
            this.toolStripMenuItem89.Text = "Copy";
            this.toolStripMenuItem89.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // deleteToolStripMenuItem1
            // 
            this.deleteToolStripMenuItem1.Name = "deleteToolStripMenuItem1";
            this.deleteToolStripMenuItem1.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.deleteToolStripMenuItem1.Size = new System.Drawing.Size(265, 32);
            this.deleteToolStripMenuItem1.Text = "Delete";
            this.deleteToolStripMenuItem1.Click += new System.EventHandler(this.deleteToolStripMenuItem1_Click);
            // 
            // duplicateToolStripMenuItem1
            // 
            this.duplicateToolStripMenuItem1.Name = "duplicateToolStripMenuItem1";
            this.duplicateToolStripMenuItem1.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.D | System.Windows.Forms.Keys.Control)));
            this.duplicateToolStripMenuItem1.Size = new System.Drawing.Size(265, 32);
            this.duplicateToolStripMenuItem1.Text = "Duplicate";
            this.duplicateToolStripMenuItem1.Click += new System.EventHandler(this.DuplicateItem_toolStripButton1_Click);
            // 
            // repeatToolStripMenuItem1
            // 
            this.repeatToolStripMenuItem1.Name = "repeatToolStripMenuItem1";
            this.repeatToolStripMenuItem1.ShortcutKeyDisplayString = "Ctrl+R";
            this.repeatToolStripMenuItem1.Size = new System.Drawing.Size(265, 32);
            this.repeatToolStripMenuItem1.Text = "Repeat";
            this.repeatToolStripMenuItem1.Click += new System.EventHandler(this.repeatToolStripMenuItem_Click);
            // 
            // toolStripSeparator49
            // 
            this.toolStripSeparator49.Name = "toolStripSeparator49";
            this.toolStripSeparator49.Size = new System.Drawing.Size(262, 6);
            // 
            // askAIForNextToolStripMenuItem
            // 
            this.askAIForNextToolStripMenuItem.Image = global::genkhord.Properties.Resources.chat_small;
            this.askAIForNextToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.askAIForNextToolStripMenuItem.Name = "askAIForNextToolStripMenuItem";
            this.askAIForNextToolStripMenuItem.Size = new System.Drawing.Size(265, 32);
            this.askAIForNextToolStripMenuItem.Text = "Ask AI for Next";
            this.askAIForNextToolStripMenuItem.Click += new System.EventHandler(this.askAIForNextToolStripMenuItem_Click);
            // 
            // askAIForAlternativeToolStripMenuItem
            // 
            this.askAIForAlternativeToolStripMenuItem.Image = global::genkhord.Properties.Resources.chat_small;
            this.askAIForAlternativeToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.askAIForAlternativeToolStripMenuItem.Name = "askAIForAlternativeToolStripMenuItem";
            this.askAIForAlternativeToolStripMenuItem.Size = new System.Drawing.Size(265, 32);
            this.askAIForAlternativeToolStripMenuItem.Text = "Ask AI for Alternative";
            this.askAIForAlternativeToolStripMenuItem.Click += new System.EventHandler(this.askAIForAlternativeToolStripMenuItem_Click);
            // 
            // multiItems_contextMenuStrip
            // 
            this.multiItems_contextMenuStrip.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.multiItems_contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem4,
            this.toolStripMenuItem3,
            this.deleteToolStripMenuItem2,
            this.duplicateToolStripMenuItem,
            this.repeatToolStripMenuItem2,
            this.divideToolStripMenuItem1,
            this.toolStripSeparator14,
            this.tritoneSubstituteToolStripMenuItem,
            this.negativeToolStripMenuItem,
            this.noChordToolStripMenuItem1,
            this.toolStripSeparator4,
            this.createMajorFrame_toolStripMenuItem,
            this.createMinorFrame_toolStripMenuItem,
            this.toolStripSeparator23,
            this.alignToolStripMenuItem1});
            this.multiItems_contextMenuStrip.Name = "multiItems_contextMenuStrip";
            this.multiItems_contextMenuStrip.Size = new System.Drawing.Size(323, 406);
            this.multiItems_contextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.multiItems_contextMenuStrip_Opening);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.ShortcutKeys = System.Windows.Forms.Keys.X | System.Windows.Forms.Keys.Control;
            this.toolStripMenuItem4.Size = new System.Drawing.Size(322, 32);
            this.toolStripMenuItem4.Text = "Cut";
            this.toolStripMenuItem4.Click += new System.EventHandler(this.cutToolStripMenuItem_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.ShortcutKeys = System.Windows.Forms.Keys.C | System.Windows.Forms.Keys.Control;
            this.toolStripMenuItem3.Size = new System.Drawing.Size(322, 32);
            this.toolStripMenuItem3.Text = "Copy";
            this.toolStripMenuItem3.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // deleteToolStripMenuItem2
            // 
            this.deleteToolStripMenuItem2.Name = "deleteToolStripMenuItem2";
            this.deleteToolStripMenuItem2.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.deleteToolStripMenuItem2.Size = new System.Drawing.Size(322, 32);
            this.deleteToolStripMenuItem2.Text = "Delete";
            this.deleteToolStripMenuItem2.Click += new System.EventHandler(this.deleteToolStripMenuItem1_Click);
            // 
            // duplicateToolStripMenuItem
            // 
            this.duplicateToolStripMenuItem.Name = "duplicateToolStripMenuItem";
            this.duplicateToolStripMenuItem.ShortcutKeyDisplayString = "Ctrl+D";
            this.duplicateToolStripMenuItem.Size = new System.Drawing.Size(322, 32);
            this.duplicateToolStripMenuItem.Text = "Duplicate";
            this.duplicateToolStripMenuItem.Click += new System.EventHandler(this.DuplicateItem_toolStripButton1_Click);
            // 
            // repeatToolStripMenuItem2
            // 
            this.repeatToolStripMenuItem2.Name = "repeatToolStripMenuItem2";
            this.repeatToolStripMenuItem2.ShortcutKeyDisplayString = "Ctrl+R";
            this.repeatToolStripMenuItem2.Size = new System.Drawing.Size(322, 32);
            this.repeatToolStripMenuItem2.Text = "Repeat";
            this.repeatToolStripMenuItem2.Click += new System.EventHandler(this.repeatToolStripMenuItem_Click);
            // 
            // divideToolStripMenuItem1
            // 
            this.divideToolStripMenuItem1.Name = "divideToolStripMenuItem1";
            this.divideToolStripMenuItem1.Size = new System.Drawing.Size(322, 32);
            this.divideToolStripMenuItem1.Text = "Divide";
            this.divideToolStripMenuItem1.Click += new System.EventHandler(this.divideToolStripMenuItem_Click);
            // 
            // toolStripSeparator14
            // 
            this.toolStripSeparator14.Name = "toolStripSeparator14";
            this.toolStripSeparator14.Size = new System.Drawing.Size(319, 6);
            // 
            // tritoneSubstituteToolStripMenuItem
            // 
            this.tritoneSubstituteToolStripMenuItem.Name = "tritoneSubstituteToolStripMenuItem";
            this.tritoneSubstituteToolStripMenuItem.Size = new System.Drawing.Size(322, 32);
            this.tritoneSubstituteToolStripMenuItem.Text = "Tritone Substitute ";
            this.tritoneSubstituteToolStripMenuItem.Click += new System.EventHandler(this.tritoneSubstitutionToolStripMenuItem_Click);
            // 
            // negativeToolStripMenuItem
            // 
            this.negativeToolStripMenuItem.Name = "negativeToolStripMenuItem";
            this.negativeToolStripMenuItem.Size = new System.Drawing.Size(322, 32);
            this.negativeToolStripMenuItem.Text = "Negative";
            this.negativeToolStripMenuItem.Click += new System.EventHandler(this.negativeHarmonyToolStripMenuItem_Click);
            // 
            // noChordToolStripMenuItem1
            // 
            this.noChordToolStripMenuItem1.Name = "noChordToolStripMenuItem1";
            this.noChordToolStripMenuItem1.Size = new System.Drawing.Size(322, 32);
            this.noChordToolStripMenuItem1.Text = "No Chord";
            this.noChordToolStripMenuItem1.Click += new System.EventHandler(this.noChordToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(319, 6);
            // 
            // createMajorFrame_toolStripMenuItem
            // 
            this.createMajorFrame_toolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miModulateToMajorKey_toolStripMenuItem29,
            this.toolStripSeparator32,
            this.toolStripMenuItem33,
            this.toolStripMenuItem34,
            this.toolStripMenuItem35,
            this.toolStripMenuItem36,
            this.toolStripMenuItem37,
            this.toolStripSeparator33,
            this.toolStripMenuItem39,
            this.toolStripMenuItem64,
            this.toolStripMenuItem65,
            this.toolStripMenuItem66,
            this.toolStripMenuItem67,
            this.toolStripMenuItem68,
            this.toolStripSeparator29,
            this.ctrlKeepsChordNamesToolStripMenuItem1});
            this.createMajorFrame_toolStripMenuItem.Name = "createMajorFrame_toolStripMenuItem";
            this.createMajorFrame_toolStripMenuItem.Size = new System.Drawing.Size(322, 32);
            this.createMajorFrame_toolStripMenuItem.Text = "Add Major Key Frame and Put";
            // 
            // miModulateToMajorKey_toolStripMenuItem29
            // 
            this.miModulateToMajorKey_toolStripMenuItem29.Name = "miModulateToMajorKey_toolStripMenuItem29";
            this.miModulateToMajorKey_toolStripMenuItem29.Size = new System.Drawing.Size(315, 34);
            this.miModulateToMajorKey_toolStripMenuItem29.Text = "C Major";
            this.miModulateToMajorKey_toolStripMenuItem29.Click += new System.EventHandler(this.multiItem_ModulateToKey_toolStripMenuItem_Click);
            // 
            // toolStripSeparator32
            // 
            this.toolStripSeparator32.Name = "toolStripSeparator32";
            this.toolStripSeparator32.Size = new System.Drawing.Size(312, 6);
            // 
            // toolStripMenuItem33
            // 
            this.toolStripMenuItem33.Name = "toolStripMenuItem33";
            this.toolStripMenuItem33.ShortcutKeyDisplayString = "♯";
            this.toolStripMenuItem33.Size = new System.Drawing.Size(315, 34);
            this.toolStripMenuItem33.Text = "G Major";
            this.toolStripMenuItem33.Click += new System.EventHandler(this.multiItem_ModulateToKey_toolStripMenuItem_Click);
            // 
            // toolStripMenuItem34
            // 
            this.toolStripMenuItem34.Name = "toolStripMenuItem34";
            this.toolStripMenuItem34.ShortcutKeyDisplayString = "♯♯";
            this.toolStripMenuItem34.Size = new System.Drawing.Size(315, 34);
            this.toolStripMenuItem34.Text = "D Major";
            this.toolStripMenuItem34.Click += new System.EventHandler(this.multiItem_ModulateToKey_toolStripMenuItem_Click);
            // 
            // toolStripMenuItem35
            // 
            this.toolStripMenuItem35.Name = "toolStripMenuItem35";
            this.toolStripMenuItem35.ShortcutKeyDisplayString = "♯♯♯";
            this.toolStripMenuItem35.Size = new System.Drawing.Size(315, 34);
            this.toolStripMenuItem35.Text = "A Major";
            this.toolStripMenuItem35.Click += new System.EventHandler(this.multiItem_ModulateToKey_toolStripMenuItem_Click);
            // 
            // toolStripMenuItem36
            // 
            this.toolStripMenuItem36.Name = "toolStripMenuItem36";
            this.toolStripMenuItem36.ShortcutKeyDisplayString = "♯♯♯♯";
            this.toolStripMenuItem36.Size = new System.Drawing.Size(315, 34);
            this.toolStripMenuItem36.Text = "E Major";
            this.toolStripMenuItem36.Click += new System.EventHandler(this.multiItem_ModulateToKey_toolStripMenuItem_Click);
            // 
            // toolStripMenuItem37
            // 
            this.toolStripMenuItem37.Name = "toolStripMenuItem37";
            this.toolStripMenuItem37.ShortcutKeyDisplayString = "♯♯♯♯♯";
            this.toolStripMenuItem37.Size = new System.Drawing.Size(315, 34);
            this.toolStripMenuItem37.Text = "B Major";
            this.toolStripMenuItem37.Click += new System.EventHandler(this.multiItem_ModulateToKey_toolStripMenuItem_Click);
            // 
            // toolStripSeparator33
            // 
            this.toolStripSeparator33.Name = "toolStripSeparator33";
            this.toolStripSeparator33.Size = new System.Drawing.Size(312, 6);
            // 
            // toolStripMenuItem39
            // 
            this.toolStripMenuItem39.Name = "toolStripMenuItem39";
            this.toolStripMenuItem39.ShortcutKeyDisplayString = "♭";
            this.toolStripMenuItem39.Size = new System.Drawing.Size(315, 34);
            this.toolStripMenuItem39.Text = "F Major";
            this.toolStripMenuItem39.Click += new System.EventHandler(this.multiItem_ModulateToKey_toolStripMenuItem_Click);
            // 
            // toolStripMenuItem64
            // 
            this.toolStripMenuItem64.Name = "toolStripMenuItem64";
            this.toolStripMenuItem64.ShortcutKeyDisplayString = "♭♭";
            this.toolStripMenuItem64.Size = new System.Drawing.Size(315, 34);
            this.toolStripMenuItem64.Text = "B♭ Major";
            this.toolStripMenuItem64.Click += new System.EventHandler(this.multiItem_ModulateToKey_toolStripMenuItem_Click);
            // 
            // toolStripMenuItem65
            // 
            this.toolStripMenuItem65.Name = "toolStripMenuItem65";
            this.toolStripMenuItem65.ShortcutKeyDisplayString = "♭♭♭";
            this.toolStripMenuItem65.Size = new System.Drawing.Size(315, 34);
            this.toolStripMenuItem65.Text = "E♭ Major";
            this.toolStripMenuItem65.Click += new System.EventHandler(this.multiItem_ModulateToKey_toolStripMenuItem_Click);
            // 
            // toolStripMenuItem66
            // 
            this.toolStripMenuItem66.Name = "toolStripMenuItem66";
            this.toolStripMenuItem66.ShortcutKeyDisplayString = "♭♭♭♭";
            this.toolStripMenuItem66.Size = new System.Drawing.Size(315, 34);
            this.toolStripMenuItem66.Text = "A♭ Major";
            this.toolStripMenuItem66.Click += new System.EventHandler(this.multiItem_ModulateToKey_toolStripMenuItem_Click);
            // 
            // toolStripMenuItem67
            // 
            this.toolStripMenuItem67.Name = "toolStripMenuItem67";
            this.toolStripMenuItem67.ShortcutKeyDisplayString = "♭♭♭♭♭";
            this.toolStripMenuItem67.Size = new System.Drawing.Size(315, 34);
            this.toolStripMenuItem67.Text = "D♭ Major";
            this.toolStripMenuItem67.Click += new System.EventHandler(this.multiItem_ModulateToKey_toolStripMenuItem_Click);
            // 
            // toolStripMenuItem68
            // 
            this.toolStripMenuItem68.Name = "toolStripMenuItem68";
            this.toolStripMenuItem68.ShortcutKeyDisplayString = "♭♭♭♭♭♭";
            this.toolStripMenuItem68.Size = new System.Drawing.Size(315, 34);
            this.toolStripMenuItem68.Text = "G♭ Major";
            this.toolStripMenuItem68.Click += new System.EventHandler(this.multiItem_ModulateToKey_toolStripMenuItem_Click);
            // 
            // toolStripSeparator29
            // 
            this.toolStripSeparator29.Name = "toolStripSeparator29";
            this.toolStripSeparator29.Size = new System.Drawing.Size(312, 6);
            // 
            // ctrlKeepsChordNamesToolStripMenuItem1
            // 
            this.ctrlKeepsChordNamesToolStripMenuItem1.Enabled = false;
            this.ctrlKeepsChordNamesToolStripMenuItem1.Name = "ctrlKeepsChordNamesToolStripMenuItem1";
            this.ctrlKeepsChordNamesToolStripMenuItem1.Size = new System.Drawing.Size(315, 34);
            this.ctrlKeepsChordNamesToolStripMenuItem1.Text = "+Ctrl : Transpose";
            // 
            // createMinorFrame_toolStripMenuItem
            // 
            this.createMinorFrame_toolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem70,
            this.toolStripSeparator34,
            this.toolStripMenuItem71,
            this.toolStripMenuItem72,
            this.toolStripMenuItem73,
            this.toolStripMenuItem74,
            this.toolStripMenuItem75,
            this.toolStripSeparator35,
            this.toolStripMenuItem76,
            this.toolStripMenuItem77,
            this.toolStripMenuItem78,
            this.toolStripMenuItem79,
            this.toolStripMenuItem80,
            this.toolStripMenuItem81,
            this.toolStripSeparator44,
            this.ctrlKeepsChordNamesToolStripMenuItem2});
            this.createMinorFrame_toolStripMenuItem.Name = "createMinorFrame_toolStripMenuItem";
            this.createMinorFrame_toolStripMenuItem.Size = new System.Drawing.Size(322, 32);
            this.createMinorFrame_toolStripMenuItem.Text = "Add Minor Key Frame and Put";
            // 
            // toolStripMenuItem70
            //
            this.toolStripMenuItem70.Name = "toolStripMenuItem70";
            this.toolStripMenuItem70.Size = new System.Drawing.Size(313, 34);
        }
    }
}
