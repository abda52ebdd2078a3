/*
 * Tests the chord-name parser and the chord engine's voicings against fixed MIDI note lists, where
 * 36 is the low C, so 43 is a G and 60 is middle C. Each test gets a new window from NewMainForm,
 * which also replaces the static SubConfig. Options that one test switches on therefore do not
 * reach the next test.
 */
using System;
using System.Collections.Generic;
using Xunit;
using static genkhord.Tests.Helpers;

namespace genkhord.Tests
{
    /// <summary> The chord-name parser and the voicing rules of the main window's chord engine </summary>
    public class ChordEngineTests : IDisposable
    {
        /// <summary>
        /// A new instance per test, since xUnit builds the class once for each test.
        /// </summary>
        readonly MainForm form;

        public ChordEngineTests()
        {
            // Set before the window is built, and the same name ConfigTests restores in its
            // Dispose.
            Program.Whoami = "GenkhordTests";
            form = NewMainForm();
        }

        public void Dispose()
        {
            form.Dispose();
        }

        /// <summary>
        /// Returns the notes that ClickChordButtonCore builds for a button, where the button index
        /// is row * 12 + root in semitones; a bass or tension of -1 leaves the button's own.
        /// </summary>
        List<int> voicing(int btIdx, int bass = -1, int tension = -1, bool guitar = false)
        {
            var notes = new List<int>();
            form.ClickChordButtonCore(btIdx, false, bass, tension, out _, ref notes, out _, out _, guitar);
            return notes;
        }

        [Fact]
        public void ASlashBassPicksTheSlashRowOrIsKeptAsAnOverride()
        {
            // In key 0, E lies 4 semitones above C, so the slash picks the row whose bass is 4 and
            // no override is needed.
            var ce = form.GetButtonIndexFromChordNameEX("C/E", true, 0);
            Assert.Equal(4, form.ChordStructs[ce.ButtonIndex / 12].bassVector);
            Assert.Equal(-1, ce.BassOverRidden);

            // No row has G under Dm7, so the button stays Dm7 on D (row _m7, root 2) and G is kept
            // as the bass note 36 + 7 = 43, under D F A C.
            var dm7g = form.GetButtonIndexFromChordNameEX("Dm7/G", true, 0);
            Assert.Equal(form._m7 * 12 + 2, dm7g.ButtonIndex);
            Assert.Equal(36 + 7, dm7g.BassOverRidden);
            Assert.Equal(new[] { 43, 50, 53, 57, 60 }, voicing(dm7g.ButtonIndex, dm7g.BassOverRidden));
        }

        [Fact]
        public void NamesAreCountedFromTheKeyGivenOrTheCurrentKey()
        {
            // The key is G (7). Without a key given, A counts 2 semitones up from G; with key 0
            // given, it counts 9. F#, G♭ and F♯ all count 11 from G, which covers the ASCII and
            // Unicode sharp and flat signs.
            form.SetTheKey(7, true, false);
            Assert.Equal(form._m * 12 + 2, form.GetButtonIndexFromChordNameEX("Am", false).ButtonIndex);
            Assert.Equal(form._m * 12 + 9, form.GetButtonIndexFromChordNameEX("Am", true, 0).ButtonIndex);
            Assert.Equal(form._7 * 12 + 11, form.GetButtonIndexFromChordNameEX("F#7", true, 7).ButtonIndex);
            Assert.Equal(form._7 * 12 + 11, form.GetButtonIndexFromChordNameEX("G♭7", true, 7).ButtonIndex);
            Assert.Equal(form._7 * 12 + 11, form.GetButtonIndexFromChordNameEX("F♯7", false).ButtonIndex);
        }

        [Fact]
        public void TensionsAreParsedAndVoicedAboveTheChord()
        {
            // The tension "(9)" adds A (69) above the G7 notes G B D F, and "b9" is read as
            // "(♭9)".
            var g79 = form.GetButtonIndexFromChordNameEX("G7(9)", true, 0);
            Assert.Equal(form._7 * 12 + 7, g79.ButtonIndex);
            Assert.Equal("(9)", form.TensionNameList[g79.TensionOffsetOverridden]);
            Assert.Equal(form.TensionNameList.IndexOf("(♭9)"), form.GetButtonIndexFromChordNameEX("G7(b9)", true, 0).TensionOffsetOverridden);
            Assert.Equal(new[] { 43, 55, 59, 62, 65, 69 }, voicing(g79.ButtonIndex, -1, g79.TensionOffsetOverridden));
        }

