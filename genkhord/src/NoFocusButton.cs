using System;
using System.Windows.Forms;

namespace genkhord
{
    /// <summary>
    /// A button that never takes the keyboard focus. While it is held it keeps IsPressed and the
    /// tick count of the press, so that an owner can repeat its action (DoMouseDown) as long as
    /// it is held.
    /// </summary>
    public class NoFocusButton : Button
    {
        public bool IsRepeatButton { get; set; }
        public bool IsPressed { get; set; }
        public long PressStart { get; set; }

        public NoFocusButton()
        {
            SetStyle(ControlStyles.Selectable, false);
        }

        protected override bool ShowFocusCues => false;

        protected override void OnMouseDown(MouseEventArgs e)
        {
            IsPressed = true;
            PressStart = Environment.TickCount;
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            IsPressed = false;
            base.OnMouseUp(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            IsPressed = false;
            base.OnMouseLeave(e);
        }

        /// <summary> Raises MouseDown again for the held button, leaving the press start as it was </summary>
        public void DoMouseDown()
        {
            base.OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, Width / 2, Height / 2, 0));
        }
    }
}
