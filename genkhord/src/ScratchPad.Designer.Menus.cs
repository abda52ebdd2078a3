using genkhord.Controls;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography;
using System.Windows.Forms;
using static System.Net.WebRequestMethods;
using static genkhord.ScratchPad;
using static genkhord.Controls.SeqControl;

namespace genkhord
{
	public partial class ScratchPad : Form
	{
		/// <summary>
		/// Only configures and wires existing controls, so every field and canvasHeight must be
		/// set before this runs.
		/// </summary>
		private void InitializeComponentPart2()
		{
			// 
			// splitContainer1
			//
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.AllowDrop = true;
			this.splitContainer1.Panel2.Controls.Add(this.seqControl1);
			this.splitContainer1.Panel2.SizeChanged += new System.EventHandler(this.splitContainer1_Panel2_SizeChanged);
			this.splitContainer1.Size = new System.Drawing.Size(1010, 301);
			this.splitContainer1.SplitterDistance = 236;
			this.splitContainer1.SplitterWidth = 3;
			this.splitContainer1.TabIndex = 1;
			this.splitContainer1.TabStop = false;
			// 
			// hscrollBar_panel
			// 
			this.hscrollBar_panel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.hscrollBar_panel.Controls.Add(this.hScrollBar1);
			this.hscrollBar_panel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.hscrollBar_panel.Location = new System.Drawing.Point(0, this.canvasHeight);
			this.hscrollBar_panel.Name = "hscrollBar_panel";
			this.hscrollBar_panel.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.hscrollBar_panel.Size = new System.Drawing.Size(1010, 20);
			this.hscrollBar_panel.TabIndex = 1;
			//
			// hScrollBar1
			//
			this.hScrollBar1.Cursor = System.Windows.Forms.Cursors.Hand;
			this.hScrollBar1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.hScrollBar1.LargeChange = 1000;
			this.hScrollBar1.Location = new System.Drawing.Point(0, 0);
			this.hScrollBar1.Maximum = 10000;
			this.hScrollBar1.Name = "hScrollBar1";
			this.hScrollBar1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.hScrollBar1.Size = new System.Drawing.Size(1008, 18);
			this.hScrollBar1.SmallChange = 100;
			this.hScrollBar1.TabIndex = 0;
			this.hScrollBar1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hScrollBar1_Scroll);
			//
			// seqControl1
			//
			this.seqControl1.AllowDrop = true;
			this.seqControl1.BackColor = System.Drawing.SystemColors.ControlDark;
			this.seqControl1.CenterKey_d = 64D;
			this.seqControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.seqControl1.Font = new System.Drawing.Font("Yu Gothic UI", 9F);
			this.seqControl1.InputMode = genkhord.Controls.SeqControl.InputModes.Normal;
			this.seqControl1.IsDirtyView = true;
			this.seqControl1.KeyHeight_d = 13D;
			this.seqControl1.LeftTick = -480;
			this.seqControl1.Location = new System.Drawing.Point(0, 0);
			this.seqControl1.LyricsText = "";
			this.seqControl1.Margin = new System.Windows.Forms.Padding(4);
			this.seqControl1.Name = "seqControl1";
			this.seqControl1.Qwidth_d = 60D;
			this.seqControl1.ScaleIndex = 0;
			this.seqControl1.ScaleKey = 0;
			this.seqControl1.Size = new System.Drawing.Size(1010, 62);
			this.seqControl1.TabIndex = 0;
			// originalChord_toolStrip2
			//
			this.originalChord_toolStrip2.AllowMerge = false;
			this.originalChord_toolStrip2.AutoSize = false;
			this.originalChord_toolStrip2.CanOverflow = false;
			this.originalChord_toolStrip2.Dock = System.Windows.Forms.DockStyle.None;
			this.originalChord_toolStrip2.Font = new System.Drawing.Font("Yu Gothic UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.originalChord_toolStrip2.GripMargin = new System.Windows.Forms.Padding(0);
			this.originalChord_toolStrip2.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.originalChord_toolStrip2.ImageScalingSize = new System.Drawing.Size(32, 32);
			this.originalChord_toolStrip2.Location = new System.Drawing.Point(4, 0);
			this.originalChord_toolStrip2.Name = "originalChord_toolStrip2";
			this.originalChord_toolStrip2.Padding = new System.Windows.Forms.Padding(0);
			this.originalChord_toolStrip2.ShowItemToolTips = false;
			this.originalChord_toolStrip2.Size = new System.Drawing.Size(102, 36);
			this.originalChord_toolStrip2.TabIndex = 1;
			// toolStrip1
			//
			this.toolStrip1.AllowMerge = false;
			this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
			this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStrip1.ImageScalingSize = new System.Drawing.Size(32, 32);
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.editToolStripMenuItem,
			this.toolStripMenuItem7,
			this.toolStripMenuItem29,
			this.playAndPause_toolStripButton,
			this.AutoPlay_toolStripButton,
			this.rythm_toolStripDropDownButton,
			this.tempo_toolStripTextBox,
			this.randomGenerate_toolStripButton,
			this.toolStripButton1,
			this.clear_toolStripButton,
			this.undo_toolStripButton3,
			this.redo_toolStripButton2,
			this.flat_toolStripButton2,
			this.sharp_toolStripButton1,
			this.defaultKey_toolStripMenuItem,
			this.churchMode_toolStripMenuItem,
			this.quickText_toolStripComboBox1,
			this.preset_toolStripButton,
			this.copilot_toolStripButton1,
			this.ShowSeqToolStripMenuItem,
			this.chordOrDegree_toolStripButton,
			this.pedalToolStripMenuItem,
			this.toolStripButton2
			});
			this.toolStrip1.Location = new System.Drawing.Point(106, 0);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.Size = new System.Drawing.Size(904, 39);
			this.toolStrip1.TabIndex = 1;
			// 
			// editToolStripMenuItem
			// 
			this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
		this.newScratchpadToolStripMenuItem,
		this.newWindowToolStripMenuItem,
this.openRecentFilesToolStripMenuItem,
this.toolStripSeparator26,
		this.openToolStripMenuItem,
		this.revertToolStripMenuItem,
		this.toolStripSeparator24,
		this.toolStripMenuItem25,
		this.toolStripSeparator46,
		this.saveToolStripMenuItem,
		this.saveAsToolStripMenuItem,
		this.toolStripSeparator41,
		this.renameToolStripMenuItem,
		this.retitleToolStripMenuItem,
		this.toolStripMenuItem23,
		this.toolStripMenuItem24,
		this.toolStripSeparator45,
		this.toolStripMenuItem26,
		this.toolStripMenuItem27,
		this.toolStripMenuItem28,
this.discardAllToolStripMenuItem1});
			this.editToolStripMenuItem.Name = "editToolStripMenuItem";
			this.editToolStripMenuItem.Size = new System.Drawing.Size(54, 39);
			this.editToolStripMenuItem.Text = "File";
			//
			// newScratchpadToolStripMenuItem
			//
			this.newScratchpadToolStripMenuItem.Name = "newScratchpadToolStripMenuItem";
			this.newScratchpadToolStripMenuItem.ShortcutKeyDisplayString = "Ctrl+N";
			this.newScratchpadToolStripMenuItem.Size = new System.Drawing.Size(294, 34);
			this.newScratchpadToolStripMenuItem.Text = "New Tab";
			this.newScratchpadToolStripMenuItem.Click += new System.EventHandler(this.newScratchpadToolStripMenuItem_Click);
			//
			// newWindowToolStripMenuItem
			//
			this.newWindowToolStripMenuItem.Name = "newWindowToolStripMenuItem";
			this.newWindowToolStripMenuItem.Size = new System.Drawing.Size(294, 34);
			this.newWindowToolStripMenuItem.Text = "New Window";
			this.newWindowToolStripMenuItem.Click += new System.EventHandler(this.newWindowToolStripMenuItem_Click);
			//
			// openRecentFilesToolStripMenuItem
			//
			this.openRecentFilesToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
	this.dummyToolStripMenuItem6});
			this.openRecentFilesToolStripMenuItem.Name = "openRecentFilesToolStripMenuItem";
			this.openRecentFilesToolStripMenuItem.Size = new System.Drawing.Size(294, 34);
			this.openRecentFilesToolStripMenuItem.Text = "Open Recent Files";
			this.openRecentFilesToolStripMenuItem.DropDownOpening += new System.EventHandler(this.openRecentFilesToolStripMenuItem_DropDownOpening);
			//
			// dummyToolStripMenuItem6
			//
			this.dummyToolStripMenuItem6.Name = "dummyToolStripMenuItem6";
			this.dummyToolStripMenuItem6.Size = new System.Drawing.Size(176, 34);
			this.dummyToolStripMenuItem6.Text = "dummy";
			//
			// toolStripSeparator26
			//
			this.toolStripSeparator26.Name = "toolStripSeparator26";
			this.toolStripSeparator26.Size = new System.Drawing.Size(291, 6);
			//
			// openToolStripMenuItem
			//
			this.openToolStripMenuItem.Name = "openToolStripMenuItem";
			this.openToolStripMenuItem.ShortcutKeyDisplayString = "Ctrl+O";
			this.openToolStripMenuItem.Size = new System.Drawing.Size(294, 34);
			this.openToolStripMenuItem.Text = "Open...";
			this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
			//
			// revertToolStripMenuItem
			//
			this.revertToolStripMenuItem.Name = "revertToolStripMenuItem";
			this.revertToolStripMenuItem.Size = new System.Drawing.Size(294, 34);
			this.revertToolStripMenuItem.Text = "Revert...";
			this.revertToolStripMenuItem.Click += new System.EventHandler(this.revertToolStripMenuItem_Click);
			//
			// toolStripSeparator24
			//
			this.toolStripSeparator24.Name = "toolStripSeparator24";
			this.toolStripSeparator24.Size = new System.Drawing.Size(291, 6);
			//
			// toolStripMenuItem25
			//
			this.toolStripMenuItem25.Name = "toolStripMenuItem25";
			this.toolStripMenuItem25.Size = new System.Drawing.Size(294, 34);
			this.toolStripMenuItem25.Text = "Clone";
			this.toolStripMenuItem25.Click += new System.EventHandler(this.cloneToolStripMenuItem_Click);
			//
			// toolStripSeparator46
			//
			this.toolStripSeparator46.Name = "toolStripSeparator46";
			this.toolStripSeparator46.Size = new System.Drawing.Size(291, 6);
			//
			// saveToolStripMenuItem
			//
			this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
			this.saveToolStripMenuItem.ShortcutKeyDisplayString = "Ctrl+S";
			this.saveToolStripMenuItem.Size = new System.Drawing.Size(294, 34);
			this.saveToolStripMenuItem.Text = "Save";
			this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
			//
			// saveAsToolStripMenuItem
			//
			this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
			this.saveAsToolStripMenuItem.ShortcutKeyDisplayString = "Ctrl+Shift+S";
			this.saveAsToolStripMenuItem.Size = new System.Drawing.Size(294, 34);
			this.saveAsToolStripMenuItem.Text = "Save as...";
			this.saveAsToolStripMenuItem.Click += new System.EventHandler(this.saveAsToolStripMenuItem_Click);
			//
			// toolStripSeparator41
			//
			this.toolStripSeparator41.Name = "toolStripSeparator41";
			this.toolStripSeparator41.Size = new System.Drawing.Size(291, 6);
			//
			// renameToolStripMenuItem
			//
			this.renameToolStripMenuItem.Name = "renameToolStripMenuItem";
			this.renameToolStripMenuItem.Size = new System.Drawing.Size(294, 34);
			this.renameToolStripMenuItem.Text = "Rename...";
			this.renameToolStripMenuItem.Visible = false;
			this.renameToolStripMenuItem.Click += new System.EventHandler(this.renameToolStripMenuItem_Click);
			//
			// retitleToolStripMenuItem
			//
			this.retitleToolStripMenuItem.Name = "retitleToolStripMenuItem";
			this.retitleToolStripMenuItem.Size = new System.Drawing.Size(294, 34);
			this.retitleToolStripMenuItem.Text = "Retitle";
			this.retitleToolStripMenuItem.Click += new System.EventHandler(this.retitleToolStripMenuItem_Click);
			//
			// toolStripMenuItem23
			//
			this.toolStripMenuItem23.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
	this.title_toolStripTextBox});
			this.toolStripMenuItem23.Name = "toolStripMenuItem23";
			this.toolStripMenuItem23.Size = new System.Drawing.Size(294, 34);
			this.toolStripMenuItem23.Text = "Title";
			this.toolStripMenuItem23.DropDownOpened += new System.EventHandler(this.toolStripMenuItem23_DropDownOpened);
			//
			// title_toolStripTextBox
			//
			this.title_toolStripTextBox.BackColor = System.Drawing.Color.Black;
			this.title_toolStripTextBox.Font = new System.Drawing.Font("Yu Gothic UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.title_toolStripTextBox.ForeColor = System.Drawing.Color.White;
			this.title_toolStripTextBox.Name = "title_toolStripTextBox";
			this.title_toolStripTextBox.Size = new System.Drawing.Size(400, 39);
			this.title_toolStripTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.title_toolStripTextBox_KeyDown);
			this.title_toolStripTextBox.TextChanged += new System.EventHandler(this.title_toolStripTextBox_TextChanged);
			//
			// toolStripMenuItem24
			//
			this.toolStripMenuItem24.Name = "toolStripMenuItem24";
			this.toolStripMenuItem24.Size = new System.Drawing.Size(294, 34);
			this.toolStripMenuItem24.Text = "Background Color...";
			this.toolStripMenuItem24.Click += new System.EventHandler(this.backgroundColorToolStripMenuItem_Click);
			//
			// toolStripSeparator45
			//
			this.toolStripSeparator45.Name = "toolStripSeparator45";
			this.toolStripSeparator45.Size = new System.Drawing.Size(291, 6);
			//
			// toolStripMenuItem26
			//
			this.toolStripMenuItem26.Name = "toolStripMenuItem26";
			this.toolStripMenuItem26.Size = new System.Drawing.Size(294, 34);
			this.toolStripMenuItem26.Text = "Close";
			this.toolStripMenuItem26.Click += new System.EventHandler(this.closeToolStripMenuItem_Click);
			//
			// toolStripMenuItem27
			//
			this.toolStripMenuItem27.Name = "toolStripMenuItem27";
			this.toolStripMenuItem27.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) | System.Windows.Forms.Keys.W)));
			this.toolStripMenuItem27.ShowShortcutKeys = false;
			this.toolStripMenuItem27.Size = new System.Drawing.Size(294, 34);
			this.toolStripMenuItem27.Text = "Close All";
			this.toolStripMenuItem27.Click += new System.EventHandler(this.closeAllToolStripMenuItem_Click);
			//
			// toolStripMenuItem28
			//
			this.toolStripMenuItem28.Name = "toolStripMenuItem28";
			this.toolStripMenuItem28.Size = new System.Drawing.Size(294, 34);
			this.toolStripMenuItem28.Text = "Discard... 🗑\uFE0F";
			this.toolStripMenuItem28.Visible = false;
			this.toolStripMenuItem28.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
			//
			// discardAllToolStripMenuItem1
			//
			this.discardAllToolStripMenuItem1.Name = "discardAllToolStripMenuItem1";
			this.discardAllToolStripMenuItem1.Size = new System.Drawing.Size(294, 34);
			this.discardAllToolStripMenuItem1.Text = "Discard All... 🗑\uFE0F";
			this.discardAllToolStripMenuItem1.Visible = false;
			this.discardAllToolStripMenuItem1.Click += new System.EventHandler(this.discardAllToolStripMenuItem_Click);
			// 
			// toolStripMenuItem7
			// 
			this.toolStripMenuItem7.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
		this.undo_toolStripMenuItem8,
		this.redo_toolStripMenuItem9,
		this.toolStripSeparator17,
		this.toolStripMenuItem10,
		this.toolStripMenuItem11,
		this.toolStripSeparator18,
		this.toolStripMenuItem12,
		this.toolStripMenuItem13,
		this.toolStripSeparator19,
		this.toolStripMenuItem14,
		this.toolStripMenuItem15,
		this.diceToolStripMenuItem,
		this.toolStripSeparator20,
		this.toolStripMenuItem16,
		this.toolStripMenuItem17,
		this.toolStripMenuItem18,
		this.toolStripMenuItem20,
		this.toolStripMenuItem19,
		this.repeatToolStripMenuItem,
		this.toolStripSeparator21,
		this.toolStripMenuItem21,
		this.toolStripSeparator22,
		this.toolStripMenuItem22});
			this.toolStripMenuItem7.Name = "toolStripMenuItem7";
			this.toolStripMenuItem7.Size = new System.Drawing.Size(58, 39);
			this.toolStripMenuItem7.Text = "Edit";
			//
			// undo_toolStripMenuItem8
			//
			this.undo_toolStripMenuItem8.Name = "undo_toolStripMenuItem8";
			this.undo_toolStripMenuItem8.ShortcutKeyDisplayString = "Ctrl+Z";
			this.undo_toolStripMenuItem8.Size = new System.Drawing.Size(254, 34);
			this.undo_toolStripMenuItem8.Text = "Undo";
			this.undo_toolStripMenuItem8.Click += new System.EventHandler(this.undoToolStripMenuItem_Click);
			//
			// redo_toolStripMenuItem9
			//
			this.redo_toolStripMenuItem9.Name = "redo_toolStripMenuItem9";
			this.redo_toolStripMenuItem9.ShortcutKeyDisplayString = "Ctrl+Y";
			this.redo_toolStripMenuItem9.Size = new System.Drawing.Size(254, 34);
			this.redo_toolStripMenuItem9.Text = "Redo";
			this.redo_toolStripMenuItem9.Click += new System.EventHandler(this.redoToolStripMenuItem_Click);
			//
			// toolStripSeparator17
			//
			this.toolStripSeparator17.Name = "toolStripSeparator17";
			this.toolStripSeparator17.Size = new System.Drawing.Size(251, 6);
			//
			// toolStripMenuItem10
			//
			this.toolStripMenuItem10.Name = "toolStripMenuItem10";
			this.toolStripMenuItem10.ShortcutKeyDisplayString = "F1";
			this.toolStripMenuItem10.Size = new System.Drawing.Size(254, 34);
			this.toolStripMenuItem10.Text = "Transpose ♭";
			this.toolStripMenuItem10.Click += new System.EventHandler(this.transposeMinusToolStripMenuItem_Click);
			//
			// toolStripMenuItem11
			//
			this.toolStripMenuItem11.Name = "toolStripMenuItem11";
			this.toolStripMenuItem11.ShortcutKeyDisplayString = "F2";
			this.toolStripMenuItem11.Size = new System.Drawing.Size(254, 34);
			this.toolStripMenuItem11.Text = "Transpose ♯";
			this.toolStripMenuItem11.Click += new System.EventHandler(this.transposePlusToolStripMenuItem_Click);
			//
			// toolStripSeparator18
			//
			this.toolStripSeparator18.Name = "toolStripSeparator18";
			this.toolStripSeparator18.Size = new System.Drawing.Size(251, 6);
			//
			// toolStripMenuItem12
			//
			this.toolStripMenuItem12.Name = "toolStripMenuItem12";
			this.toolStripMenuItem12.ShortcutKeyDisplayString = "F3";
			this.toolStripMenuItem12.Size = new System.Drawing.Size(254, 34);
			this.toolStripMenuItem12.Text = "Prev Chord";
			this.toolStripMenuItem12.Click += new System.EventHandler(this.prevChordToolStripMenuItem_Click);
			//
			// toolStripMenuItem13
			//
			this.toolStripMenuItem13.Name = "toolStripMenuItem13";
			this.toolStripMenuItem13.ShortcutKeyDisplayString = "F4";
			this.toolStripMenuItem13.Size = new System.Drawing.Size(254, 34);
			this.toolStripMenuItem13.Text = "Next Chord";
			this.toolStripMenuItem13.Click += new System.EventHandler(this.nextChordToolStripMenuItem_Click);
			//
			// toolStripSeparator19
			//
			this.toolStripSeparator19.Name = "toolStripSeparator19";
			this.toolStripSeparator19.Size = new System.Drawing.Size(251, 6);
			//
			// toolStripMenuItem14
			//
			this.toolStripMenuItem14.Name = "toolStripMenuItem14";
			this.toolStripMenuItem14.ShortcutKeyDisplayString = "F5";
			this.toolStripMenuItem14.Size = new System.Drawing.Size(254, 34);
			this.toolStripMenuItem14.Text = "Substitute";
			this.toolStripMenuItem14.Click += new System.EventHandler(this.randomSubstituteToolStripMenuItem_Click);
			//
			// toolStripMenuItem15
			//
			this.toolStripMenuItem15.Name = "toolStripMenuItem15";
			this.toolStripMenuItem15.ShortcutKeyDisplayString = "F6";
			this.toolStripMenuItem15.Size = new System.Drawing.Size(254, 34);
			this.toolStripMenuItem15.Text = "Variant";
			this.toolStripMenuItem15.Click += new System.EventHandler(this.randomTypeToolStripMenuItem_Click);
			//
			// diceToolStripMenuItem
			//
			this.diceToolStripMenuItem.Name = "diceToolStripMenuItem";
			this.diceToolStripMenuItem.ShortcutKeyDisplayString = "F7";
			this.diceToolStripMenuItem.Size = new System.Drawing.Size(254, 34);
			this.diceToolStripMenuItem.Text = "Generate";
			this.diceToolStripMenuItem.Click += new System.EventHandler(this.diceAll_Click);
			//
			// toolStripSeparator20
			//
			this.toolStripSeparator20.Name = "toolStripSeparator20";
			this.toolStripSeparator20.Size = new System.Drawing.Size(251, 6);
			//
			// toolStripMenuItem16
			//
			this.toolStripMenuItem16.Name = "toolStripMenuItem16";
			this.toolStripMenuItem16.ShortcutKeyDisplayString = "Ctrl+X";
			this.toolStripMenuItem16.Size = new System.Drawing.Size(254, 34);
			this.toolStripMenuItem16.Text = "Cut";
			this.toolStripMenuItem16.Click += new System.EventHandler(this.cutToolStripMenuItem_Click);
			//
			// toolStripMenuItem17
			//
			this.toolStripMenuItem17.Name = "toolStripMenuItem17";
			this.toolStripMenuItem17.ShortcutKeyDisplayString = "Ctrl+C";
			this.toolStripMenuItem17.Size = new System.Drawing.Size(254, 34);
			this.toolStripMenuItem17.Text = "Copy";
			this.toolStripMenuItem17.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
			//
			// toolStripMenuItem18
			//
			this.toolStripMenuItem18.Name = "toolStripMenuItem18";
			this.toolStripMenuItem18.ShortcutKeyDisplayString = "Ctrl+V";
			this.toolStripMenuItem18.Size = new System.Drawing.Size(254, 34);
			this.toolStripMenuItem18.Text = "Paste";
			this.toolStripMenuItem18.Click += new System.EventHandler(this.pasteToolStripMenuItem_Click);
			//
			// toolStripMenuItem20
			//
			this.toolStripMenuItem20.Name = "toolStripMenuItem20";
			this.toolStripMenuItem20.ShortcutKeyDisplayString = "Del";
			this.toolStripMenuItem20.Size = new System.Drawing.Size(254, 34);
			this.toolStripMenuItem20.Text = "Delete";
			this.toolStripMenuItem20.Click += new System.EventHandler(this.deleteToolStripMenuItem1_Click);
			//
			// toolStripMenuItem19
			//
			this.toolStripMenuItem19.Name = "toolStripMenuItem19";
			this.toolStripMenuItem19.ShortcutKeyDisplayString = "Ctrl+D";
			this.toolStripMenuItem19.Size = new System.Drawing.Size(254, 34);
			this.toolStripMenuItem19.Text = "Duplicate";
			this.toolStripMenuItem19.Click += new System.EventHandler(this.DuplicateItem_toolStripButton1_Click);
			//
			// repeatToolStripMenuItem
			//
			this.repeatToolStripMenuItem.Name = "repeatToolStripMenuItem";
			this.repeatToolStripMenuItem.ShortcutKeyDisplayString = "Ctrl+R";
			this.repeatToolStripMenuItem.Size = new System.Drawing.Size(254, 34);
			this.repeatToolStripMenuItem.Text = "Repeat(D)";
			this.repeatToolStripMenuItem.Click += new System.EventHandler(this.repeatToolStripMenuItem_Click);
			//
			// toolStripSeparator21
			//
			this.toolStripSeparator21.Name = "toolStripSeparator21";
			this.toolStripSeparator21.Size = new System.Drawing.Size(251, 6);
			//
			// toolStripMenuItem21
			//
			this.toolStripMenuItem21.Name = "toolStripMenuItem21";
			this.toolStripMenuItem21.ShortcutKeyDisplayString = "Ctrl+A";
			this.toolStripMenuItem21.Size = new System.Drawing.Size(254, 34);
			this.toolStripMenuItem21.Text = "Select All";
			this.toolStripMenuItem21.Click += new System.EventHandler(this.selectAllToolStripMenuItem_Click);
			//
			// toolStripSeparator22
			//
			this.toolStripSeparator22.Name = "toolStripSeparator22";
			this.toolStripSeparator22.Size = new System.Drawing.Size(251, 6);
			//
			// toolStripMenuItem22
			//
			this.toolStripMenuItem22.Name = "toolStripMenuItem22";
			this.toolStripMenuItem22.Size = new System.Drawing.Size(254, 34);
			this.toolStripMenuItem22.Text = "Align";
			this.toolStripMenuItem22.Click += new System.EventHandler(this.alignToolStripMenuItem_Click);
			// 
			// toolStripMenuItem29
			// 
			this.toolStripMenuItem29.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
		this.dummy_toolStripSeparator,
		this.copilotToolStripMenuItem,
		this.copyPromptToolStripMenuItem,
		this.chatGptPreviewTextBox,
		this.geminiAPISettingsToolStripMenuItem,
		this.toolStripSeparator47,
		this.toolStripMenuItem2,
		this.toolStripMenuItem82,
		this.toolStripMenuItem83,
		this.toolStripMenuItem84,
		this.toolStripSeparator36,
		this.onBackgroundToolStripMenuItem,
		this.toolStripMenuItem1,
		this.toolStripMenuItem8,
		this.toolStripSeparator42,
		this.toolStripMenuItem85,
		this.toolStripMenuItem86,
		this.toolStripMenuItem87,
		this.toolStripMenuItem5});
			this.toolStripMenuItem29.Name = "toolStripMenuItem29";
			this.toolStripMenuItem29.Size = new System.Drawing.Size(65, 39);
			this.toolStripMenuItem29.Text = "Help";
			this.toolStripMenuItem29.DropDownOpening += new System.EventHandler(this.toolStripMenuItem29_DropDownOpening);
			// 
			// dummy_toolStripSeparator
			// 
			this.dummy_toolStripSeparator.Name = "dummy_toolStripSeparator";
			this.dummy_toolStripSeparator.Size = new System.Drawing.Size(587, 6);
			// 
			// copilotToolStripMenuItem
			// 
			this.copilotToolStripMenuItem.Image = global::genkhord.Properties.Resources.chat_small;
			this.copilotToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.copilotToolStripMenuItem.Name = "copilotToolStripMenuItem";
			this.copilotToolStripMenuItem.ShortcutKeyDisplayString = "Alt+C";
			this.copilotToolStripMenuItem.Size = new System.Drawing.Size(590, 34);
			this.copilotToolStripMenuItem.Text = "Ask Gemini or Copilot or ChatGPT";
			this.copilotToolStripMenuItem.Click += new System.EventHandler(this.copilotToolStripMenuItem_Click);
			// 
			// copyPromptToolStripMenuItem
			// 
			this.copyPromptToolStripMenuItem.Name = "copyPromptToolStripMenuItem";
			this.copyPromptToolStripMenuItem.ShortcutKeyDisplayString = "Ctrl + Shift + C";
			this.copyPromptToolStripMenuItem.Size = new System.Drawing.Size(590, 34);
			this.copyPromptToolStripMenuItem.Text = "Copy Prompt";
			this.copyPromptToolStripMenuItem.Click += new System.EventHandler(this.copyPromptToolStripMenuItem_Click);
			// 
			// chatGptPreviewTextBox
			// 
			this.chatGptPreviewTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.chatGptPreviewTextBox.Font = new System.Drawing.Font("Yu Gothic UI", 9F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.chatGptPreviewTextBox.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
			this.chatGptPreviewTextBox.Name = "chatGptPreviewTextBox";
			this.chatGptPreviewTextBox.Size = new System.Drawing.Size(500, 31);
			// 
			// geminiAPISettingsToolStripMenuItem
			// 
			this.geminiAPISettingsToolStripMenuItem.Name = "geminiAPISettingsToolStripMenuItem";
			this.geminiAPISettingsToolStripMenuItem.Size = new System.Drawing.Size(590, 34);
			this.geminiAPISettingsToolStripMenuItem.Text = "Gemini API Settings...";
			this.geminiAPISettingsToolStripMenuItem.Click += new System.EventHandler(this.geminiAPISettingsToolStripMenuItem_Click);
			// 
			// toolStripSeparator47
			// 
			this.toolStripSeparator47.Name = "toolStripSeparator47";
			this.toolStripSeparator47.Size = new System.Drawing.Size(587, 6);
			// 
			// toolStripMenuItem2
			// 
			this.toolStripMenuItem2.Enabled = false;
			this.toolStripMenuItem2.Font = new System.Drawing.Font("Yu Gothic UI", 9F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.toolStripMenuItem2.Name = "toolStripMenuItem2";
			this.toolStripMenuItem2.Size = new System.Drawing.Size(590, 34);
			this.toolStripMenuItem2.Text = "On A Chord:";
			// 
			// toolStripMenuItem82
			// 
			this.toolStripMenuItem82.Enabled = false;
			this.toolStripMenuItem82.Name = "toolStripMenuItem82";
			this.toolStripMenuItem82.Size = new System.Drawing.Size(590, 34);
			this.toolStripMenuItem82.Text = "Middle Button Click = Delete";
			// 
			// toolStripMenuItem83
			// 
			this.toolStripMenuItem83.Enabled = false;
			this.toolStripMenuItem83.Name = "toolStripMenuItem83";
			this.toolStripMenuItem83.Size = new System.Drawing.Size(590, 34);
			this.toolStripMenuItem83.Text = "Right Button Drag = Move";
			// 
			// toolStripMenuItem84
			// 
			this.toolStripMenuItem84.Enabled = false;
			this.toolStripMenuItem84.Name = "toolStripMenuItem84";
			this.toolStripMenuItem84.Size = new System.Drawing.Size(590, 34);
			this.toolStripMenuItem84.Text = "Mouse Wheel = Play";
			// 
			// toolStripSeparator36
			// 
			this.toolStripSeparator36.Name = "toolStripSeparator36";
			this.toolStripSeparator36.Size = new System.Drawing.Size(587, 6);
			// 
			// onBackgroundToolStripMenuItem
			// 
			this.onBackgroundToolStripMenuItem.Enabled = false;
			this.onBackgroundToolStripMenuItem.Font = new System.Drawing.Font("Yu Gothic UI", 9F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.onBackgroundToolStripMenuItem.Name = "onBackgroundToolStripMenuItem";
			this.onBackgroundToolStripMenuItem.Size = new System.Drawing.Size(590, 34);
			this.onBackgroundToolStripMenuItem.Text = "On Background:";
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Enabled = false;
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Size = new System.Drawing.Size(590, 34);
			this.toolStripMenuItem1.Text = "Double-click = Auto Play";
			// 
			// toolStripMenuItem8
			// 
			this.toolStripMenuItem8.Enabled = false;
			this.toolStripMenuItem8.Name = "toolStripMenuItem8";
			this.toolStripMenuItem8.Size = new System.Drawing.Size(590, 34);
			this.toolStripMenuItem8.Text = "Right Button Drag = Scroll";
			// 
			// toolStripSeparator42
			// 
			this.toolStripSeparator42.Name = "toolStripSeparator42";
			this.toolStripSeparator42.Size = new System.Drawing.Size(587, 6);
			// 
			// toolStripMenuItem85
			// 
			this.toolStripMenuItem85.Enabled = false;
			this.toolStripMenuItem85.Font = new System.Drawing.Font("Yu Gothic UI", 9F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.toolStripMenuItem85.Name = "toolStripMenuItem85";
			this.toolStripMenuItem85.Size = new System.Drawing.Size(590, 34);
			this.toolStripMenuItem85.Text = "On Selected Chords:";
			// 
			// toolStripMenuItem86
			// 
			this.toolStripMenuItem86.Enabled = false;
			this.toolStripMenuItem86.Name = "toolStripMenuItem86";
			this.toolStripMenuItem86.Size = new System.Drawing.Size(590, 34);
			this.toolStripMenuItem86.Text = "Wheel = Transpose";
			// 
			// toolStripMenuItem87
			// 
			this.toolStripMenuItem87.Enabled = false;
			this.toolStripMenuItem87.Name = "toolStripMenuItem87";
			this.toolStripMenuItem87.Size = new System.Drawing.Size(590, 34);
			this.toolStripMenuItem87.Text = "Ctrl + Wheel = Bass";
			// 
			// toolStripMenuItem5
			// 
			this.toolStripMenuItem5.Enabled = false;
			this.toolStripMenuItem5.Name = "toolStripMenuItem5";
			this.toolStripMenuItem5.Size = new System.Drawing.Size(590, 34);
			this.toolStripMenuItem5.Text = "Shift + Wheel = Type";
			// 
			// playAndPause_toolStripButton
			// 
			this.playAndPause_toolStripButton.AutoSize = false;
			this.playAndPause_toolStripButton.AutoToolTip = false;
			this.playAndPause_toolStripButton.Checked = true;
			this.playAndPause_toolStripButton.CheckState = System.Windows.Forms.CheckState.Checked;
			this.playAndPause_toolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.playAndPause_toolStripButton.Font = new System.Drawing.Font("Yu Gothic UI", 9F);
			this.playAndPause_toolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.playAndPause_toolStripButton.Margin = new System.Windows.Forms.Padding(0, 1, -1, 0);
			this.playAndPause_toolStripButton.Name = "playAndPause_toolStripButton";
			this.playAndPause_toolStripButton.Size = new System.Drawing.Size(23, 25);
			this.playAndPause_toolStripButton.Text = "\uE101";
			this.playAndPause_toolStripButton.ToolTipText = "(Mouse Wheel)";
			this.playAndPause_toolStripButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.playAndPause_toolStripMenuItem_MouseDown);
			// 
			// AutoPlay_toolStripButton
			// 
			this.AutoPlay_toolStripButton.AutoSize = false;
			this.AutoPlay_toolStripButton.AutoToolTip = false;
			this.AutoPlay_toolStripButton.BackColor = System.Drawing.Color.DarkGreen;
			this.AutoPlay_toolStripButton.Checked = true;
			this.AutoPlay_toolStripButton.CheckState = System.Windows.Forms.CheckState.Checked;
			this.AutoPlay_toolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.AutoPlay_toolStripButton.ForeColor = System.Drawing.Color.Black;
			this.AutoPlay_toolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.AutoPlay_toolStripButton.Margin = new System.Windows.Forms.Padding(0, 1, 0, 0);
			this.AutoPlay_toolStripButton.Name = "AutoPlay_toolStripButton";
			this.AutoPlay_toolStripButton.Size = new System.Drawing.Size(60, 25);
			this.AutoPlay_toolStripButton.Text = "▶";
			this.AutoPlay_toolStripButton.ToolTipText = "Play(Space key / double-click)";
			this.AutoPlay_toolStripButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.autoPlay_toolStripButton2_MouseDown);
			// 
			// rythm_toolStripDropDownButton
			// 
			this.rythm_toolStripDropDownButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.rythm_toolStripDropDownButton.Image = global::genkhord.Properties.Resources.n_4444;
			this.rythm_toolStripDropDownButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.rythm_toolStripDropDownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.rythm_toolStripDropDownButton.Name = "rythm_toolStripDropDownButton";
			this.rythm_toolStripDropDownButton.Size = new System.Drawing.Size(66, 34);
			this.rythm_toolStripDropDownButton.Text = "toolStripDropDownButton1";
			this.rythm_toolStripDropDownButton.DropDownOpening += new System.EventHandler(this.rythm_toolStripDropDownButton_DropDownOpening);
			// 
			// tempo_toolStripTextBox
			// 
			this.tempo_toolStripTextBox.AutoSize = false;
			this.tempo_toolStripTextBox.BackColor = System.Drawing.Color.Black;
			this.tempo_toolStripTextBox.Font = new System.Drawing.Font("Yu Gothic UI", 9F);
			this.tempo_toolStripTextBox.ForeColor = System.Drawing.Color.White;
			this.tempo_toolStripTextBox.Margin = new System.Windows.Forms.Padding(0, 0, 8, 0);
			this.tempo_toolStripTextBox.MaxLength = 3;
			this.tempo_toolStripTextBox.Name = "tempo_toolStripTextBox";
			this.tempo_toolStripTextBox.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
			this.tempo_toolStripTextBox.Size = new System.Drawing.Size(25, 25);
			this.tempo_toolStripTextBox.Text = "120";
			this.tempo_toolStripTextBox.TextBoxTextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.tempo_toolStripTextBox.ToolTipText = "BPM";
			this.tempo_toolStripTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tempo_toolStripTextBox_KeyPress);
			this.tempo_toolStripTextBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tempo_toolStripTextBox_MouseDown);
			this.tempo_toolStripTextBox.TextChanged += new System.EventHandler(this.tempo_toolStripTextBox_TextChanged);
			// 
			// randomGenerate_toolStripButton
			// 
			this.randomGenerate_toolStripButton.AutoSize = false;
			this.randomGenerate_toolStripButton.BackColor = System.Drawing.Color.Black;
			this.randomGenerate_toolStripButton.Checked = true;
			this.randomGenerate_toolStripButton.CheckState = System.Windows.Forms.CheckState.Checked;
			this.randomGenerate_toolStripButton.Font = new System.Drawing.Font("Yu Gothic UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.randomGenerate_toolStripButton.Image = global::genkhord.Properties.Resources.dice_s;
			this.randomGenerate_toolStripButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.randomGenerate_toolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.randomGenerate_toolStripButton.Margin = new System.Windows.Forms.Padding(0, 1, -1, 2);
			this.randomGenerate_toolStripButton.Name = "randomGenerate_toolStripButton";
			this.randomGenerate_toolStripButton.Size = new System.Drawing.Size(60, 25);
			this.randomGenerate_toolStripButton.Text = "Gen";
			this.randomGenerate_toolStripButton.ToolTipText = "ランダムなコード進行を生成";
			this.randomGenerate_toolStripButton.Click += new System.EventHandler(this.diceAll_Click);
			// 
			// toolStripButton1
			// 
			this.toolStripButton1.Checked = true;
			this.toolStripButton1.CheckOnClick = true;
			this.toolStripButton1.CheckState = System.Windows.Forms.CheckState.Checked;
			this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.toolStripButton1.Font = new System.Drawing.Font("Yu Gothic UI", 10F);
			this.toolStripButton1.ForeColor = System.Drawing.Color.Black;
			this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButton1.Name = "toolStripButton1";
			this.toolStripButton1.Size = new System.Drawing.Size(36, 34);
			this.toolStripButton1.Text = "♪";
			this.toolStripButton1.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.toolStripButton1.ToolTipText = "メロディも同時に生成";
			this.toolStripButton1.Visible = false;
			// 
			// clear_toolStripButton
			// 
			this.clear_toolStripButton.AutoSize = false;
			this.clear_toolStripButton.Checked = true;
			this.clear_toolStripButton.CheckState = System.Windows.Forms.CheckState.Checked;
			this.clear_toolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.clear_toolStripButton.Font = new System.Drawing.Font("Yu Gothic UI", 9.75F);
			this.clear_toolStripButton.ForeColor = System.Drawing.Color.Red;
			this.clear_toolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.clear_toolStripButton.Name = "clear_toolStripButton";
			this.clear_toolStripButton.Size = new System.Drawing.Size(60, 25);
			this.clear_toolStripButton.Text = "✘Clear";
			this.clear_toolStripButton.Click += new System.EventHandler(this.clear_toolStripButton_Click);
			// 
			// undo_toolStripButton3
			// 
			this.undo_toolStripButton3.AutoSize = false;
			this.undo_toolStripButton3.AutoToolTip = false;
			this.undo_toolStripButton3.Checked = true;
			this.undo_toolStripButton3.CheckState = System.Windows.Forms.CheckState.Checked;
			this.undo_toolStripButton3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.undo_toolStripButton3.Font = new System.Drawing.Font("Yu Gothic UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.undo_toolStripButton3.ForeColor = System.Drawing.Color.Black;
			this.undo_toolStripButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.undo_toolStripButton3.Margin = new System.Windows.Forms.Padding(5, 1, -1, 2);
			this.undo_toolStripButton3.Name = "undo_toolStripButton3";
			this.undo_toolStripButton3.Size = new System.Drawing.Size(60, 25);
			this.undo_toolStripButton3.Text = "↩\uFE0FUndo";
			this.undo_toolStripButton3.ToolTipText = "Undo";
			this.undo_toolStripButton3.Click += new System.EventHandler(this.undoToolStripMenuItem_Click);
			// 
			// redo_toolStripButton2
			// 
			this.redo_toolStripButton2.AutoSize = false;
			this.redo_toolStripButton2.AutoToolTip = false;
			this.redo_toolStripButton2.Checked = true;
			this.redo_toolStripButton2.CheckState = System.Windows.Forms.CheckState.Checked;
			this.redo_toolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.redo_toolStripButton2.Font = new System.Drawing.Font("Yu Gothic UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.redo_toolStripButton2.ForeColor = System.Drawing.Color.Black;
			this.redo_toolStripButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.redo_toolStripButton2.Margin = new System.Windows.Forms.Padding(0, 1, -1, 2);
			this.redo_toolStripButton2.Name = "redo_toolStripButton2";
			this.redo_toolStripButton2.Size = new System.Drawing.Size(23, 25);
			this.redo_toolStripButton2.Text = "↪\uFE0F";
			this.redo_toolStripButton2.ToolTipText = "Redo";
			this.redo_toolStripButton2.Click += new System.EventHandler(this.redoToolStripMenuItem_Click);
			// 
			// flat_toolStripButton2
			// 
			this.flat_toolStripButton2.AutoSize = false;
			this.flat_toolStripButton2.AutoToolTip = false;
			this.flat_toolStripButton2.Checked = true;
			this.flat_toolStripButton2.CheckState = System.Windows.Forms.CheckState.Checked;
			this.flat_toolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.flat_toolStripButton2.Font = new System.Drawing.Font("Yu Gothic UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.flat_toolStripButton2.ForeColor = System.Drawing.Color.Black;
			this.flat_toolStripButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.flat_toolStripButton2.Margin = new System.Windows.Forms.Padding(5, 1, -1, 2);
			this.flat_toolStripButton2.Name = "flat_toolStripButton2";
			this.flat_toolStripButton2.Size = new System.Drawing.Size(23, 25);
			this.flat_toolStripButton2.Text = "♭";
			this.flat_toolStripButton2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.flat_toolStripButton2_MouseDown);
			// 
			// sharp_toolStripButton1
			// 
			this.sharp_toolStripButton1.AutoSize = false;
			this.sharp_toolStripButton1.AutoToolTip = false;
			this.sharp_toolStripButton1.Checked = true;
			this.sharp_toolStripButton1.CheckState = System.Windows.Forms.CheckState.Checked;
			this.sharp_toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.sharp_toolStripButton1.Font = new System.Drawing.Font("Yu Gothic UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.sharp_toolStripButton1.ForeColor = System.Drawing.Color.Black;
			this.sharp_toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.sharp_toolStripButton1.Margin = new System.Windows.Forms.Padding(0, 1, 5, 2);
			this.sharp_toolStripButton1.Name = "sharp_toolStripButton1";
			this.sharp_toolStripButton1.Size = new System.Drawing.Size(23, 25);
			this.sharp_toolStripButton1.Text = "♯";
			this.sharp_toolStripButton1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.sharp_toolStripButton1_MouseDown);
			// 
			// defaultKey_toolStripMenuItem
			// 
			this.defaultKey_toolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
		this.toolStripMenuItem30,
		this.toolStripSeparator38,
		this.cMajorToolStripMenuItem,
		this.gMajorToolStripMenuItem2,
		this.dMajorToolStripMenuItem1,
		this.aMajorToolStripMenuItem2,
		this.eMajorToolStripMenuItem2,
		this.bMajorToolStripMenuItem2,
		this.fMajorToolStripMenuItem1,
		this.bMajorToolStripMenuItem3,
		this.eMajorToolStripMenuItem3,
		this.aMajorToolStripMenuItem3,
		this.dMajorToolStripMenuItem2,
		this.gMajorToolStripMenuItem3,
		this.toolStripSeparator37,
		this.aMinorToolStripMenuItem1,
		this.eMinorToolStripMenuItem2,
		this.bMinorToolStripMenuItem2,
		this.fMinorToolStripMenuItem2,
		this.cMinorToolStripMenuItem2,
		this.gMinorToolStripMenuItem2,
		this.dMinorToolStripMenuItem1,
		this.gMinorToolStripMenuItem3,
		this.cMinorToolStripMenuItem3,
		this.fMinorToolStripMenuItem3,
		this.bMinorToolStripMenuItem3,
		this.eMinorToolStripMenuItem3,
		this.toolStripSeparator40,
		this.ctrlKeepsChordNameToolStripMenuItem});
			this.defaultKey_toolStripMenuItem.Name = "defaultKey_toolStripMenuItem";
			this.defaultKey_toolStripMenuItem.Size = new System.Drawing.Size(79, 39);
			this.defaultKey_toolStripMenuItem.Text = "Key=C";
			this.defaultKey_toolStripMenuItem.DropDownOpening += new System.EventHandler(this.defaultKey_toolStripMenuItem_DropDownOpening);
			// 
			// toolStripMenuItem30
			// 
			this.toolStripMenuItem30.Enabled = false;
			this.toolStripMenuItem30.Name = "toolStripMenuItem30";
			this.toolStripMenuItem30.Size = new System.Drawing.Size(315, 34);
			this.toolStripMenuItem30.Text = "Transpose to:";
			// 
			// toolStripSeparator38
			// 
			this.toolStripSeparator38.Name = "toolStripSeparator38";
			this.toolStripSeparator38.Size = new System.Drawing.Size(312, 6);
			// 
			// cMajorToolStripMenuItem
			// 
			this.cMajorToolStripMenuItem.Name = "cMajorToolStripMenuItem";
			this.cMajorToolStripMenuItem.Size = new System.Drawing.Size(315, 34);
			this.cMajorToolStripMenuItem.Text = "C Major";
			this.cMajorToolStripMenuItem.Click += new System.EventHandler(this.cMajorToolStripMenuItem_Click);
			// 
			// gMajorToolStripMenuItem2
			// 
			this.gMajorToolStripMenuItem2.Name = "gMajorToolStripMenuItem2";
			this.gMajorToolStripMenuItem2.ShortcutKeyDisplayString = "♯";
			this.gMajorToolStripMenuItem2.Size = new System.Drawing.Size(315, 34);
			this.gMajorToolStripMenuItem2.Text = "G Major";
			this.gMajorToolStripMenuItem2.Click += new System.EventHandler(this.cMajorToolStripMenuItem_Click);
			// 
			// dMajorToolStripMenuItem1
			// 
			this.dMajorToolStripMenuItem1.Name = "dMajorToolStripMenuItem1";
			this.dMajorToolStripMenuItem1.ShortcutKeyDisplayString = "♯♯";
			this.dMajorToolStripMenuItem1.Size = new System.Drawing.Size(315, 34);
			this.dMajorToolStripMenuItem1.Text = "D Major";
			this.dMajorToolStripMenuItem1.Click += new System.EventHandler(this.cMajorToolStripMenuItem_Click);
			this.aMajorToolStripMenuItem2.Name = "aMajorToolStripMenuItem2";
			this.aMajorToolStripMenuItem2.ShortcutKeyDisplayString = "♯♯♯";
			this.aMajorToolStripMenuItem2.Size = new System.Drawing.Size(315, 34);
			this.aMajorToolStripMenuItem2.Text = "A Major";
			this.aMajorToolStripMenuItem2.Click += new System.EventHandler(this.cMajorToolStripMenuItem_Click);
			// 
			// eMajorToolStripMenuItem2
			// 
			this.eMajorToolStripMenuItem2.Name = "eMajorToolStripMenuItem2";
			this.eMajorToolStripMenuItem2.ShortcutKeyDisplayString = "♯♯♯♯";
			this.eMajorToolStripMenuItem2.Size = new System.Drawing.Size(315, 34);
			this.eMajorToolStripMenuItem2.Text = "E Major";
			this.eMajorToolStripMenuItem2.Click += new System.EventHandler(this.cMajorToolStripMenuItem_Click);
			// 
			// bMajorToolStripMenuItem2
			// 
			this.bMajorToolStripMenuItem2.Name = "bMajorToolStripMenuItem2";
			this.bMajorToolStripMenuItem2.ShortcutKeyDisplayString = "♯♯♯♯♯";
		}
	}
}
