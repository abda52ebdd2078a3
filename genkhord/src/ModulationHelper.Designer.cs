namespace genkhord
{
    partial class ModulationHelper
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージド リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ModulationHelper));
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.Semitone_toolStripButton = new System.Windows.Forms.ToolStripButton();
            this.Parallel_toolStripButton = new System.Windows.Forms.ToolStripButton();
            this.MajorMinor_toolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.Chord_toolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripContainer1
            // 
            this.toolStripContainer1.BottomToolStripPanelVisible = false;
            // 
            // toolStripContainer1.ContentPanel
            // 
            this.toolStripContainer1.ContentPanel.Controls.Add(this.pictureBox1);
            this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(746, 578);
            this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripContainer1.LeftToolStripPanelVisible = false;
            this.toolStripContainer1.Location = new System.Drawing.Point(0, 0);
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.RightToolStripPanelVisible = false;
            this.toolStripContainer1.Size = new System.Drawing.Size(746, 603);
            this.toolStripContainer1.TabIndex = 0;
            this.toolStripContainer1.Text = "toolStripContainer1";
            // 
            // toolStripContainer1.TopToolStripPanel
            // 
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStrip1);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Black;
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(746, 578);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.SizeChanged += new System.EventHandler(this.pictureBox1_SizeChanged);
            this.pictureBox1.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox1_Paint);
            this.pictureBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseDown);
            this.pictureBox1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseUp);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1,
            this.Semitone_toolStripButton,
            this.Parallel_toolStripButton,
            this.MajorMinor_toolStripButton,
            this.toolStripSeparator1,
            this.toolStripLabel2,
            this.Chord_toolStripButton});
            this.toolStrip1.Location = new System.Drawing.Point(3, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.ShowItemToolTips = false;
            this.toolStrip1.Size = new System.Drawing.Size(396, 25);
            this.toolStrip1.TabIndex = 0;
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.ForeColor = System.Drawing.Color.Gray;
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(34, 22);
            this.toolStripLabel1.Text = "Key:";
            // 
            // Semitone_toolStripButton
            // 
            this.Semitone_toolStripButton.AutoSize = false;
            this.Semitone_toolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.Semitone_toolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("Semitone_toolStripButton.Image")));
            this.Semitone_toolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Semitone_toolStripButton.Name = "Semitone_toolStripButton";
            this.Semitone_toolStripButton.Size = new System.Drawing.Size(80, 22);
            this.Semitone_toolStripButton.Text = "Semitone";
            this.Semitone_toolStripButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.Semitone_toolStripButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Semitone_toolStripButton_MouseDown);
            // 
            // Parallel_toolStripButton
            // 
            this.Parallel_toolStripButton.AutoSize = false;
            this.Parallel_toolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.Parallel_toolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("Parallel_toolStripButton.Image")));
            this.Parallel_toolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Parallel_toolStripButton.Name = "Parallel_toolStripButton";
            this.Parallel_toolStripButton.Size = new System.Drawing.Size(78, 22);
            this.Parallel_toolStripButton.Text = "Parallel";
            this.Parallel_toolStripButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.Parallel_toolStripButton.ToolTipText = "Parallel/Relative";
            this.Parallel_toolStripButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Parallel_toolStripButton_MouseDown);
            // 
            // MajorMinor_toolStripButton
            // 
            this.MajorMinor_toolStripButton.AutoSize = false;
            this.MajorMinor_toolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.MajorMinor_toolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("MajorMinor_toolStripButton.Image")));
            this.MajorMinor_toolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.MajorMinor_toolStripButton.Name = "MajorMinor_toolStripButton";
            this.MajorMinor_toolStripButton.Size = new System.Drawing.Size(78, 22);
            this.MajorMinor_toolStripButton.Text = "Major/minor";
            this.MajorMinor_toolStripButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.MajorMinor_toolStripButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MajorMinor_toolStripButton_MouseDown);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.ForeColor = System.Drawing.Color.Gray;
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new System.Drawing.Size(50, 22);
            this.toolStripLabel2.Text = "Chord:";
            // 
            // Chord_toolStripButton
            // 
            this.Chord_toolStripButton.AutoSize = false;
            this.Chord_toolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.Chord_toolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("Chord_toolStripButton.Image")));
            this.Chord_toolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Chord_toolStripButton.Name = "Chord_toolStripButton";
            this.Chord_toolStripButton.Size = new System.Drawing.Size(80, 22);
            this.Chord_toolStripButton.Text = "Semitone";
            this.Chord_toolStripButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.Chord_toolStripButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Chord_toolStripButton_MouseDown);
            // 
            // ModulationHelper
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(746, 603);
            this.Controls.Add(this.toolStripContainer1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ModulationHelper";
            this.Text = "Modulation Tool";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ModulationHelper_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ModulationHelper_FormClosed);
            this.Load += new System.EventHandler(this.ModulationHelper_Load);
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ToolStripContainer toolStripContainer1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton Semitone_toolStripButton;
        private System.Windows.Forms.ToolStripButton MajorMinor_toolStripButton;
        private System.Windows.Forms.ToolStripButton Parallel_toolStripButton;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripLabel toolStripLabel2;
        private System.Windows.Forms.ToolStripButton Chord_toolStripButton;
    }
}
