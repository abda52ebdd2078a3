/*
 * Acts as a toggle: each mouse press on the label flips IsChecked. The setter recolours the label
 * red when on and grey when off, then raises IsCheckedChanged. The hover handlers switch to darker
 * shades while the pointer is over the label and restore the base colours when it leaves.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace genkhord
{
    public partial class SmallButton : UserControl
    {
        public event EventHandler IsCheckedChanged;

        private void SmallButton_MouseDown(object sender, MouseEventArgs e)
        {
            IsChecked = !IsChecked;
        }

        public SmallButton()
        {
            InitializeComponent();

            // This runs the setter so the label starts grey; no handler can be attached yet inside
            // the constructor.
            IsChecked = false;
        }

        private bool isChecked;
        public bool IsChecked
        {
            get => isChecked;
            set
            {
                isChecked = value;
                label1.ForeColor = value ? Color.Red : Color.Gray;
                // Raised on every assignment, including one that keeps the same value.
                IsCheckedChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public Label Label => label1;

        private void label1_MouseEnter(object sender, EventArgs e)
        {
            label1.ForeColor = isChecked ? Color.IndianRed : Color.DimGray;
        }

        private void label1_MouseLeave(object sender, EventArgs e)
        {
            label1.ForeColor = isChecked ? Color.Red : Color.Gray;
        }
    }
}
