// SHELL (to be written by the TextPad work): stand-in for ScintillaNET over RichTextBox.
using System.Windows.Forms;

namespace ScintillaNET
{
    public class Scintilla : RichTextBox
    {
    }
}
