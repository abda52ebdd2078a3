using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace genkhord
{
    public partial class SmallButton
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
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

        #region コンポーネント デザイナーで生成されたコード

        /// <summary> 
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            label1 = new Label();
            SuspendLayout();
            // 
            // label1
            // 
            label1.Cursor = Cursors.Hand;
            label1.FlatStyle = FlatStyle.Flat;
            label1.Font = new Font("Yu Gothic UI", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            label1.ForeColor = Color.SpringGreen;
            label1.Location = new Point(-5, -2);
            label1.Margin = new Padding(0);
            label1.Name = "label1";
            label1.Size = new Size(24, 24);
            label1.TabIndex = 0;
            label1.Text = "📌";
            label1.MouseDown += SmallButton_MouseDown;
            label1.MouseEnter += label1_MouseEnter;
            label1.MouseLeave += label1_MouseLeave;
            // 
            // SmallButton
            // 
            AutoScaleMode = AutoScaleMode.None;
            BackColor = Color.Transparent;
            Controls.Add(label1);
            Name = "SmallButton";
            Size = new Size(24, 24);
            ResumeLayout(false);
        }

        #endregion

        private Label label1;
    }
}
