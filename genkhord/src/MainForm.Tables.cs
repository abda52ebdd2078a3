using System.Drawing;

namespace genkhord
{
    /// <summary>
    /// The main window's fixed tables: note and key names, key signatures, the colours of the
    /// twelve intervals from the key and the fonts that every window draws with.
    /// </summary>
    public partial class MainForm
    {
        public const int pianoIndicator_offset_min = -16;
        /// <summary> The highest General MIDI program number </summary>
        public const int maxProgramNumber = 128;
        public const string wholeNote = "Whole N.";
        public const string twoHalfNotes = "2Half N.";
        public const string halfNote = "Half N.";

        /// <summary> The names of the twelve notes as the current notation spells them </summary>
        public string[] keyName = (string[])keyFlatNameStatic.Clone();
        public string[] keySharpName = { "C", "C♯", "D", "D♯", "E", "F", "F♯", "G", "G♯", "A", "A♯", "B" };
        public string[] keyFlatName = (string[])keyFlatNameStatic.Clone();
        static readonly string[] keyFlatNameStatic = { "C", "D♭", "D", "E♭", "E", "F", "G♭", "G", "A♭", "A", "B♭", "B" };
        public string[] keyName_jp = { "ド", "ド♯", "レ", "ミ♭", "ミ", "ファ", "ファ♯", "ソ", "ソ♯", "ラ", "シ♭", "シ" };
        /// <summary> The names of the major keys, by tonic </summary>
        public string[] keyName_major = { "C", "D♭", "D", "E♭", "E", "F", "G♭", "G", "A♭", "A", "B♭", "B" };
        public string[] keyName_major_ASCII = { "C", "Db", "D", "Eb", "E", "F", "Gb", "G", "Ab", "A", "Bb", "B" };
        /// <summary> The names of the minor keys, by tonic </summary>
        public string[] keyName_minor_ASCII = { "C", "C#", "D", "Eb", "E", "F", "F#", "G", "G#", "A", "Bb", "B" };
        public string[] keyName_major_iroha = { "ハ", "変ニ", "ニ", "変ホ", "ホ", "ヘ", "変ト", "ト", "変イ", "イ", "変ロ", "ロ" };
        public string[] keyName_minor_iroha = { "ハ", "嬰ハ", "ニ", "変ホ", "ホ", "ヘ", "嬰ヘ", "ト", "嬰ト", "イ", "変ロ", "ロ" };
        public string[] degreeName = { "I", "♭II", "II", "♭III", "III", "IV", "♯IV", "V", "♭VI", "VI", "♭VII", "VII" };

        /// <summary>
        /// Sharps (positive) or flats (negative) of the major key at each step of the circle of
        /// fifths, indexed by key * 7 % 12.
        /// </summary>
        public int[] keySharps = { 0, 1, 2, 3, 4, 5, -6, -5, -4, -3, -2, -1 };
        /// <summary> Staff position of each sharp of a key signature, in line spacings above the bottom line (treble clef) </summary>
        public double[] keySharpsLine = { 4, 2.5, 4.5, 3, 1.5, 3.5, 2 };
        /// <summary> Staff position of each flat of a key signature, in line spacings above the bottom line (treble clef) </summary>
        public double[] keyFlatLine = { 2, 3.5, 1.5, 3, 1, 2.5, 0.5 };

        /// <summary> x of each pitch class on the mini piano, y row 0 for a black key and 1 for a white key </summary>
        public float[] piano_keyboardx = { 8, 21, 34, 47, 60, 86, 99, 112, 125, 138, 151, 164 };
        public int[] keyboardy = { 1, 0, 1, 0, 1, 1, 0, 1, 0, 1, 0, 1 };

        /// <summary> One colour per interval from the key (or from a chord's root) </summary>
        public Color[] intervalColors = new Color[12];
        public Color[] intervalDim2Colors = new Color[12];
        public Color[] intervalLightColors = new Color[12];
        public Brush[] IntervalBrushes = new Brush[12];
        public Brush[] IntervalDimBrushes = new Brush[12];
        public Brush[] IntervalDim2Brushes = new Brush[12];
        public Brush[] IntervalLightBrushes = new Brush[12];
        public Pen[] IntervalPens1 = new Pen[12];
        public Pen[] IntervalPens4 = new Pen[12];
        public Pen[] IntervalDim3Pens1 = new Pen[12];
        public Pen[] IntervalLightPens1 = new Pen[12];

        /// <summary> Cells of chords that follow the pressed one: diatonic, other, and by a semitone </summary>
        public Brush hitBrush = new SolidBrush(Color.FromArgb(150, 90, 40));
        public Brush hitBrush2 = new SolidBrush(Color.FromArgb(230, 150, 40));
        public Brush chromaticBrush = new SolidBrush(Color.FromArgb(90, 70, 140));
        public Brush clickBrush = new SolidBrush(Color.FromArgb(250, 240, 120));
        public Brush clickTextBrush = Brushes.Black;
        /// <summary> Text on hitBrush2, hitBrush and chromaticBrush </summary>
        public Brush T3Brush = Brushes.Black;
        public Brush T4Brush = Brushes.White;
        public Brush T5Brush = Brushes.White;
        public Pen Pens_LightCyan3 = new Pen(Color.LightCyan, 3);

        public Font smallFont = new Font("Arial", 8);
        public Font medFont = new Font("Arial", 10);
        public Font bigFont = new Font("Arial", 16);
        public Font bigChordFont = new Font("Arial", 28, FontStyle.Bold);
        public Font notesFont = new Font("Arial", 12, FontStyle.Bold);

        /// <summary>
        /// Gives each interval a hue by its place on the circle of fifths, so that the tonic, the
        /// dominant and the subdominant sit side by side in colour.
        /// </summary>
        void initColors()
        {
            for (int i = 0; i < 12; i++)
            {
                Color c = fromHue(i * 7 % 12 * 30);
                intervalColors[i] = c;
                intervalDim2Colors[i] = Color.FromArgb(c.R / 2, c.G / 2, c.B / 2);
                intervalLightColors[i] = Color.FromArgb((c.R + 255) / 2, (c.G + 255) / 2, (c.B + 255) / 2);
                Color dim = Color.FromArgb(c.R / 4, c.G / 4, c.B / 4);
                IntervalBrushes[i] = new SolidBrush(c);
                IntervalDimBrushes[i] = new SolidBrush(dim);
                IntervalDim2Brushes[i] = new SolidBrush(intervalDim2Colors[i]);
                IntervalLightBrushes[i] = new SolidBrush(intervalLightColors[i]);
                IntervalPens1[i] = new Pen(c, 1);
                IntervalPens4[i] = new Pen(c, 4);
                IntervalDim3Pens1[i] = new Pen(Color.FromArgb(c.R / 3, c.G / 3, c.B / 3), 1);
                IntervalLightPens1[i] = new Pen(intervalLightColors[i], 1);
            }
        }

        static Color fromHue(int hue)
        {
            Util.HSV2RGB(hue, 0.7, 0.95, out int r, out int g, out int b);
            return Color.FromArgb(r, g, b);
        }
    }
}
