namespace genkhord
{
    partial class About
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
            this.installedLabel = new System.Windows.Forms.Label();
            this.installedVersionLabel = new System.Windows.Forms.Label();
            this.latestLabel = new System.Windows.Forms.Label();
            this.latestVersionLabel = new System.Windows.Forms.Label();
            this.statusLabel = new System.Windows.Forms.Label();
            this.autoCheckBox = new System.Windows.Forms.CheckBox();
            this.checkNowButton = new System.Windows.Forms.Button();
            this.closeButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // installedLabel
            // 
            this.installedLabel.AutoSize = true;
            this.installedLabel.Location = new System.Drawing.Point(12, 15);
            this.installedLabel.Name = "installedLabel";
            this.installedLabel.Text = "Installed";
            // 
            // installedVersionLabel
            // 
            this.installedVersionLabel.AutoSize = true;
            this.installedVersionLabel.Location = new System.Drawing.Point(120, 15);
            this.installedVersionLabel.Name = "installedVersionLabel";
            // 
            // latestLabel
            // 
            this.latestLabel.AutoSize = true;
            this.latestLabel.Location = new System.Drawing.Point(12, 40);
            this.latestLabel.Name = "latestLabel";
            this.latestLabel.Text = "Latest";
            // 
            // latestVersionLabel
            // 
            this.latestVersionLabel.AutoSize = true;
            this.latestVersionLabel.Location = new System.Drawing.Point(120, 40);
            this.latestVersionLabel.Name = "latestVersionLabel";
            this.latestVersionLabel.Text = "-";
            // 
            // statusLabel
            // 
            this.statusLabel.AutoSize = true;
            this.statusLabel.ForeColor = System.Drawing.Color.SeaGreen;
            this.statusLabel.Location = new System.Drawing.Point(12, 65);
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Text = "✔ The latest version is already installed.";
            this.statusLabel.Visible = false;
            // 
            // autoCheckBox
            // 
            this.autoCheckBox.AutoSize = true;
            this.autoCheckBox.Location = new System.Drawing.Point(15, 92);
            this.autoCheckBox.Name = "autoCheckBox";
            this.autoCheckBox.TabIndex = 0;
            this.autoCheckBox.Text = "Check for updates automatically";
            // 
            // checkNowButton
            // 
            this.checkNowButton.Location = new System.Drawing.Point(12, 125);
            this.checkNowButton.Name = "checkNowButton";
            this.checkNowButton.Size = new System.Drawing.Size(120, 28);
            this.checkNowButton.TabIndex = 1;
            this.checkNowButton.Text = "Check now";
            this.checkNowButton.Click += new System.EventHandler(this.checkNowButton_Click);
            // 
            // closeButton
            // 
            this.closeButton.Location = new System.Drawing.Point(232, 125);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(90, 28);
            this.closeButton.TabIndex = 2;
            this.closeButton.Text = "Close";
            this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
            // 
            // About
            // 
            this.ClientSize = new System.Drawing.Size(334, 165);
            this.Controls.Add(this.installedLabel);
            this.Controls.Add(this.installedVersionLabel);
            this.Controls.Add(this.latestLabel);
            this.Controls.Add(this.latestVersionLabel);
            this.Controls.Add(this.statusLabel);
            this.Controls.Add(this.autoCheckBox);
            this.Controls.Add(this.checkNowButton);
            this.Controls.Add(this.closeButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "About";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label installedLabel;
        private System.Windows.Forms.Label installedVersionLabel;
        private System.Windows.Forms.Label latestLabel;
        private System.Windows.Forms.Label latestVersionLabel;
        private System.Windows.Forms.Label statusLabel;
        private System.Windows.Forms.CheckBox autoCheckBox;
        private System.Windows.Forms.Button checkNowButton;
        private System.Windows.Forms.Button closeButton;
    }
}
