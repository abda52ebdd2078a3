namespace genkhord
{
    partial class ChordProgressionWindow
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private Controls.TextPadControl textPadControl1;
        private NoFocusButton play_button;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private VirtualTreeView.VirtualTreeView vtv;
        private System.Windows.Forms.Panel headerPanel;
        private NoFocusButton filterButton;
        private System.Windows.Forms.TextBox searchTextBox;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.PictureBox MIDI_pictureBox;
        private System.Windows.Forms.ToolTip toolTip1;
        private VirtualTreeView.VirtualTreeView vtv2;
        private System.Windows.Forms.Label waterMarkLabel;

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

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            VirtualTreeView.VirtualTreeColumn virtualTreeColumn1 = new VirtualTreeView.VirtualTreeColumn();
            VirtualTreeView.VirtualTreeColumn virtualTreeColumn2 = new VirtualTreeView.VirtualTreeColumn();
            VirtualTreeView.VirtualTreeColumn virtualTreeColumn3 = new VirtualTreeView.VirtualTreeColumn();
            VirtualTreeView.MiscOptionHelper miscOptionHelper1 = new VirtualTreeView.MiscOptionHelper();
            VirtualTreeView.PaintOptionHelper paintOptionHelper1 = new VirtualTreeView.PaintOptionHelper();
            VirtualTreeView.VirtualTreeColumn virtualTreeColumn4 = new VirtualTreeView.VirtualTreeColumn();
            VirtualTreeView.VirtualTreeColumn virtualTreeColumn5 = new VirtualTreeView.VirtualTreeColumn();
            VirtualTreeView.VirtualTreeColumn virtualTreeColumn6 = new VirtualTreeView.VirtualTreeColumn();
            VirtualTreeView.VirtualTreeColumn virtualTreeColumn7 = new VirtualTreeView.VirtualTreeColumn();
            VirtualTreeView.MiscOptionHelper miscOptionHelper2 = new VirtualTreeView.MiscOptionHelper();
            VirtualTreeView.PaintOptionHelper paintOptionHelper2 = new VirtualTreeView.PaintOptionHelper();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChordProgressionWindow));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.vtv = new VirtualTreeView.VirtualTreeView();
            this.headerPanel = new System.Windows.Forms.Panel();
            this.searchTextBox = new System.Windows.Forms.TextBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.filterButton = new genkhord.NoFocusButton();
            this.vtv2 = new VirtualTreeView.VirtualTreeView();
            this.textPadControl1 = new genkhord.Controls.TextPadControl();
            this.panel2 = new System.Windows.Forms.Panel();
            this.play_button = new genkhord.NoFocusButton();
            this.MIDI_pictureBox = new System.Windows.Forms.PictureBox();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.waterMarkLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.headerPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MIDI_pictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Margin = new System.Windows.Forms.Padding(2);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.vtv);
            this.splitContainer1.Panel1.Controls.Add(this.headerPanel);
            this.splitContainer1.Panel1.Controls.Add(this.vtv2);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.textPadControl1);
            this.splitContainer1.Panel2.Controls.Add(this.panel2);
            this.splitContainer1.Size = new System.Drawing.Size(1003, 918);
            this.splitContainer1.SplitterDistance = 783;
            this.splitContainer1.TabIndex = 0;
            // 
            // vtv
            // 
            this.vtv.Back2Color = System.Drawing.Color.White;
            this.vtv.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.vtv.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.vtv.ButtonStyle = VirtualTreeView.ButtonStyle.Simple;
            this.vtv.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vtv.Font = new System.Drawing.Font("Yu Gothic UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.vtv.ForeColor = System.Drawing.Color.Black;
            this.vtv.Header.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            virtualTreeColumn1.Alignment = System.Drawing.StringAlignment.Near;
            virtualTreeColumn1.CaptionAlignment = System.Drawing.StringAlignment.Near;
            virtualTreeColumn1.CaptionLineAlignment = System.Drawing.StringAlignment.Center;
            virtualTreeColumn1.LineAlignment = System.Drawing.StringAlignment.Center;
            virtualTreeColumn1.Name = "名前";
            virtualTreeColumn1.Width = 150;
            virtualTreeColumn2.Alignment = System.Drawing.StringAlignment.Near;
            virtualTreeColumn2.CaptionAlignment = System.Drawing.StringAlignment.Near;
            virtualTreeColumn2.CaptionLineAlignment = System.Drawing.StringAlignment.Center;
            virtualTreeColumn2.LineAlignment = System.Drawing.StringAlignment.Center;
            virtualTreeColumn2.Name = "コード進行(C/Am)";
            virtualTreeColumn2.Width = 160;
            virtualTreeColumn3.Alignment = System.Drawing.StringAlignment.Near;
            virtualTreeColumn3.CaptionAlignment = System.Drawing.StringAlignment.Near;
            virtualTreeColumn3.CaptionLineAlignment = System.Drawing.StringAlignment.Center;
            virtualTreeColumn3.LineAlignment = System.Drawing.StringAlignment.Center;
            virtualTreeColumn3.Name = "解説";
            virtualTreeColumn3.Width = 900;
            this.vtv.Header.Columns.Add(virtualTreeColumn1);
            this.vtv.Header.Columns.Add(virtualTreeColumn2);
            this.vtv.Header.Columns.Add(virtualTreeColumn3);
            this.vtv.Header.Font = new System.Drawing.Font("Yu Gothic UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.vtv.Header.ForeColor = System.Drawing.Color.Black;
            this.vtv.Header.Height = 16;
            this.vtv.Header.Visible = true;
            this.vtv.LineColor = System.Drawing.Color.Silver;
            this.vtv.LineWidth = 1F;
            this.vtv.Location = new System.Drawing.Point(0, 28);
            this.vtv.Name = "vtv";
            miscOptionHelper1.Editable = false;
            miscOptionHelper1.MultiSelect = false;
            this.vtv.Options.Misc = miscOptionHelper1;
            paintOptionHelper1.Back2Color = true;
            paintOptionHelper1.FullVertGridLines = true;
            paintOptionHelper1.ShowButtons = true;
            paintOptionHelper1.ShowHorzGridLines = true;
            this.vtv.Options.Paint = paintOptionHelper1;
            this.vtv.ShowHint = false;
            this.vtv.Size = new System.Drawing.Size(662, 755);
            this.vtv.TabIndex = 1;
            this.vtv.OnGetNodeCellText += new VirtualTreeView.GetNodeCellText(this.virtualTreeView1_OnGetNodeCellText);
            this.vtv.OnPaintText += new VirtualTreeView.NodePaintText(this.virtualTreeView1_OnPaintText);
            this.vtv.OnBeforeCellPaint += new VirtualTreeView.BeforeCellPaint(this.virtualTreeView1_OnBeforeCellPaint);
            this.vtv.OnFilterNode += new VirtualTreeView.FilterNode(this.vtv_OnFilterNode);
            this.vtv.MouseDown += new System.Windows.Forms.MouseEventHandler(this.virtualTreeView1_MouseDown);
            // 
            // headerPanel
            // 
            this.headerPanel.Controls.Add(this.searchTextBox);
            this.headerPanel.Controls.Add(this.pictureBox1);
            this.headerPanel.Controls.Add(this.filterButton);
            this.headerPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.headerPanel.Location = new System.Drawing.Point(0, 0);
            this.headerPanel.Name = "headerPanel";
            this.headerPanel.Size = new System.Drawing.Size(662, 28);
            this.headerPanel.TabIndex = 2;
            // 
            // searchTextBox
            // 
            this.searchTextBox.BackColor = System.Drawing.Color.White;
            this.searchTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.searchTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.searchTextBox.Font = new System.Drawing.Font("Yu Gothic UI", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.searchTextBox.ForeColor = System.Drawing.Color.Black;
            this.searchTextBox.Location = new System.Drawing.Point(29, 0);
            this.searchTextBox.Multiline = true;
            this.searchTextBox.Name = "searchTextBox";
            this.searchTextBox.Size = new System.Drawing.Size(618, 28);
            this.searchTextBox.TabIndex = 5;
            this.searchTextBox.TextChanged += new System.EventHandler(this.searchTextBox_TextChanged);
            this.searchTextBox.Enter += new System.EventHandler(this.searchTextBox_Enter);
            this.searchTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.searchTextBox_KeyDown);
            this.searchTextBox.Leave += new System.EventHandler(this.searchTextBox_Leave);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.White;
            this.pictureBox1.BackgroundImage = Properties.Resources.finder;
            this.pictureBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Left;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(29, 28);
            this.pictureBox1.TabIndex = 6;
            this.pictureBox1.TabStop = false;
            // 
            // filterButton
            // 
            this.filterButton.BackColor = System.Drawing.SystemColors.Control;
            this.filterButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.filterButton.Dock = System.Windows.Forms.DockStyle.Right;
            this.filterButton.FlatAppearance.BorderSize = 0;
            this.filterButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.filterButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Silver;
            this.filterButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.filterButton.Font = new System.Drawing.Font("Yu Gothic UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.filterButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.filterButton.Location = new System.Drawing.Point(647, 0);
            this.filterButton.Name = "filterButton";
            this.filterButton.Size = new System.Drawing.Size(15, 28);
            this.filterButton.TabIndex = 4;
            this.filterButton.Text = "❌";
            this.filterButton.UseVisualStyleBackColor = false;
            this.filterButton.Click += new System.EventHandler(this.filterButton_Click);
            // 
            // vtv2
            // 
            this.vtv2.Back2Color = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(229)))), ((int)(((byte)(229)))));
            this.vtv2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.vtv2.ButtonStyle = VirtualTreeView.ButtonStyle.Simple;
            this.vtv2.Dock = System.Windows.Forms.DockStyle.Right;
            this.vtv2.Font = new System.Drawing.Font("Yu Gothic UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.vtv2.Header.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            virtualTreeColumn4.Alignment = System.Drawing.StringAlignment.Near;
            virtualTreeColumn4.CaptionAlignment = System.Drawing.StringAlignment.Near;
            virtualTreeColumn4.CaptionLineAlignment = System.Drawing.StringAlignment.Center;
            virtualTreeColumn4.LineAlignment = System.Drawing.StringAlignment.Center;
            virtualTreeColumn4.Name = "類似度";
            virtualTreeColumn4.Width = 40;
            virtualTreeColumn5.Alignment = System.Drawing.StringAlignment.Near;
            virtualTreeColumn5.CaptionAlignment = System.Drawing.StringAlignment.Near;
            virtualTreeColumn5.CaptionLineAlignment = System.Drawing.StringAlignment.Center;
            virtualTreeColumn5.LineAlignment = System.Drawing.StringAlignment.Center;
            virtualTreeColumn5.Name = "ジャンル";
            virtualTreeColumn5.Width = 70;
            virtualTreeColumn6.Alignment = System.Drawing.StringAlignment.Near;
            virtualTreeColumn6.CaptionAlignment = System.Drawing.StringAlignment.Near;
            virtualTreeColumn6.CaptionLineAlignment = System.Drawing.StringAlignment.Center;
            virtualTreeColumn6.LineAlignment = System.Drawing.StringAlignment.Center;
            virtualTreeColumn6.Name = "名前";
            virtualTreeColumn6.Width = 120;
            virtualTreeColumn7.Alignment = System.Drawing.StringAlignment.Near;
            virtualTreeColumn7.CaptionAlignment = System.Drawing.StringAlignment.Near;
            virtualTreeColumn7.CaptionLineAlignment = System.Drawing.StringAlignment.Center;
            virtualTreeColumn7.LineAlignment = System.Drawing.StringAlignment.Center;
            virtualTreeColumn7.Name = "説明";
            virtualTreeColumn7.Width = 120;
            this.vtv2.Header.Columns.Add(virtualTreeColumn4);
            this.vtv2.Header.Columns.Add(virtualTreeColumn5);
            this.vtv2.Header.Columns.Add(virtualTreeColumn6);
            this.vtv2.Header.Columns.Add(virtualTreeColumn7);
            this.vtv2.Header.Font = new System.Drawing.Font("Yu Gothic UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vtv2.Header.ForeColor = System.Drawing.Color.Black;
            this.vtv2.Header.Height = 16;
            this.vtv2.Header.Visible = true;
            this.vtv2.LineColor = System.Drawing.Color.Silver;
            this.vtv2.LineWidth = 1F;
            this.vtv2.Location = new System.Drawing.Point(662, 0);
            this.vtv2.Name = "vtv2";
            miscOptionHelper2.Editable = false;
            miscOptionHelper2.MultiSelect = false;
            this.vtv2.Options.Misc = miscOptionHelper2;
            paintOptionHelper2.Back2Color = true;
            paintOptionHelper2.FullVertGridLines = true;
            paintOptionHelper2.ShowButtons = true;
            paintOptionHelper2.ShowHorzGridLines = true;
            this.vtv2.Options.Paint = paintOptionHelper2;
            this.vtv2.ShowHint = false;
            this.vtv2.Size = new System.Drawing.Size(341, 783);
            this.vtv2.TabIndex = 3;
            this.vtv2.OnGetNodeCellText += new VirtualTreeView.GetNodeCellText(this.vtv2_OnGetNodeCellText);
            this.vtv2.OnPaintText += new VirtualTreeView.NodePaintText(this.vtv2_OnPaintText);
            this.vtv2.OnBeforeCellPaint += new VirtualTreeView.BeforeCellPaint(this.vtv2_OnBeforeCellPaint);
            this.vtv2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.vtv2_MouseDown);
            this.vtv2.MouseUp += new System.Windows.Forms.MouseEventHandler(this.vtv2_MouseUp);
            // 
            // textPadControl1
            // 
            this.textPadControl1.AllowDrop = true;
            this.textPadControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textPadControl1.IsBracketChordMode = false;
            this.textPadControl1.IsDirty = false;
            this.textPadControl1.Location = new System.Drawing.Point(0, 0);
            this.textPadControl1.Margin = new System.Windows.Forms.Padding(1, 310, 1, 310);
            this.textPadControl1.Name = "textPadControl1";
            this.textPadControl1.Size = new System.Drawing.Size(941, 131);
            this.textPadControl1.TabIndex = 1;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.play_button);
            this.panel2.Controls.Add(this.MIDI_pictureBox);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel2.Location = new System.Drawing.Point(941, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(62, 131);
            this.panel2.TabIndex = 3;
            // 
            // play_button
            // 
            this.play_button.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.play_button.Dock = System.Windows.Forms.DockStyle.Fill;
            this.play_button.FlatAppearance.BorderSize = 0;
            this.play_button.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.play_button.FlatAppearance.MouseOverBackColor = System.Drawing.Color.DimGray;
            this.play_button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.play_button.Font = new System.Drawing.Font("Yu Gothic UI", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.play_button.ForeColor = System.Drawing.Color.LimeGreen;
            this.play_button.Location = new System.Drawing.Point(0, 62);
            this.play_button.Name = "play_button";
            this.play_button.Size = new System.Drawing.Size(62, 69);
            this.play_button.TabIndex = 2;
            this.play_button.Text = "▶";
            this.play_button.UseVisualStyleBackColor = false;
            this.play_button.Click += new System.EventHandler(this.play_button_Click);
            // 
            // MIDI_pictureBox
            // 
            this.MIDI_pictureBox.BackColor = System.Drawing.Color.Black;
            this.MIDI_pictureBox.BackgroundImage = Properties.Resources.midibox;
            this.MIDI_pictureBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.MIDI_pictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.MIDI_pictureBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.MIDI_pictureBox.Location = new System.Drawing.Point(0, 0);
            this.MIDI_pictureBox.Name = "MIDI_pictureBox";
            this.MIDI_pictureBox.Size = new System.Drawing.Size(62, 62);
            this.MIDI_pictureBox.TabIndex = 4;
            this.MIDI_pictureBox.TabStop = false;
            this.toolTip1.SetToolTip(this.MIDI_pictureBox, "ここからDAWへドラッグします");
            this.MIDI_pictureBox.Paint += new System.Windows.Forms.PaintEventHandler(this.MIDI_pictureBox_Paint);
            this.MIDI_pictureBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MIDI_pictureBox_MouseDown);
            this.MIDI_pictureBox.MouseEnter += new System.EventHandler(this.MIDI_pictureBox_MouseEnter);
            this.MIDI_pictureBox.MouseLeave += new System.EventHandler(this.MIDI_pictureBox_MouseLeave);
            this.MIDI_pictureBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MIDI_pictureBox_MouseMove);
            this.MIDI_pictureBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MIDI_pictureBox_MouseUp);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(61, 4);
            // 
            // waterMarkLabel
            // 
            this.waterMarkLabel.AutoSize = true;
            this.waterMarkLabel.BackColor = System.Drawing.Color.White;
            this.waterMarkLabel.Enabled = false;
            this.waterMarkLabel.Font = new System.Drawing.Font("Yu Gothic UI", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.waterMarkLabel.ForeColor = System.Drawing.Color.Gray;
            this.waterMarkLabel.Location = new System.Drawing.Point(35, 5);
            this.waterMarkLabel.Name = "waterMarkLabel";
            this.waterMarkLabel.Size = new System.Drawing.Size(291, 26);
            this.waterMarkLabel.TabIndex = 7;
            this.waterMarkLabel.Text = "コードネームやキーワードを入力して検索";
            this.waterMarkLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // ChordProgressionWindow
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(1003, 918);
            this.Controls.Add(this.waterMarkLabel);
            this.Controls.Add(this.splitContainer1);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Yu Gothic UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MinimumSize = new System.Drawing.Size(800, 300);
            this.Name = "ChordProgressionWindow";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Chord Progression Browser";
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.headerPanel.ResumeLayout(false);
            this.headerPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.MIDI_pictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
