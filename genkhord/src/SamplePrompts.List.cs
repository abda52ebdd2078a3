/*
 * Holds the sample requests offered for the AI as one list, which Init fills with twelve fixed
 * entries, each chosen by Localizer.T from an English and a Japanese form. Any code reading the
 * list before Init runs finds no entries.
 */
using System.Collections.Generic;

namespace genkhord
{
    public partial class SamplePrompts
    {
        /// <summary>
        /// Static, so every SamplePrompts instance shares one list, starting empty.
        /// </summary>
        private static List<string> prompts = new List<string>();

        /// <summary> Refills the list with the sample requests for the AI, in the UI language </summary>
        private static void Init()
        {
            // Assigns a fresh list instead of adding to the old one, so calling Init again never
            // duplicates entries. A reference taken to the earlier list keeps its old contents.
            prompts = new List<string>
            {
                Localizer.T("Make a bright pop progression in C major", "Cメジャーで明るいポップスの進行を作って"),
                Localizer.T("A sad ballad progression in A minor", "Aマイナーで切ないバラードの進行"),
                Localizer.T("A jazz ii-V-I with a turnaround", "ターンアラウンド付きのジャズのII-V-I"),
                Localizer.T("An 8-bar city pop progression with seventh chords", "セブンスコードを使った8小節のシティポップ"),
                Localizer.T("A progression that modulates up a half step at the end", "最後に半音上に転調する進行"),
                Localizer.T("The royal road progression with a melody", "王道進行とメロディ"),
                Localizer.T("A lo-fi chill progression", "チルなローファイの進行"),
                Localizer.T("A 12-bar blues in F", "Fの12小節ブルース"),
                Localizer.T("A canon-like progression", "カノン進行風の進行"),
                Localizer.T("An epic film-score progression in D minor", "Dマイナーで壮大な映画音楽風の進行"),
                Localizer.T("A bossa nova progression", "ボサノヴァの進行"),
                Localizer.T("A gospel progression with passing chords", "経過和音を使ったゴスペルの進行"),
            };
        }
    }
}
