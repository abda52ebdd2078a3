// Stand-in for the program's resources: the first commit holds none of its art, so every image here is a
// blank (transparent) placeholder of a fitting size, made once and kept. Two are drawn: `grad`, the colour
// scale that DirectBitmap reads pixel by pixel, because it is data rather than art, and the rhythm glyphs,
// which show their rhythm as text so that the rhythm menu's items can be told apart.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace genkhord.Properties
{
    /// <summary>
    /// Each image and icon comes from a static property that builds it on the first read and stores
    /// it under the property's own name, so every later read returns that same object.
    /// </summary>
    internal class Resources
    {
        /// <summary>
        /// Shared by every property and never emptied, so each object lives as long as the program
        /// runs.
        /// </summary>
        static readonly Dictionary<string, object> cache = new Dictionary<string, object>();

        /// <summary> The resource of that name, made on its first use and kept </summary>
        static T Cached<T>(string name, Func<T> make)
        {
            // The lock covers both the lookup and make(), so two threads asking for one name at
            // once still get a single object; make() runs while the lock is held.
            lock (cache)
            {
                // Only a missing name calls make(); every later call finds it here.
                if (!cache.TryGetValue(name, out var o))
                {
                    // Stores and assigns in one step, so this first call returns the new object as
                    // well.
                    cache[name] = o = make();
                }
                // The cast is checked at run time, so a name stored as an Icon and read as a
                // Bitmap would throw InvalidCastException; each property passes its own nameof, so
                // every name has one type.
                return (T)o;
            }
        }

        /// <summary>
        /// The size only matters on the first call for a name; a later call with other sizes gets
        /// the first bitmap back.
        /// </summary>
        static Bitmap Blank(string name, int w, int h) => Cached(name, () => new Bitmap(w, h));

        /// <summary> A placeholder that shows its text: the rhythm glyphs, which a menu must tell apart </summary>
        static Bitmap Glyph(string name, string text) => Cached(name, () =>
        {
            // Every glyph is 48 by 20 pixels whatever its text, and text wider than that is cut
            // off at the right edge.
            var b = new Bitmap(48, 20);
            // Only the Graphics is disposed; the bitmap is returned and kept in the cache.
            using (var g = Graphics.FromImage(b))
            {
                // Black menu-font text, 3 pixels down from the top-left corner.
                g.DrawString(text, SystemFonts.MenuFont, Brushes.Black, 0, 3);
            }
            return b;
        });

        /// <summary>
        /// Turns a 32 by 32 bitmap into an icon through its HICON and caches the Icon, so the
        /// conversion runs once per name.
        /// </summary>
        static Icon BlankIcon(string name) => Cached(name, () => Icon.FromHandle(new Bitmap(32, 32).GetHicon()));

        /// <summary>
        /// Both icons come from separate cache entries, so they are two distinct objects.
        /// </summary>
        internal static Icon Genkhord_icon_256_16 => BlankIcon(nameof(Genkhord_icon_256_16));
        internal static Icon Genkhord_icon_256_16_update => BlankIcon(nameof(Genkhord_icon_256_16_update));

        // Main window: rhythm glyphs and the update button
        internal static Bitmap n_1 => Glyph(nameof(n_1), "Whole N.");
        /// <summary>
        /// Callers share the cached bitmap, so one that disposed it would leave every later reader
        /// with a disposed object.
        /// </summary>
        internal static Bitmap n_2 => Glyph(nameof(n_2), "Half N.");
        internal static Bitmap n_22 => Glyph(nameof(n_22), "2Half N.");
        internal static Bitmap n_4 => Glyph(nameof(n_4), "♩");
        internal static Bitmap n_44 => Glyph(nameof(n_44), "♩♩");
        internal static Bitmap n_444 => Glyph(nameof(n_444), "♩♩♩");
        internal static Bitmap n_4444 => Glyph(nameof(n_4444), "♩♩♩♩");
        internal static Bitmap n_4x => Glyph(nameof(n_4x), "♩x");
        internal static Bitmap n_4x4x => Glyph(nameof(n_4x4x), "♩x♩x");
        internal static Bitmap n_4xx => Glyph(nameof(n_4xx), "♩xx");
        internal static Bitmap n_4xxx => Glyph(nameof(n_4xxx), "♩xxx");
        /// <summary>
        /// These two are 16 by 16, unlike the 48 by 20 glyphs above.
        /// </summary>
        internal static Bitmap latest => Blank(nameof(latest), 16, 16);
        internal static Bitmap download => Blank(nameof(download), 16, 16);

        // Cursors (Util)
        internal static Bitmap note_arrow => Blank(nameof(note_arrow), 32, 32);
        /// <summary>
        /// Every cursor image in this group is 32 by 32.
        /// </summary>
        internal static Bitmap note_arrow_generative => Blank(nameof(note_arrow_generative), 32, 32);
        internal static Bitmap note_arrow_harmony => Blank(nameof(note_arrow_harmony), 32, 32);
        internal static Bitmap note_arrow_mouseover => Blank(nameof(note_arrow_mouseover), 32, 32);
        internal static Bitmap note_cross_cursor => Blank(nameof(note_cross_cursor), 32, 32);
        internal static Bitmap note_hand => Blank(nameof(note_hand), 32, 32);
        internal static Bitmap note_head_cursor => Blank(nameof(note_head_cursor), 32, 32);
        internal static Bitmap note_horizontal => Blank(nameof(note_horizontal), 32, 32);
        internal static Bitmap note_joint_cursor => Blank(nameof(note_joint_cursor), 32, 32);
        internal static Bitmap note_play_cursor => Blank(nameof(note_play_cursor), 32, 32);
        internal static Bitmap note_play_mouseover => Blank(nameof(note_play_mouseover), 32, 32);
        internal static Bitmap note_playline_cursor => Blank(nameof(note_playline_cursor), 32, 32);
        internal static Bitmap note_tail_cursor => Blank(nameof(note_tail_cursor), 32, 32);
        internal static Bitmap note_uparrow => Blank(nameof(note_uparrow), 32, 32);
        internal static Bitmap note_vertical => Blank(nameof(note_vertical), 32, 32);

        /// <summary>Colour scale from dark blue through green and yellow to red, read by DirectBitmap.</summary>
        internal static Bitmap grad => Cached(nameof(grad), () =>
        {
            // A 256 by 1 strip with one pixel for each x from 0 to 255.
            var b = new Bitmap(256, 1);
            for (int x = 0; x < 256; x++)
            {
                // hue 240 (blue) at the left down to 0 (red) at the right, brightness rising
                double h = 240.0 * (255 - x) / 255.0 / 60.0;
                // i is the hue's sector and f the fraction within it: x = 128 gives h ≈ 1.99, so i
                // = 1 and f ≈ 0.99.
                int i = (int)h;
                double f = h - i;
                // Brightness rises from 0.25 at x = 0 to 1.0 at x = 255, so the left end is dark
                // blue rather than black.
                double v = 0.25 + 0.75 * x / 255.0;
                // q falls and t rises across a sector; they are the channel that fades between the
                // pure colours at the sector's two ends.
                double q = v * (1 - f), t = v * f;
                double r, g, bl;
                // HSV sectors at full saturation. At x = 0, h is exactly 4, which only the default
                // case takes, giving r = t = 0, g = 0 and blue 0.25, the colour (0, 0, 63); for
                // any x ≥ 1, h is below 4, so i stays within 0 to 3.
                switch (i)
                {
                    // Sector 0 runs from red to yellow: at x = 255, h = 0 and v = 1 give pure red
                    // (255, 0, 0).
                    case 0: r = v; g = t; bl = 0; break;
                    // Sector 1 runs from yellow to green: at x = 128, v ≈ 0.627 and q ≈ 0.005 give
                    // (1, 159, 0).
                    case 1: r = q; g = v; bl = 0; break;
                    case 2: r = 0; g = v; bl = t; break;
                    case 3: r = 0; g = q; bl = v; break;
                    default: r = t; g = 0; bl = v; break;
                }
                // The casts truncate, so 0.999 becomes 254; v never exceeds 1, so no channel
                // passes 255 and FromArgb does not throw. The 256 SetPixel calls run once, as the
                // result is cached.
                b.SetPixel(x, 0, Color.FromArgb((int)(r * 255), (int)(g * 255), (int)(bl * 255)));
            }
            return b;
        });

        // Detector: digital counter digits, transport, play modes, stems
        internal static Bitmap d_0 => Blank(nameof(d_0), 20, 31);
        /// <summary>
        /// All digit images share the 20 by 31 size.
        /// </summary>
        internal static Bitmap d_1 => Blank(nameof(d_1), 20, 31);
        internal static Bitmap d_2 => Blank(nameof(d_2), 20, 31);
        internal static Bitmap d_3 => Blank(nameof(d_3), 20, 31);
        internal static Bitmap d_4 => Blank(nameof(d_4), 20, 31);
        internal static Bitmap d_5 => Blank(nameof(d_5), 20, 31);
        internal static Bitmap d_6 => Blank(nameof(d_6), 20, 31);
        internal static Bitmap d_7 => Blank(nameof(d_7), 20, 31);
        internal static Bitmap d_8 => Blank(nameof(d_8), 20, 31);
        internal static Bitmap d_9 => Blank(nameof(d_9), 20, 31);
        /// <summary>
        /// d_c and d_c0 are 10 pixels wide, half the width of the digits.
        /// </summary>
        internal static Bitmap d_c => Blank(nameof(d_c), 10, 31);
        internal static Bitmap d_e => Blank(nameof(d_e), 20, 31);
        internal static Bitmap d_c0 => Blank(nameof(d_c0), 10, 31);
        /// <summary>
        /// The transport, play-mode and stem buttons are all 24 by 24.
        /// </summary>
        internal static Bitmap play_button => Blank(nameof(play_button), 24, 24);
        internal static Bitmap pause_button => Blank(nameof(pause_button), 24, 24);
        internal static Bitmap playmode_1 => Blank(nameof(playmode_1), 24, 24);
        internal static Bitmap playmode_continue => Blank(nameof(playmode_continue), 24, 24);
        internal static Bitmap playmode_repeat => Blank(nameof(playmode_repeat), 24, 24);
        internal static Bitmap playmode_shuffle => Blank(nameof(playmode_shuffle), 24, 24);
        internal static Bitmap playmode_shuffle_off => Blank(nameof(playmode_shuffle_off), 24, 24);
        internal static Bitmap center_cancel_on => Blank(nameof(center_cancel_on), 24, 24);
        internal static Bitmap center_cancel_off => Blank(nameof(center_cancel_off), 24, 24);
        /// <summary>
        /// This pair is 16 by 16, smaller than the 24 by 24 buttons around it.
        /// </summary>
        internal static Bitmap include_subdir_icon => Blank(nameof(include_subdir_icon), 16, 16);
        internal static Bitmap include_subdir_icon_off => Blank(nameof(include_subdir_icon_off), 16, 16);
        internal static Bitmap stem_button_bypass_w => Blank(nameof(stem_button_bypass_w), 24, 24);
        internal static Bitmap stem_button_w => Blank(nameof(stem_button_w), 24, 24);
        internal static Bitmap stem_button_off => Blank(nameof(stem_button_off), 24, 24);
        internal static Bitmap stem_button_g => Blank(nameof(stem_button_g), 24, 24);

        // SeqControl and ScratchPad tools
        internal static Bitmap _double => Blank(nameof(_double), 16, 16);
        /// <summary>
        /// Every tool image in this group is 16 by 16.
        /// </summary>
        internal static Bitmap half => Blank(nameof(half), 16, 16);
        internal static Bitmap duplicate => Blank(nameof(duplicate), 16, 16);
        internal static Bitmap plus => Blank(nameof(plus), 16, 16);
        internal static Bitmap minus => Blank(nameof(minus), 16, 16);
        internal static Bitmap invert_h => Blank(nameof(invert_h), 16, 16);
        internal static Bitmap invert_v => Blank(nameof(invert_v), 16, 16);
        internal static Bitmap fit_up => Blank(nameof(fit_up), 16, 16);
        internal static Bitmap fit_down => Blank(nameof(fit_down), 16, 16);
        internal static Bitmap fit_right => Blank(nameof(fit_right), 16, 16);
        internal static Bitmap focus => Blank(nameof(focus), 16, 16);
        internal static Bitmap meloady_action => Blank(nameof(meloady_action), 16, 16);
        internal static Bitmap quantize => Blank(nameof(quantize), 16, 16);
        internal static Bitmap lock_hv => Blank(nameof(lock_hv), 16, 16);
        internal static Bitmap snap => Blank(nameof(snap), 16, 16);
        internal static Bitmap modeicon_harmonyadding => Blank(nameof(modeicon_harmonyadding), 16, 16);
        internal static Bitmap modeicon_generativeadding => Blank(nameof(modeicon_generativeadding), 16, 16);
        internal static Bitmap modeicon_normal => Blank(nameof(modeicon_normal), 16, 16);
        internal static Bitmap dice_s => Blank(nameof(dice_s), 16, 16);
        internal static Bitmap chat_small => Blank(nameof(chat_small), 16, 16);
        internal static Bitmap pianoroll => Blank(nameof(pianoroll), 16, 16);
        internal static Bitmap starticon => Blank(nameof(starticon), 16, 16);

        // Games clefs, chord progression browser
        internal static Bitmap gclef_large => Blank(nameof(gclef_large), 60, 160);
        /// <summary>
        /// Both clefs are 60 wide, but this one is 80 high against the G clef's 160.
        /// </summary>
        internal static Bitmap fclef_large => Blank(nameof(fclef_large), 60, 80);
        internal static Bitmap finder => Blank(nameof(finder), 24, 24);
        internal static Bitmap midibox => Blank(nameof(midibox), 24, 24);
    }
}
