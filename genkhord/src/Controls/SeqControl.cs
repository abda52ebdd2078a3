/*
 * Builds the sequencer control's panels, toolbar buttons, scrollbars and note context menu, and
 * wires them to handlers.
 */
using genkhord;
using genkhord.Properties;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace genkhord.Controls
{
    public partial class SeqControl : UserControl
    {
        /// <summary>
        /// Layout stays suspended while every child is docked and added, then resumes at the end.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SeqControl));
            this.panel_top = new System.Windows.Forms.Panel();
            this.playButton = new NoFocusButton();
            this.balanceWheelPot = new WheelPot();
            this.separatorPanel4 = new System.Windows.Forms.Panel();
            this.diceButton = new NoFocusButton();
            this.clearNoteButton = new NoFocusButton();
            this.separatorPanel3 = new System.Windows.Forms.Panel();
            this.duplicateButton = new NoFocusButton();
            this.longButton = new NoFocusButton();
            this.shortButton = new NoFocusButton();
            this.divButton = new NoFocusButton();
            this.TupletButton = new NoFocusButton();
            this.tieButton = new NoFocusButton();
            this.doubleButton = new NoFocusButton();
            this.halfButton = new NoFocusButton();
            this.reverseButton = new NoFocusButton();
            this.invertButton = new NoFocusButton();
            this.upButton = new NoFocusButton();
            this.downButton = new NoFocusButton();
            this.melodySyncCheckBox = new NoFocusCheckBox();
            this.separatorPanel2 = new System.Windows.Forms.Panel();
            this.quantizeButton = new NoFocusButton();
            this.freeMoveCheckBox = new NoFocusCheckBox();
            this.snapTickButton = new NoFocusButton();
            this.snapCheckBox = new NoFocusCheckBox();
            this.separator_panel1 = new System.Windows.Forms.Panel();
            this.harmonyCheckBox = new NoFocusCheckBox();
            this.generativeFillCheckBox = new NoFocusCheckBox();
            this.normalCheckBox = new NoFocusCheckBox();
            this.panel_main = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.headerPictureBox = new System.Windows.Forms.PictureBox();
            this.panel_right = new System.Windows.Forms.Panel();
            this.panel_vscrollback = new System.Windows.Forms.Panel();
            this.vScrollBar1 = new System.Windows.Forms.VScrollBar();
            this.button_yp = new NoFocusButton();
            this.button_ym = new NoFocusButton();
            this.panel_left = new System.Windows.Forms.Panel();
            this.leftPictureBox = new System.Windows.Forms.PictureBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.leftChordLabel = new System.Windows.Forms.Label();
            this.panel_bottom = new System.Windows.Forms.Panel();
            this.panel_hscrollback = new System.Windows.Forms.Panel();
            this.lyrics_textBox = new System.Windows.Forms.TextBox();
            this.lyricChatButton = new NoFocusButton();
            this.hScrollBar1 = new System.Windows.Forms.HScrollBar();
            this.fit2scaleButton = new NoFocusButton();
            this.scaleButton = new NoFocusButton();
            this.scaleColorCheckBox = new NoFocusCheckBox();
            this.button_xm = new NoFocusButton();
            this.button_xp = new NoFocusButton();
            this.button_fit = new NoFocusButton();
            this.noteContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.enableToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.quantizeQToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tieToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.divideToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.duplicateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.cutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteHamonyNoteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.transformToNormalNoteTtoolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.harmonyNoteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteNormalNoteToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.transformToHamonyNoteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.panel_top.SuspendLayout();
            this.panel_main.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.headerPictureBox)).BeginInit();
            this.panel_right.SuspendLayout();
            this.panel_vscrollback.SuspendLayout();
            this.panel_left.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.leftPictureBox)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel_bottom.SuspendLayout();
            this.panel_hscrollback.SuspendLayout();
            this.noteContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel_top
            // 
            this.panel_top.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.panel_top.Controls.Add(this.playButton);
            this.panel_top.Controls.Add(this.balanceWheelPot);
            this.panel_top.Controls.Add(this.separatorPanel4);
            this.panel_top.Controls.Add(this.diceButton);
            this.panel_top.Controls.Add(this.clearNoteButton);
            this.panel_top.Controls.Add(this.separatorPanel3);
            this.panel_top.Controls.Add(this.duplicateButton);
            this.panel_top.Controls.Add(this.longButton);
            this.panel_top.Controls.Add(this.shortButton);
            this.panel_top.Controls.Add(this.divButton);
            this.panel_top.Controls.Add(this.TupletButton);
            this.panel_top.Controls.Add(this.tieButton);
            this.panel_top.Controls.Add(this.doubleButton);
            this.panel_top.Controls.Add(this.halfButton);
            this.panel_top.Controls.Add(this.reverseButton);
            this.panel_top.Controls.Add(this.invertButton);
            this.panel_top.Controls.Add(this.upButton);
            this.panel_top.Controls.Add(this.downButton);
            this.panel_top.Controls.Add(this.melodySyncCheckBox);
            this.panel_top.Controls.Add(this.separatorPanel2);
            this.panel_top.Controls.Add(this.quantizeButton);
            this.panel_top.Controls.Add(this.freeMoveCheckBox);
            this.panel_top.Controls.Add(this.snapTickButton);
            this.panel_top.Controls.Add(this.snapCheckBox);
            this.panel_top.Controls.Add(this.separator_panel1);
            this.panel_top.Controls.Add(this.harmonyCheckBox);
            this.panel_top.Controls.Add(this.generativeFillCheckBox);
            this.panel_top.Controls.Add(this.normalCheckBox);
            this.panel_top.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel_top.Location = new System.Drawing.Point(0, 0);
            this.panel_top.Margin = new System.Windows.Forms.Padding(4);
            this.panel_top.Name = "panel_top";
            this.panel_top.Size = new System.Drawing.Size(937, 26);
            this.panel_top.TabIndex = 1;
            // 
            // playButton
            // 
            this.playButton.BackColor = System.Drawing.SystemColors.Control;
            this.playButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.playButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.playButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.playButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.playButton.Font = new System.Drawing.Font(mainFont, 9F);
            this.playButton.Location = new System.Drawing.Point(757, 0);
            this.playButton.Name = "playButton";
            this.playButton.Size = new System.Drawing.Size(90, 26);
            this.playButton.TabIndex = 4;
            this.playButton.TabStop = false;
            this.playButton.Text = "▶ PLAY";
            this.playButton.UseVisualStyleBackColor = false;
            this.playButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.playButton_MouseDown);
            // 
            // balanceWheelPot
            // 
            this.balanceWheelPot.BackColor = System.Drawing.Color.Black;
            this.balanceWheelPot.Dock = System.Windows.Forms.DockStyle.Left;
            this.balanceWheelPot.ForeColor = System.Drawing.Color.White;
            this.balanceWheelPot.IsLinear = false;
            this.balanceWheelPot.Location = new System.Drawing.Point(731, 0);
            this.balanceWheelPot.Maximum = 1D;
            this.balanceWheelPot.Minimum = 0D;
            this.balanceWheelPot.Name = "balanceWheelPot";
            this.balanceWheelPot.Size = new System.Drawing.Size(26, 26);
            this.balanceWheelPot.TabIndex = 25;
            this.balanceWheelPot.TabStop = false;
            this.toolTip1.SetToolTip(this.balanceWheelPot, "Chord:Melody Vol Balance");
            this.balanceWheelPot.Value = 0.5D;
            // 
            // separatorPanel4
            // 
            this.separatorPanel4.BackColor = System.Drawing.Color.Black;
            this.separatorPanel4.Dock = System.Windows.Forms.DockStyle.Right;
            this.separatorPanel4.Location = new System.Drawing.Point(847, 0);
            this.separatorPanel4.Name = "separatorPanel4";
            this.separatorPanel4.Size = new System.Drawing.Size(5, 26);
            this.separatorPanel4.TabIndex = 22;
            // 
            // diceButton
            // 
            this.diceButton.BackColor = System.Drawing.SystemColors.Control;
            this.diceButton.BackgroundImage = global::genkhord.Properties.Resources.dice_s;
            this.diceButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.diceButton.Dock = System.Windows.Forms.DockStyle.Right;
            this.diceButton.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.diceButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.diceButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.diceButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.diceButton.Font = new System.Drawing.Font(mainFont, 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.diceButton.ForeColor = System.Drawing.Color.Magenta;
            this.diceButton.Location = new System.Drawing.Point(852, 0);
            this.diceButton.Name = "diceButton";
            this.diceButton.Size = new System.Drawing.Size(45, 26);
            this.diceButton.TabIndex = 3;
            this.diceButton.TabStop = false;
            this.toolTip1.SetToolTip(this.diceButton, "Generate");
            this.diceButton.UseVisualStyleBackColor = false;
            this.diceButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.diceButton_MouseDown);
            // 
            // clearNoteButton
            // 
            this.clearNoteButton.BackColor = System.Drawing.SystemColors.Control;
            this.clearNoteButton.Dock = System.Windows.Forms.DockStyle.Right;
            this.clearNoteButton.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.clearNoteButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.clearNoteButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.clearNoteButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.clearNoteButton.ForeColor = System.Drawing.Color.Red;
            this.clearNoteButton.Location = new System.Drawing.Point(897, 0);
            this.clearNoteButton.Name = "clearNoteButton";
            this.clearNoteButton.Size = new System.Drawing.Size(40, 26);
            this.clearNoteButton.TabIndex = 23;
            this.clearNoteButton.TabStop = false;
            this.clearNoteButton.Text = "✘";
            this.toolTip1.SetToolTip(this.clearNoteButton, "Clear");
            this.clearNoteButton.UseVisualStyleBackColor = false;
            this.clearNoteButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.clearNoteButton_MouseDown);
            // 
            // separatorPanel3
            // 
            this.separatorPanel3.BackColor = System.Drawing.Color.Black;
            this.separatorPanel3.Dock = System.Windows.Forms.DockStyle.Left;
            this.separatorPanel3.Location = new System.Drawing.Point(726, 0);
            this.separatorPanel3.Name = "separatorPanel3";
            this.separatorPanel3.Size = new System.Drawing.Size(5, 26);
            this.separatorPanel3.TabIndex = 21;
            // 
            // duplicateButton
            // 
            this.duplicateButton.BackColor = System.Drawing.SystemColors.Control;
            this.duplicateButton.BackgroundImage = global::genkhord.Properties.Resources.duplicate;
            this.duplicateButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.duplicateButton.Dock = System.Windows.Forms.DockStyle.Left;
            this.duplicateButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.duplicateButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.duplicateButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.duplicateButton.Font = new System.Drawing.Font(mainFont, 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.duplicateButton.Location = new System.Drawing.Point(684, 0);
            this.duplicateButton.Name = "duplicateButton";
            this.duplicateButton.Size = new System.Drawing.Size(42, 26);
            this.duplicateButton.TabIndex = 2;
            this.duplicateButton.TabStop = false;
            this.toolTip1.SetToolTip(this.duplicateButton, "Repeat");
            this.duplicateButton.UseVisualStyleBackColor = false;
            this.duplicateButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.duplicateButton_MouseDown);
            // 
            // longButton
            // 
            this.longButton.BackColor = System.Drawing.SystemColors.Control;
            this.longButton.BackgroundImage = global::genkhord.Properties.Resources.plus;
            this.longButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.longButton.Dock = System.Windows.Forms.DockStyle.Left;
            this.longButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.longButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.longButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.longButton.Font = new System.Drawing.Font(mainFont, 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.longButton.Location = new System.Drawing.Point(649, 0);
            this.longButton.Margin = new System.Windows.Forms.Padding(0);
            this.longButton.Name = "longButton";
            this.longButton.Size = new System.Drawing.Size(35, 26);
            this.longButton.TabIndex = 15;
            this.longButton.TabStop = false;
            this.longButton.UseVisualStyleBackColor = false;
            this.longButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.longButton_MouseDown);
            // 
            // shortButton
            // 
            this.shortButton.BackColor = System.Drawing.SystemColors.Control;
            this.shortButton.BackgroundImage = global::genkhord.Properties.Resources.minus;
            this.shortButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.shortButton.Dock = System.Windows.Forms.DockStyle.Left;
            this.shortButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.shortButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.shortButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.shortButton.Font = new System.Drawing.Font(mainFont, 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.shortButton.Location = new System.Drawing.Point(614, 0);
            this.shortButton.Name = "shortButton";
            this.shortButton.Size = new System.Drawing.Size(35, 26);
            this.shortButton.TabIndex = 14;
            this.shortButton.TabStop = false;
            this.shortButton.UseVisualStyleBackColor = false;
            this.shortButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.shortButton_MouseDown);
            // 
            // divButton
            // 
            this.divButton.BackColor = System.Drawing.SystemColors.Control;
            this.divButton.Dock = System.Windows.Forms.DockStyle.Left;
            this.divButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.divButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.divButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.divButton.Font = new System.Drawing.Font(mainFont, 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.divButton.Location = new System.Drawing.Point(579, 0);
            this.divButton.Name = "divButton";
            this.divButton.Size = new System.Drawing.Size(35, 26);
            this.divButton.TabIndex = 13;
            this.divButton.TabStop = false;
            this.divButton.Text = "DIV";
            this.divButton.UseVisualStyleBackColor = false;
            this.divButton.Visible = false;
            this.divButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.divButton_MouseDown);
            // 
            // TupletButton
            // 
            this.TupletButton.BackColor = System.Drawing.SystemColors.Control;
            this.TupletButton.Dock = System.Windows.Forms.DockStyle.Left;
            this.TupletButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.TupletButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.TupletButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.TupletButton.Font = new System.Drawing.Font(mainFont, 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TupletButton.Location = new System.Drawing.Point(539, 0);
            this.TupletButton.Name = "TupletButton";
            this.TupletButton.Size = new System.Drawing.Size(40, 26);
            this.TupletButton.TabIndex = 27;
            this.TupletButton.TabStop = false;
            this.TupletButton.Text = "TUP";
            this.TupletButton.UseVisualStyleBackColor = false;
            this.TupletButton.Click += new System.EventHandler(this.TupletButton_Click);
            // 
            // tieButton
            // 
            this.tieButton.BackColor = System.Drawing.SystemColors.Control;
            this.tieButton.Dock = System.Windows.Forms.DockStyle.Left;
            this.tieButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.tieButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.tieButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.tieButton.Font = new System.Drawing.Font(mainFont, 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.tieButton.Location = new System.Drawing.Point(499, 0);
            this.tieButton.Name = "tieButton";
            this.tieButton.Size = new System.Drawing.Size(40, 26);
            this.tieButton.TabIndex = 12;
            this.tieButton.TabStop = false;
            this.tieButton.Text = "TIE";
            this.tieButton.UseVisualStyleBackColor = false;
            this.tieButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tieButton_MouseDown);
            // 
            // doubleButton
            // 
            this.doubleButton.BackColor = System.Drawing.SystemColors.Control;
            this.doubleButton.BackgroundImage = global::genkhord.Properties.Resources._double;
            this.doubleButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.doubleButton.Dock = System.Windows.Forms.DockStyle.Left;
            this.doubleButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.doubleButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.doubleButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.doubleButton.Font = new System.Drawing.Font(mainFont, 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.doubleButton.Location = new System.Drawing.Point(469, 0);
            this.doubleButton.Name = "doubleButton";
            this.doubleButton.Size = new System.Drawing.Size(30, 26);
            this.doubleButton.TabIndex = 10;
            this.doubleButton.TabStop = false;
            this.toolTip1.SetToolTip(this.doubleButton, "Double");
            this.doubleButton.UseVisualStyleBackColor = false;
            this.doubleButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.doubleButton_MouseDown);
            // 
            // halfButton
            // 
            this.halfButton.BackColor = System.Drawing.SystemColors.Control;
            this.halfButton.BackgroundImage = global::genkhord.Properties.Resources.half;
            this.halfButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.halfButton.Dock = System.Windows.Forms.DockStyle.Left;
            this.halfButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.halfButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.halfButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.halfButton.Font = new System.Drawing.Font(mainFont, 9F);
            this.halfButton.Location = new System.Drawing.Point(439, 0);
            this.halfButton.Name = "halfButton";
            this.halfButton.Size = new System.Drawing.Size(30, 26);
            this.halfButton.TabIndex = 11;
            this.halfButton.TabStop = false;
            this.toolTip1.SetToolTip(this.halfButton, "Half");
            this.halfButton.UseVisualStyleBackColor = false;
            this.halfButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.halfButton_MouseDown);
            // 
            // reverseButton
            // 
            this.reverseButton.BackColor = System.Drawing.SystemColors.Control;
            this.reverseButton.BackgroundImage = global::genkhord.Properties.Resources.invert_h;
            this.reverseButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.reverseButton.Dock = System.Windows.Forms.DockStyle.Left;
            this.reverseButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.reverseButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.reverseButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.reverseButton.Font = new System.Drawing.Font(mainFont, 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.reverseButton.Location = new System.Drawing.Point(413, 0);
            this.reverseButton.Name = "reverseButton";
            this.reverseButton.Size = new System.Drawing.Size(26, 26);
            this.reverseButton.TabIndex = 8;
            this.reverseButton.TabStop = false;
            this.toolTip1.SetToolTip(this.reverseButton, "Reverse");
            this.reverseButton.UseVisualStyleBackColor = false;
            this.reverseButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.reverseButton_MouseDown);
            // 
            // invertButton
            // 
            this.invertButton.BackColor = System.Drawing.SystemColors.Control;
            this.invertButton.BackgroundImage = global::genkhord.Properties.Resources.invert_v;
            this.invertButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.invertButton.Dock = System.Windows.Forms.DockStyle.Left;
            this.invertButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.invertButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.invertButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.invertButton.Font = new System.Drawing.Font(mainFont, 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.invertButton.Location = new System.Drawing.Point(387, 0);
            this.invertButton.Name = "invertButton";
            this.invertButton.Size = new System.Drawing.Size(26, 26);
            this.invertButton.TabIndex = 9;
            this.invertButton.TabStop = false;
            this.toolTip1.SetToolTip(this.invertButton, "Invert");
            this.invertButton.UseVisualStyleBackColor = false;
            this.invertButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.invertButton_MouseDown);
            // 
            // upButton
            // 
            this.upButton.BackColor = System.Drawing.SystemColors.Control;
            this.upButton.BackgroundImage = global::genkhord.Properties.Resources.fit_up;
            this.upButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.upButton.Dock = System.Windows.Forms.DockStyle.Left;
            this.upButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.upButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.upButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.upButton.Font = new System.Drawing.Font(mainFont, 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.upButton.Location = new System.Drawing.Point(347, 0);
            this.upButton.Name = "upButton";
            this.upButton.Size = new System.Drawing.Size(40, 26);
            this.upButton.TabIndex = 7;
            this.upButton.TabStop = false;
            this.toolTip1.SetToolTip(this.upButton, "Fit note➔chord (experimental)");
            this.upButton.UseVisualStyleBackColor = false;
            this.upButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.upButton_MouseDown);
            // 
            // downButton
            // 
            this.downButton.BackColor = System.Drawing.SystemColors.Control;
            this.downButton.BackgroundImage = global::genkhord.Properties.Resources.fit_down;
            this.downButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.downButton.Dock = System.Windows.Forms.DockStyle.Left;
            this.downButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.downButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.downButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.downButton.Font = new System.Drawing.Font(mainFont, 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.downButton.Location = new System.Drawing.Point(307, 0);
            this.downButton.Name = "downButton";
            this.downButton.Size = new System.Drawing.Size(40, 26);
            this.downButton.TabIndex = 6;
            this.downButton.TabStop = false;
            this.toolTip1.SetToolTip(this.downButton, "Fit chord➔note (experimental)");
            this.downButton.UseVisualStyleBackColor = false;
            this.downButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.downButton_MouseDown);
            // 
            // melodySyncCheckBox
            // 
            this.melodySyncCheckBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.melodySyncCheckBox.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.melodySyncCheckBox.BackgroundImage = global::genkhord.Properties.Resources.meloady_action;
            this.melodySyncCheckBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.melodySyncCheckBox.Checked = true;
            this.melodySyncCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.melodySyncCheckBox.Dock = System.Windows.Forms.DockStyle.Left;
            this.melodySyncCheckBox.FlatAppearance.CheckedBackColor = System.Drawing.Color.SkyBlue;
            this.melodySyncCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.melodySyncCheckBox.Font = new System.Drawing.Font(mainFont, 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.melodySyncCheckBox.Location = new System.Drawing.Point(285, 0);
            this.melodySyncCheckBox.Name = "melodySyncCheckBox";
            this.melodySyncCheckBox.Size = new System.Drawing.Size(22, 26);
            this.melodySyncCheckBox.TabIndex = 26;
            this.melodySyncCheckBox.TabStop = false;
            this.melodySyncCheckBox.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip1.SetToolTip(this.melodySyncCheckBox, "Auto Fit Chord to Note");
            this.melodySyncCheckBox.UseVisualStyleBackColor = false;
            // 
            // separatorPanel2
            // 
            this.separatorPanel2.BackColor = System.Drawing.Color.Black;
            this.separatorPanel2.Dock = System.Windows.Forms.DockStyle.Left;
            this.separatorPanel2.Location = new System.Drawing.Point(280, 0);
            this.separatorPanel2.Name = "separatorPanel2";
            this.separatorPanel2.Size = new System.Drawing.Size(5, 26);
            this.separatorPanel2.TabIndex = 20;
            // 
            // quantizeButton
            // 
            this.quantizeButton.BackColor = System.Drawing.SystemColors.Control;
            this.quantizeButton.BackgroundImage = global::genkhord.Properties.Resources.quantize;
            this.quantizeButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.quantizeButton.Dock = System.Windows.Forms.DockStyle.Left;
            this.quantizeButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.quantizeButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.quantizeButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.quantizeButton.Font = new System.Drawing.Font(mainFont, 9F);
            this.quantizeButton.Location = new System.Drawing.Point(258, 0);
            this.quantizeButton.Name = "quantizeButton";
            this.quantizeButton.Size = new System.Drawing.Size(22, 26);
            this.quantizeButton.TabIndex = 1;
            this.quantizeButton.TabStop = false;
            this.toolTip1.SetToolTip(this.quantizeButton, "Quantize");
            this.quantizeButton.UseVisualStyleBackColor = false;
            this.quantizeButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.quantizeButton_MouseDown);
            // 
            // freeMoveCheckBox
            // 
            this.freeMoveCheckBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.freeMoveCheckBox.AutoCheck = false;
            this.freeMoveCheckBox.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.freeMoveCheckBox.BackgroundImage = global::genkhord.Properties.Resources.lock_hv;
            this.freeMoveCheckBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.freeMoveCheckBox.Dock = System.Windows.Forms.DockStyle.Left;
            this.freeMoveCheckBox.FlatAppearance.CheckedBackColor = System.Drawing.Color.LightSkyBlue;
            this.freeMoveCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.freeMoveCheckBox.Font = new System.Drawing.Font(mainFont, 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.freeMoveCheckBox.Location = new System.Drawing.Point(236, 0);
            this.freeMoveCheckBox.Name = "freeMoveCheckBox";
            this.freeMoveCheckBox.Size = new System.Drawing.Size(22, 26);
            this.freeMoveCheckBox.TabIndex = 24;
            this.freeMoveCheckBox.TabStop = false;
            this.freeMoveCheckBox.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip1.SetToolTip(this.freeMoveCheckBox, "All-direction moving");
            this.freeMoveCheckBox.UseVisualStyleBackColor = false;
            this.freeMoveCheckBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.freeMoveCheckBox_MouseDown);
            // 
            // snapTickButton
            // 
            this.snapTickButton.AutoSize = true;
            this.snapTickButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.snapTickButton.BackColor = System.Drawing.SystemColors.Control;
            this.snapTickButton.Dock = System.Windows.Forms.DockStyle.Left;
            this.snapTickButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.snapTickButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.snapTickButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.snapTickButton.Font = new System.Drawing.Font(mainFont, 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.snapTickButton.Location = new System.Drawing.Point(177, 0);
            this.snapTickButton.Name = "snapTickButton";
            this.snapTickButton.Size = new System.Drawing.Size(59, 26);
            this.snapTickButton.TabIndex = 5;
            this.snapTickButton.TabStop = false;
            this.snapTickButton.Text = "1/16";
            this.snapTickButton.UseVisualStyleBackColor = false;
            this.snapTickButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.snapTickButton_MouseDown);
            // 
            // snapCheckBox
            // 
            this.snapCheckBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.snapCheckBox.AutoCheck = false;
            this.snapCheckBox.BackgroundImage = global::genkhord.Properties.Resources.snap;
            this.snapCheckBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.snapCheckBox.Dock = System.Windows.Forms.DockStyle.Left;
            this.snapCheckBox.FlatAppearance.CheckedBackColor = System.Drawing.Color.SkyBlue;
            this.snapCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.snapCheckBox.Font = new System.Drawing.Font(mainFont, 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.snapCheckBox.Location = new System.Drawing.Point(155, 0);
            this.snapCheckBox.Name = "snapCheckBox";
            this.snapCheckBox.Size = new System.Drawing.Size(22, 26);
            this.snapCheckBox.TabIndex = 0;
            this.snapCheckBox.TabStop = false;
            this.toolTip1.SetToolTip(this.snapCheckBox, "Snap");
            this.snapCheckBox.UseVisualStyleBackColor = true;
            this.snapCheckBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.snapCheckBox_MouseDown);
            // 
            // separator_panel1
            // 
            this.separator_panel1.BackColor = System.Drawing.Color.Black;
            this.separator_panel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.separator_panel1.Location = new System.Drawing.Point(150, 0);
            this.separator_panel1.Name = "separator_panel1";
            this.separator_panel1.Size = new System.Drawing.Size(5, 26);
            this.separator_panel1.TabIndex = 19;
            // 
            // harmonyCheckBox
            // 
            this.harmonyCheckBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.harmonyCheckBox.AutoCheck = false;
            this.harmonyCheckBox.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.harmonyCheckBox.BackgroundImage = global::genkhord.Properties.Resources.modeicon_harmonyadding;
            this.harmonyCheckBox.Dock = System.Windows.Forms.DockStyle.Left;
            this.harmonyCheckBox.FlatAppearance.CheckedBackColor = System.Drawing.Color.Blue;
            this.harmonyCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.harmonyCheckBox.Font = new System.Drawing.Font(mainFont, 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.harmonyCheckBox.Location = new System.Drawing.Point(100, 0);
            this.harmonyCheckBox.Name = "harmonyCheckBox";
            this.harmonyCheckBox.Size = new System.Drawing.Size(50, 26);
            this.harmonyCheckBox.TabIndex = 18;
            this.harmonyCheckBox.TabStop = false;
            this.harmonyCheckBox.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip1.SetToolTip(this.harmonyCheckBox, "Random Harmony Mode");
            this.harmonyCheckBox.UseVisualStyleBackColor = false;
            this.harmonyCheckBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.harmonyCheckBox_MouseDown);
            // 
            // generativeFillCheckBox
            // 
            this.generativeFillCheckBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.generativeFillCheckBox.AutoCheck = false;
            this.generativeFillCheckBox.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.generativeFillCheckBox.BackgroundImage = global::genkhord.Properties.Resources.modeicon_generativeadding;
            this.generativeFillCheckBox.Dock = System.Windows.Forms.DockStyle.Left;
            this.generativeFillCheckBox.FlatAppearance.CheckedBackColor = System.Drawing.Color.Violet;
            this.generativeFillCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.generativeFillCheckBox.Font = new System.Drawing.Font(mainFont, 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.generativeFillCheckBox.Location = new System.Drawing.Point(50, 0);
            this.generativeFillCheckBox.Name = "generativeFillCheckBox";
            this.generativeFillCheckBox.Size = new System.Drawing.Size(50, 26);
            this.generativeFillCheckBox.TabIndex = 16;
            this.generativeFillCheckBox.TabStop = false;
            this.generativeFillCheckBox.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip1.SetToolTip(this.generativeFillCheckBox, "Random Fill Mode");
            this.generativeFillCheckBox.UseVisualStyleBackColor = false;
            this.generativeFillCheckBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.generativeFillCheckBox_MouseDown);
            // 
            // normalCheckBox
            // 
            this.normalCheckBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.normalCheckBox.AutoCheck = false;
            this.normalCheckBox.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.normalCheckBox.BackgroundImage = global::genkhord.Properties.Resources.modeicon_normal;
            this.normalCheckBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.normalCheckBox.Checked = true;
            this.normalCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.normalCheckBox.Dock = System.Windows.Forms.DockStyle.Left;
            this.normalCheckBox.FlatAppearance.CheckedBackColor = System.Drawing.Color.Red;
            this.normalCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.normalCheckBox.Font = new System.Drawing.Font(mainFont, 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.normalCheckBox.Location = new System.Drawing.Point(0, 0);
            this.normalCheckBox.Name = "normalCheckBox";
            this.normalCheckBox.Size = new System.Drawing.Size(50, 26);
            this.normalCheckBox.TabIndex = 17;
            this.normalCheckBox.TabStop = false;
            this.normalCheckBox.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip1.SetToolTip(this.normalCheckBox, "Normal Mode");
            this.normalCheckBox.UseVisualStyleBackColor = false;
            this.normalCheckBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.normalCheckBox_MouseDown);
            // 
            // panel_main
            // 
            this.panel_main.AllowDrop = true;
            this.panel_main.BackColor = System.Drawing.Color.Black;
            this.panel_main.Controls.Add(this.pictureBox1);
            this.panel_main.Controls.Add(this.headerPictureBox);
            this.panel_main.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_main.Location = new System.Drawing.Point(49, 26);
            this.panel_main.Margin = new System.Windows.Forms.Padding(4);
            this.panel_main.Name = "panel_main";
            this.panel_main.Size = new System.Drawing.Size(862, 573);
            this.panel_main.TabIndex = 2;
            this.panel_main.TabStop = true;
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Black;
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox1.Location = new System.Drawing.Point(0, 45);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(862, 528);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.SizeChanged += new System.EventHandler(this.pictureBox1_SizeChanged);
            this.pictureBox1.DragDrop += new System.Windows.Forms.DragEventHandler(this.pictureBox1_DragDrop);
            this.pictureBox1.DragEnter += new System.Windows.Forms.DragEventHandler(this.pictureBox1_DragEnter);
            this.pictureBox1.DragOver += new System.Windows.Forms.DragEventHandler(this.pictureBox1_DragOver);
            this.pictureBox1.DragLeave += new System.EventHandler(this.pictureBox1_DragLeave);
            this.pictureBox1.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox1_Paint);
            this.pictureBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseDown);
            this.pictureBox1.MouseEnter += new System.EventHandler(this.pictureBox1_MouseEnter);
            this.pictureBox1.MouseLeave += new System.EventHandler(this.pictureBox1_MouseLeave);
            this.pictureBox1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseMove);
            this.pictureBox1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseUp);
            // 
            // headerPictureBox
            // 
            this.headerPictureBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(30)))), ((int)(((byte)(30)))));
            this.headerPictureBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.headerPictureBox.Location = new System.Drawing.Point(0, 0);
            this.headerPictureBox.Name = "headerPictureBox";
            this.headerPictureBox.Size = new System.Drawing.Size(862, 45);
            this.headerPictureBox.TabIndex = 1;
            this.headerPictureBox.TabStop = false;
            this.headerPictureBox.SizeChanged += new System.EventHandler(this.headerPictureBox_SizeChanged);
            this.headerPictureBox.Paint += new System.Windows.Forms.PaintEventHandler(this.headerPictureBox_Paint);
            this.headerPictureBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.headerPictureBox_MouseDown);
            this.headerPictureBox.MouseEnter += new System.EventHandler(this.headerPictureBox_MouseEnter);
            this.headerPictureBox.MouseLeave += new System.EventHandler(this.headerPictureBox_MouseLeave);
            this.headerPictureBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this.headerPictureBox_MouseMove);
            this.headerPictureBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.headerPictureBox_MouseUp);
            // 
            // panel_right
            // 
            this.panel_right.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.panel_right.Controls.Add(this.panel_vscrollback);
            this.panel_right.Controls.Add(this.button_yp);
            this.panel_right.Controls.Add(this.button_ym);
            this.panel_right.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel_right.Location = new System.Drawing.Point(911, 26);
            this.panel_right.Margin = new System.Windows.Forms.Padding(4);
            this.panel_right.Name = "panel_right";
            this.panel_right.Size = new System.Drawing.Size(26, 573);
            this.panel_right.TabIndex = 1;
            // 
            // panel_vscrollback
            // 
            this.panel_vscrollback.BackColor = System.Drawing.Color.Black;
            this.panel_vscrollback.Controls.Add(this.vScrollBar1);
            this.panel_vscrollback.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_vscrollback.Location = new System.Drawing.Point(0, 0);
            this.panel_vscrollback.Name = "panel_vscrollback";
            this.panel_vscrollback.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.panel_vscrollback.Size = new System.Drawing.Size(26, 521);
            this.panel_vscrollback.TabIndex = 3;
            // 
            // vScrollBar1
            // 
            this.vScrollBar1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vScrollBar1.LargeChange = 12;
            this.vScrollBar1.Location = new System.Drawing.Point(3, 2);
            this.vScrollBar1.Maximum = 127;
            this.vScrollBar1.Name = "vScrollBar1";
            this.vScrollBar1.Size = new System.Drawing.Size(20, 517);
            this.vScrollBar1.TabIndex = 2;
            this.vScrollBar1.Value = 79;
            this.vScrollBar1.ValueChanged += new System.EventHandler(this.vScrollBar1_ValueChanged);
            // 
            // button_yp
            // 
            this.button_yp.BackColor = System.Drawing.SystemColors.Control;
            this.button_yp.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("button_yp.BackgroundImage")));
            this.button_yp.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.button_yp.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.button_yp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_yp.Font = new System.Drawing.Font(mainFont, 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.button_yp.Location = new System.Drawing.Point(0, 521);
            this.button_yp.Margin = new System.Windows.Forms.Padding(0);
            this.button_yp.Name = "button_yp";
            this.button_yp.Size = new System.Drawing.Size(26, 26);
            this.button_yp.TabIndex = 1;
            this.button_yp.TabStop = false;
            this.button_yp.UseVisualStyleBackColor = false;
            this.button_yp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.button_yp_MouseDown);
            // 
            // button_ym
            // 
            this.button_ym.BackColor = System.Drawing.SystemColors.Control;
            this.button_ym.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("button_ym.BackgroundImage")));
            this.button_ym.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.button_ym.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.button_ym.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_ym.Font = new System.Drawing.Font(mainFont, 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.button_ym.Location = new System.Drawing.Point(0, 547);
            this.button_ym.Margin = new System.Windows.Forms.Padding(4);
            this.button_ym.Name = "button_ym";
            this.button_ym.Size = new System.Drawing.Size(26, 26);
            this.button_ym.TabIndex = 0;
            this.button_ym.TabStop = false;
            this.button_ym.UseVisualStyleBackColor = false;
            this.button_ym.MouseDown += new System.Windows.Forms.MouseEventHandler(this.button_ym_MouseDown);
            // 
            // panel_left
            // 
            this.panel_left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(30)))), ((int)(((byte)(30)))));
            this.panel_left.Controls.Add(this.leftPictureBox);
            this.panel_left.Controls.Add(this.panel1);
            this.panel_left.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel_left.Location = new System.Drawing.Point(0, 26);
            this.panel_left.Margin = new System.Windows.Forms.Padding(4);
            this.panel_left.Name = "panel_left";
            this.panel_left.Size = new System.Drawing.Size(49, 573);
            this.panel_left.TabIndex = 2;
            // 
            // leftPictureBox
            // 
            this.leftPictureBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(50)))));
            this.leftPictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.leftPictureBox.Location = new System.Drawing.Point(0, 45);
            this.leftPictureBox.Name = "leftPictureBox";
            this.leftPictureBox.Size = new System.Drawing.Size(49, 528);
            this.leftPictureBox.TabIndex = 1;
            this.leftPictureBox.TabStop = false;
            this.leftPictureBox.DragDrop += new System.Windows.Forms.DragEventHandler(this.leftPictureBox_DragDrop);
            this.leftPictureBox.DragEnter += new System.Windows.Forms.DragEventHandler(this.leftPictureBox_DragEnter);
            this.leftPictureBox.DragOver += new System.Windows.Forms.DragEventHandler(this.leftPictureBox_DragOver);
            this.leftPictureBox.Paint += new System.Windows.Forms.PaintEventHandler(this.leftPictureBox_Paint);
            this.leftPictureBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.leftPictureBox_MouseDown);
            this.leftPictureBox.MouseEnter += new System.EventHandler(this.leftPictureBox_MouseEnter);
            this.leftPictureBox.MouseLeave += new System.EventHandler(this.leftPictureBox_MouseLeave);
            this.leftPictureBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this.leftPictureBox_MouseMove);
            this.leftPictureBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.leftPictureBox_MouseUp);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(50)))));
            this.panel1.Controls.Add(this.leftChordLabel);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(49, 45);
            this.panel1.TabIndex = 0;
            // 
            // leftChordLabel
            // 
            this.leftChordLabel.AutoSize = true;
            this.leftChordLabel.Font = new System.Drawing.Font(mainFont, 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.leftChordLabel.ForeColor = System.Drawing.Color.White;
            this.leftChordLabel.Location = new System.Drawing.Point(0, 6);
            this.leftChordLabel.Name = "leftChordLabel";
            this.leftChordLabel.Size = new System.Drawing.Size(50, 25);
            this.leftChordLabel.TabIndex = 0;
            this.leftChordLabel.Text = "CM7";
            // 
            // panel_bottom
            // 
            this.panel_bottom.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.panel_bottom.Controls.Add(this.panel_hscrollback);
            this.panel_bottom.Controls.Add(this.fit2scaleButton);
            this.panel_bottom.Controls.Add(this.scaleButton);
            this.panel_bottom.Controls.Add(this.scaleColorCheckBox);
            this.panel_bottom.Controls.Add(this.button_xm);
            this.panel_bottom.Controls.Add(this.button_xp);
            this.panel_bottom.Controls.Add(this.button_fit);
            this.panel_bottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel_bottom.Location = new System.Drawing.Point(0, 599);
            this.panel_bottom.Margin = new System.Windows.Forms.Padding(4);
            this.panel_bottom.Name = "panel_bottom";
            this.panel_bottom.Size = new System.Drawing.Size(937, 26);
            this.panel_bottom.TabIndex = 3;
            this.panel_bottom.TabStop = true;
            // 
            // panel_hscrollback
            // 
            this.panel_hscrollback.BackColor = System.Drawing.Color.Black;
            this.panel_hscrollback.Controls.Add(this.lyrics_textBox);
            this.panel_hscrollback.Controls.Add(this.lyricChatButton);
            this.panel_hscrollback.Controls.Add(this.hScrollBar1);
            this.panel_hscrollback.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_hscrollback.Location = new System.Drawing.Point(173, 0);
            this.panel_hscrollback.Name = "panel_hscrollback";
            this.panel_hscrollback.Padding = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.panel_hscrollback.Size = new System.Drawing.Size(686, 26);
            this.panel_hscrollback.TabIndex = 25;
            // 
            // lyrics_textBox
            // 
            this.lyrics_textBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(8)))), ((int)(((byte)(16)))));
            this.lyrics_textBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lyrics_textBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lyrics_textBox.Font = new System.Drawing.Font(mainFont, 10F);
            this.lyrics_textBox.ForeColor = System.Drawing.Color.Cyan;
            this.lyrics_textBox.Location = new System.Drawing.Point(2, 3);
            this.lyrics_textBox.Name = "lyrics_textBox";
            this.lyrics_textBox.Size = new System.Drawing.Size(519, 34);
            this.lyrics_textBox.TabIndex = 3;
            this.lyrics_textBox.TabStop = false;
            this.toolTip1.SetToolTip(this.lyrics_textBox, "歌詞を入力 スペースで区切る");
            this.lyrics_textBox.TextChanged += new System.EventHandler(this.lyrics_textBox_TextChanged);
            // 
            // lyricChatButton
            // 
            this.lyricChatButton.AutoSize = true;
            this.lyricChatButton.BackColor = System.Drawing.SystemColors.Control;
            this.lyricChatButton.BackgroundImage = global::genkhord.Properties.Resources.chat_small;
            this.lyricChatButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.lyricChatButton.Dock = System.Windows.Forms.DockStyle.Right;
            this.lyricChatButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lyricChatButton.Font = new System.Drawing.Font(mainFont, 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lyricChatButton.Location = new System.Drawing.Point(521, 3);
            this.lyricChatButton.Margin = new System.Windows.Forms.Padding(4);
            this.lyricChatButton.Name = "lyricChatButton";
            this.lyricChatButton.Size = new System.Drawing.Size(20, 20);
            this.lyricChatButton.TabIndex = 26;
            this.lyricChatButton.TabStop = false;
            this.toolTip1.SetToolTip(this.lyricChatButton, "Get AI\'s opinion on the lyrics");
            this.lyricChatButton.UseVisualStyleBackColor = false;
            this.lyricChatButton.Click += new System.EventHandler(this.lyricChatButton_Click);
            // 
            // hScrollBar1
            // 
            this.hScrollBar1.Dock = System.Windows.Forms.DockStyle.Right;
            this.hScrollBar1.LargeChange = Timebase;
            this.hScrollBar1.Location = new System.Drawing.Point(541, 3);
            this.hScrollBar1.Maximum = 192000;
            this.hScrollBar1.Minimum = MinLeft;
            this.hScrollBar1.Name = "hScrollBar1";
            this.hScrollBar1.Size = new System.Drawing.Size(143, 20);
            this.hScrollBar1.SmallChange = 120;
            this.hScrollBar1.TabIndex = 2;
            this.hScrollBar1.ValueChanged += new System.EventHandler(this.hScrollBar1_ValueChanged);
            // 
            // fit2scaleButton
            // 
            this.fit2scaleButton.AutoSize = true;
            this.fit2scaleButton.BackColor = System.Drawing.SystemColors.Control;
            this.fit2scaleButton.BackgroundImage = global::genkhord.Properties.Resources.fit_right;
            this.fit2scaleButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.fit2scaleButton.Dock = System.Windows.Forms.DockStyle.Left;
            this.fit2scaleButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.fit2scaleButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.fit2scaleButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.fit2scaleButton.Font = new System.Drawing.Font(mainFont, 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.fit2scaleButton.Location = new System.Drawing.Point(138, 0);
            this.fit2scaleButton.Name = "fit2scaleButton";
            this.fit2scaleButton.Size = new System.Drawing.Size(35, 26);
            this.fit2scaleButton.TabIndex = 13;
            this.fit2scaleButton.TabStop = false;
            this.toolTip1.SetToolTip(this.fit2scaleButton, "Fit to scale");
            this.fit2scaleButton.UseVisualStyleBackColor = false;
            this.fit2scaleButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.fit2scaleButton_MouseDown);
            // 
            // scaleButton
            // 
            this.scaleButton.AutoSize = true;
            this.scaleButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.scaleButton.BackColor = System.Drawing.SystemColors.Control;
            this.scaleButton.Dock = System.Windows.Forms.DockStyle.Left;
            this.scaleButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.scaleButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.scaleButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.scaleButton.Font = new System.Drawing.Font(mainFont, 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.scaleButton.Location = new System.Drawing.Point(49, 0);
            this.scaleButton.Name = "scaleButton";
            this.scaleButton.Size = new System.Drawing.Size(89, 26);
            this.scaleButton.TabIndex = 12;
            this.scaleButton.TabStop = false;
            this.scaleButton.Text = "C Ionian";
            this.scaleButton.UseVisualStyleBackColor = false;
            this.scaleButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.scaleButton_MouseDown);
            // 
            // scaleColorCheckBox
            // 
            this.scaleColorCheckBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.scaleColorCheckBox.AutoCheck = false;
            this.scaleColorCheckBox.AutoSize = true;
            this.scaleColorCheckBox.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.scaleColorCheckBox.Dock = System.Windows.Forms.DockStyle.Left;
            this.scaleColorCheckBox.FlatAppearance.CheckedBackColor = System.Drawing.Color.SkyBlue;
            this.scaleColorCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.scaleColorCheckBox.Font = new System.Drawing.Font(mainFont, 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.scaleColorCheckBox.Location = new System.Drawing.Point(0, 0);
            this.scaleColorCheckBox.Name = "scaleColorCheckBox";
            this.scaleColorCheckBox.Size = new System.Drawing.Size(49, 26);
            this.scaleColorCheckBox.TabIndex = 24;
            this.scaleColorCheckBox.TabStop = false;
            this.scaleColorCheckBox.Text = "🎨";
            this.scaleColorCheckBox.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip1.SetToolTip(this.scaleColorCheckBox, "Scale Color");
            this.scaleColorCheckBox.UseVisualStyleBackColor = false;
            this.scaleColorCheckBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.scaleColorCheckBox_MouseDown);
            // 
            // button_xm
            // 
            this.button_xm.BackColor = System.Drawing.SystemColors.Control;
            this.button_xm.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("button_xm.BackgroundImage")));
            this.button_xm.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.button_xm.Dock = System.Windows.Forms.DockStyle.Right;
            this.button_xm.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_xm.Font = new System.Drawing.Font(mainFont, 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.button_xm.Location = new System.Drawing.Point(859, 0);
            this.button_xm.Margin = new System.Windows.Forms.Padding(4);
            this.button_xm.Name = "button_xm";
            this.button_xm.Size = new System.Drawing.Size(26, 26);
            this.button_xm.TabIndex = 0;
            this.button_xm.TabStop = false;
            this.button_xm.UseVisualStyleBackColor = false;
            this.button_xm.MouseDown += new System.Windows.Forms.MouseEventHandler(this.button_xm_MouseDown);
            // 
            // button_xp
            // 
            this.button_xp.BackColor = System.Drawing.SystemColors.Control;
            this.button_xp.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("button_xp.BackgroundImage")));
            this.button_xp.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.button_xp.Dock = System.Windows.Forms.DockStyle.Right;
            this.button_xp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_xp.Font = new System.Drawing.Font(mainFont, 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.button_xp.Location = new System.Drawing.Point(885, 0);
            this.button_xp.Margin = new System.Windows.Forms.Padding(4);
            this.button_xp.Name = "button_xp";
            this.button_xp.Size = new System.Drawing.Size(26, 26);
            this.button_xp.TabIndex = 1;
            this.button_xp.TabStop = false;
            this.button_xp.UseVisualStyleBackColor = false;
            this.button_xp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.button_xp_MouseDown);
            // 
            // button_fit
            // 
            this.button_fit.BackColor = System.Drawing.SystemColors.Control;
            this.button_fit.BackgroundImage = global::genkhord.Properties.Resources.focus;
            this.button_fit.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.button_fit.Dock = System.Windows.Forms.DockStyle.Right;
            this.button_fit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_fit.Font = new System.Drawing.Font(mainFont, 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.button_fit.Location = new System.Drawing.Point(911, 0);
            this.button_fit.Margin = new System.Windows.Forms.Padding(4);
            this.button_fit.Name = "button_fit";
            this.button_fit.Size = new System.Drawing.Size(26, 26);
            this.button_fit.TabIndex = 3;
            this.button_fit.TabStop = false;
            this.toolTip1.SetToolTip(this.button_fit, "Focus");
            this.button_fit.UseVisualStyleBackColor = false;
            this.button_fit.MouseDown += new System.Windows.Forms.MouseEventHandler(this.button_fit_MouseDown);
            // 
            // noteContextMenuStrip
            // 
            this.noteContextMenuStrip.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.noteContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.enableToolStripMenuItem,
            this.quantizeQToolStripMenuItem,
            this.tieToolStripMenuItem,
            this.divideToolStripMenuItem,
            this.duplicateToolStripMenuItem,
            this.toolStripSeparator1,
            this.cutToolStripMenuItem,
            this.pasteToolStripMenuItem,
            this.copyToolStripMenuItem,
            this.deleteToolStripMenuItem,
            this.toolStripSeparator2,
            this.toolStripMenuItem1,
            this.harmonyNoteToolStripMenuItem});
            this.noteContextMenuStrip.Name = "noteContextMenuStrip";
            this.noteContextMenuStrip.Size = new System.Drawing.Size(225, 368);
            // 
            // enableToolStripMenuItem
            // 
            this.enableToolStripMenuItem.Name = "enableToolStripMenuItem";
            this.enableToolStripMenuItem.Size = new System.Drawing.Size(224, 32);
            this.enableToolStripMenuItem.Text = "Mute(E)";
            this.enableToolStripMenuItem.Click += new System.EventHandler(this.enableToolStripMenuItem_Click);
            // 
            // quantizeQToolStripMenuItem
            // 
            this.quantizeQToolStripMenuItem.Name = "quantizeQToolStripMenuItem";
            this.quantizeQToolStripMenuItem.Size = new System.Drawing.Size(224, 32);
            this.quantizeQToolStripMenuItem.Text = "Quantize(Q)";
            this.quantizeQToolStripMenuItem.Click += new System.EventHandler(this.quantizeQToolStripMenuItem_Click);
            // 
            // tieToolStripMenuItem
            // 
            this.tieToolStripMenuItem.Name = "tieToolStripMenuItem";
            this.tieToolStripMenuItem.Size = new System.Drawing.Size(224, 32);
            this.tieToolStripMenuItem.Text = "Tie(T)";
            this.tieToolStripMenuItem.Click += new System.EventHandler(this.tieToolStripMenuItem_Click);
            // 
            // divideToolStripMenuItem
            // 
            this.divideToolStripMenuItem.Name = "divideToolStripMenuItem";
            this.divideToolStripMenuItem.Size = new System.Drawing.Size(224, 32);
            this.divideToolStripMenuItem.Text = "Divide";
            this.divideToolStripMenuItem.Click += new System.EventHandler(this.divideToolStripMenuItem_Click);
            // 
            // duplicateToolStripMenuItem
            // 
            this.duplicateToolStripMenuItem.Name = "duplicateToolStripMenuItem";
            this.duplicateToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.R)));
            this.duplicateToolStripMenuItem.Size = new System.Drawing.Size(224, 32);
            this.duplicateToolStripMenuItem.Text = "Repeat(D)";
            this.duplicateToolStripMenuItem.Click += new System.EventHandler(this.duplicateToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(221, 6);
            // 
            // cutToolStripMenuItem
            // 
            this.cutToolStripMenuItem.Name = "cutToolStripMenuItem";
            this.cutToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X)));
            this.cutToolStripMenuItem.Size = new System.Drawing.Size(224, 32);
            this.cutToolStripMenuItem.Text = "Cut";
            this.cutToolStripMenuItem.Click += new System.EventHandler(this.cutToolStripMenuItem_Click);
            // 
            // pasteToolStripMenuItem
            // 
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
            this.pasteToolStripMenuItem.Size = new System.Drawing.Size(224, 32);
            this.pasteToolStripMenuItem.Text = "Paste";
            this.pasteToolStripMenuItem.Click += new System.EventHandler(this.pasteToolStripMenuItem_Click);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(224, 32);
            this.copyToolStripMenuItem.Text = "Copy";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(224, 32);
            this.deleteToolStripMenuItem.Text = "Delete";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(221, 6);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.deleteHamonyNoteToolStripMenuItem,
            this.toolStripSeparator4,
            this.transformToNormalNoteTtoolStripMenuItem});
            this.toolStripMenuItem1.ForeColor = System.Drawing.Color.Blue;
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(224, 32);
            this.toolStripMenuItem1.Text = "Harmony Note";
            // 
            // deleteHamonyNoteToolStripMenuItem
            // 
            this.deleteHamonyNoteToolStripMenuItem.Name = "deleteHamonyNoteToolStripMenuItem";
            this.deleteHamonyNoteToolStripMenuItem.Size = new System.Drawing.Size(317, 34);
            this.deleteHamonyNoteToolStripMenuItem.Text = "Delete";
            this.deleteHamonyNoteToolStripMenuItem.Click += new System.EventHandler(this.deleteHamonyNoteToolStripMenuItem_Click_1);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(314, 6);
            // 
            // transformToNormalNoteTtoolStripMenuItem
            // 
            this.transformToNormalNoteTtoolStripMenuItem.Name = "transformToNormalNoteTtoolStripMenuItem";
            this.transformToNormalNoteTtoolStripMenuItem.Size = new System.Drawing.Size(317, 34);
            this.transformToNormalNoteTtoolStripMenuItem.Text = "Transform to Nomal Note";
            this.transformToNormalNoteTtoolStripMenuItem.Click += new System.EventHandler(this.transformToNomalNoteToolStripMenuItem_Click);
            // 
            // harmonyNoteToolStripMenuItem
            // 
            this.harmonyNoteToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.deleteNormalNoteToolStripMenuItem1,
            this.toolStripSeparator3,
            this.transformToHamonyNoteToolStripMenuItem});
            this.harmonyNoteToolStripMenuItem.Name = "harmonyNoteToolStripMenuItem";
            this.harmonyNoteToolStripMenuItem.Size = new System.Drawing.Size(224, 32);
            this.harmonyNoteToolStripMenuItem.Text = "Normal Note";
            // 
            // deleteNormalNoteToolStripMenuItem1
            // 
            this.deleteNormalNoteToolStripMenuItem1.Name = "deleteNormalNoteToolStripMenuItem1";
            this.deleteNormalNoteToolStripMenuItem1.Size = new System.Drawing.Size(332, 34);
            this.deleteNormalNoteToolStripMenuItem1.Text = "Delete";
            this.deleteNormalNoteToolStripMenuItem1.Click += new System.EventHandler(this.deleteNormalNoteToolStripMenuItem1_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(329, 6);
            // 
            // transformToHamonyNoteToolStripMenuItem
            // 
            this.transformToHamonyNoteToolStripMenuItem.Name = "transformToHamonyNoteToolStripMenuItem";
            this.transformToHamonyNoteToolStripMenuItem.Size = new System.Drawing.Size(332, 34);
            this.transformToHamonyNoteToolStripMenuItem.Text = "Transform to Hamony Note";
            this.transformToHamonyNoteToolStripMenuItem.Click += new System.EventHandler(this.transformToHamonyNoteToolStripMenuItem_Click);
            // 
            // SeqControl
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlDark;
            this.Controls.Add(this.panel_main);
            this.Controls.Add(this.panel_right);
            this.Controls.Add(this.panel_left);
            this.Controls.Add(this.panel_bottom);
            this.Controls.Add(this.panel_top);
            this.Font = new System.Drawing.Font(mainFont, 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "SeqControl";
            this.Size = new System.Drawing.Size(937, 625);
            this.panel_top.ResumeLayout(false);
            this.panel_top.PerformLayout();
            this.panel_main.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.headerPictureBox)).EndInit();
            this.panel_right.ResumeLayout(false);
            this.panel_vscrollback.ResumeLayout(false);
            this.panel_left.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.leftPictureBox)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel_bottom.ResumeLayout(false);
            this.panel_bottom.PerformLayout();
            this.panel_hscrollback.ResumeLayout(false);
            this.panel_hscrollback.PerformLayout();
            this.noteContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
