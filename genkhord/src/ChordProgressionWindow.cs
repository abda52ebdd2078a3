/*
 * Lets the user browse chord-progression presets grouped by genre in one tree (vtv) and see every
 * preset ranked by similarity score in a second flat list (vtv2). Clicking a preset goes through
 * setPreset, which shows its chords in the text pad, sounds one chord per click while stepping
 * through the progression, rescores every preset against it, rebuilds the ranking list and asks
 * MainForm to load it by English name. Text typed in the search box filters the tree either by
 * chord text or by space-separated keywords. On closing, the expanded genres and the selection are
 * saved to a JSON file, and they are restored on the next load. playIndex, lastClickedNode and
 * currentPresetItem carry the click state shared by both trees, the play button and the MIDI drag
 * box.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using genkhord.Controls;
using Newtonsoft.Json;
using VirtualTreeView;

namespace genkhord
{
    public partial class ChordProgressionWindow : Form
    {
        /// <summary>
        /// Top-level genre nodes in insertion order, rebuilt by PopulateTree; the search and the ✕
        /// button walk this list to expand or collapse every genre.
        /// </summary>
        List<VirtualTreeNode> GenreNodes = new List<VirtualTreeNode>();
        /// <summary>
        /// Preset nodes of vtv; other methods find a preset's node here by comparing node data with
        /// the ChordPresetItem by reference.
        /// </summary>
        List<VirtualTreeNode> ChildrenNodes = new List<VirtualTreeNode>();
        /// <summary>
        /// Genre and preset nodes in tree order; LoadTreeViewState takes the first name match from
        /// here and ScrollTo clears the selection across it.
        /// </summary>
        List<VirtualTreeNode> AllNodes = new List<VirtualTreeNode>();
        /// <summary>
        /// Pixel-sized fonts: regular for preset rows, bold for genre rows, and the 11 px font for
        /// every row of the ranking list.
        /// </summary>
        Font treeViewFont = new Font("Yu Gothic UI", 12, FontStyle.Regular, GraphicsUnit.Pixel);
        Font treeViewFont2 = new Font("Yu Gothic UI", 11, FontStyle.Regular, GraphicsUnit.Pixel);
        Font treeViewGenreFont = new Font("Yu Gothic UI", 12, FontStyle.Bold, GraphicsUnit.Pixel);
        /// <summary>
        /// Presets ordered by descending Score; replaced each time updateRankingTree runs.
        /// </summary>
        List<ChordPresetItem> sortedPresets = new List<ChordPresetItem>();
        /// <summary>
        /// Trimmed search text; an empty value makes vtv_OnFilterNode accept every node.
        /// </summary>
        string filterText = "";
        /// <summary>
        /// filterText split on spaces with empty entries dropped, so "pop  sad" gives ["pop",
        /// "sad"].
        /// </summary>
        List<string> filterTokens = new List<string>();
        /// <summary>
        /// Index of the next chord to sound in the current preset; setPreset wraps it with a
        /// modulo, and it returns to 0 whenever a different preset is clicked.
        /// </summary>
        int playIndex = 0;
        Point dragStartPoint = Point.Empty; // ドラッグ開始点
        /// <summary>
        /// Set by the constructor and cleared in FormClosed, so it is non-null only while a window
        /// exists.
        /// </summary>
        public static ChordProgressionWindow Instance { get; private set; }

        public ChordProgressionWindow()
        {
            InitializeComponent();
            // The text pad gets a 15 pt font and bracket-chord mode before anything is written
            // into it.
            textPadControl1.ConfigInstance = new TextPadControl.Config() { fontSize = 15, fontName = "Yu Gothic UI" };
            textPadControl1.ApplyConfigFontStyle();
            textPadControl1.IsBracketChordMode = true;
            // Releasing the mouse over the tree silences the chord that the mouse-down started.
            vtv.MouseUp += (s, e) => { MainForm.Instance.AllNotesOff(-1); };
            Load += ChordProgressionWindow_Load;
            // After close, the static reference is dropped and the main form's preset targets and
            // display are refreshed.
            FormClosed += (s, e) => { Instance = null; ChordPreset.ClearTargets(); MainForm.Instance.UpdateDisplay_PUB(); MainForm.Instance?.UpdateToolLabels(this);  };
            FormClosing += (s2, e2) =>
            {
                // The window is restored first so that the recorded Location and Size are its
                // normal bounds rather than the minimized ones.
                if (this.WindowState == FormWindowState.Minimized) this.WindowState = FormWindowState.Normal;
                MainForm.SubConfig.rectChordProgression = new Rectangle(Location, Size);
                SaveTreeViewState();
            };
            // Instance is assigned only after all handlers are wired, and then the main form's
            // tool labels are updated.
            Instance = this;
            MainForm.Instance?.UpdateToolLabels(this);
        }

        /// <summary>
        /// Brings a preset into view and makes it the only selection. If the preset has no node in
        /// the tree, nothing changes; otherwise it is loaded with reset and without sound.
        /// </summary>
        public async Task ScrollTo(ChordPresetItem target)
        {
            var targetNode = ChildrenNodes.FirstOrDefault(a => vtv.GetNodeData(a) == target);
            if (targetNode == null)
                return;

            //システム側でフィルタを変更した時に起こるトラブルを回避
            if (searchTextBox.Text != "")
            {
                // Setting the text fires searchTextBox_TextChanged, which reapplies the filter
                // with an empty filter text and collapses the genres.
                searchTextBox.Text = "";
            }

            vtv.BeginUpdate();
            {
                // ExpandNode is called, inside one batched update, on each genre that is currently
                // expanded, in the same way as the ✕ button.
                GenreNodes.ForEach(n =>
                {
                    if (vtv.Expanded[n])
                        vtv.ExpandNode(n);
                });
            }
            vtv.EndUpdate();
            vtv.ScrollTo(targetNode);
            vtv.BeginUpdate();
            {
                // Every node is deselected before the target is selected, so only one row is
                // highlighted.
                AllNodes.ForEach(a => vtv.Selected[a] = false);
                vtv.Selected[targetNode] = true;
            }
            vtv.EndUpdate();
            // reset = true starts from the first chord and play = false keeps it silent.
            await setPreset(target, true, false);
        }

        private async void ChordProgressionWindow_Load(object sender, EventArgs e)
        {
            // The saved bounds are applied before the tree is built; the tree state can only be
            // restored once PopulateTree has created the nodes.
            MainForm.SetWindowPosition(this, MainForm.SubConfig.rectChordProgression, true);
            PopulateTree();
            LoadTreeViewState();
            textPadControl1.textBox1.Text = $"Total: {ChordPreset.Presets.Count} Presets in {ChordPreset.ChordPresetGenres.Count} Genres";
            // Focus moves to the search box after a 100 ms yield, once the form has been shown.
            await Task.Delay(100);
            searchTextBox.Focus();
        }
        /// <summary>
        /// Rebuilds vtv from ChordPreset.ChordPresetGenres as genres with their presets as
        /// children. The three node lists are cleared first, so when the genre list is null they
        /// stay empty. BeginUpdate/EndUpdate sit in try/finally so the tree leaves update mode even
        /// if an insert throws.
        /// </summary>
        public void PopulateTree()
        {
            GenreNodes.Clear();
            ChildrenNodes.Clear();
            AllNodes.Clear();
            if (ChordPreset.ChordPresetGenres == null) return;
            try
            {
                vtv.BeginUpdate();
                vtv.Clear();
                foreach (var genre in ChordPreset.ChordPresetGenres)
                {
                    // ジャンルノードを追加
                    var genreNode = vtv.InsertNode(null, NodeAttachMode.Last, genre, true);
                    GenreNodes.Add(genreNode);
                    AllNodes.Add(genreNode);
                    // A genre with a null preset list still gets its node, but without children.
                    if (genre.Presets == null)
                    {
                        continue;
                    }

                    foreach (var preset in genre.Presets)
                    {
                        var presetNode = vtv.InsertNode(genreNode, NodeAttachMode.Last, preset, true);
                        ChildrenNodes.Add(presetNode);
                        AllNodes.Add(presetNode);
                    }
                }
            }
            finally
            {
                vtv.EndUpdate();
            }
        }
        /// <summary>
        /// Plays a preset in a scratch pad. The current pad is reused only when it holds no note
        /// events, and its container is then brought to front; otherwise, or when there is no pad,
        /// a new one is created. A pad that is still playing is stopped and given 300 ms before the
        /// preset is loaded and auto-played.
        /// </summary>
        async Task play(ChordPresetItem item)
        {
            if (item == null) return;

            ScratchPad sp = null;
            var con = MainForm.Instance.CurrentScratchPadContainer;
            if (con != null)
            {
                sp = con.GetCurrentScratchPad();
            }

            if (sp == null)
            {
                sp = MainForm.Instance.NewScratchPad();
            }
            else
            {
                if (sp.HasNoteEvents())
                {
                    sp = MainForm.Instance.NewScratchPad();
                }
                else
                {
                    con?.BringToFront();
                }
            }
            if (sp.IsPlayingMidi)
            {
                sp.StopAutoPlayAllScratchPad();
                await Task.Delay(300);
            }
            sp.LoadPreset(item, false);
            await sp.AutoPlayAsync();
        }


        #region Tree view state save load

        /// <summary>
        /// The state file sits in the main form's config directory.
        /// </summary>
        private string StateFilePath => Path.Combine(MainForm.GetConfigDirectory(), StateFileName);
        private const string StateFileName = "chordProgressionTreeState.json";
        /// <summary>
        /// The preset most recently passed to setPreset; the play button plays it, and each
        /// mouse-down on vtv clears it first.
        /// </summary>
        private ChordPresetItem currentPresetItem;
        /// <summary>
        /// Stores the English names of expanded top-level genres and of the first selected node, as
        /// indented UTF-8 JSON. Names act as keys, so two nodes sharing an English name restore to
        /// whichever comes first in tree order. Write errors are only printed to the console.
        /// </summary>
        public void SaveTreeViewState()
        {
            var state = new ChordProgressionWindowState();
            var topLevelNodes = new List<VirtualTreeNode>(vtv.Nodes);
            // Only top-level nodes are examined, and a genre counts as expanded when its state
            // equals NodeState.Expanded.
            var expandedNodes = topLevelNodes.FindAll(node => node.state == NodeState.Expanded);
            foreach (var node in expandedNodes)
            {
                var data = vtv.GetNodeData(node);
                if (data is ChordPresetGenre genre)
                {
                    state.ExpandedNodePaths.Add(genre.Name_EN);
                }
            }

            var selectedNode = vtv.GetFirstSelected();
            if (selectedNode != null)
            {
                var data = vtv.GetNodeData(selectedNode);
                if (data is ChordPresetItem preset)
                {
                    state.SelectedNodePath = preset.Name_EN;
                }
                else if (data is ChordPresetGenre genre)
                {
                    state.SelectedNodePath = genre.Name_EN;
                }
            }
            try
            {
                string _directory = Path.GetDirectoryName(StateFilePath);
                if (!Directory.Exists(_directory))
                    Directory.CreateDirectory(_directory);

                string json = JsonConvert.SerializeObject(state, Formatting.Indented);
                File.WriteAllText(StateFilePath, json, Encoding.UTF8);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error saving tree view state: " + ex.Message);
            }
        }
        /// <summary>
        /// Restores expanded genres and the selection from the file that SaveTreeViewState writes;
        /// it must run after PopulateTree. A missing file or a null deserialized state leaves the
        /// tree unchanged, and errors are printed to the console.
        /// </summary>
        public async void LoadTreeViewState()
        {
            if (!File.Exists(StateFilePath)) return;
            try
            {
                var json = File.ReadAllText(StateFilePath, Encoding.UTF8);
                var state = JsonConvert.DeserializeObject<ChordProgressionWindowState>(json);
                if (state == null) return;

                // A HashSet makes each genre-name lookup constant time while the top-level nodes
                // are scanned.
                var expandedPaths = new HashSet<string>(state.ExpandedNodePaths);
                var allNodes = new List<VirtualTreeNode>(vtv.Nodes);
                allNodes.ForEach(a =>
                {
                    var data = vtv.GetNodeData(a);
                    if (data is ChordPresetGenre genre && expandedPaths.Contains(genre.Name_EN))
                        vtv.Expanded[a] = true;
                });
                // Genres and presets are matched against the same saved name, so the first node in
                // tree order whose English name matches wins.
                var selectedNode = AllNodes.FirstOrDefault(a =>
                {
                    var data = vtv.GetNodeData(a);
                    if (data is ChordPresetGenre genre)
                        return genre.Name_EN == state.SelectedNodePath;
                    else if (data is ChordPresetItem preset)
                        return preset.Name_EN == state.SelectedNodePath;
                    return false;
                });
                if (selectedNode != null)
                {
                    vtv.Selected[selectedNode] = true;
                    vtv.ScrollTo(selectedNode);
                    var data = vtv.GetNodeData(selectedNode);
                    if (data is ChordPresetItem preset)
                    {
                        // A restored preset is loaded from its first chord, without sound.
                        await setPreset(preset, true, false);
                    }
                }

            }
            catch (Exception ex)
            {
                Console.WriteLine("Error loading tree view state: " + ex.Message);
            }
        }
        #endregion

        /// <summary>
        /// Stops the current scratch pad only when it is playing. It returns true in that case,
        /// which lets the play button act as a stop toggle.
        /// </summary>
        bool stop()
        {
            ScratchPad sp = null;
            var con = MainForm.Instance.CurrentScratchPadContainer;
            if (con != null)
            {
                sp = con.GetCurrentScratchPad();
                if (sp != null && sp.IsPlayingMidi)
                {
                    sp.StopAutoPlayAllScratchPad();
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// A click while something plays only stops it; otherwise the last shown preset is played,
        /// and nothing happens if there is none.
        /// </summary>
        private async void play_button_Click(object sender, EventArgs e)
        {
            if (stop()) return;

            if (currentPresetItem == null)
                return;
            await play(currentPresetItem);
        }
        /// <summary>
        /// Supplies vtv cell text. Genre column 0 shows the name and preset count, such as "Pop
        /// (12)", and column 2 shows the description. Preset rows show English name, chord text and
        /// description. Any other node data yields "-".
        /// </summary>
        private void virtualTreeView1_OnGetNodeCellText(VirtualTreeView.VirtualTreeView tree, VirtualTreeNode node, int column, out string cellText)
        {
            var data = tree.GetNodeData(node);
            if (data is ChordPresetGenre genre)
            {
                switch (column)
                {
                    case 0:
                        cellText = $"{genre.Name} ({genre.Presets.Count})";
                        break;
                    case 1:
                        cellText = string.Empty; // 列1には値なし
                        break;
                    case 2:
                        cellText = genre.Description;
                        break;
                    default:
                        cellText = string.Empty;
                        break;
                }
            }
            else if (data is ChordPresetItem preset)
            {
                switch (column)
                {
                    case 0:
                        cellText = preset.Name_EN;
                        break;
                    case 1:
                        cellText = preset.ChordText;
                        break;
                    case 2:
                        cellText = preset.Description;
                        break;
                    default:
                        cellText = "--";
                        break;
                }
            }
            else
            {
                cellText = "-";// なし
            }
        }

        /// <summary>
        /// A selected row is filled cyan across all columns. Otherwise column 1 takes the preset's
        /// own color, or light gray on genre rows, and the other columns are white. The temporary
        /// brush is disposed right after the fill.
        /// </summary>
        private void virtualTreeView1_OnBeforeCellPaint(VirtualTreeView.VirtualTreeView tree, VirtualTreeNode node, int column, Graphics g, RectangleF rect)
        {
            bool isSelected = tree.Selected[node];
            if (isSelected)
            {
                g.FillRectangle(Brushes.Cyan, rect);
            }
            else if (column == 1)
            {
                var data = tree.GetNodeData(node);
                if (data is ChordPresetItem presetItem)
                {
                    SolidBrush brush = new SolidBrush(presetItem.Color);
                    g.FillRectangle(brush, rect);
                    brush.Dispose();
                }
                else
                {
                    g.FillRectangle(Brushes.LightGray, rect);
                }
            }
            else
            {
                g.FillRectangle(Brushes.White, rect);
            }
        }

        /// <summary>
        /// Only the font is changed: regular for presets and bold for everything else; the brush is
        /// left as given.
        /// </summary>
        private void virtualTreeView1_OnPaintText(VirtualTreeView.VirtualTreeView tree, VirtualTreeNode node, int column, ref Font font, ref SolidBrush brush)
        {
            var data = tree.GetNodeData(node);
            if (data is ChordPresetItem preset)
            {
                font = treeViewFont;
            }
            else
            {
                font = treeViewGenreFont;
            }
        }
        /// <summary>
        /// Shows a preset and optionally sounds its next chord. reset restarts at chord 0 and
        /// rewrites the text pad, play clicks the chord button and advances playIndex, and
        /// set_ranking allows rescoring and rebuilding the ranking list.
        /// </summary>
        private async Task setPreset(ChordPresetItem preset, bool reset, bool play, bool set_ranking = true)
        {
            currentPresetItem = preset;
            if (reset) playIndex = 0;
            // Wraps playIndex onto the chord list so repeated clicks cycle through the
            // progression. With 4 chords, playIndex 5 selects chord 1. A preset none of whose chords
            // resolved has nothing to play or rank: only its text is shown.
            int index = preset.ChordInfos.Count == 0 ? -1 : (playIndex) % (preset.ChordInfos.Count);
            var ci = index < 0 ? null : preset.ChordInfos[index];
            // The chord at index is highlighted; -1 is passed when the preset has no chords.
            textPadControl1.HighlightChords(index);
            // Any scratch-pad playback is stopped before a chord is sounded.
            stop();

            if (play && ci != null)
            {
                // One chord is sounded through the main form's chord button, then the index
                // advances: three left clicks on a four-chord preset sound chords 0, 1 and 2.
                MainForm.Instance.ClickChordButton(ci.ButtonIndex, false, ci.BassOverRidden, ci.TensionOffsetOverridden);
                playIndex++;
            }


            // Recorded so that the next mouse-down on the same data keeps counting from playIndex
            // instead of resetting.
            lastClickedNode = preset;
            if (reset)
            {
                var sb = new StringBuilder();
                {
                    sb.AppendLine($"{preset.Genre} : {preset.Name_EN} : {preset.Description}");
                    if (preset.ChordInfos != null && preset.ChordInfos.Count > 0)
                    {
                        for (int i = 0; i < preset.ChordInfos.Count; i++)
                        {
                            var chordInfo = preset.ChordInfos[i];
                            string chordName = chordInfo?.Name;
                            // The slash form is used when the overridden bass modulo 12 equals the
                            // chord's Key: BassOverRidden 16 with Key 4 gives 16 % 12 = 4, so the
                            // name gets "/" plus keyName[4].
                            if ((chordInfo.BassOverRidden % 12) == chordInfo.Key)
                            {
                                int key = chordInfo.BassOverRidden % 12;
                                chordName = chordInfo?.Name + "/" + MainForm.Instance.keyName[key];
                                sb.Append($"  [{chordName}]  ");
                            }
                            else
                            {
                                chordName = chordInfo?.Name;
                                sb.Append($"  [{chordName}]  ");
                            }
                        }
                    }
                    else
                    {
                        sb.AppendLine("(No chords)");
                    }
                }
                textPadControl1.textBox1.Text = sb.ToString();
                // After the text is replaced, the highlight returns to the first chord.
                textPadControl1.HighlightChords(0);
                vtv.Invalidate();
                // Rescoring and re-ranking need a chord to compare against, and the ranking list
                // passes false so it is not rebuilt under its own click.
                if (set_ranking && ci != null)
                {
                    updateBullsAndCows(preset);
                    updateRankingTree(preset);
                }

                // The main form loads the preset by its English name only when reset is set.
                await MainForm.Instance.LoadChordPreset(preset.Name_EN);
            }

        }
        /// <summary>
        /// Rebuilds vtv2 as a flat list of all presets ordered by descending Score.
        /// OrderByDescending is stable, so equal scores keep their order in ChordPreset.Presets. It
        /// relies on updateBullsAndCows having set the scores first.
        /// </summary>
        void updateRankingTree(ChordPresetItem preset)
        {
            sortedPresets = ChordPreset.Presets
                .OrderByDescending(p => p.Score) // スコアを降順に並べ替え
                .ToList();

            vtv2.BeginUpdate();
            vtv2.Clear();
            for (int i = 0; i < sortedPresets.Count; i++)
            {
                // 各プリセットに対して処理を行う
                ChordPresetItem p = sortedPresets[i];
                var node = vtv2.InsertNode(null, NodeAttachMode.Last, p, true);
            }
            vtv2.EndUpdate();
        }

        /// <summary>
        /// Each preset in the tree recomputes its Score against the chords of current; a null
        /// current does nothing.
        /// </summary>
        void updateBullsAndCows(ChordPresetItem current)
        {
            if (current == null)
                return;

            foreach (var n in ChildrenNodes)
            {
                var data = vtv.GetNodeData(n);
                if (data is ChordPresetItem presetItem)
                    presetItem.UpdateBullsAndCows(current.ChordInfos);
            }
        }

        /// <summary>
        /// Data object of the last preset shown, compared by reference to decide whether a click
        /// starts over.
        /// </summary>
        object lastClickedNode = null;
        /// <summary>
        /// Handles clicks on the genre tree. currentPresetItem and the preset override are cleared
        /// first, so a click on empty space leaves the play button with nothing to play. New data
        /// resets playIndex, the clicked row becomes the only selection, a genre shows its summary,
        /// a left click sounds the next chord, and a right click opens the similarity menu.
        /// </summary>
        private async void virtualTreeView1_MouseDown(object sender, MouseEventArgs e)
        {
            currentPresetItem = null;

            ChordPreset.ChordPresetItemOverridden = null;
            VirtualTreeNode node;
            int colindex;
            node = vtv.GetNodeAt(e.X, e.Y, out colindex);
            if (node == null)
            {
                return;
            }
            var data = vtv.GetNodeData(node);


            bool reset = false;
            if (data != lastClickedNode)
            {
                playIndex = 0;
                reset = true;
            }

            var oldMainNode = vtv.GetFirstSelected();
            if (oldMainNode != null)
                vtv.Selected[oldMainNode] = false;
            var mainNode = node;
            vtv.Selected[mainNode] = true;
            vtv.Invalidate();

            if (data is ChordPresetGenre genre)
            {
                // A genre click clears the main form's preset targets and shows the genre's names,
                // description and overall totals.
                ChordPreset.ClearTargets();
                MainForm.Instance.UpdateDisplay_PUB();
                textPadControl1.textBox1.Text = $"{genre.Name_EN}({genre.Name_JP}) {genre.Description}\r\nTotal: {ChordPreset.Presets.Count} Presets in {ChordPreset.ChordPresetGenres.Count} Genres";
                return;
            }
            var preset = data as ChordPresetItem;
            if (preset == null)
            {
                return;
            }

            if (e.Button == MouseButtons.Left)
            {
                await setPreset(preset, reset, true);
            }
            else if (e.Button == MouseButtons.Right)
            {
                lastClickedNode = null;
                // Scores are recomputed against the clicked preset before sorting, so the menu
                // reflects this preset.
                updateBullsAndCows(preset);
                ContextMenuStrip cms = new ContextMenuStrip();

                var sortedPresets = ChordPreset.Presets
                    .OrderByDescending(p => p.Score) // スコアを降順に並べ替え
                    .ToList(); // リスト型に変換

                // Adds a menu item for one rank; out-of-range ranks are ignored. The label shows
                // Score as a percentage with format "00", so 0.853 becomes "85%".
                Action<int> action = (index) =>
                {
                    if (index >= sortedPresets.Count) return;
                    var p = sortedPresets[index];
                    var menuItemPreset = new ToolStripMenuItem($"{p.Score * 100:00}% {p.Genre}:{p.Name_EN}:{p.Name_JP}");
                    menuItemPreset.Tag = p;
                    menuItemPreset.BackColor = p.Color;
                    // Choosing a suggestion clears the search, selects and scrolls to its tree
                    // node, and loads it from chord 0 without sound.
                    menuItemPreset.Click += async (s, ev) =>
                    {
                        searchTextBox.Text = "";
                        if (menuItemPreset.Tag is ChordPresetItem item)
                        {
                            playIndex = 0;
                            var previousNode = vtv.GetFirstSelected();
                            if (previousNode != null)
                                vtv.Selected[previousNode] = false;
                            var targetNode = ChildrenNodes.FirstOrDefault(a => vtv.GetNodeData(a) == item);
                            if (targetNode != null)
                            {
                                vtv.Selected[targetNode] = true;
                                vtv.ScrollTo(targetNode);
                            }
                            await setPreset(item, true, false);
                        }
                    };
                    cms.Items.Add(menuItemPreset);
                };
                // Ranks 1 through 9 are listed, and rank 0, the top score, is left out.
                int count = Math.Min(10, sortedPresets.Count);
                for (int i = 1; i < count; i++)
                {
                    action(i);
                }

                {
                    int limit = 10;
                    // Beyond rank 10 the list is sampled. With 80 presets, skip = (80 - 10) / 7 =
                    // 10, giving ranks 10, 20, … 70; with 12 presets, skip = max(1, 0) = 1, giving
                    // ranks 10 and 11.
                    int skip = Math.Max(1, (sortedPresets.Count - limit) / 7);
                    for (int i = limit; i < sortedPresets.Count; i += skip)
                    {
                        action(i);
                    }
                }
                // 区切り線を挿入
                cms.Items.Add(new ToolStripSeparator());

                // Previewメニュー項目を追加
                var previewItem = new ToolStripMenuItem(Localizer.T("Preview", "スクラッチパッドでプレビュー"));
                previewItem.Tag = preset;
                previewItem.Click += async (s, ev) =>
                {
                    if (previewItem.Tag is ChordPresetItem item)
                    {
                        await play(item);
                    }
                };
                cms.Items.Add(previewItem);

                // 検索メニュー項目を追加
                var searchItem = new ToolStripMenuItem(Localizer.T("Search", "検索"));
                searchItem.Tag = preset;
                searchItem.Click += async (s, ev) =>
                {
                    if (searchItem.Tag is ChordPresetItem item)
                    {
                        searchTextBox.Text = item.ChordText;
                    }
                };
                cms.Items.Add(searchItem);

                // The menu is shown and the preset then sounds its next chord, as a left click
                // does.
                cms.Show(vtv, e.Location);
                await setPreset(preset, reset, true);
            }
        }

        #region filter

        /// <summary>
        /// Filter predicate for vtv. An empty filter accepts every node. In keyword mode, a preset
        /// passes only when every token appears, ignoring case, in its genre, English name or
        /// either description. Otherwise a preset passes when its chord text contains filterText,
        /// compared case-sensitively. Genre nodes return false whenever a filter is active.
        /// </summary>
        private bool vtv_OnFilterNode(VirtualTreeView.VirtualTreeView tree, VirtualTreeNode node)
        {
            if (filterText == "")
            {
                return true;
            }
            var data = tree.GetNodeData(node);
            if (filterTokenMode && filterTokens.Count >= 1)
            {
                if (data is ChordPresetItem preset)
                {
                    var count = filterTokens.Count(a =>
                    {
                        if (preset.Genre.IndexOf(a, StringComparison.OrdinalIgnoreCase) != -1)
                            return true;
                        if (preset.Name_EN.IndexOf(a, StringComparison.OrdinalIgnoreCase) != -1)
                            return true;
                        if (preset.Description_JP.IndexOf(a, StringComparison.OrdinalIgnoreCase) != -1)
                            return true;
                        if (preset.Description_EN.IndexOf(a, StringComparison.OrdinalIgnoreCase) != -1)
                            return true;
                        return false;
                    });
                    if (count == filterTokens.Count)
                        return true;
                }
                return false;
            }
            else
            {
                if (data is ChordPresetItem preset)
                {
                    if (preset.ChordText.IndexOf(filterText) != -1)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Ctrl+click reloads the preset JSON and rebuilds the tree, saving the state before and
        /// restoring it after. A plain click clears the search and calls ExpandNode on each
        /// expanded genre.
        /// </summary>
        private void filterButton_Click(object sender, EventArgs e)
        {
            if (Control.ModifierKeys == Keys.Control)
            {
                SaveTreeViewState();
                ChordPreset.LoadPresetJson();
                PopulateTree();
                LoadTreeViewState();
                searchTextBox.Focus();
            }
            else
            {
                searchTextBox.Text = "";
                foreach (var n in GenreNodes)
                {
                    if (vtv.Expanded[n])
                        vtv.ExpandNode(n);
                }
            }
            vtv.Invalidate();
            searchTextBox.Focus();
        }
        bool filterTokenMode = false;
        /// <summary>
        /// Chooses the filter mode, applies it and expands the genres for a non-empty search or
        /// collapses them for an empty one. Keyword mode is used only when no preset's chord text
        /// contains the whole text, ignoring case: "C G Am" found in some chord text is searched as
        /// chords despite its spaces, while "pop sad" becomes two keywords.
        /// </summary>
        private void searchTextBox_TextChanged(object sender, EventArgs e)
        {
            waterMarkLabel.Visible = string.IsNullOrEmpty(searchTextBox.Text);
            filterText = searchTextBox.Text.Trim();
            bool expand = false;
            if (filterText == "")
            {
                expand = false;
            }
            else
            {
                expand = true;
            }
            filterTokens = filterText.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            filterTokenMode = false;
            if (filterTokens.Count > 0)
            {
                filterTokenMode = !ChordPreset.Presets.Any(a => a.ChordText.IndexOf(filterText, StringComparison.OrdinalIgnoreCase) != -1);
            }
            vtv.ApplyFilter();
            foreach (var n in GenreNodes)
            {
                // ExpandNode is called only on genres whose expansion differs from the target
                // state.
                if (vtv.Expanded[n] != expand)
                    vtv.ExpandNode(n);
            }
            // FirstOrDefault yields null when there are no genres.
            vtv.ScrollTo(GenreNodes.FirstOrDefault());
            vtv.Invalidate();
        }

        private void searchTextBox_KeyDown(object sender, KeyEventArgs e)
        {
        }

        #endregion

        #region MIDI DnD
        /// <summary>
        /// Records where the drag began, changes the box's look and sounds the next chord of the
        /// selected preset without resetting the index; the call is not awaited.
        /// </summary>
        private void MIDI_pictureBox_MouseDown(object sender, MouseEventArgs e)
        {
            dragStartPoint = e.Location;// ドラッグ開始位置を記録
            MIDI_pictureBox.BackColor = Color.DarkRed;
            MIDI_pictureBox.Cursor = Cursors.SizeAll;
            var mainNode = vtv.GetFirstSelected();
            if (mainNode != null)
            {
                var data = vtv.GetNodeData(mainNode);
                if (data != null)
                {
                    if (data is ChordPresetItem preset)
                    {
                        setPreset(preset, false, true);
                    }
                }
            }
        }

        private void MIDI_pictureBox_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && dragStartPoint != Point.Empty)
            {
                // A drag starts once the pointer is more than 4 px from the press point: a move of
                // (3, 4) is 5 px and starts it.
                double distance = Math.Sqrt(Math.Pow(e.X - dragStartPoint.X, 2) + Math.Pow(e.Y - dragStartPoint.Y, 2));
                if (distance > 4)
                {
                    textPadControl1.DragMidi();
                }
            }
        }

        private void MIDI_pictureBox_MouseUp(object sender, MouseEventArgs e)
        {
            MIDI_pictureBox.Cursor = Cursors.Hand;
            // Clearing the start point stops a later move from dragging, and AllNotesOff silences
            // the chord sounded on mouse-down.
            dragStartPoint = Point.Empty;
            MIDI_pictureBox.BackColor = Color.Black;
            MainForm.Instance.AllNotesOff(-1);
        }

        private void MIDI_pictureBox_MouseEnter(object sender, EventArgs e)
        {
            // Hovering turns the box dark blue, and leaving returns it to black.
            MIDI_pictureBox.BackColor = Color.DarkBlue;
        }

        private void MIDI_pictureBox_MouseLeave(object sender, EventArgs e)
        {
            MIDI_pictureBox.BackColor = Color.Black;
        }
        private void MIDI_pictureBox_Paint(object sender, PaintEventArgs e)
        {

        }
        #endregion

        #region ranking tree



        /// <summary>
        /// Handles clicks on the ranking list. It shares playIndex and lastClickedNode with the
        /// genre tree, so the same reset rule applies. A left click sounds the next chord with
        /// set_ranking false, so the list is not rebuilt under the click. A right click offers Go
        /// to, Preview and Search.
        /// </summary>
        private async void vtv2_MouseDown(object sender, MouseEventArgs e)
        {
            ChordPreset.ChordPresetItemOverridden = null;
            VirtualTreeNode node;
            int colindex;
            node = vtv2.GetNodeAt(e.X, e.Y, out colindex);
            if (node == null)
            {
                return;
            }
            var data = vtv2.GetNodeData(node);

            bool reset = false;
            if (data != lastClickedNode)
            {
                playIndex = 0;
                reset = true;
            }

            var preset = data as ChordPresetItem;
            if (preset == null)
            {
                return;
            }
            var oldMainNode = vtv2.GetFirstSelected();
            vtv2.Selected[oldMainNode] = false;
            vtv2.Selected[node] = true;
            vtv2.Invalidate();


            if (e.Button == MouseButtons.Left)
            {
                await setPreset(preset, reset, true, false);
            }
            else if (e.Button == MouseButtons.Right)
            {
                ContextMenuStrip cms = new ContextMenuStrip();

                ToolStripMenuItem goToItem = new ToolStripMenuItem(Localizer.T("Go to","ジャンプ"));
                goToItem.Click += async (s, ev) =>
                {
                    // The tree node is found by English name rather than by reference.
                    var mainNode = ChildrenNodes.FirstOrDefault(a => vtv.GetNodeData(a) is ChordPresetItem item && item.Name_EN == preset.Name_EN);
                    vtv.ScrollTo(mainNode);
                    var previousNode = vtv.GetFirstSelected();
                    if (previousNode != null)
                        vtv.Selected[previousNode] = false;
                    vtv.Selected[mainNode] = true;
                    vtv.Invalidate();
                    await setPreset(preset, true, false);
                };
                cms.Items.Add(goToItem);

                cms.Items.Add(new ToolStripSeparator());

                ToolStripMenuItem previewItem = new ToolStripMenuItem(Localizer.T("Preview", "スクラッチパッドでプレビュー"));
                previewItem.Click += async (s, ev) =>
                {
                    await play(preset);
                };
                cms.Items.Add(previewItem);

                ToolStripMenuItem searchItem = new ToolStripMenuItem(Localizer.T("Search", "検索"));
                searchItem.Click += async (s, ev) =>
                {
                    // Setting the search text runs the filter with the preset's full chord text.
                    searchTextBox.Text = preset.ChordText;
                };
                cms.Items.Add(searchItem);

                cms.Show(vtv2, e.Location);
            }
        }


        /// <summary>
        /// A selected row is filled cyan; otherwise a preset row takes its own color, and rows with
        /// other data get no fill.
        /// </summary>
        private void vtv2_OnBeforeCellPaint(VirtualTreeView.VirtualTreeView tree, VirtualTreeNode node, int column, Graphics g, RectangleF rect)
        {
            bool isSelected = tree.Selected[node];
            if (isSelected)
            {
                g.FillRectangle(Brushes.Cyan, rect);
            }
            else
            {
                var data = tree.GetNodeData(node);
                if (data is ChordPresetItem presetItem)
                {
                    SolidBrush brush = new SolidBrush(presetItem.Color);
                    g.FillRectangle(brush, rect);
                    brush.Dispose();
                }
            }
        }

        /// <summary>
        /// Ranking columns show score as a percentage, genre, English name and Japanese name; any
        /// other node data yields "-".
        /// </summary>
        private void vtv2_OnGetNodeCellText(VirtualTreeView.VirtualTreeView tree, VirtualTreeNode node, int column, out string cellText)
        {
            var data = tree.GetNodeData(node);
            if (data is ChordPresetItem preset)
            {
                switch (column)
                {
                    case 0:
                        cellText = $"{preset.Score * 100:00}%";
                        break;
                    case 1:
                        cellText = preset.Genre;
                        break;
                    case 2:
                        cellText = preset.Name_EN;
                        break;
                    case 3:
                        cellText = preset.Name_JP;
                        break;
                    default:
                        cellText = "--";
                        break;
                }
            }
            else
            {
                cellText = "-";// なし
            }
        }

        private void vtv2_OnPaintText(VirtualTreeView.VirtualTreeView tree, VirtualTreeNode node, int column, ref Font font, ref SolidBrush brush)
        {
            font = treeViewFont2;
        }

        /// <summary>
        /// Releasing the mouse on the ranking list silences the chord the click sounded.
        /// </summary>
        private void vtv2_MouseUp(object sender, MouseEventArgs e)
        {
            MainForm.Instance.AllNotesOff(-1);
        }
        #endregion

        /// <summary>
        /// The watermark is hidden while the search box has focus.
        /// </summary>
        private void searchTextBox_Enter(object sender, EventArgs e)
        {
            waterMarkLabel.Visible = false;
        }

        private void searchTextBox_Leave(object sender, EventArgs e)
        {
            // On leaving, the watermark comes back only when the box is empty.
            waterMarkLabel.Visible = string.IsNullOrEmpty(searchTextBox.Text);
        }

    }
}
