using System;
using System.Windows.Forms;
namespace genkhord
{
    partial class Graph
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージリソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Graph));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.chordToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.diatonicChordsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.diatonicFourNoteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.allMMChordsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.allM7m7ChordsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.circleOfFifthsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mouseLeftButtonClickPlayAndFixToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mouseMiddleButtonRemoveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mouseRightButtonClickPlayAndReleaseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Black;
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(624, 612);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.SizeChanged += new System.EventHandler(this.pictureBox1_SizeChanged);
            this.pictureBox1.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox1_Paint);
            this.pictureBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseDown);
            this.pictureBox1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseMove);
            this.pictureBox1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseUp);
            // 
            // timer1
            // 
            this.timer1.Interval = 30;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // toolStripContainer1
            // 
            this.toolStripContainer1.BottomToolStripPanelVisible = false;
            // 
            // toolStripContainer1.ContentPanel
            // 
            this.toolStripContainer1.ContentPanel.Controls.Add(this.pictureBox1);
            this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(624, 612);
            this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripContainer1.LeftToolStripPanelVisible = false;
            this.toolStripContainer1.Location = new System.Drawing.Point(0, 0);
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.RightToolStripPanelVisible = false;
            this.toolStripContainer1.Size = new System.Drawing.Size(624, 636);
            this.toolStripContainer1.TabIndex = 1;
            this.toolStripContainer1.Text = "toolStripContainer1";
            // 
            // toolStripContainer1.TopToolStripPanel
            // 
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.menuStrip1);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.chordToolStripMenuItem,
            this.circleOfFifthsToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(624, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // chordToolStripMenuItem
            // 
            this.chordToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.diatonicChordsToolStripMenuItem,
            this.diatonicFourNoteToolStripMenuItem,
            this.toolStripSeparator1,
            this.allMMChordsToolStripMenuItem,
            this.allM7m7ChordsToolStripMenuItem});
            this.chordToolStripMenuItem.Name = "chordToolStripMenuItem";
            this.chordToolStripMenuItem.Size = new System.Drawing.Size(51, 20);
            this.chordToolStripMenuItem.Text = "Chord";
            // 
            // diatonicChordsToolStripMenuItem
            // 
            this.diatonicChordsToolStripMenuItem.Name = "diatonicChordsToolStripMenuItem";
            this.diatonicChordsToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.diatonicChordsToolStripMenuItem.Text = "Diatonic Triads";
            this.diatonicChordsToolStripMenuItem.Click += new System.EventHandler(this.diatonicChordsToolStripMenuItem_Click);
            // 
            // diatonicFourNoteToolStripMenuItem
            // 
            this.diatonicFourNoteToolStripMenuItem.Name = "diatonicFourNoteToolStripMenuItem";
            this.diatonicFourNoteToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.diatonicFourNoteToolStripMenuItem.Text = "Diatonic Four Note";
            this.diatonicFourNoteToolStripMenuItem.Click += new System.EventHandler(this.diatonicFourNoteToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(171, 6);
            // 
            // allMMChordsToolStripMenuItem
            // 
            this.allMMChordsToolStripMenuItem.Name = "allMMChordsToolStripMenuItem";
            this.allMMChordsToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.allMMChordsToolStripMenuItem.Text = "All M/m Chords";
            this.allMMChordsToolStripMenuItem.Click += new System.EventHandler(this.allMMChordsToolStripMenuItem_Click);
            // 
            // allM7m7ChordsToolStripMenuItem
            // 
            this.allM7m7ChordsToolStripMenuItem.Name = "allM7m7ChordsToolStripMenuItem";
            this.allM7m7ChordsToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.allM7m7ChordsToolStripMenuItem.Text = "All M7/m7 Chords";
            this.allM7m7ChordsToolStripMenuItem.Click += new System.EventHandler(this.allM7m7ChordsToolStripMenuItem_Click);
            // 
            // circleOfFifthsToolStripMenuItem
            // 
            this.circleOfFifthsToolStripMenuItem.Name = "circleOfFifthsToolStripMenuItem";
            this.circleOfFifthsToolStripMenuItem.Size = new System.Drawing.Size(45, 20);
            this.circleOfFifthsToolStripMenuItem.Text = "Clear";
            this.circleOfFifthsToolStripMenuItem.Click += new System.EventHandler(this.circleOfFifthsToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mouseLeftButtonClickPlayAndFixToolStripMenuItem,
            this.mouseMiddleButtonRemoveToolStripMenuItem,
            this.mouseRightButtonClickPlayAndReleaseToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.helpToolStripMenuItem.Text = "Help";
            // 
            // mouseLeftButtonClickPlayAndFixToolStripMenuItem
            // 
            this.mouseLeftButtonClickPlayAndFixToolStripMenuItem.Enabled = false;
            this.mouseLeftButtonClickPlayAndFixToolStripMenuItem.Name = "mouseLeftButtonClickPlayAndFixToolStripMenuItem";
            this.mouseLeftButtonClickPlayAndFixToolStripMenuItem.Size = new System.Drawing.Size(313, 22);
            this.mouseLeftButtonClickPlayAndFixToolStripMenuItem.Text = "Mouse Left Button Click ➔ Play and Fix";
            // 
            // mouseMiddleButtonRemoveToolStripMenuItem
            // 
            this.mouseMiddleButtonRemoveToolStripMenuItem.Enabled = false;
            this.mouseMiddleButtonRemoveToolStripMenuItem.Name = "mouseMiddleButtonRemoveToolStripMenuItem";
            this.mouseMiddleButtonRemoveToolStripMenuItem.Size = new System.Drawing.Size(313, 22);
            this.mouseMiddleButtonRemoveToolStripMenuItem.Text = "Mouse Middle Button Click ➡ Remove";
            // 
            // mouseRightButtonClickPlayAndReleaseToolStripMenuItem
            // 
            this.mouseRightButtonClickPlayAndReleaseToolStripMenuItem.Enabled = false;
            this.mouseRightButtonClickPlayAndReleaseToolStripMenuItem.Name = "mouseRightButtonClickPlayAndReleaseToolStripMenuItem";
            this.mouseRightButtonClickPlayAndReleaseToolStripMenuItem.Size = new System.Drawing.Size(313, 22);
            this.mouseRightButtonClickPlayAndReleaseToolStripMenuItem.Text = "Mouse Right Button Click ➔ Play and Release";
            // 
            // Graph
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(624, 636);
            this.Controls.Add(this.toolStripContainer1);
            this.DoubleBuffered = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Graph";
            this.Text = "Graph Tool";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Graph_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Graph_FormClosed);
            this.Load += new System.EventHandler(this.Graph_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.PictureBox pictureBox1;
        private Timer timer1;
        private ToolStripContainer toolStripContainer1;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem circleOfFifthsToolStripMenuItem;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ToolStripMenuItem mouseMiddleButtonRemoveToolStripMenuItem;
        private ToolStripMenuItem chordToolStripMenuItem;
        private ToolStripMenuItem diatonicChordsToolStripMenuItem;
        private ToolStripMenuItem diatonicFourNoteToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem allMMChordsToolStripMenuItem;
        private ToolStripMenuItem allM7m7ChordsToolStripMenuItem;
        private ToolStripMenuItem mouseLeftButtonClickPlayAndFixToolStripMenuItem;
        private ToolStripMenuItem mouseRightButtonClickPlayAndReleaseToolStripMenuItem;
    }
}