        /// <summary>
        /// Each of these names gives null: an empty name, an unknown root, an unknown quality, an
        /// unknown bass note, an unknown tension, and a lowercase root.
        /// </summary>
        [Theory]
        [InlineData("")]
        [InlineData("H7")]
        [InlineData("Cxyz")]
        [InlineData("C/X")]
        [InlineData("C(99)")]
        [InlineData("cm")]
        public void AnUnknownNameGivesNull(string name)
        {
            Assert.Null(form.GetButtonIndexFromChordNameEX(name, true, 0));
        }

        [Fact]
        public void OptionsChangeTheChordAndItsName()
        {
            // sus4 turns G into Gsus4, replacing B with C (60), and the name returned follows.
            // With seventh on, C becomes CM7 while G becomes G7.
            MainForm.SubConfig.sus4 = true;
            var notes = new List<int>();
            form.ClickChordButtonCore(form._M * 12 + 7, false, -1, -1, out string name, ref notes, out _, out _, false);
            Assert.Equal("Gsus4", name);
            Assert.Equal(new[] { 43, 55, 60, 62 }, notes);

            MainForm.SubConfig.sus4 = false;
            MainForm.SubConfig.seventh = true;
            form.ClickChordButtonCore(form._M * 12, false, -1, -1, out name, ref notes, out _, out _, false);
            Assert.Equal("CM7", name);
            form.ClickChordButtonCore(form._M * 12 + 7, false, -1, -1, out name, ref notes, out _, out _, false);
            Assert.Equal("G7", name);
        }

        [Fact]
        public void InversionOpenVoicingAndOffsetMoveTheUpperNotes()
        {
            // With inv, the notes above the bass stay in the G to E range, so C is voiced G C E
            // and G is voiced G B D. piano_offset 4 moves C's upper notes to E G C, and cls
            // spreads CM7 as C G C E B.
            MainForm.SubConfig.inv = true;
            Assert.Equal(new[] { 36, 55, 60, 64 }, voicing(form._M * 12));
            Assert.Equal(new[] { 43, 55, 59, 62 }, voicing(form._M * 12 + 7));

            MainForm.SubConfig.inv = false;
            MainForm.SubConfig.piano_offset = 4;
            Assert.Equal(new[] { 36, 52, 55, 60 }, voicing(form._M * 12));

            MainForm.SubConfig.piano_offset = 0;
            MainForm.SubConfig.cls = true;
            Assert.Equal(new[] { 36, 43, 48, 52, 59 }, voicing(form._M7 * 12));
        }

        [Fact]
        public void TheGuitarVoicingStartsOnTheBassWithinFourFrets()
        {
            // The guitar voicing of C starts on the bass at 48. With guitar_offset 5, Am starts at
            // A (45) and has six notes.
            Assert.Equal(new[] { 48, 52, 55, 60, 64 }, voicing(form._M * 12, guitar: true));
            MainForm.SubConfig.guitar_offset = 5;
            Assert.Equal(new[] { 45, 52, 57, 60, 64, 69 }, voicing(form._m * 12 + 9, guitar: true));
        }

        [Fact]
        public void NotationSpellsTheButtonsByKey()
        {
            // In key 6, index 11 is spelled B. ByKeyDouble spells the same index C♭,
            // GetKeynameWODouble still gives B, and key 2 spells index 6 as F♯.
            form.SetTheKey(6, true, false);
            Assert.Equal("B", form.keyName[11]);
            form.semitone_notation = MainForm.Enum_semitone_notations.ByKeyDouble;
            form.SetTheKey(6, true, false);
            Assert.Equal("C♭", form.keyName[11]);
            Assert.Equal("B", form.GetKeynameWODouble()[11]);
            form.SetTheKey(2, true, false);
            Assert.Equal("F♯", form.keyName[6]);
        }
    }
}
