namespace genkhord
{
    partial class Games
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Games));
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.start_button = new NoFocusButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.fclef_radioButton = new System.Windows.Forms.RadioButton();
            this.gclef_radioButton = new System.Windows.Forms.RadioButton();
            this.scales_radioButton = new System.Windows.Forms.RadioButton();
            this.chords_radioButton = new System.Windows.Forms.RadioButton();
            this.triads_radioButton = new System.Windows.Forms.RadioButton();
            this.intervals_radioButton = new System.Windows.Forms.RadioButton();
            this.blackKeys_radioButton = new System.Windows.Forms.RadioButton();
            this.whiteKeys_radioButton = new System.Windows.Forms.RadioButton();
            this.sharp_button = new NoFocusButton();
            this.flat_button = new NoFocusButton();
            this.referenceToneLabel = new System.Windows.Forms.Label();
            this.guideTone_checkBox = new NoFocusCheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Black;
            this.pictureBox1.Location = new System.Drawing.Point(0, 84);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(4);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(830, 537);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox1_Paint);
            this.pictureBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseDown);
            this.pictureBox1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseMove);
            this.pictureBox1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseUp);
            // 
            // start_button
            // 
            this.start_button.Cursor = System.Windows.Forms.Cursors.Hand;
            this.start_button.Font = new System.Drawing.Font("Yu Gothic UI", 14F);
            this.start_button.IsPressed = false;
            this.start_button.IsRepeatButton = false;
            this.start_button.Location = new System.Drawing.Point(698, 16);
            this.start_button.Margin = new System.Windows.Forms.Padding(4);
            this.start_button.Name = "start_button";
            this.start_button.PressStart = 0L;
            this.start_button.Size = new System.Drawing.Size(119, 60);
            this.start_button.TabIndex = 1;
            this.start_button.Text = "Start";
            this.start_button.UseVisualStyleBackColor = true;
            this.start_button.Click += new System.EventHandler(this.start_button_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.fclef_radioButton);
            this.groupBox1.Controls.Add(this.gclef_radioButton);
            this.groupBox1.Controls.Add(this.scales_radioButton);
            this.groupBox1.Controls.Add(this.chords_radioButton);
            this.groupBox1.Controls.Add(this.triads_radioButton);
            this.groupBox1.Controls.Add(this.intervals_radioButton);
            this.groupBox1.Controls.Add(this.blackKeys_radioButton);
            this.groupBox1.Controls.Add(this.whiteKeys_radioButton);
            this.groupBox1.Font = new System.Drawing.Font("Yu Gothic UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.groupBox1.ForeColor = System.Drawing.Color.DimGray;
            this.groupBox1.Location = new System.Drawing.Point(14, 0);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(4);
            this.groupBox1.Size = new System.Drawing.Size(512, 82);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Select your game mode";
            // 
            // fclef_radioButton
            // 
            this.fclef_radioButton.AutoSize = true;
            this.fclef_radioButton.ForeColor = System.Drawing.Color.Black;
            this.fclef_radioButton.Location = new System.Drawing.Point(104, 52);
            this.fclef_radioButton.Margin = new System.Windows.Forms.Padding(4);
            this.fclef_radioButton.Name = "fclef_radioButton";
            this.fclef_radioButton.Size = new System.Drawing.Size(63, 24);
            this.fclef_radioButton.TabIndex = 7;
            this.fclef_radioButton.Text = "F-clef";
            this.fclef_radioButton.UseVisualStyleBackColor = true;
            this.fclef_radioButton.CheckedChanged += new System.EventHandler(this.fclef_radioButton_CheckedChanged);
            // 
            // gclef_radioButton
            // 
            this.gclef_radioButton.AutoSize = true;
            this.gclef_radioButton.ForeColor = System.Drawing.Color.Black;
            this.gclef_radioButton.Location = new System.Drawing.Point(8, 52);
            this.gclef_radioButton.Margin = new System.Windows.Forms.Padding(4);
            this.gclef_radioButton.Name = "gclef_radioButton";
            this.gclef_radioButton.Size = new System.Drawing.Size(88, 24);
            this.gclef_radioButton.TabIndex = 6;
            this.gclef_radioButton.Text = "🎼G-clef";
            this.gclef_radioButton.UseVisualStyleBackColor = true;
            this.gclef_radioButton.CheckedChanged += new System.EventHandler(this.gclef_radioButton_CheckedChanged);
            // 
            // scales_radioButton
            // 
            this.scales_radioButton.AutoSize = true;
            this.scales_radioButton.ForeColor = System.Drawing.Color.Black;
            this.scales_radioButton.Location = new System.Drawing.Point(88, 24);
            this.scales_radioButton.Margin = new System.Windows.Forms.Padding(4);
            this.scales_radioButton.Name = "scales_radioButton";
            this.scales_radioButton.Size = new System.Drawing.Size(68, 24);
            this.scales_radioButton.TabIndex = 5;
            this.scales_radioButton.Text = "Scales";
            this.scales_radioButton.UseVisualStyleBackColor = true;
            this.scales_radioButton.CheckedChanged += new System.EventHandler(this.scalesRadioButton_CheckedChanged);
            // 
            // chords_radioButton
            // 
            this.chords_radioButton.AutoSize = true;
            this.chords_radioButton.ForeColor = System.Drawing.Color.Black;
            this.chords_radioButton.Location = new System.Drawing.Point(430, 24);
            this.chords_radioButton.Margin = new System.Windows.Forms.Padding(4);
            this.chords_radioButton.Name = "chords_radioButton";
            this.chords_radioButton.Size = new System.Drawing.Size(73, 24);
            this.chords_radioButton.TabIndex = 4;
            this.chords_radioButton.Text = "Chords";
            this.chords_radioButton.UseVisualStyleBackColor = true;
            this.chords_radioButton.CheckedChanged += new System.EventHandler(this.chords_radioButton_CheckedChanged);
            // 
            // triads_radioButton
            // 
            this.triads_radioButton.AutoSize = true;
            this.triads_radioButton.ForeColor = System.Drawing.Color.Black;
            this.triads_radioButton.Location = new System.Drawing.Point(357, 24);
            this.triads_radioButton.Margin = new System.Windows.Forms.Padding(4);
            this.triads_radioButton.Name = "triads_radioButton";
            this.triads_radioButton.Size = new System.Drawing.Size(65, 24);
            this.triads_radioButton.TabIndex = 3;
            this.triads_radioButton.Text = "Triads";
            this.triads_radioButton.UseVisualStyleBackColor = true;
            this.triads_radioButton.CheckedChanged += new System.EventHandler(this.triads_radioButton_CheckedChanged);
            // 
            // intervals_radioButton
            // 
            this.intervals_radioButton.AutoSize = true;
            this.intervals_radioButton.ForeColor = System.Drawing.Color.Black;
            this.intervals_radioButton.Location = new System.Drawing.Point(267, 25);
            this.intervals_radioButton.Margin = new System.Windows.Forms.Padding(4);
            this.intervals_radioButton.Name = "intervals_radioButton";
            this.intervals_radioButton.Size = new System.Drawing.Size(82, 24);
            this.intervals_radioButton.TabIndex = 2;
            this.intervals_radioButton.Text = "Intervals";
            this.intervals_radioButton.UseVisualStyleBackColor = true;
            this.intervals_radioButton.CheckedChanged += new System.EventHandler(this.intervals_radioButton_CheckedChanged);
            // 
            // blackKeys_radioButton
            // 
            this.blackKeys_radioButton.AutoSize = true;
            this.blackKeys_radioButton.ForeColor = System.Drawing.Color.Black;
            this.blackKeys_radioButton.Location = new System.Drawing.Point(164, 24);
            this.blackKeys_radioButton.Margin = new System.Windows.Forms.Padding(4);
            this.blackKeys_radioButton.Name = "blackKeys_radioButton";
            this.blackKeys_radioButton.Size = new System.Drawing.Size(95, 24);
            this.blackKeys_radioButton.TabIndex = 1;
            this.blackKeys_radioButton.Text = "Chromatic";
            this.blackKeys_radioButton.UseVisualStyleBackColor = true;
            this.blackKeys_radioButton.CheckedChanged += new System.EventHandler(this.blackKeys_radioButton_CheckedChanged);
            // 
            // whiteKeys_radioButton
            // 
            this.whiteKeys_radioButton.AutoSize = true;
            this.whiteKeys_radioButton.Checked = true;
            this.whiteKeys_radioButton.ForeColor = System.Drawing.Color.Black;
            this.whiteKeys_radioButton.Location = new System.Drawing.Point(8, 24);
            this.whiteKeys_radioButton.Margin = new System.Windows.Forms.Padding(4);
            this.whiteKeys_radioButton.Name = "whiteKeys_radioButton";
            this.whiteKeys_radioButton.Size = new System.Drawing.Size(72, 24);
            this.whiteKeys_radioButton.TabIndex = 0;
            this.whiteKeys_radioButton.TabStop = true;
            this.whiteKeys_radioButton.Text = "Whites";
            this.whiteKeys_radioButton.UseVisualStyleBackColor = true;
            this.whiteKeys_radioButton.CheckedChanged += new System.EventHandler(this.whiteKeys_radioButton_CheckedChanged);
            // 
            // sharp_button
            // 
            this.sharp_button.Cursor = System.Windows.Forms.Cursors.Hand;
            this.sharp_button.Font = new System.Drawing.Font("Yu Gothic UI", 9F);
            this.sharp_button.IsPressed = false;
            this.sharp_button.IsRepeatButton = false;
            this.sharp_button.Location = new System.Drawing.Point(561, 52);
            this.sharp_button.Name = "sharp_button";
            this.sharp_button.PressStart = 0L;
            this.sharp_button.Size = new System.Drawing.Size(24, 24);
            this.sharp_button.TabIndex = 3;
            this.sharp_button.Text = "♯";
            this.sharp_button.UseVisualStyleBackColor = true;
            this.sharp_button.Click += new System.EventHandler(this.sharp_button_Click);
            // 
            // flat_button
            // 
            this.flat_button.Cursor = System.Windows.Forms.Cursors.Hand;
            this.flat_button.Font = new System.Drawing.Font("Yu Gothic UI", 9F);
            this.flat_button.IsPressed = false;
            this.flat_button.IsRepeatButton = false;
            this.flat_button.Location = new System.Drawing.Point(537, 52);
            this.flat_button.Name = "flat_button";
            this.flat_button.PressStart = 0L;
            this.flat_button.Size = new System.Drawing.Size(24, 24);
            this.flat_button.TabIndex = 4;
            this.flat_button.Text = "♭";
            this.flat_button.UseVisualStyleBackColor = true;
            this.flat_button.Click += new System.EventHandler(this.flat_button_Click);
            // 
            // referenceToneLabel
            // 
            this.referenceToneLabel.BackColor = System.Drawing.Color.Black;
            this.referenceToneLabel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.referenceToneLabel.Font = new System.Drawing.Font("Yu Gothic UI", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.referenceToneLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.referenceToneLabel.Location = new System.Drawing.Point(587, 51);
            this.referenceToneLabel.Name = "referenceToneLabel";
            this.referenceToneLabel.Size = new System.Drawing.Size(100, 25);
            this.referenceToneLabel.TabIndex = 5;
            this.referenceToneLabel.Text = "Random";
            this.referenceToneLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.referenceToneLabel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.referenceToneLabel_MouseDown);
            // 
            // guideTone_checkBox
            // 
            this.guideTone_checkBox.AutoSize = true;
            this.guideTone_checkBox.Checked = true;
            this.guideTone_checkBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.guideTone_checkBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.guideTone_checkBox.Font = new System.Drawing.Font("Yu Gothic UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.guideTone_checkBox.Location = new System.Drawing.Point(537, 16);
            this.guideTone_checkBox.Name = "guideTone_checkBox";
            this.guideTone_checkBox.Size = new System.Drawing.Size(102, 24);
            this.guideTone_checkBox.TabIndex = 6;
            this.guideTone_checkBox.Text = "Guide Tone";
            this.guideTone_checkBox.UseVisualStyleBackColor = true;
            // 
            // Games
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(830, 621);
            this.Controls.Add(this.guideTone_checkBox);
            this.Controls.Add(this.flat_button);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.referenceToneLabel);
            this.Controls.Add(this.start_button);
            this.Controls.Add(this.sharp_button);
            this.Controls.Add(this.pictureBox1);
            this.Font = new System.Drawing.Font("Yu Gothic UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.Name = "Games";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "🎮";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Games_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Games_FormClosed);
            this.Load += new System.EventHandler(this.Games_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton triads_radioButton;
        private System.Windows.Forms.RadioButton intervals_radioButton;
        private System.Windows.Forms.RadioButton blackKeys_radioButton;
        private System.Windows.Forms.RadioButton whiteKeys_radioButton;
        private System.Windows.Forms.RadioButton chords_radioButton;
        private NoFocusButton start_button;
        private System.Windows.Forms.Label referenceToneLabel;
        private NoFocusButton sharp_button;
        private NoFocusButton flat_button;
        private System.Windows.Forms.RadioButton scales_radioButton;
        private System.Windows.Forms.RadioButton gclef_radioButton;
        private System.Windows.Forms.RadioButton fclef_radioButton;
        private NoFocusCheckBox guideTone_checkBox;
    }
}
