/*
 * Defines the nested types and the shared static state used by SeqControl: the mode enums for
 * editing and input, a chord span record, a selection range, a label-and-tick pair, a note list
 * holder, and zoom animation state. NoteRange is rebuilt by Update from a list of notes and a
 * pixel rectangle. Contains then tests a note against that rectangle or against the tick and key
 * span. The static flags and brushes are shared by every SeqControl instance, because they belong
 * to the class, not to an instance.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using NAudio.Midi;
using System.Net.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Drawing.Drawing2D;
using System.Collections.Concurrent;
using NAudio.Wave;
using genkhord;

namespace genkhord.Controls
{
    public partial class SeqControl : UserControl
    {
        public enum Modes
        {
            Default,
            PreAdding,
            Adding,
            GenerativeAdding,
            Selecting,
            Seeking,
            BodyMoving,
            HeadMoving,
            TailMoving,
            BGMoving,
            HarmonyAdding,
            MIDIDragging,
            HSelecting,
            Pre_PlayLine_Moving,
            PlayLine_Moving
        }

        public enum InputModes
        {
            Normal,
            GenerativeFill,
            Harmony,

        }
        private enum NoteMovingModes
        {
            Default,
            Vertical,
            Horizontal,
            Free,
        }

        /// <summary>
        /// Holds a chord span that starts at Tick and lasts Beats beats. Bits, ToneBits and
        /// AvoidBits are uint bit masks stored alongside the chord and scale they belong to.
        /// </summary>
        class ChordBit
        {
            public uint Bits;
            public int Beats;
            public int Key;
            public int Tick;
            /// <summary>
            /// Beats are turned into ticks through Timebase, so the end moves when Timebase
            /// changes.
            /// </summary>
            public int TickEnd { get { return this.Tick + (this.Beats * Timebase); } }
            public ChordItem ChordItem;
            public Scale Scale;
            public uint ToneBits;
            public uint AvoidBits;
        }

        /// <summary>
        /// These static flags are read and written class-wide, so changing one affects every
        /// SeqControl at once.
        /// </summary>
        public static bool IsScaleColorStatic = false;

        public static bool IsSnapStatic = true;
        public static bool IsSeqFreeMoving = true;

        static readonly Brush selectionBrush = new SolidBrush(Color.FromArgb(255, 255, 0, 0));

        /// <summary>
        /// The alpha values 96 and 160 let these brushes darken what lies beneath them, and the
        /// dark shadow is the more opaque of the two.
        /// </summary>
        static readonly Brush shadowBrush = new SolidBrush(Color.FromArgb(96, 0, 0, 0));

        static readonly Brush darkShadowBrush = new SolidBrush(Color.FromArgb(160, 0, 0, 0));

        class MelodyNoteData
        {
            public string pitch { get; set; }
            public double duration { get; set; }
        }

        /// <summary>
        /// The fields start at sentinels: leftTick at int.MaxValue, rightTick at int.MinValue,
        /// topKey at 0 and bottomKey at 127. This lets the Min/Max fold in Update settle on real
        /// note bounds from the first note onward.
        /// </summary>
        public class NoteRange
        {
            public int leftTick = int.MaxValue;
            public int topKey = 0;
            public int rightTick = int.MinValue;
            public int bottomKey = 127;
            public bool IsEnabled = false;
            public Rectangle selection;

            // プレビュー選択されている間、矩形選択描画ができるように、常時呼ばれるようになった。
            public void Update(List<Note> notes, Rectangle sel, int snap)
            {
                selection = sel;

                // Everything is reset before the loop, so an empty note list leaves IsEnabled
                // false and the sentinels in place. With IsEnabled false, the pixel test in
                // Contains can never match.
                IsEnabled = false;
                leftTick = int.MaxValue;
                rightTick = int.MinValue;
                topKey = 0;
                bottomKey = 127;
                foreach (var n in notes)
                {
                    // The span widens outward to whole snap steps; with snap 120, Tick 130 and Len
                    // 100 give 120 to 240.
                    var t1 = (int)(Math.Floor((double)(n.Tick) / snap) * snap);
                    var t2 = (int)(Math.Ceiling((double)n.TickEnd / snap) * snap);

                    leftTick = Math.Min(leftTick, t1);
                    rightTick = Math.Max(rightTick, t2);

                    // A higher key counts as the top, so topKey ends as the largest key and
                    // bottomKey as the smallest.
                    topKey = Math.Max(topKey, n.Key);
                    bottomKey = Math.Min(bottomKey, n.Key);

                    IsEnabled = true;
                }
            }

            /// <summary>
            /// ※width = 1（ピンク）も対象とするため、右側の境界条件は拡張している
            /// </summary>
            /// <returns></returns>
            public bool Contains(Note n)
            {
                // The pixel rectangle must overlap in both x and y, and the note must be enabled.
                if ((selection.Left <= n.Rect.Right && selection.Right > n.Rect.Left) &&
                    (selection.Top <= n.Rect.Bottom && selection.Bottom > n.Rect.Top) && IsEnabled && n.IsEnabled) return true;

                // The left test uses <= TickEnd, so a note ending exactly at leftTick still
                // counts; in this tick test disabled notes never match.
                return ((leftTick <= n.TickEnd && rightTick > n.Tick) &&
                        (bottomKey <= n.Key && topKey >= n.Key) && n.IsEnabled);

            }
        }

        /// <summary>
        /// Pairs a text label with a tick position, both set once by the constructor.
        /// </summary>
        public class qt
        {
            public string Label;
            public int Tick;

            public qt(string l, int t)
            {
                Label = l;
                Tick = t;
            }

        }

        /// <summary>
        /// The notes list is created with the object, so a new instance starts with an empty list
        /// rather than null.
        /// </summary>
        class MidiCh
        {
            public string text;
            public List<Note> notes = new List<Note>();
        }

        /// <summary>
        /// This is a struct, so assigning or passing it copies every field. Changing the copy
        /// leaves the source unchanged.
        /// </summary>
        public struct ZoomAnimationTarget
        {
            public double keyheight_d;
            public double deltatick;
            public double tick;
            public double x;
            public double centerkey_d;
            public Rectangle rect;
        }

        public enum ZoomModes { Default, ZoomIn, Zoomed, ZoomOut }


    }
}
