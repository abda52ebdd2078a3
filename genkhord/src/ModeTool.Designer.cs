namespace genkhord
{
    partial class ModeTool
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Controls.RectPianoControl tonicPianoControl;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージド リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ModeTool));
            this.label1 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.modesPictureBox = new System.Windows.Forms.PictureBox();
            this.tonicLabel = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.syncToMainCheckBox = new NoFocusCheckBox();
            this.seventhCheckBox = new NoFocusCheckBox();
            this.itvFifthCheckBox = new NoFocusCheckBox();
            this.tonicPianoControl = new genkhord.Controls.RectPianoControl();
            this.fifthCheckBox = new NoFocusCheckBox();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.modesPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Yu Gothic UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label1.ForeColor = System.Drawing.Color.Gray;
            this.label1.Location = new System.Drawing.Point(49, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(39, 17);
            this.label1.TabIndex = 1;
            this.label1.Text = "Tonic";
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this.modesPictureBox);
            this.panel1.Location = new System.Drawing.Point(0, 91);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(792, 371);
            this.panel1.TabIndex = 2;
            // 
            // modesPictureBox
            // 
            this.modesPictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.modesPictureBox.Location = new System.Drawing.Point(0, 0);
            this.modesPictureBox.Name = "modesPictureBox";
            this.modesPictureBox.Size = new System.Drawing.Size(792, 371);
            this.modesPictureBox.TabIndex = 0;
            this.modesPictureBox.TabStop = false;
            this.modesPictureBox.Paint += new System.Windows.Forms.PaintEventHandler(this.modesPictureBox_Paint);
            this.modesPictureBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.modesPictureBox_MouseDown);
            this.modesPictureBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this.modesPictureBox_MouseMove);
            this.modesPictureBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.modesPictureBox_MouseUp);
            // 
            // tonicLabel
            // 
            this.tonicLabel.AutoSize = true;
            this.tonicLabel.Font = new System.Drawing.Font("Yu Gothic UI", 34F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.tonicLabel.ForeColor = System.Drawing.Color.White;
            this.tonicLabel.Location = new System.Drawing.Point(-2, 26);
            this.tonicLabel.Name = "tonicLabel";
            this.tonicLabel.Size = new System.Drawing.Size(102, 62);
            this.tonicLabel.TabIndex = 3;
            this.tonicLabel.Text = "C♭";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Yu Gothic UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label2.ForeColor = System.Drawing.Color.Red;
            this.label2.Location = new System.Drawing.Point(288, 51);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(47, 15);
            this.label2.TabIndex = 5;
            this.label2.Text = "■Tonic";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Yu Gothic UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label3.ForeColor = System.Drawing.Color.DarkCyan;
            this.label3.Location = new System.Drawing.Point(288, 67);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(122, 15);
            this.label3.TabIndex = 6;
            this.label3.Text = "■Characteristic notes";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Yu Gothic UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label4.ForeColor = System.Drawing.Color.Gray;
            this.label4.Location = new System.Drawing.Point(606, 31);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(111, 15);
            this.label4.TabIndex = 8;
            this.label4.Text = "\ue0901-7  \ue093  Melody \ue15d";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Yu Gothic UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label5.ForeColor = System.Drawing.Color.Gray;
            this.label5.Location = new System.Drawing.Point(569, 50);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(140, 15);
            this.label5.TabIndex = 9;
            this.label5.Text = "Numpad 1-7  \ue093  Chord \ue15d";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Yu Gothic UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label6.ForeColor = System.Drawing.Color.Gray;
            this.label6.Location = new System.Drawing.Point(569, 6);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(114, 15);
            this.label6.TabIndex = 10;
            this.label6.Text = "Keyboard Shortcuts:";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Yu Gothic UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label7.ForeColor = System.Drawing.Color.Gray;
            this.label7.Location = new System.Drawing.Point(569, 70);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(139, 15);
            this.label7.TabIndex = 11;
            this.label7.Text = "Numpad 8-9  \ue093  Mode \ue174";
            // 
            // syncToMainCheckBox
            // 
            this.syncToMainCheckBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.syncToMainCheckBox.BackColor = System.Drawing.Color.DimGray;
            this.syncToMainCheckBox.FlatAppearance.BorderSize = 0;
            this.syncToMainCheckBox.FlatAppearance.CheckedBackColor = System.Drawing.Color.LightSkyBlue;
            this.syncToMainCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.syncToMainCheckBox.Font = new System.Drawing.Font("Yu Gothic UI", 12F);
            this.syncToMainCheckBox.ForeColor = System.Drawing.Color.Black;
            this.syncToMainCheckBox.Location = new System.Drawing.Point(0, 0);
            this.syncToMainCheckBox.Name = "syncToMainCheckBox";
            this.syncToMainCheckBox.Size = new System.Drawing.Size(43, 28);
            this.syncToMainCheckBox.TabIndex = 15;
            this.syncToMainCheckBox.Text = "⇄";
            this.syncToMainCheckBox.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.syncToMainCheckBox.UseVisualStyleBackColor = false;
            this.syncToMainCheckBox.CheckedChanged += new System.EventHandler(this.syncToMainCheckBox_CheckedChanged);
            // 
            // seventhCheckBox
            // 
            this.seventhCheckBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.seventhCheckBox.BackColor = System.Drawing.Color.DimGray;
            this.seventhCheckBox.FlatAppearance.BorderSize = 0;
            this.seventhCheckBox.FlatAppearance.CheckedBackColor = System.Drawing.Color.LightSkyBlue;
            this.seventhCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.seventhCheckBox.Font = new System.Drawing.Font("Yu Gothic UI", 10F);
            this.seventhCheckBox.ForeColor = System.Drawing.Color.Black;
            this.seventhCheckBox.Location = new System.Drawing.Point(721, 62);
            this.seventhCheckBox.Name = "seventhCheckBox";
            this.seventhCheckBox.Size = new System.Drawing.Size(69, 28);
            this.seventhCheckBox.TabIndex = 12;
            this.seventhCheckBox.Text = "7th";
            this.seventhCheckBox.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.seventhCheckBox.UseVisualStyleBackColor = false;
            this.seventhCheckBox.CheckedChanged += new System.EventHandler(this.seventhCheckBox_CheckedChanged);
            // 
            // itvFifthCheckBox
            // 
            this.itvFifthCheckBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.itvFifthCheckBox.BackColor = System.Drawing.Color.DimGray;
            this.itvFifthCheckBox.FlatAppearance.BorderSize = 0;
            this.itvFifthCheckBox.FlatAppearance.CheckedBackColor = System.Drawing.Color.LightSkyBlue;
            this.itvFifthCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.itvFifthCheckBox.Font = new System.Drawing.Font("Yu Gothic UI", 10F);
            this.itvFifthCheckBox.ForeColor = System.Drawing.Color.Black;
            this.itvFifthCheckBox.Location = new System.Drawing.Point(721, 32);
            this.itvFifthCheckBox.Name = "itvFifthCheckBox";
            this.itvFifthCheckBox.Size = new System.Drawing.Size(69, 28);
            this.itvFifthCheckBox.TabIndex = 7;
            this.itvFifthCheckBox.Text = "5th➡";
            this.itvFifthCheckBox.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.itvFifthCheckBox.UseVisualStyleBackColor = false;
            this.itvFifthCheckBox.CheckedChanged += new System.EventHandler(this.itvFifthCheckBox_CheckedChanged);
            // 
            // tonicPianoControl
            // 
            this.tonicPianoControl.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.tonicPianoControl.DisplayMode = genkhord.Controls.RectPianoControl.DisplayModes.Tonic;
            this.tonicPianoControl.FillPlayKey = false;
            this.tonicPianoControl.IsLatched = true;
            this.tonicPianoControl.KeyNumbers = 7;
            this.tonicPianoControl.Location = new System.Drawing.Point(91, 9);
            this.tonicPianoControl.Name = "tonicPianoControl";
            this.tonicPianoControl.PlayKey = -1;
            this.tonicPianoControl.Root = 0;
            this.tonicPianoControl.Size = new System.Drawing.Size(191, 76);
            this.tonicPianoControl.TabIndex = 0;
            this.tonicPianoControl.KeyChanged += new System.EventHandler(this.tonicPianoControl_KeyChanged);
            // 
            // fifthCheckBox
            // 
            this.fifthCheckBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.fifthCheckBox.BackColor = System.Drawing.Color.DimGray;
            this.fifthCheckBox.FlatAppearance.BorderSize = 0;
            this.fifthCheckBox.FlatAppearance.CheckedBackColor = System.Drawing.Color.LightSkyBlue;
            this.fifthCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.fifthCheckBox.Font = new System.Drawing.Font("Yu Gothic UI", 10F);
            this.fifthCheckBox.ForeColor = System.Drawing.Color.Black;
            this.fifthCheckBox.Location = new System.Drawing.Point(721, 2);
            this.fifthCheckBox.Name = "fifthCheckBox";
            this.fifthCheckBox.Size = new System.Drawing.Size(69, 28);
            this.fifthCheckBox.TabIndex = 4;
            this.fifthCheckBox.Text = "5th⬇";
            this.fifthCheckBox.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.fifthCheckBox.UseVisualStyleBackColor = false;
            this.fifthCheckBox.CheckedChanged += new System.EventHandler(this.fifthCheckBox_CheckedChanged);
            // 
            // ModeTool
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(792, 463);
            this.Controls.Add(this.syncToMainCheckBox);
            this.Controls.Add(this.seventhCheckBox);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.itvFifthCheckBox);
            this.Controls.Add(this.tonicPianoControl);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.fifthCheckBox);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tonicLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = "ModeTool";
            this.Text = "Mode Tool";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ModeTool_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ModeTool_FormClosed);
            this.Load += new System.EventHandler(this.ModeTool_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ModeTool_KeyDown);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ModeTool_KeyUp);
            this.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.ModeTool_PreviewKeyDown);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.modesPictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.PictureBox modesPictureBox;
        private System.Windows.Forms.Label tonicLabel;
        private NoFocusCheckBox fifthCheckBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private NoFocusCheckBox itvFifthCheckBox;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private NoFocusCheckBox seventhCheckBox;
        private NoFocusCheckBox syncToMainCheckBox;
    }
}
