using System.Collections.Generic;
using System.Linq;

namespace genkhord
{
    /// <summary> A scale over a root: its tones and, for the chord it is chosen for, the tones to avoid </summary>
    public class Scale
    {
        public string Name;
        /// <summary> Semitones above the root </summary>
        public List<int> Tones;
        /// <summary> Scale tones (semitones above the root) a semitone above a chord tone </summary>
        public List<int> AvoidTone = new List<int>();

        public static readonly string[] ModeNames = { "Ionian", "Dorian", "Phrygian", "Lydian", "Mixolydian", "Aeolian", "Locrian" };
        static readonly int[] major = { 0, 2, 4, 5, 7, 9, 11 };

        /// <summary> The tones of the mode that starts on the given step of the major scale </summary>
        public static List<int> ModeTones(int mode) => Enumerable.Range(0, 7).Select(i => (major[(mode + i) % 7] - major[mode] + 12) % 12).ToList();
    }

    /// <summary> A scale that holds a chord, with its root </summary>
    public class ChordScaleRef
    {
        public Scale Scale;
        public int Root;

        /// <summary>
        /// The church modes over root that hold every tone of the chord (chordBits: bit 0 the
        /// root), the one made of the key's notes (keyBits, absolute pitch classes) first.
        /// </summary>
        public static List<ChordScaleRef> Find(int chordBits, int root, int keyBits)
        {
            var found = new List<ChordScaleRef>();
            for (int mode = 0; mode < 7; mode++)
            {
                var tones = Scale.ModeTones(mode);
                int bits = tones.Aggregate(0, (b, t) => b | 1 << t);
                if ((chordBits & ~bits) != 0) continue;
                var scale = new Scale
                {
                    Name = Scale.ModeNames[mode],
                    Tones = tones,
                    AvoidTone = tones.Where(t => (chordBits >> t & 1) == 0 && (chordBits >> ((t + 11) % 12) & 1) != 0).ToList(),
                };
                int absolute = tones.Aggregate(0, (b, t) => b | 1 << ((t + root) % 12));
                found.Insert(absolute == keyBits ? 0 : found.Count, new ChordScaleRef { Scale = scale, Root = root });
            }
            return found;
        }
    }
}
