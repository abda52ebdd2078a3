using System.Windows.Forms;

namespace genkhord
{
    /// <summary> A check box that never takes the keyboard focus </summary>
    public class NoFocusCheckBox : CheckBox
    {
        public NoFocusCheckBox()
        {
            SetStyle(ControlStyles.Selectable, false);
        }

        protected override bool ShowFocusCues => false;
    }
}
