/*
 * Static helpers shared across the application. On first use, the static constructor creates the
 * custom cursors from bitmap resources and collects the names of the embedded MIDI resources. The
 * class also holds a shared Random, preset StringFormats, clamping helpers, and
 * note-number/frequency conversions relative to the adjustable Tuning. GetTickDuration measures
 * time between calls using shared static state. DrawCurveLine draws a curved connector with an
 * optional arrowhead, and HSV2RGB converts colours.
 */
using genkhord.Properties;
using NAudio.Midi;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace genkhord
{
    class Util
    {
        public static Cursor notePlaylineCursor;
        public static Cursor noteVerticalCursor;
        public static Cursor noteHorizontalCursor;
        public static Cursor noteCrossCursor;
        public static Cursor noteHeadCursor;
        public static Cursor noteTailCursor;
        public static Cursor noteHandCursor;
        public static Cursor noteUpArrowCursor;
        public static Cursor noteArrowCursor;
        public static Cursor noteArrowGenerativeCursor;
        public static Cursor noteArrowHarmonyCursor;
        public static Cursor notePlayCursor;
        public static Cursor notePlayMouseOverCursor;
        public static Cursor noteArrowMouseOverCursor;
        public static Cursor noteJointCursor;

        public static Random Random { get; private set; } = new Random();

        /// <summary>
        /// Set when the type is initialised, so the first GetTickDuration call measures from then.
        /// </summary>
        static int lastTick = Environment.TickCount;

        /// <summary>
        /// Runs once before any member is first used. If a resource fails here, the error surfaces
        /// as a TypeInitializationException from any access to Util.
        /// </summary>
        static Util()
        {
            initCursors();
            initEmbeddedMidiResources();
        }

        /// <summary>
        /// Frequency of note 69. Every conversion below scales by it, so changing it retunes all
        /// results.
        /// </summary>
        public static double Tuning { get; set; } = 440;

        /// <summary>
        /// These StringFormat instances are shared, so changing one of them affects every caller.
        /// </summary>
        public static StringFormat CenterStringFormat { get; } = new StringFormat()
        {
            Alignment = StringAlignment.Center,
            LineAlignment = StringAlignment.Center,
        };

        public static StringFormat CenterBottomStringFormat { get; } = new StringFormat()
        {
            Alignment = StringAlignment.Center,
            LineAlignment = StringAlignment.Far,
        };


    

        public static StringFormat RightStringFormat { get; } = new StringFormat()
        {
            Alignment = StringAlignment.Far,
            LineAlignment = StringAlignment.Center,
        };

        public static StringFormat RightBottomStringFormat { get; } = new StringFormat()
        {
            Alignment = StringAlignment.Far,
            LineAlignment = StringAlignment.Far,
        };

        public static StringFormat RightTopStringFormat { get; } = new StringFormat()
        {
            Alignment = StringAlignment.Far,
            LineAlignment = StringAlignment.Near,
        };

        /// <summary>
        /// Anchors text at the near bottom corner and keeps it on one line.
        /// </summary>
        public static StringFormat ScaleButtonStringFormat { get; } = new StringFormat()
        {
            Alignment = StringAlignment.Near,
            LineAlignment = StringAlignment.Far,
            FormatFlags = StringFormatFlags.NoWrap,
        };

        private static void initCursors()
        {
            noteTailCursor = new Cursor(Resources.note_tail_cursor.GetHicon());
            noteHeadCursor = new Cursor(Resources.note_head_cursor.GetHicon());
            noteCrossCursor = new Cursor(Resources.note_cross_cursor.GetHicon());
            noteHorizontalCursor = new Cursor(Resources.note_horizontal.GetHicon());
            noteVerticalCursor = new Cursor(Resources.note_vertical.GetHicon());
            noteHandCursor = new Cursor(Resources.note_hand.GetHicon());
            noteArrowCursor = new Cursor(Resources.note_arrow.GetHicon());
            noteArrowGenerativeCursor = new Cursor(Resources.note_arrow_generative.GetHicon());
            noteArrowHarmonyCursor = new Cursor(Resources.note_arrow_harmony.GetHicon());
            noteUpArrowCursor = new Cursor(Resources.note_uparrow.GetHicon());
            notePlayCursor=new Cursor(Resources.note_play_cursor.GetHicon());
            notePlayMouseOverCursor = new Cursor(Resources.note_play_mouseover.GetHicon());
            noteArrowMouseOverCursor = new Cursor(Resources.note_arrow_mouseover.GetHicon());
            noteJointCursor = new Cursor(Resources.note_joint_cursor.GetHicon());
            notePlaylineCursor = new Cursor(Resources.note_playline_cursor.GetHicon());
        }

        public static int MinMax(int val, int min, int max)
        {
            // min is applied before max, so when min > max the result is max. For example,
            // MinMax(5, 10, 3) gives 10 and then 3.
            if (min > val)
                val = min;
            if (max < val)
                val = max;
            return val;
        }

        public static string GetParentPath(string path)
        {
            // Returns null for a root path and for any exception from the path lookup.
            try
            {
                DirectoryInfo di2 = Directory.GetParent(path);
                if (di2 == null) return null;
                return di2.FullName;

            }
            catch
            {
                return null;
            }
        }

        public static int GetTickDuration()
        {
            // The milliseconds since the previous call from anywhere, because lastTick is shared.
            // int subtraction still gives the right difference when TickCount wraps.
            var newtick = Environment.TickCount;
            var duration = newtick - lastTick;
            lastTick = newtick;
            return duration;
        }

        public static int regularkey(int key)
        {
            // The second modulo maps negative keys into 0..11: -1 gives 11, and 14 gives 2.
            return (key % 12 + 12) % 12;
        }


        public static bool IsMusicFile(string f)
        {
            // Matches only .mp3 and .wav, ignoring case under the current culture.
            if (f.EndsWith(".mp3", StringComparison.CurrentCultureIgnoreCase)) return true;
            if (f.EndsWith(".wav", StringComparison.CurrentCultureIgnoreCase)) return true;
            return false;
        }

        public static double Clamp(double v, double min, double max)
        {
            if (v < min) v = min;
            if (v > max) v = max;
            return v;
        }
        public static int Clamp(int v, int min, int max)
        {
            if (v < min) v = min;
            if (v > max) v = max;
            return v;
        }

        /// <summary>
        /// The control takes the focus when the pointer enters it in the window that has the focus:
        /// Mono sends the wheel to the control with the focus, not to the one under the pointer.
        /// </summary>
        public static void FocusOnEnter(Control c)
        {
            // The comparison with true treats a control with no form as unfocused.
            c.MouseEnter += (s, e) => { if (c.FindForm()?.ContainsFocus == true) c.Focus(); };
        }

        /// <summary>
        /// The extra 0.5 returns the lower edge of the note's band, half a semitone below its
        /// centre. At 440 tuning, note 69 gives about 427.5 Hz. GetNoteNumberDouble is its exact
        /// inverse.
        /// </summary>
        public static double GetFreq_5(int notenumber)
        {
            // A4 is 440Hz (number 69)
            return Tuning * Math.Pow(2.0, (notenumber - 69.5) / 12.0);
        }

        public static double GetFreq(double notenumber)
        {
            // Accepts fractional note numbers; 81 gives 880 Hz at 440 tuning.
            return Tuning * Math.Pow(2.0, (notenumber - 69.0) / 12.0);
        }
        // center of freq
        public static int GetNoteNumber(double freq)
        {
            // Adding 0.5 before the int cast rounds positive values to the nearest note. For
            // example, 430 Hz gives about 68.6 + 0.5 = 69.1, which becomes 69.
            return (int)(Math.Log(freq / Tuning, 2) * 12 + 69.5);
        }
        // center of freq
        public static double GetNoteNumberDouble(double freq)
        {
            // Keeps the 0.5 offset, so the integer part is the nearest note.
            // GetNoteNumberDouble(GetFreq_5(n)) returns n.
            return (Math.Log(freq / Tuning, 2) * 12 + 69.5);
        }
        public static double GetNoteNumberDouble_0(double freq)
        {
            // The exact inverse of GetFreq, with no offset.
            return (Math.Log(freq / Tuning, 2) * 12 + 69);
        }

        /// <summary>
        /// Filled by the static constructor with full manifest names, prefix included, ready for
        /// GetManifestResourceStream.
        /// </summary>
        public static List<string> EmbeddedMidiResources = new List<string>();
        
        private static void initEmbeddedMidiResources()
        {
            var assembly = Assembly.GetExecutingAssembly();
            var resources = assembly.GetManifestResourceNames().ToList();
            var midis = resources.Where(a=>a.StartsWith("genkhord.MIDIData.")).ToList();
            EmbeddedMidiResources = midis;
        }

        public static void DrawCurveLine(Graphics g, Pen pen, Point oldp, Point p, bool arrow)
        {
            DrawCurveLine(g, pen, oldp, p, arrow, 0, 0);
        }

        public static void DrawCurveLine(Graphics g, Pen pen, Point oldp, Point p, bool arrow, int startOffset, int endOffset)
        {
            // Convert points to float for more precise calculations
            PointF start = new PointF(oldp.X, oldp.Y);
            PointF end = new PointF(p.X, p.Y);

            // Calculate direction vector
            float dx = end.X - start.X;
            float dy = end.Y - start.Y;
            float distance = (float)Math.Sqrt(dx * dx + dy * dy);

            // Apply offsets if specified
            if (distance > 0)
            {
                // Both offsets move the endpoints along the line's direction. A positive start
                // offset moves the start toward the end, and a negative end offset pulls the end
                // back. For example, (0,0) to (100,0) with 10 and -10 becomes (10,0) to (90,0).
                if (startOffset != 0 || endOffset != 0)
                {
                    float nx = dx / distance;
                    float ny = dy / distance;

                    // Apply start offset (positive = inset)
                    start.X += nx * startOffset;
                    start.Y += ny * startOffset;

                    // Apply end offset (along the line direction)
                    end.X += nx * endOffset;
                    end.Y += ny * endOffset;

                    // Recalculate distance after offsets
                    dx = end.X - start.X;
                    dy = end.Y - start.Y;
                    distance = (float)Math.Sqrt(dx * dx + dy * dy);
                }
            }

            // Normalize direction vector
            float nx2 = dx / distance;
            float ny2 = dy / distance;

            // Perpendicular vector (rotate 90 degrees)
            float px = ny2;
            float py = -nx2;

            // Control point offset, scaled by distance and a factor to make curves visible
            float curveOffsetPx = Math.Min(16, distance * 0.18f); // Max offset 16px, scale with distance

            // Midpoint of the line
            PointF mid = new PointF((start.X + end.X) / 2, (start.Y + end.Y) / 2);

            // Control point for the Bezier curve (offset perpendicular)
            PointF ctrl = new PointF(mid.X + px * curveOffsetPx, mid.Y + py * curveOffsetPx);

            // Draw a smooth Bezier curve as the connection between the keys
            if (distance < 20 )
            {
                g.DrawLine(pen, Point.Round(start), Point.Round(end));
            }
            else
            {
                // Using ctrl for both Bezier control points gives a single symmetric bow.
                g.DrawBezier(pen, start, ctrl, ctrl, end);
            }
           

            // nice curve with arrow
            if (distance >= 20 && arrow)
            {
                // The Bezier's tangent at the end runs from ctrl to end, so the arrowhead follows
                // the curve. It is two 16 px strokes at ±22.5 degrees.
                float dxA = end.X - ctrl.X;
                float dyA = end.Y - ctrl.Y;
                float angleA = (float)Math.Atan2(dyA, dxA);
                float arrowLength = 16f; 
                float arrowAngle = (float)(Math.PI / 8); 
                PointF a1 = new PointF(end.X - (float)(arrowLength * Math.Cos(angleA - arrowAngle)), end.Y - (float)(arrowLength * Math.Sin(angleA - arrowAngle)));
                PointF a2 = new PointF(end.X - (float)(arrowLength * Math.Cos(angleA + arrowAngle)), end.Y - (float)(arrowLength * Math.Sin(angleA + arrowAngle)));
                g.DrawLine(pen, Point.Round(end), Point.Round(a1));
                g.DrawLine(pen, Point.Round(end), Point.Round(a2));
            }
        }

        /// <summary>
        /// Takes h in degrees [0, 360) and s and v in [0, 1], and outputs channels 0..255,
        /// truncated. For example, h = 120, s = 1, v = 1 gives C = 1 and X = 0, which takes the h
        /// &lt; 180 branch and yields (0, 255, 0).
        /// </summary>
        public static void HSV2RGB(double h, double s, double v, out int r, out int g, out int b)
        {
            double C = v * s; // Chroma
            double X = C * (1 - Math.Abs((h / 60.0) % 2 - 1));
            double m = v - C;

            double r1 = 0, g1 = 0, b1 = 0;

            if (h < 60)
            {
                r1 = C;
                g1 = X;
            }
            else if (h < 120)
            {
                r1 = X;
                g1 = C;
            }
            else if (h < 180)
            {
                g1 = C;
                b1 = X;
            }
            else if (h < 240)
            {
                g1 = X;
                b1 = C;
            }
            else if (h < 300)
            {
                r1 = X;
                b1 = C;
            }
            else
            {
                r1 = C;
                b1 = X;
            }

            r = (int)((r1 + m) * 255);
            g = (int)((g1 + m) * 255);
            b = (int)((b1 + m) * 255);
        }
    }
}
