namespace genkhord
{
    partial class ScaleTool
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.tonicLabel = new System.Windows.Forms.Label();
            this.tonicPianoControl = new genkhord.Controls.RectPianoControl();
            this.seventhCheckBox = new NoFocusCheckBox();
            this.syncToMainCheckBox = new NoFocusCheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.scalesPictureBox = new System.Windows.Forms.PictureBox();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.scalesPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // tonicLabel
            // 
            this.tonicLabel.AutoSize = true;
            this.tonicLabel.Font = new System.Drawing.Font("Yu Gothic UI", 34F, System.Drawing.FontStyle.Bold);
            this.tonicLabel.ForeColor = System.Drawing.Color.White;
            this.tonicLabel.Location = new System.Drawing.Point(-2, 20);
            this.tonicLabel.Name = "tonicLabel";
            // 
            // tonicPianoControl
            // 
            this.tonicPianoControl.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.tonicPianoControl.DisplayMode = genkhord.Controls.RectPianoControl.DisplayModes.Tonic;
            this.tonicPianoControl.Location = new System.Drawing.Point(130, 9);
            this.tonicPianoControl.Name = "tonicPianoControl";
            this.tonicPianoControl.Size = new System.Drawing.Size(191, 76);
            this.tonicPianoControl.TabIndex = 0;
            this.tonicPianoControl.KeyChanged += new System.EventHandler(this.tonicPianoControl_KeyChanged);
            // 
            // seventhCheckBox
            // 
            this.seventhCheckBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.seventhCheckBox.BackColor = System.Drawing.Color.DimGray;
            this.seventhCheckBox.FlatAppearance.BorderSize = 0;
            this.seventhCheckBox.FlatAppearance.CheckedBackColor = System.Drawing.Color.LightSkyBlue;
            this.seventhCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.seventhCheckBox.Location = new System.Drawing.Point(651, 57);
            this.seventhCheckBox.Name = "seventhCheckBox";
            this.seventhCheckBox.Size = new System.Drawing.Size(69, 28);
            this.seventhCheckBox.Text = "7th";
            this.seventhCheckBox.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.seventhCheckBox.CheckedChanged += new System.EventHandler(this.seventhCheckBox_CheckedChanged);
            // 
            // syncToMainCheckBox
            // 
            this.syncToMainCheckBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.syncToMainCheckBox.BackColor = System.Drawing.Color.DimGray;
            this.syncToMainCheckBox.FlatAppearance.BorderSize = 0;
            this.syncToMainCheckBox.FlatAppearance.CheckedBackColor = System.Drawing.Color.LightSkyBlue;
            this.syncToMainCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.syncToMainCheckBox.Location = new System.Drawing.Point(0, 0);
            this.syncToMainCheckBox.Name = "syncToMainCheckBox";
            this.syncToMainCheckBox.Size = new System.Drawing.Size(43, 28);
            this.syncToMainCheckBox.Text = "⇄";
            this.syncToMainCheckBox.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.syncToMainCheckBox.CheckedChanged += new System.EventHandler(this.syncToMainCheckBox_CheckedChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.scalesPictureBox);
            this.panel1.Location = new System.Drawing.Point(0, 91);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(722, 221);
            // 
            // scalesPictureBox
            // 
            this.scalesPictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scalesPictureBox.Name = "scalesPictureBox";
            this.scalesPictureBox.TabStop = false;
            this.scalesPictureBox.Paint += new System.Windows.Forms.PaintEventHandler(this.scalesPictureBox_Paint);
            this.scalesPictureBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.scalesPictureBox_MouseDown);
            this.scalesPictureBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.scalesPictureBox_MouseUp);
            // 
            // ScaleTool
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(722, 312);
            this.Controls.Add(this.syncToMainCheckBox);
            this.Controls.Add(this.seventhCheckBox);
            this.Controls.Add(this.tonicPianoControl);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.tonicLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "ScaleTool";
            this.Text = "Scale Tool";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ScaleTool_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ScaleTool_FormClosed);
            this.Load += new System.EventHandler(this.ScaleTool_Load);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.scalesPictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label tonicLabel;
        private Controls.RectPianoControl tonicPianoControl;
        private NoFocusCheckBox seventhCheckBox;
        private NoFocusCheckBox syncToMainCheckBox;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.PictureBox scalesPictureBox;
    }
}
