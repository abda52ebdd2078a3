using System.Windows.Forms;

namespace genkhord
{
    partial class SearchDialog
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            searchTextBox = new System.Windows.Forms.TextBox();
            findNextButton = new System.Windows.Forms.Button();
            findPrevButton = new System.Windows.Forms.Button();
            matchCaseCheckBox = new System.Windows.Forms.CheckBox();
            SuspendLayout();
            //
            // searchTextBox
            //
            searchTextBox.BackColor = System.Drawing.Color.White;
            searchTextBox.Location = new System.Drawing.Point(4, 4);
            searchTextBox.Margin = new System.Windows.Forms.Padding(6, 8, 6, 8);
            searchTextBox.Name = "searchTextBox";
            searchTextBox.Size = new System.Drawing.Size(426, 27);
            searchTextBox.TabIndex = 1;
            //
            // findNextButton
            //
            findNextButton.Location = new System.Drawing.Point(431, 4);
            findNextButton.Margin = new System.Windows.Forms.Padding(6, 8, 6, 8);
            findNextButton.Name = "findNextButton";
            findNextButton.Size = new System.Drawing.Size(50, 27);
            findNextButton.TabIndex = 2;
            findNextButton.Text = "▼";
            findNextButton.UseVisualStyleBackColor = true;
            findNextButton.Click += findNextButton_Click;
            //
            // findPrevButton
            //
            findPrevButton.Location = new System.Drawing.Point(480, 4);
            findPrevButton.Margin = new System.Windows.Forms.Padding(6, 8, 6, 8);
            findPrevButton.Name = "findPrevButton";
            findPrevButton.Size = new System.Drawing.Size(50, 27);
            findPrevButton.TabIndex = 3;
            findPrevButton.Text = "▲";
            findPrevButton.UseVisualStyleBackColor = true;
            findPrevButton.Click += findPrevButton_Click;
            //
            // matchCaseCheckBox
            //
            matchCaseCheckBox.AutoSize = true;
            matchCaseCheckBox.Location = new System.Drawing.Point(69, 4);
            matchCaseCheckBox.Margin = new System.Windows.Forms.Padding(6, 8, 6, 8);
            matchCaseCheckBox.Name = "matchCaseCheckBox";
            matchCaseCheckBox.Size = new System.Drawing.Size(102, 24);
            matchCaseCheckBox.TabIndex = 4;
            matchCaseCheckBox.Text = "Match case";
            matchCaseCheckBox.UseVisualStyleBackColor = true;
            matchCaseCheckBox.Visible = false;
            //
            // SearchDialog
            //
            AutoScaleDimensions = new System.Drawing.SizeF(8F, 20F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(530, 35);
            Controls.Add(matchCaseCheckBox);
            Controls.Add(findPrevButton);
            Controls.Add(findNextButton);
            Controls.Add(searchTextBox);
            Font = new System.Drawing.Font("Yu Gothic UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            Margin = new System.Windows.Forms.Padding(6, 8, 6, 8);
            Name = "SearchDialog";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Find";
            FormClosing += SearchDialog_FormClosing;
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TextBox searchTextBox;
        private System.Windows.Forms.Button findNextButton;
        private System.Windows.Forms.Button findPrevButton;
        private System.Windows.Forms.CheckBox matchCaseCheckBox;
    }
}
