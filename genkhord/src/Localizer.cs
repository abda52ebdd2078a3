/*
 * Translates the captions of WinForms forms between English and Japanese at runtime. The static
 * constructor parses three embedded "English,Japanese" tables into shared static dictionaries.
 * Conv and ConvJE check MainForm.IsJapanese and then hand a form and one of those dictionaries to
 * ConvMain. ConvMain uses reflection to rewrite item texts, tooltip texts and ToolTip entries
 * whose current wording is a dictionary key. T picks between two inline strings without using any
 * table. ListUp walks the same fields as ConvMain but only gathers texts that lack an entry, and
 * changes nothing.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows.Forms;

namespace genkhord
{
	internal class Localizer
	{
		/// <summary>
		/// Each of these three dictionaries is filled once by the static constructor from the
		/// dictext_ constant with the same suffix. They are public and mutable, so calling init on
		/// one of them replaces its contents for every caller.
		/// </summary>
		public static Dictionary<string, string> Dict_sp = new Dictionary<string, string>();
		public static Dictionary<string, string> Dict_mw = new Dictionary<string, string>();
		public static Dictionary<string, string> Dict_aw = new Dictionary<string, string>();

		/// <summary>
		/// Rebuilds dict from line-separated "key,value" lines. Lines without exactly one comma are
		/// skipped, so a caption with a comma can't be listed. Pairs whose two sides are equal are
		/// dropped, so lookups miss and the text stays as is. With reverse, the Japanese side
		/// becomes the key. A repeated key keeps the later line's value.
		/// </summary>
		public static void init(string text, ref Dictionary<string, string> dict, bool reverse = false)
		{
			// Because dict is passed by ref, a null argument is replaced in the caller's variable
			// and not only here.
			if (dict == null)
			{
				dict = new Dictionary<string, string>();
			}

			// Entries are separated by CRLF or LF, so the verbatim strings work with either line
			// ending. Blank lines are dropped here.
			string[] lines = text.Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);

			// Clearing first means a second call rebuilds the table from scratch and does not
			// merge into the old one.
			dict.Clear();
			if (reverse)
			{
				foreach (string line in lines)
				{
					string[] parts = line.Split(',');
					if (parts.Length == 2 && parts[0] != parts[1])
					{
						dict[parts[1]] = parts[0];
					}
				}
			}
			else
			{
				foreach (string line in lines)
				{
					string[] parts = line.Split(',');
					if (parts.Length == 2 && parts[0] != parts[1])
					{
						dict[parts[0]] = parts[1];
					}
				}
			}
		}


		/// <summary>
		/// Each side of an entry is kept exactly as written, spaces included. For example, "Bass
		/// ,ベース " only matches a caption that ends in a space. Blank lines between groups are
		/// ignored.
		/// </summary>
		public const string dictext_sp = @"
Get AI's opinion on the lyrics,AIに歌詞について意見を求める
*** EXPERIMENTAL ***,*** 実験的 ***
How about this progression?,このコード進行どう?
Ask AI for Next,次のコードは?
Ask AI for Alternative,別のコードは?
+Ctrl : Transpose,+Ctrl : 転調を実行
+Shift : create a key frame,+Shift : キー枠を作成
✘Clear,✘クリア
↩️Undo,↩️アンドゥ
A Major,A Major
A minor,A minor
A♭ Major,A♭ Major
Add I(1),I(1)を配置
Add II(2),II(2)を配置
Add III(3),III(3)を配置
Add IV(4),IV(4)を配置
Add Major Key Frame,長調フレームを追加
Add Major Key Frame and Put,長調フレームを追加配置
Add Minor Key Frame,短調フレームを追加
Add Minor Key Frame and Put,短調フレームを追加配置
Add V(5),V(5)を配置
Add VI(6),VI(6)を配置
Add VII(7),VII(7)を配置
Add No Chord,No Chordを配置
Align,揃える
Ask Gemini or Copilot or ChatGPT,GeminiかCopilotかChatGPTに尋ねる
B Major,B Major
B minor,B minor
B♭ Major,B♭ Major
B♭ minor,B♭ minor
Background Color...,背景色...
Background Image...,背景画像...
Reset Background...,背景をリセット...
Bass ,ベース 
C,C
C Major,C Major
C minor,C minor
C♯ minor,C♯ minor
Clone,複製
Close,閉じる
Close All,全て閉じる
Copy,コピー
Copy Prompt,プロンプトをコピー
Ctrl + Wheel = Bass,Ctrl+ホイール=ベース
Cut,切り取り
D Major,D Major
D minor,D minor
D♭ Major,D♭ Major
Delete,削除
Demodulate,復調
Discard All... 🗑️,全て廃棄... 🗑️
Discard... 🗑️,廃棄... 🗑️
Divide,分割
Divide and Randomize,分割+ランダム生成
Double-click = Auto Play,ダブルクリック=自動演奏
dummy,dummy
Duplicate,複製
Duplicate,複製
E Major,E Major
E minor,E minor
E♭ Major,E♭ Major
E♭ minor,E♭ minor
Edit,編集
F Major,F Major
F minor,F minor
F♯ minor,F♯ minor
File,ファイル
G Major,G Major
G minor,G minor
G♭ Major,G♭ Major
G♯ minor,G♯ minor
Generate,生成
Help,ヘルプ
Key=C,Key=C
Middle Button = Delete,中ボタン=削除
Right Button Drag = Move,右ボタンドラッグ = 移動
Right Button Drag = Scroll,右ボタンドラッグ = スクロール
Middle Button Click = Delete,中ボタンクリック = 削除
Modulate to Major Key ,長調に転調
Modulate to Minor Key,短調に転調
Mouse Wheel = Play,マウスホイール=演奏
Negative,ネガティブ
New,新規
New Tab,新規タブ
New Window,新規ウィンドウ
Next Chord,次のコード
On Background:,背景の上で:
On Selected Chords:,選択コード上で:
On A Chord:,コード上で:
Open...,開く...
Open Recent Files,最近開いたファイル
Paste,貼り付け
Piano Roll,ピアノロール
Prev Chord,前のコード
Redo,リドゥ
Reharmonize,リハーモナイズ
Repeat,リピート
Repeat(D),リピート(D)
Revert...,戻す...
Right Button = Move,右ボタン=移動
Root,ルート
Save,保存
Save as...,名前をつけて保存...
Rename...,タイトル→ファイル名...
Retitle,ファイル名→タイトル
Secondary Dominant,セカンダリードミナント
Select All,全て選択
Set as Start,スタート位置に設定
Shift + Wheel = Type,Shift+ホイール=タイプ
Substitute,代理
Tension,テンション
Title,タイトル
TIE,タイ
TUP,連符
Transpose ♭,移調 ♭
Transpose ♯,移調 ♯
Transpose to:,移調:
Tritone Substitute ,トライトーン代理
Tritone Substitute + Secondary Dominant,トライトーン代理+セカンダリードミナント
Type,タイプ
Undo,アンドゥ
Variant,バリアント
Wheel = Transpose,ホイール=移調

Mute(E),ミュート(E)
Quantize(Q),クォンタイズ(Q)
Tie(T),タイ(T)
Normal Note,ノーマルノート
Transform to Harmony Note,ハーモニーノートに変換
Harmony Note,ハーモニーノート
Transform to Normal Note,ノーマルノートに変換


Focus,フォーカス
Snap,スナップ
Quantize,クォンタイズ
Fit chord➔note (experimental),ノートをコードにフィット
Fit note➔chord (experimental),コードをノートにフィット
Reverse,リバース
Invert,インバート
Double,倍化
Half,半化
Fit to scale,ノートをスケールにフィット
Random Fill Mode,ランダムに埋めるモード
Random Harmony Mode,ランダムにハモるモード
Normal Mode,通常モード
Clear,クリア
Scale Color,スケールカラー
All-direction moving,全方向移動
Melody Volume,メロディのボリューム
Auto Fit Chord to Note,自動フィット(ノートをコードにフィット)
Show Melody Track,メロディトラックの表示・非表示
Play(Space key / double-click),再生
Sustain Pedal,ペダル
F7,ランダムなコード進行生成
(Mouse Wheel),(マウスホイール)
BPM,BPM
I=keep chord names / C=keep degree names,I=コードネーム保持/ C=デグリー保持
Substitution Chords,代理コード
Gemini API Settings...,Gemini APIの設定...
";



		/// <summary>
		/// In this table "MIDI In" appears twice, and lookups return the later value, MIDI入力.
		/// "Off,Off" and "Default,Default" are dropped as equal pairs, so "Off" still maps to オフ
		/// and "Default" to デフォルト. " Circle of fifth mode" keeps its leading space on both sides.
		/// </summary>
		public const string dictext_mw = @"
Textpad,テキスト
Gemini API Settings...,Gemini APIの設定...
Language 言語,言語 Language
MIDI In,MIDIイン
MIDI Out,MIDIアウト
Default,デフォルト
English 英語,英語 English
Japanese 日本語,日本語 Japanese
Off,オフ
E&xit,終了
&Reload Chord Data,コードデータの再読み込み
&Export Chord Data,コードデータの出力
Key:C,Key:C
Major,Major
C,C
D♭,D♭
D,D
E♭,E♭
E,E
F,F
G♭,G♭
G,G
A♭,A♭
A,A
B♭,B♭
B,B
Minor,Minor
Am,Am
B♭m,B♭m
Bm,Bm
Cm,Cm
C♯m,C♯m
Dm,Dm
E♭m,E♭m
Em,Em
Fm,Fm
F♯m,F♯m
Gm,Gm
G#m,G#m
Semitone,臨時記号
♯,♯
♭,♭
by Key,調に合わせる
About Genkhord(Check updates)...,Genkhordについて(更新チェック)...
New Scratchpad,新規スクラッチパッド
Reopen Scratchpad,スクラッチパッドの再開
Compact Mode,コンパクトモード
MIDI,MIDI
Note Names,ノート表記
CDEFGAB,CDEFGAB
ドレミファソラシ,ドレミファソラシ
Guitar Chords Book...,ギターコードブック...
Harp Tool...,ハープツール...
Color Settings...,カラーの設定...
Update,更新
Install the Latest Version Now!,今すぐ最新版をインストール!
Graph Tool...,グラフツール...
Modulation Tool...,転調ヘルパー...
Check for updates automatically✨,起動時に更新をチェック✨
🎮...,🎮...
Reset Settings...,設定をリセット...
ドレミファソラシ(移動ド),ドレミファソラシ(移動ド)
Audio Monitor...,オーディオモニター...
𝅗𝅥,𝅗𝅥
Harmonics Tool...,ハーモニクスツール...
Mode Tool...,モードツール...
Mini Tool...,ミニツール...
Scale Tool...,スケールツール...
General Settings...,設定...
MIDI In,MIDI入力
Off,Off
MIDI Out,MIDI出力
Default,Default
by Key (double sharp/flat),調に合わせる(ダブル♯・♭含む)
Chord Button Settings,コードボタンの設定
Unify Button Heights,ボタンの高さを統一
Blackadder Chord (Blk),ブラックアダーコード(Blk)
Drop an MP3/WAV  file here!,MP3/WAVをドロップ!
Scratchpad,新規スクラッチパッド
Reopen(0),再度開く(0)
Mode,モード
Harmonics,ハーモニクス
Graph,グラフ
Scale,スケール
Modulation,転調
Games,ゲーム
Harp,ハープ
Guitar,ギター
Major,メジャー
Minor,マイナー


Main Menu,メインメニュー
Octave,オクターブ
Closed Scratchpads,閉じたスクラッチパッド
Preset,プリセット
MIDI out,MIDIアウト
Chord Lock,コードロック
Sound,サウンド
Volume,ボリューム
Create a new scratchpad,新規スクラッチパッド
Reopen the closed scratchpad,閉じたスクラッチパッドを開く
Guitar Chords Book,ギターコードブック
Harp Tool,ハープツール
Graph Tool,グラフツール
Modulation Helper,転調ヘルパー
Check for updates,アップデートを確認
ゲーム,ゲーム
Audio Monitor(RMB: Single Window Mode),オーディオモニター(右クリック: シングルウィンドウモード)
Open an MP3/WAV file,サウンドファイルを開く
Prg+,プログラムチェンジ+
Prg-,プログラムチェンジ-
Top Most,ウィンドウを最前面に
sus4,sus4
Find,検索
Omit 1st,1度をオミット
Omit 5th,5度をオミット
Omit 3rd,3度をオミット
Open Voicing,オープンボイシング
Root Position Inversion,ルート転回モード
Circle of semitone mode,半音圏モード
Harmonics Tool,ハーモニクスツール
Mode Tool,モードツール
D&D to generate 'Guide MIDI',ドラッグしてガイドMIDIをドロップ
Omit Bass,ベースをオミット
Scale Tool,スケールツール
Window Mode,ウィンドウモード
Strict note name(Double sharp/flat),厳密なノート名(ダブル♯・♭)
b only,♭のみ
# only,♯のみ
 Circle of fifth mode, 5度圏モード
Fractional chord buttons➡ Based on bass | 分数コードをベース基準配置,分数コードをベース基準配置
Velocity,ベロシティ
For minor keys, click here to set it to the first degree.,短調の場合ここをクリックして1度位置に
Open Recent Scratchpad,最近開いたスクラッチパッド

";
		public const string dictext_aw = @"
Latest,最新
Installed,インストール済
✔ The latest version is already installed.,✔ 最新版がインストール済みです
Stop,停止
Check for updates automatically,自動的に更新をチェック
+AI model,+AIモデル
" + "\uE1A2 Licenses,\uE1A2 ライセンス" + @"
Check now,今すぐチェック
Close,閉じる
";

		/// <summary>
		/// This runs before any member of Localizer is first used, so the dictionaries are ready
		/// before any Conv call. No table is reversed, so every key is the English text.
		/// </summary>
		static Localizer()
		{
			init(dictext_sp, ref Dict_sp);
			init(dictext_mw, ref Dict_mw);
			init(dictext_aw, ref Dict_aw);
		}


		/// <summary>
		/// Only has an effect in Japanese mode; otherwise the designer's English captions stay as
		/// they are. Fields that are still null are skipped, so the form's controls must already
		/// exist.
		/// </summary>
		public static void Conv(object o, Dictionary<string, string> dic)
		{
			if (MainForm.IsJapanese)
			{
				ConvMain(o, dic);
			}
		}
		/// <summary>
		/// This is the mirror of Conv: it replaces text only when the UI is not Japanese. The
		/// dictionary passed in must therefore be keyed by whatever text the controls hold at that
		/// moment.
		/// </summary>
		public static void ConvJE(object o, Dictionary<string, string> dic)
		{
			if (!MainForm.IsJapanese)
			{
				ConvMain(o, dic);
			}
		}
		/// <summary>
		/// For example, T("Close", "閉じる") returns 閉じる in Japanese mode and Close otherwise.
		/// T("Close") returns Close in both modes, because an empty jp falls back to text.
		/// </summary>
		public static string T(string text, string jp = "")
		{
			if (MainForm.IsJapanese)
			{
				if (string.IsNullOrEmpty(jp))
				{
					return text;
				}
				return jp;
			}
			return text;
		}

		/// <summary>
		/// Only the objects held in the control's fields are translated. The Text of o itself is
		/// never changed, so a form's title needs its own handling.
		/// </summary>
		public static void ConvMain(object o, Dictionary<string, string> dic)
		{
			if (o is Control c)
			{
				// Non-public instance fields are read from o's runtime type, where the designer
				// stores the components.
				FieldInfo[] Fields = c.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance);
				// Only the first field whose declared type is exactly ToolTip is used. Tooltips
				// set through any other ToolTip component are left untranslated.
				ToolTip toolTip = Fields.FirstOrDefault(a => a.FieldType == typeof(ToolTip))?.GetValue(o) as ToolTip;


				// IsSubclassOf tests the field's declared type and excludes the type itself. A
				// field declared exactly as ToolStripItem or Control, or as object, is never
				// visited, whatever its value is.
				IEnumerable<FieldInfo> ToolStripItemFields = Fields.Where(a => a.FieldType.IsSubclassOf(typeof(ToolStripItem)));
				foreach (FieldInfo f in ToolStripItemFields)
				{
					if (f.GetValue(c) is ToolStripItem ts)
					{
						string name = ts.Text;
						// An empty caption, or one with no exact key, is left as it is. Partial or
						// case-insensitive matches are not tried.
						if (!string.IsNullOrEmpty(name) && dic.TryGetValue(name, out string replacetext))
						{
							ts.Text = replacetext;
						}
						string ttt = ts.ToolTipText;
						if (!string.IsNullOrEmpty(ttt) && dic.TryGetValue(ttt, out string newttt))
						{
							ts.ToolTipText = newttt;
						}
					}
				}

				// Controls are found only through fields, not through the Controls collection. A
				// child control that no field refers to is not visited.
				IEnumerable<FieldInfo> ControlFields = Fields.Where(a => a.FieldType.IsSubclassOf(typeof(Control)));

				foreach (FieldInfo f in ControlFields)
				{
					if (f.GetValue(c) is Control ct)
					{
						string name = ct.Text;
						if (!string.IsNullOrEmpty(name) && dic.TryGetValue(name, out string replacetext))
						{
							ct.Text = replacetext;
						}
						if (toolTip != null)
						{
							// GetToolTip returns an empty string for a control that has no
							// tooltip, so the check below skips it.
							string ctt = toolTip.GetToolTip(ct);
							if (!string.IsNullOrEmpty(ctt) && dic.TryGetValue(ctt, out string newctt))
							{
								toolTip.SetToolTip(ct, newctt);
							}
						}
					}
				}
			}
		}



		/// <summary>
		/// Visits the same fields as ConvMain, but it only collects the texts and tooltips that
		/// have no key in dict, each text once, and changes no control.
		/// </summary>
		public static void ListUp(object o, Dictionary<string, string> dict)
		{
			// dict is not a ref parameter, so this new empty dictionary stays local. With it,
			// every text found counts as missing.
			if (dict == null)
			{
				dict = new Dictionary<string, string>();
			}
			if (o is Control c)
			{
				List<string> debug = new List<string>();
				FieldInfo[] Fields = c.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance);
				ToolTip toolTip = Fields.FirstOrDefault(a => a.FieldType == typeof(ToolTip))?.GetValue(c) as ToolTip;

				// One pass covers both kinds of field. Each field is tested against all four cases
				// below, since a ToolStripItem and a Control never overlap.
				IEnumerable<FieldInfo> Comps = Fields.Where(a => a.FieldType.IsSubclassOf(typeof(ToolStripItem)) || a.FieldType.IsSubclassOf(typeof(Control)));
				foreach (FieldInfo f in Comps)
				{
					// Unlike ConvMain, this check also skips captions made only of whitespace.
					if (f.GetValue(c) is ToolStripItem ts && !string.IsNullOrWhiteSpace(ts.Text))
					{
						string name = ts.Text;
						// The list doubles as a seen-set, so a caption shared by several items is
						// recorded once.
						if (!dict.ContainsKey(name) && !debug.Contains(name))
						{
							debug.Add(name);
						}
					}
					if (f.GetValue(c) is ToolStripItem tss && !string.IsNullOrWhiteSpace(tss.ToolTipText))
					{
						string name = tss.ToolTipText;
						if (!string.IsNullOrEmpty(name) && !dict.ContainsKey(name) && !debug.Contains(name))
						{
							debug.Add(name);
						}
					}

					if (f.GetValue(c) is Control ct && !string.IsNullOrWhiteSpace(ct.Text))
					{
						string name = ct.Text;
						if (!dict.ContainsKey(name) && !debug.Contains(name))
						{
							debug.Add(name);
						}
					}
					// Each control's tooltip is read from the same single ToolTip that ConvMain
					// would use.
					if (f.GetValue(c) is Control ct2 && toolTip != null)
					{
						string name = toolTip.GetToolTip(ct2);
						if (!string.IsNullOrEmpty(name) && !dict.ContainsKey(name) && !debug.Contains(name))
						{
							debug.Add(name);
						}
					}

				}

			}
		}

	}
}
