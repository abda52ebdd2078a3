using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace genkhord
{
    /// <summary>
    /// How a chord on a scratchpad is lit: as the last one clicked, as the one sounding, or as a
    /// chord that the main window's scores mark.
    /// </summary>
    public enum ButtonStat { Default, Last, Pressed, Pressed2, Hit, Hit2 }

    /// <summary>
    /// What the chord items and the key frames of a scratchpad share: a rectangle on the canvas
    /// that can be selected, moved and snapped to the grid.
    /// </summary>
    public class PadItem
    {
        /// <summary> Grid step of positions and sizes, in pixels </summary>
        public const int Grid = 5;

        public int X, Y, Width, Height;
        /// <summary> Where a drag started (for a resize, the size it started with) </summary>
        public int OriginX, OriginY;
        public bool IsSelected;

        public Rectangle Rect { get { return new Rectangle(X, Y, Width, Height); } }

        public Rectangle GetRectangle()
        {
            return Rect;
        }

        protected static int Snap(int v)
        {
            return (int)Math.Round((double)v / Grid) * Grid;
        }

        public virtual void Align()
        {
            X = Snap(X);
            Y = Snap(Y);
        }
    }

    /// <summary>
    /// One chord on a scratchpad. Key and Bass are counted from the tonic of the key that holds
    /// the chord (the pad's key or a key frame), so a chord keeps its degree when that key moves;
    /// the Modded members hold the sounding chord that modItem works out.
    /// </summary>
    public class ChordItem : PadItem
    {
        /// <summary> Width of one beat, in pixels </summary>
        public const int BeatWidth = 25;

        /// <summary> Root, 0..11 above the tonic </summary>
        public int Key;
        /// <summary> Row of the chord type in the chord table </summary>
        public int Chord;
        /// <summary> Bass note, 36 + 0..11 above the tonic </summary>
        public int Bass = 36;
        /// <summary> Semitones from the root up to the bass </summary>
        public int BassVector;
        /// <summary> Intervals of the chord type, one character each </summary>
        public string Vector = "";
        public int TensionOffsetIndex;

        /// <summary> Tonic and mode of the key that holds the chord (set by modItem) </summary>
        public int Trans, ModeIndex;
        /// <summary> Sounding root (0..11), bass (36..47) and name (set by modItem) </summary>
        public int ModdedKey, ModdedBass = 36;
        public string ModdedName = "";
        /// <summary> Degree name such as "IVM7" </summary>
        public string DegreeName = "";

        public ButtonStat Stat;
        public bool IsNoChord;
        /// <summary> On the chain that plays </summary>
        public bool IsLive;

        /// <summary> Indexes of the chords that may follow and precede this one </summary>
        public List<int> Next = new List<int>();
        public List<int> Prev = new List<int>();
        /// <summary> The chord that plays after this one, and its index (-1 = none) </summary>
        public ChordItem NextChordItem;
        public int NextChordItemIndex = -1;

        public int Beats = 4;

        /// <summary> The area in which two chords count as touching </summary>
        public Rectangle Rect2;

        public Rectangle GetRectangle2()
        {
            Rect2 = new Rectangle(X - Grid, Y, Width + Grid * 2, Height);
            return Rect2;
        }

        public override void Align()
        {
            base.Align();
            Width = Math.Max(1, (int)Math.Round((double)Width / BeatWidth)) * BeatWidth;
            Height = Math.Max(Grid * 4, Snap(Height));
        }

        public int Width2Beats()
        {
            Beats = Math.Max(1, (int)Math.Round((double)Width / BeatWidth));
            return Beats;
        }

        public void SetNextChordItem(ChordItem ci)
        {
            NextChordItem = ci;
        }

        public void SetNextChordItemAndIndex(ChordItem ci, int index)
        {
            NextChordItem = ci;
            NextChordItemIndex = index;
        }

        public void CreateDegreeName()
        {
            var M = MainForm.Instance;
            DegreeName = IsNoChord ? "N.C." : M.degreeName[(Key + 12) % 12] + M.ChordStructs[Chord].Name.Trim();
        }

        /// <summary>
        /// Takes root and type from a button index (type * 12 + root), with the type's own bass
        /// and no tension.
        /// </summary>
        public void FromButtonIndex(int buttonIndex)
        {
            var cs = MainForm.Instance.ChordStructs[buttonIndex / 12];
            Key = buttonIndex % 12;
            Chord = buttonIndex / 12;
            Vector = cs.Vector;
            BassVector = cs.bassVector;
            Bass = 36 + (Key + BassVector) % 12;
            TensionOffsetIndex = 0;
            IsNoChord = false;
            CreateDegreeName();
        }
    }

    /// <summary> A key frame: the chords inside it play in its key </summary>
    public class KeyItem : PadItem
    {
        public int OriginW, OriginH;
        public int Tonic;
        public int ModeIndex;
        public string Name = "";

        public override void Align()
        {
            base.Align();
            Width = Math.Max(Grid * 2, Snap(Width));
            Height = Math.Max(Grid * 2, Snap(Height));
        }
    }

    /// <summary> A chord offered in place of, or after, a chord of the pad </summary>
    public class SubChord
    {
        /// <summary> Sounding root 0..11 </summary>
        public int Key;
        public int Chord;
        public string Text = "";
        public int Width;
        public int IntervalColorIndex;
        public int score_find;
        /// <summary> Where it was last drawn on the canvas </summary>
        public Rectangle Rect;

        /// <summary> Index of the main window's button for this chord </summary>
        public int ButtonIndex { get { return Chord * 12 + (Key - MainForm.Instance.theKey + 12) % 12; } }
    }

    /// <summary> A tension offered for the clicked chord </summary>
    public class SubTension
    {
        public string Text = "";
        public int Width;
        public int Index;
        public Rectangle Rect;
    }

    /// <summary> A canvas button under the clicked chord that adds a chord which may follow it </summary>
    public class ChordQButton
    {
        public SubChord SubChord;
        public Rectangle Rect;
    }

    /// <summary> The original-chord button: its tooltip shows the whole name when the text is cut </summary>
    public class MyButton : ToolStripButton
    {
        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; ToolTipText = value; }
        }
    }

    /// <summary> One chord of an AI answer, as JSON: {"name":"Am7"} </summary>
    public class ChordData
    {
        public string name { get; set; }
    }

    /// <summary> A button drawn on the canvas </summary>
    public class CanvasButton
    {
        public Rectangle Rect;
        public string Text = "";
        public bool IsSelected;
        public bool IsHover;

        /// <summary> Follows the pointer; true when the hover state changed and a repaint is due </summary>
        public bool MouseMove(Point p)
        {
            bool hover = Rect.Contains(p);
            if (hover == IsHover) return false;
            IsHover = hover;
            return true;
        }

        public bool Hit(Point p)
        {
            return Rect.Width > 0 && Rect.Contains(p);
        }

        public void Draw(Graphics g, Font font)
        {
            if (Rect.Width == 0) return;
            g.FillEllipse(IsSelected ? Brushes.Orange : IsHover ? Brushes.White : Brushes.LightGray, Rect);
            TextRenderer.DrawText(g, Text, font, Rect, Color.Black, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }
}
