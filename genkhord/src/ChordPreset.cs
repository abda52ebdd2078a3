/*
 * Loads chord progression presets and their genre descriptions from two JSON files, groups them by
 * genre, writes them back out, and tracks which preset is the current target. LoadPresetJson fills
 * the static Presets and ChordPresetGenres lists, turning each chord name into a ChordInfo through
 * MainForm, then refreshes the ChordProgressionWindow tree if one is open. UpdateTargets and
 * ClearTargets set the shared Targets list and TargetIndex, which GetCurrentTarget reads, with
 * ChordPresetItemOverridden taking precedence. UpdateBullsAndCows scores a preset against an input
 * chord sequence and colours it by that score, and CompactListConverter keeps each progression on
 * one line in exported JSON.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using static genkhord.MainForm;

namespace genkhord
{
    /// <summary>
    /// One genre group built by LoadPresetJson; Name and Description hold the text chosen by
    /// Localizer.T from the English and Japanese values, and Presets holds that genre's items
    /// sorted by Name_EN.
    /// </summary>
    public class ChordPresetGenre
    {
        public string Name { get; set; }
        public string Name_EN { get; set; }
        public string Name_JP { get; set; }
        public string Description_JP { get; set; }
        public string Description_EN { get; set; }
        public string Description { get; set; }
        public List<ChordPresetItem> Presets { get; set; } = new List<ChordPresetItem>();
    }
    public class ChordPresetItem
    {
        public List<ChordInfo> ChordInfos { get; set; } = new List<ChordInfo>();
        public Color Color { get; set; } = Color.White;

        public string Name_EN { get; set; }
        public string Name_JP { get; set; }
        public string Description_JP { get; set; }
        public string Description_EN { get; set; }
        public string Description { get; set; }
        public string Genre { get; set; }
        /// <summary>
        /// The progression strings as read, joined with spaces, including any chord that did not
        /// resolve to a ChordInfo.
        /// </summary>
        public string ChordText { get; set; }
        public double Score { get; set; }
        /// <summary>
        /// Compares the input sequence position by position with ChordInfos, where an exact match
        /// at the same position is a bull and a value found elsewhere in the target is a cow, then
        /// maps the weighted total to Score and Color.
        /// </summary>
        public void UpdateBullsAndCows(List<ChordInfo> inputChordInfos)
        {
            double bulls = 0;
            double cows = 0;
            double buttonIndexWeight = 1.2;
            double keyWeight = 0.8;
            var targetChordInfos = this.ChordInfos;

            // Input positions beyond the end of the target score nothing but still count in the
            // divisor below.
            for (int i = 0; i < inputChordInfos.Count; i++)
            {
                if (i < targetChordInfos.Count)
                {
                    if (inputChordInfos[i].ButtonIndex == targetChordInfos[i].ButtonIndex)
                    {
                        bulls += buttonIndexWeight;
                    }
                    else if (targetChordInfos.Any(ci => ci.ButtonIndex == inputChordInfos[i].ButtonIndex))
                    {
                        // An index that is present but misplaced scores buttonIndexWeight, 1.2, as a
                        // placed one does, before the later division by 4.
                        cows += buttonIndexWeight;
                    }
                    if (inputChordInfos[i].Key == targetChordInfos[i].Key)
                    {
                        bulls += keyWeight;
                    }
                    else if (targetChordInfos.Any(ci => ci.Key == inputChordInfos[i].Key))
                    {
                        cows += keyWeight;
                    }
                }
            }
            // Each position can add at most 2.0 (1.2 + 0.8), so after halving the average Score
            // stays within 0 to 1. Example with two inputs: first matches index and key (bulls
            // 2.0), second has a misplaced index (cows 1.2) and a matching key (bulls 0.8), giving
            // (2.8 + 1.2 / 4) / 2 * 0.5 = 0.775. An empty input makes this 0/0, so Score is NaN.
            Score = (bulls + cows / 4.0) / inputChordInfos.Count * 0.5;
            Score = Math.Min(Score, 1.0);
            // A Score of 0 to 1 becomes a hue of 0 to 180 degrees; 0.775 gives 139.5.
            double hueAngle = Score * 180;
            Util.HSV2RGB(hueAngle, 0.75, 1, out int r, out int g, out int b);
            Color = Color.FromArgb(r, g, b);
        }
    }

    /// <summary>
    /// Static store of all loaded presets and of the current target selection that the rest of the
    /// program reads.
    /// </summary>
    public static class ChordPreset
    {
        public static List<ChordPresetItem> Presets = new List<ChordPresetItem>();
        public static List<ChordPresetGenre> ChordPresetGenres = new List<ChordPresetGenre>();
        /// <summary>
        /// Shape of one entry in the progressions file; the lowercase property names match the JSON
        /// keys.
        /// </summary>
        private class ChordPresetJSON
        {
            public string name_jp { get; set; }
            public string name_en { get; set; }
            public string description_jp { get; set; }
            public string description_en { get; set; }
            public string genre { get; set; }
            [JsonConverter(typeof(CompactListConverter))]
            public List<string> progression { get; set; } = new List<string>();
        }
        private class ChordGenresJSON
        {
            public string name_jp { get; set; }
            public string name_en { get; set; }
            public string description_jp { get; set; }
            public string description_en { get; set; }
        }
        /// <summary>
        /// Names already given out during the current load, so a repeated name_en gets a numeric
        /// suffix.
        /// </summary>
        private static HashSet<string> nameHash = new HashSet<string>();
        public static void LoadPresetJson()
        {
            // Targets are cleared here, before any file is read, so a failed load still leaves no
            // target from the old preset objects.
            nameHash.Clear();
            Targets.Clear();
            Presets.Clear();
            TargetIndex = 0;
            var jsonfilename = "chordProgressions.json";
            var genrefilename = "chordGenres.json";
            var genredic = new Dictionary<string, ChordGenresJSON>();
            
            if (!File.Exists(genrefilename))
            {
                MessageBox.Show("Preset file not found: " + genrefilename, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            try
            {
                string jsonText = File.ReadAllText(genrefilename);
                var genres = JsonConvert.DeserializeObject<List<ChordGenresJSON>>(jsonText).ToList();
                // ToDictionary throws on a repeated name_en, which the catch below reports before
                // any presets are read.
                genredic = genres.ToDictionary(g => g.name_en, g => g);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error reading preset file: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }


            if (!File.Exists(jsonfilename))
            {
                MessageBox.Show("Preset file not found: " + jsonfilename, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            
            try
            {
                HashSet<string> chordsHash = new HashSet<string>();
                List<string> foundedGenres = new List<string>();

                string jsonText = File.ReadAllText(jsonfilename);

                var presets = JsonConvert.DeserializeObject<List<ChordPresetJSON>>(jsonText).ToList();

                foreach (var preset in presets)
                {
                    var nameen = preset.name_en;
                    // The first duplicate becomes name_en + "2", the next + "3", and so on; the
                    // name is reserved even if the preset is dropped below as a duplicate
                    // progression.
                    for (int i = 2; nameHash.Contains(nameen); i++)
                    {
                        nameen = preset.name_en + i.ToString();
                    }
                    nameHash.Add(nameen);

                    var p = new ChordPresetItem
                    {
                        Name_EN = nameen,
                        Name_JP = preset.name_jp,
                        Description_JP = preset.description_jp,
                        Description_EN = preset.description_en,
                        Description = Localizer.T(preset.description_en, preset.description_jp),
                        Genre = preset.genre,
                        ChordText = string.Join(" ", preset.progression),
                    };
                    // Chord names that GetButtonIndexFromChordNameEX cannot resolve come back null
                    // and are skipped, so ChordInfos can be shorter than the progression.
                    p.ChordInfos.AddRange(preset.progression.Select(c => MainForm.Instance.GetButtonIndexFromChordNameEX(c, true, MainForm.Instance.theKey)).Where(ci => ci != null));

                    // The key is the button index sequence, e.g. "[3],[7],[1]"; two progressions
                    // that spell the same buttons differently count as one, and the first one read
                    // is kept.
                    string chordIndexString = string.Join(",", p.ChordInfos.Select(ci => "[" + ci.ButtonIndex.ToString() + "]"));

                    if (!chordsHash.Contains(chordIndexString))
                    {
                        chordsHash.Add(chordIndexString);
                        Presets.Add(p);
                    }
                }

                ChordPresetGenres.Clear();

                // Genres take the order of first appearance, but the sort below replaces that
                // order.
                var genreNames = Presets.Select(p => p.Genre).Distinct().ToList();

                foreach (var genre in genreNames)
                {
                    var presetsInGenre = Presets.Where(p => p.Genre == genre).OrderBy(p => p.Name_EN).ToList();
                    // A genre missing from the genres file falls back to its own name and empty
                    // descriptions.
                    var genrepack = genredic.ContainsKey(genre)? genredic[genre]:null;
                    ChordPresetGenres.Add(new ChordPresetGenre
                    {
                        Name_EN = genre,
                        Name_JP = genrepack != null ? genrepack.name_jp : genre,
                        Name = Localizer.T(genre, genrepack != null ? genrepack.name_jp : genre),
                        Description_JP = genrepack != null ? genrepack.description_jp : "",
                        Description_EN = genrepack != null ? genrepack.description_en : "",
                        Description = genrepack != null ? Localizer.T(genrepack.description_en, genrepack.description_jp):"",
                        Presets = presetsInGenre
                    });
                }

                // Genres with more presets come first.
                ChordPresetGenres = ChordPresetGenres.OrderByDescending(g => g.Presets.Count).ToList();

            }
            catch (Exception ex)
            {
                MessageBox.Show("Error reading preset file: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (ChordProgressionWindow.Instance != null)
            {
                // The tree state is saved before rebuilding and restored afterwards, so the
                // rebuild keeps what the user had expanded or selected.
                ChordProgressionWindow.Instance.SaveTreeViewState();
                ChordProgressionWindow.Instance.PopulateTree();
                ChordProgressionWindow.Instance.LoadTreeViewState();
                // Targets was cleared at the start, so this is non-null only through
                // ChordPresetItemOverridden; its Name_EN is then looked up again in the rebuilt
                // Presets.
                var cp = GetCurrentTarget();
                if( cp != null)
                {
                    ChordPreset.UpdateTargets(cp.Name_EN);
                }

            }
        }
        /// <summary>
        /// Writes presets in genre order and then name order; each progression comes from
        /// ChordInfo.Name, so unresolved chords from the original file are not written and Name_EN
        /// keeps any numeric suffix added on load.
        /// </summary>
        public static void Export(string filePath)
        {
            var presets = new List<ChordPresetJSON>();
            foreach (var genre in ChordPresetGenres)
            {
                foreach (var pr in genre.Presets)
                {
                    var chords = pr.ChordInfos.Select(a => a.Name).ToList();
                    var preset = new ChordPresetJSON
                    {
                        description_en = pr.Description_EN,
                        description_jp = pr.Description_JP,
                        genre = pr.Genre,
                        name_en = pr.Name_EN,
                        name_jp = pr.Name_JP,
                        progression = chords
                    };
                    presets.Add(preset);
                }
            }

            string jsonText = JsonConvert.SerializeObject(presets, Newtonsoft.Json.Formatting.Indented);
            File.WriteAllText(filePath, jsonText, Encoding.UTF8);
        }

        /// <summary>
        /// Unlike the UpdateTargets overloads, this also removes the override, so GetCurrentTarget
        /// returns null afterwards.
        /// </summary>
        public static void ClearTargets()
        {
            TargetIndex = 0;
            Targets.Clear();
            ChordPresetItemOverridden = null;
        }

        /// <summary>
        /// Selects the single preset whose Name_EN equals name; with no match Targets stays empty.
        /// </summary>
        public static void UpdateTargets(string name)
        {
            TargetIndex = 0;
            Targets.Clear();
            var item = Presets.FirstOrDefault(p => p.Name_EN == name);
            if (item == null)
            {
                return;
            }
            if (item != null)
            {
                Targets.Add(item);
            }
        }
        /// <summary>
        /// When set, GetCurrentTarget returns it regardless of Targets.
        /// </summary>
        public static ChordPresetItem ChordPresetItemOverridden { get; set; } = null;
        /// <summary>
        /// Last button passed to UpdateTargets(int); it starts at 0, so a first call with button 0
        /// takes the increment branch.
        /// </summary>
        private static int oldbuttonindex = 0;
        public static int TargetIndex = 0;
        public static List<ChordPresetItem> Targets = new List<ChordPresetItem>();
        static Random rand = new Random();
        /// <summary>
        /// Collects every preset that uses the given button and shuffles them; calling again with
        /// the same button advances TargetIndex, while a different button restarts at 0. The list
        /// is reshuffled on each call, so advancing the index picks from a new order and can return
        /// a preset seen before.
        /// </summary>
        public static void UpdateTargets(int button_index)
        {
            // -1 leaves Targets, TargetIndex and oldbuttonindex unchanged.
            if (button_index == -1)
            {
                return;
            }
            Targets.Clear();
            foreach (var item in Presets)
            {
                var found = item.ChordInfos.FirstOrDefault(ci => ci.ButtonIndex == button_index);
                if (found != null)
                {
                    Targets.Add(item);
                }
            }
            if(Targets.Count > 1)
            {
                Targets = Targets.OrderBy(x=>rand.Next()).ToList();
            }

            if (button_index != oldbuttonindex)
            {
                TargetIndex = 0;
                oldbuttonindex = button_index;
            }
            else
            {
                TargetIndex++;
            }
        }
        public static ChordPresetItem GetCurrentTarget()
        {
            if (ChordPresetItemOverridden != null) return ChordPresetItemOverridden;
            if (Targets.Count == 0)
                return null;
            // The modulo wraps an index past the end, e.g. TargetIndex 5 with 3 targets gives
            // Targets[2].
            return Targets[TargetIndex % Targets.Count];
        }
    }

    /// <summary>
    /// Writes a list as a compact one-line array inside otherwise indented output, e.g.
    /// ["C","Am","F","G"], and reads it back with the normal rules.
    /// </summary>
    public class CompactListConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return typeof(IList).IsAssignableFrom(objectType) || objectType.GetInterfaces().Any(i => i == typeof(IList));
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (value == null)
            {
                writer.WriteNull();
                return;
            }

            // リストアイテムを配列として1行で書き込む
            JArray jArray = new JArray();
            foreach (var item in (IEnumerable)value)
            {
                // Each element is converted with the outer serializer so its settings still apply;
                // null elements become JSON null.
                jArray.Add(item == null ? JValue.CreateNull() : JToken.FromObject(item, serializer));
            }

            // JArrayのToString()メソッドを使用して1行で出力
            writer.WriteRawValue(jArray.ToString(Newtonsoft.Json.Formatting.None)); 
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // 標準のデシリアライズ処理を使用
            var token = JToken.Load(reader);
            // Reading needs no special handling, since the compact form is ordinary JSON.
            return token.ToObject(objectType, serializer);
        }
    }
}
