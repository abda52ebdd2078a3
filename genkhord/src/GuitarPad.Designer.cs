namespace genkhord
{
    partial class GuitarPad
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
            this.capoCheckBox = new System.Windows.Forms.CheckBox();
            this.capoFretUpDown = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.capoFretUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // capoCheckBox
            // 
            this.capoCheckBox.AutoSize = true;
            this.capoCheckBox.ForeColor = System.Drawing.Color.White;
            this.capoCheckBox.Location = new System.Drawing.Point(12, 12);
            this.capoCheckBox.Name = "capoCheckBox";
            this.capoCheckBox.TabIndex = 0;
            this.capoCheckBox.Text = "Capo";
            this.capoCheckBox.CheckedChanged += new System.EventHandler(this.capoCheckBox_CheckedChanged);
            // 
            // capoFretUpDown
            // 
            this.capoFretUpDown.Location = new System.Drawing.Point(90, 10);
            this.capoFretUpDown.Maximum = new decimal(new int[] { 12, 0, 0, 0 });
            this.capoFretUpDown.Name = "capoFretUpDown";
            this.capoFretUpDown.Size = new System.Drawing.Size(50, 23);
            this.capoFretUpDown.TabIndex = 1;
            this.capoFretUpDown.ValueChanged += new System.EventHandler(this.capoFretUpDown_ValueChanged);
            // 
            // GuitarPad
            // 
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(300, 200);
            this.Controls.Add(this.capoCheckBox);
            this.Controls.Add(this.capoFretUpDown);
            this.Name = "GuitarPad";
            this.Text = "Guitar Chords Book";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.GuitarPad_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.GuitarPad_FormClosed);
            this.Load += new System.EventHandler(this.GuitarPad_Load);
            ((System.ComponentModel.ISupportInitialize)(this.capoFretUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.CheckBox capoCheckBox;
        private System.Windows.Forms.NumericUpDown capoFretUpDown;
    }
}
