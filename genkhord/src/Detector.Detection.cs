/*
 * Turns per-pitch-class levels into chord names and a running key estimate, and handles the timer
 * and mouse input around them. On each timer tick with loud enough input and neither hold nor
 * override mode on, detect_core picks a bass note and takes the four highest-scoring key items. It
 * matches them against the chord tables in M as plain, slash and re-rooted chords, then feeds the
 * results to the chord history, the chord matrix, the mini history, Graph and the key sensor.
 * addKeySensorCount keeps a sliding window of note counts, which detectKey correlates against the
 * detectKeys profile at all twelve tonics. Clicking a stored chord replays it through M with the
 * volume lowered until mouse up, and moving the pointer far enough hands off to M.DragAndDrop.
 */
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection.Emit;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using NAudio;
using NAudio.Midi;
using NAudio.Wave;
using NAudio.Dsp;
using NAudio.Wave.SampleProviders;
using NAudio.Wave.Compression;
using Microsoft.Web.WebView2;
using Microsoft.Web.WebView2.Core;
using Markdig;

namespace genkhord {
	public partial class Detector {
		/// <summary>
		/// Fills answerChordsList in priority order. First come four-note and then three-note
		/// chords rooted on the bass, then slash chords whose bass part equals the bass, then any
		/// plain chord at any root. Entries are rejected by BtnIndex (chord index times 12 plus
		/// root), so an earlier pass keeps its entry, and hitModeText ends up naming the last pass
		/// that matched. The first entry drives the chord matrix, and the whole list drives the
		/// histories and Graph.
		/// </summary>
		void detect_core() {
			int btnIndex = -1;
			detect_counter++;
			answerChordsList.Clear();

			keyItemsBits = 0;

			bool detectAveMode = IsAveMode;

			double maxLevel = 0;
			for (int i = 0; i < 12; ++i) {
				if (maxLevel < bassKeyPointFloats[i]) {
					maxLevel = bassKeyPointFloats[i];
					theBassNote = i;
				}
				if (!detectAveMode) {
					// Outside averaging mode the bass levels are zeroed on every fourth call, so
					// they build up over at most four detections; in averaging mode they are not
					// cleared here.
					if (detect_counter % 4 == 0) {
						bassKeyPointFloats[i] = 0;
					}
				}
			}
			// A peak below 128 means no usable bass: the bass is cleared and nothing is detected.
			if (maxLevel < 128) {
				theBassNote = -1;
				upper_pictureBox.Invalidate();
				keyItems.Clear();
				return;
			}

			// The peak found above is replaced by theBassNote2, so the loop only serves as the
			// loudness gate and the periodic reset; when theBassNote2 is -1 the strongest key item
			// becomes the bass instead.
			theBassNote = theBassNote2;
			keyItems.Clear();
			calcKeyItems();
			if (theBassNote == -1) {
				keyItems.Sort((a, b) => (a.Score == b.Score) ? 0 : (a.Score < b.Score) ? 1 : -1);
				theBassNote = keyItems[0].Key;
			} else {
				// The item at position theBassNote is boosted a hundredfold before the descending
				// sort, so it ranks first unless another score is over a hundred times larger.
				keyItems[theBassNote].Score *= 100;
				keyItems.Sort((a, b) => (a.Score == b.Score) ? 0 : (a.Score < b.Score) ? 1 : -1);
			}
			int n = 4;
			uint keyBits = 0;
			uint keyBits_fib = 0;
			uint keyItemsBits_7 = 0;
			uint key32 = 0;

			// keyItems needs at least four entries. The first three build keyBits (intervals above
			// the bass) and keyBits_fib (absolute pitch classes), and the fourth is added to
			// copies of them. Example: bass C (0) with C, E, G, B gives keyBits 0x91 (bits 0, 4,
			// 7) and keyItemsBits_7 0x891.
			for (int i = 0; i < n; i++) {
				int key = keyItems[i].Key;
				// Adding 24 keeps the difference non-negative before the modulo, e.g. key 2 with
				// bass 9 gives (-7 + 24) % 12 = 5.
				int diff = ((key - theBassNote) + 24) % 12;
				if (i == 3) {
					keyItemsBits_7 = keyBits | (1u << (diff % 12));
					key32 = keyBits_fib | (1u << (key % 12));
				} else {
					keyBits |= (1u << (diff % 12));
					keyBits_fib |= (1u << (key % 12));
				}
			}
			keyItemsBits = key32;

			for (int i = 0; i < M.ChordStructs.Count; ++i) {
				MainForm.ChordStruct s = M.ChordStructs[i];
				if (s.bassVector == 0) {
					// Chord templates are compared with bit 0 forced on, so a match needs the bass
					// interval 0 in the detected set plus exactly the chord's other intervals.
					if (((M.ChordBits[i] | 0x1) == keyItemsBits_7)) {
						btnIndex = i * 12 + theBassNote;
						if (answerChordsList.Find(a => a.BtnIndex == btnIndex) == null) {
							answerChordsList.Add(new ChordItem() { Bass = theBassNote, BtnIndex = btnIndex, Chord = i, Key = theBassNote, Text = M.keyName[theBassNote] + s.Name });
						}
						hitModeText = "H4";
					}
				}
			}

			for (int i = 0; i < M.ChordStructs.Count; ++i) {
				MainForm.ChordStruct s = M.ChordStructs[i];
				if (s.bassVector == 0) {
					if (((M.ChordBits[i] | 0x1) == keyBits)) {
						btnIndex = i * 12 + theBassNote;
						if (answerChordsList.Find(a => a.BtnIndex == btnIndex) == null) {
							answerChordsList.Add(new ChordItem() { Bass = theBassNote, BtnIndex = btnIndex, Chord = i, Key = theBassNote, Text = M.keyName[theBassNote] + s.Name });
						}
						hitModeText = "H3";
					}
				}
			}

			// For each candidate root doKey the absolute sets are rotated down by doKey so the
			// root lands on bit 0. A chord matches only when its bassVector above that root lands
			// on the detected bass, and its button index uses the root.
			for (int doKey = 0; doKey < 12; ++doKey) {
				uint doKeyItemsBits = doShift(keyBits_fib, 12 - doKey);
				keyItemsBits_7 = doShift(key32, 12 - doKey);
				for (int i = 0; i < M.ChordStructs.Count; ++i) {
					MainForm.ChordStruct s = M.ChordStructs[i];
					if (s.bassVector != 0) {
						if ((s.bassVector + doKey) % 12 == theBassNote) {
							bool eq3 = ((M.ChordBits[i] | 0x1) == doKeyItemsBits);
							bool eq4 = ((M.ChordBits[i] | 0x1) == keyItemsBits_7);
							if (eq3 || eq4) {
								btnIndex = i * 12 + doKey;
								if (answerChordsList.Find(a => a.BtnIndex == btnIndex) == null) {
									answerChordsList.Add(new ChordItem() { Bass = theBassNote, BtnIndex = btnIndex, Chord = i, Key = doKey, Text = M.keyName[doKey] + s.Name + "/" + M.keyName[theBassNote] });
								}
								hitModeText = "on" + (eq3 ? "3" : "") + (eq4 ? "4" : "");
							}
						}
					}
				}
			}


			// Fallback over plain chords at every root. When the root differs from the bass, a
			// second entry with the same BtnIndex and a "/bass" name follows it.
			for (int doKey = 0; doKey < 12; ++doKey) {
				uint doKeyItemsBits = doShift(keyBits_fib, 12 - doKey);
				keyItemsBits_7 = doShift(key32, 12 - doKey);

				for (int i = 0; i < M.ChordStructs.Count; ++i) {
					MainForm.ChordStruct s = M.ChordStructs[i];
					if (s.bassVector == 0) {
						bool eq3 = ((M.ChordBits[i] | 0x1) == doKeyItemsBits);
						bool eq4 = ((M.ChordBits[i] | 0x1) == keyItemsBits_7);
						if (eq3 || eq4) {
							btnIndex = i * 12 + doKey;
							if (answerChordsList.Find(a => a.BtnIndex == btnIndex) == null) {
								answerChordsList.Add(new ChordItem() { Bass = doKey, BtnIndex = btnIndex, Chord = i, Key = doKey, Text = M.keyName[doKey] + s.Name });
								if (theBassNote != doKey) {
									answerChordsList.Add(new ChordItem() { Bass = theBassNote, BtnIndex = btnIndex, Chord = i, Key = doKey, Text = M.keyName[doKey] + s.Name + "/" + M.keyName[theBassNote] });
								}
							}
							hitModeText = "S" + (eq3 ? "3" : "") + (eq4 ? "4" : "");
						}
					}
				}
			}

			// With no match the display is refreshed and, when chord monitoring is on, sounding
			// notes are stopped; the histories stay as they were.
			if (answerChordsList.Count == 0) {
				upper_pictureBox.Invalidate();
				if (chordMonitorCheckBox.Checked) {
					M.AllNotesOff(-1);
				}
				return;
			}

			// Only the absolute four-note set feeds the key sensor, one count per pitch class.
			for (int i = 0; i < 12; i++) {
				if (((keyItemsBits >> i) & 1) != 0) {
					addKeySensorCount((uint)i, 1);
				}
			}

			bool flag = false;
			// A new history column is stored only when the answer list differs from the newest
			// column in length or in any BtnIndex. The list is copied so the next Clear leaves it
			// intact, and past 100 columns the oldest is dropped.
			if (ChordHistoryItems.Count > 0) {
				if (ChordHistoryItems[0].Count == answerChordsList.Count) {
					flag = true;
					for (int j = 0; j < ChordHistoryItems[0].Count; ++j) {
						if (ChordHistoryItems[0][j].BtnIndex != answerChordsList[j].BtnIndex) {
							flag = false;
							break;
						}
					}
				}
			}

			if (!flag) {
				deleteDummyItem();
				ChordHistoryItems.Insert(0, new List<ChordItem>(answerChordsList));
				if (ChordHistoryItems.Count > 100) {
					ChordHistoryItems.RemoveAt(ChordHistoryItems.Count - 1);
				}
			}

			bool flag2 = false;
			// The matrix gets a new cell only when the first answer differs from the newest cell
			// in BtnIndex or Bass. In averaging mode, if that chord's root and bass both differ
			// from the detected bass, a second cell named with " /bass" is added.
			if (ChordMatrixItems.Count > 0) {
				flag2 = ChordMatrixItems[0].BtnIndex == answerChordsList[0].BtnIndex;
				if (flag2) {
					flag2 = ChordMatrixItems[0].Bass == answerChordsList[0].Bass;
				}
			}
			if (!flag2) {
				ChordItem ci = answerChordsList[0];
				addChordMatrix(ci);
				if (detectAveMode && ci.Key != theBassNote && ci.Bass != theBassNote) {
					ChordItem ci2 = ci.Clone();
					ci2.Bass = theBassNote;
					ci2.Text = ci2.Text + " /" + M.keyName[theBassNote];
					addChordMatrix(ci2);
				}
			}

			// Each answer with new Text joins the mini history, which is kept ordered by Bass, and
			// also queues in MiniChordHistoryItems_del. While rows would be 16 pixels or less, the
			// oldest queued item is removed; e.g. a 160-pixel box keeps 9 rows (17.8 px) but not
			// 10 (16 px).
			foreach (ChordItem ci in answerChordsList) {
				if (MiniChordHistoryItems.Find(a => a.Text == ci.Text) == null) {
					MiniChordHistoryItems_del.Add(ci);
					MiniChordHistoryItems.Add(ci);
					MiniChordHistoryItems.Sort((a, b) => a.Bass.CompareTo(b.Bass));
					while (MiniChordHistoryItems_del.Count > 0) {
						double h = (double)upper_pictureBox.Height / (double)MiniChordHistoryItems.Count;
						if (h > 16) {
							break;
						}
						ChordItem del_ci = MiniChordHistoryItems_del[0];
						MiniChordHistoryItems.Remove(del_ci);
						MiniChordHistoryItems_del.RemoveAt(0);
					}
				}
			}
			foreach (ChordItem ci in answerChordsList) {
				if (Graph.Instance != null) {
					Graph.Instance.Place(ci.Key, ci.Chord);
				}
			}
			upper_pictureBox.Invalidate();
		}
		/// <summary>
		/// Places the item at the grid cursor, inset by one pixel, then advances the cursor left to
		/// right and top to bottom, wrapping back to the top row. The newest item sits at index 0,
		/// and the list holds at most Nx*(Ny-1)-1 items, e.g. 31 for an 8 by 5 grid.
		/// </summary>
		void addChordMatrix(ChordItem c) {
			ChordMatrixItem item = new ChordMatrixItem(c);
			item.Rect = new Rectangle(chordMatrixX * chordMatrixDx + 1, chordMatrixY * chordMatrixDy + 1, chordMatrixDx - 1, chordMatrixDy - 1);
			chordMatrixX++;
			if (chordMatrixX >= chordMatrixNx) {
				chordMatrixX = 0;
				chordMatrixY++;
			}
			if (chordMatrixY >= chordMatrixNy) {
				chordMatrixY = 0;
			}
			ChordMatrixItems.Insert(0, item);
			if (ChordMatrixItems.Count > chordMatrixNx * (chordMatrixNy - 1) - 1) {
				ChordMatrixItems.RemoveAt(ChordMatrixItems.Count - 1);
			}
		}
		/// <summary>
		/// b flips on every tick and drives all blinking. Hold mode returns before hitModeText is
		/// cleared and override mode returns after it; both skip detection, so the last result
		/// stays on screen.
		/// </summary>
		private void timer1_Tick(object sender, EventArgs e) {
			if (isLoading) {
				return;
			}
			if (isCreatingStem) {
				return;
			}
			holdButtonCounter++;
			bool b = ((holdButtonCounter / 1) % 2) == 0;
			if (Mode == Modes.Playing || Mode == Modes.Playing_A || Mode == Modes.Paused || Mode == Modes.Paused_AB || Mode == Modes.Playing_AB) {
				updateButtons(b);
			}
			if (IsPlaying && audioFileReader != null) {
				if (IsPlaying) {
					updateSeeker();
					updateTimeCounter(true);
				}
			}

			// The countdown set by a chord click waits while the press is held (IsClicked) and
			// repaints pictureBox1 when it reaches 0.
			if (IgnoreCounter != 0 && !IsClicked) {
				IgnoreCounter--;
				if (IgnoreCounter == 0) {
					pictureBox1.Invalidate();
				}
			}

			// スイッチ点滅
			if (IsOverrideMode) {
				find_button.BackColor = b ? Color.Magenta : Color.White;
				find_button.ForeColor = b ? Color.DarkMagenta : Color.Magenta;
			}
			if (IsHold) {
				holdButton.BackColor = b ? Color.LightGreen : Color.White;
				holdButton.ForeColor = b ? Color.DarkGreen : Color.Black;
				updateTimeCounter(!b);
				return;
			}
			if (Mode == Modes.Recording) {
				updateTimeCounter(true);
			}
			hitModeText = "";
			if (IsOverrideMode) {
				return;
			}
			// Input at an average level of 0.1 or less clears the bass levels, answers and bass
			// note instead of detecting.
			if (currentAverageLevel > 0.1) {
				detect_core();
			} else {
				for (int i = 0; i < 12; i++) {
					bassKeyPointFloats[i] = 0;
				}
				answerChordsList.Clear();
				theBassNote = -1;
			}
			pictureBox1.Invalidate();
			pianoPictureBox.Invalidate();
			bassPictureBox.Invalidate();
		}
		/// <summary>
		/// Rotates a 12-bit pitch-class set left by shift, folding bits 12 and up back to the
		/// bottom; valid for shift 0 to 12. detect_core passes 12 - doKey to rotate down by doKey:
		/// bits 4, 8, 11 with doKey 4 become bits 0, 4, 7.
		/// </summary>
		private uint doShift(uint bits, int shift) {
			uint v = bits << shift;
			uint v2 = (v & 4095) | (v >> 12);
			return v2;
		}
		/// <summary>
		/// keySensor stays equal to the sum of a sliding window of at most keySensor_wheelPot.Value
		/// + 1 entries. Each entry packs the key in the high 16 bits and the count in the low 16
		/// (key 7, delta 1 gives 0x00070001). When the window is over length, the oldest count is
		/// subtracted before the new one is added.
		/// </summary>
		private void addKeySensorCount(uint i_key, uint i_delta) {
			if (Mode == Modes.Paused) {
				// 再生一時停止中はキーセンサーが動かない
				return;
			}

			if (keysSensorInputHistory.Count > keySensor_wheelPot.Value) {
				uint v = keysSensorInputHistory[0];
				uint i_key_ = (v >> 16);
				uint i_count = (v & 0xFFFF);
				keySensor[i_key_ % 12] -= i_count;
				keysSensorInputHistory.RemoveAt(0);

			}
			keysSensorInputHistory.Add((i_key << 16) | (i_delta & 0xFFFF));
			keySensor[i_key % 12] += (i_delta & 0xFFFF);
		}
		void clearKeySensorCount() {
			for (int i = 0; i < 12; ++i) {
				keySensor[i] = 0;
			}
			DetectedKeyScores_Sorted.Clear();
			DetectedKeyScores_NotSorted.Clear();
			keysSensorInputHistory.Clear();
		}
		/// <summary>
		/// Changing the window length discards all counts, so sums from two window sizes never mix.
		/// </summary>
		private void keySensor_wheelPot_ValueChanged(object sender, EventArgs e) {
			clearKeySensorCount();
		}
		/// <summary>
		/// Scores each tonic doKey by weighting each keySensor count with the detectKeys profile
		/// rotated to start at doKey; for doKey 2, pitch class 2 gets detectKeys[0]. i_keys, when
		/// given, is scored the same way into DetectedKeyScores_Direct, with the largest kept in
		/// keySensorMax_Direct.
		/// </summary>
		void detectKey(List<int> i_keys = null) {
			DetectedKeyScores_NotSorted.Clear();
			DetectedKeyScores_Sorted.Clear();
			DetectedKey2Index_Dict.Clear();
			keySensorMax = 0;
			keySensorMax_Direct = 0;
			{
				for (int i = 0; i < 12; ++i) {
					if (keySensor[i] > keySensorMax) {
						keySensorMax = keySensor[i];
					}
				}
			}
			for (int doKey = 0; doKey < 12; ++doKey) {
				{

					int score = 0;
					for (int i = 0; i < 12; ++i) {
						score += detectKeys[(12 + i - doKey) % 12] * (int)keySensor[i];
					}

					DetectedKeyScores_NotSorted.Add(new DetectedKeyScore() { score = score, key = doKey });
				}
				int score_direct = 0;
				if (i_keys != null) {
					foreach (int key in i_keys) {
						// Adding 36 keeps the index non-negative for key values down to doKey -
						// 36.
						score_direct += detectKeys[(36 - doKey + key) % 12];
					}
				}
				DetectedKeyScores_Direct[doKey] = score_direct;
				if (keySensorMax_Direct < score_direct) {
					keySensorMax_Direct = score_direct;
				}

			}

			DetectedKeyScores_Sorted.AddRange(DetectedKeyScores_NotSorted);
			DetectedKeyScores_Sorted.Sort((a, b) => b.score - a.score);

			// Major/minor化
			{
				// Finds the tonic six semitones from the lowest-scoring one. If it is not first
				// and its score is within 15 percent of the top, the two swap keys while scores
				// stay in place; e.g. top 100 and 90 gives 0.10 and a swap.
				int root = DetectedKeyScores_Sorted[11].key;
				int minor = (root + 6) % 12;
				int pos = -1;
				for (int i = 0; i < 12; ++i) {
					if (DetectedKeyScores_Sorted[i].key == minor) {
						pos = i;
						break;
					}
				}
				if (pos >= 1) {
					int max = DetectedKeyScores_Sorted[0].score;
					if (max != 0) {
						int min = DetectedKeyScores_Sorted[pos].score;
						if ((double)(max - min) / max < 0.15) {
							int topKey = DetectedKeyScores_Sorted[0].key;
							DetectedKeyScores_Sorted[0].key = DetectedKeyScores_Sorted[pos].key;
							DetectedKeyScores_Sorted[pos].key = topKey;
						}
					}
				}
				// Keys are 0 to 11 once each, and the swap keeps them so, so Add meets no
				// duplicate.
				for (int i = 0; i < 12; ++i) {
					DetectedKey2Index_Dict.Add(DetectedKeyScores_Sorted[i].key, i);
				}
				// In Auto mode the result is major when the top tonic's count is at least that of
				// the pitch class nine semitones above; if all scores are equal, IsSensorMajor is
				// left unchanged.
				if (SensorMajorMode == SensorMajorModes.Auto) {
					if (DetectedKeyScores_Sorted[0].score - DetectedKeyScores_Sorted[11].score != 0) {
						int maxKey = DetectedKeyScores_Sorted[0].key;
						IsSensorMajor = keySensor[maxKey] >= keySensor[(maxKey + 9) % 12];
						return;
					}
				} else {
					IsSensorMajor = SensorMajorMode == SensorMajorModes.Major;
				}
			}

		}

		private void sensorMajorMinorButton_MouseDown(object sender, MouseEventArgs e) {
			switch (SensorMajorMode) {
			case SensorMajorModes.Auto: { SensorMajorMode = SensorMajorModes.Major; break; }
			case SensorMajorModes.Major: { SensorMajorMode = SensorMajorModes.Minor; break; }
			case SensorMajorModes.Minor: { SensorMajorMode = SensorMajorModes.Auto; break; }
			}
			updateSensorMajorMinusButton();
		}
		void updateSensorMajorMinusButton() {
			sensorMajorMinorButton.Text = SensorMajorMode == SensorMajorModes.Auto ? "Auto" : SensorMajorMode == SensorMajorModes.Major ? "MAJ" : "min";
			sensorMajorMinorButton.ForeColor = SensorMajorMode == SensorMajorModes.Auto ? Color.PaleGoldenrod : SensorMajorMode == SensorMajorModes.Major ? Color.LightCoral : Color.LightGreen;
		}
		private void sensorResetButton_MouseDown(object sender, MouseEventArgs e) {
			clearKeySensorCount();
		}

		/// <summary>
		/// Movement beyond 16 pixels (squared distance over 256) starts a drag. AllowDrop is off
		/// during M.DragAndDrop, and the mode returns to Default so IsClicked turns false.
		/// </summary>
		private void upper_pictureBox_MouseMove(object sender, MouseEventArgs e) {
			if (UpperMouseMode == UpperMouseModes.Wait_Drag) {
				int d2 = (e.X - upperStartPoint.X) * (e.X - upperStartPoint.X) + (e.Y - upperStartPoint.Y) * (e.Y - upperStartPoint.Y);
				if (d2 > 16 * 16) {
					AllowDrop = false;
					M.DragAndDrop(null, null, null, null, null, null);
					UpperMouseMode = UpperMouseModes.Default;
					AllowDrop = true;
				}
			}
		}

		/// <summary>
		/// True from a chord press until mouse up or the start of a drag; timer1_Tick holds
		/// IgnoreCounter while it is set.
		/// </summary>
		bool IsClicked {
			get {
				return UpperMouseMode == UpperMouseModes.Wait_Drag;
			}
		}

		public UpperMouseModes UpperMouseMode { get; set; }

		/// <summary>
		/// Finds the chord under the pointer in the matrix, a history column or the mini history
		/// strip, plays it, and arms drag detection. A middle click removes the item there, or
		/// resets the matrix in matrix mode. Nothing happens while the chord history is empty, even
		/// in matrix mode.
		/// </summary>
		private void upper_pictureBox_MouseDown(object sender, MouseEventArgs e) {
			if (ChordHistoryItems.Count == 0) {
				return;
			}
			int div = (upper_pictureBox.Width / chordHisDeltaX);
			if (e.Button == MouseButtons.Right) {
				if (IsPlaying) {
					doPause();
				}
			}
			currentChordHistoryItem = null;
			// ChordHistory
			if (IsChordMatrixMode) {
				if (e.Button == MouseButtons.Middle) {
					setupChordMatrix();
					upper_pictureBox.Invalidate();
					return;
				}
				// Cells were inset by one pixel in addChordMatrix; widening them back makes the
				// borders clickable. A miss calls the play button handler when a file is loaded.
				foreach (ChordMatrixItem item in ChordMatrixItems) {
					Rectangle rect = new Rectangle(item.Rect.X - 1, item.Rect.Y - 1, item.Rect.Width + 2, item.Rect.Height + 2);
					if (rect.Contains(e.Location)) {
						currentChordHistoryItem = item;
						break;
					}
				}
				if (currentChordHistoryItem == null) {
					if (audioFileReader != null) {
						play_button_MouseDown(null, null);
						return;
					}
				}
			} else {

				if (e.X >= chordHisDeltaX) {
					// Columns count from the right edge, newest first: with a 400-pixel box and
					// chordHisDeltaX 40, div is 10, so x = 390 gives pos 0 and x = 40 gives pos 8,
					// then clamped.
					int pos = -(e.X / chordHisDeltaX + 1 - div);
					if (pos >= ChordHistoryItems.Count) {
						pos = ChordHistoryItems.Count - 1;
					}
					if (pos < 0) {
						pos = 0;
					}
					if (e.Button == MouseButtons.Middle) {
						ChordHistoryItems.RemoveAt(pos);
						upper_pictureBox.Invalidate();
						return;
					}
					List<ChordItem> theList = ChordHistoryItems[pos];
					// Later entries stack dy pixels apart down to the bottom, and clicks above
					// start_y pick entry 0. With height 200, dy 20 and three entries, start_y is
					// 159, y 170 picks entry 1 and y 190 entry 2. If they would not fit, dy
					// becomes 0 and only entry 0 is reachable.
					int dy = minimumChordHistoryItemHeight;
					int start_y = upper_pictureBox.Height - 1 - (dy * (theList.Count - 1));
					if (start_y < minimumChordHistoryItemHeight) {
						start_y = upper_pictureBox.Height - 1;
						dy = 0;
					}
					int pos2 = 0;
					if (e.Y >= start_y && dy != 0) {
						pos2 = 1 + (e.Y - start_y) / dy;
						if (pos2 >= ChordHistoryItems[pos].Count) {
							pos2 = ChordHistoryItems[pos].Count - 1;
						}
					}
					currentChordHistoryItem = ChordHistoryItems[pos][pos2];
				} else if (MiniChordHistoryItems.Count > 0) {
					double yd = (double)upper_pictureBox.Height / (double)MiniChordHistoryItems.Count;
					int no = (int)((double)e.Y / yd);
					if (no >= 0 && no < MiniChordHistoryItems.Count) {
						if (e.Button == MouseButtons.Middle) {
							MiniChordHistoryItems.RemoveAt(no);
							upper_pictureBox.Invalidate();
							return;
						}
						currentChordHistoryItem = MiniChordHistoryItems[no];
					}
				}
			}
			if (currentChordHistoryItem == null) {
				return;
			}
			// This applies only to a right click on a dummy already holding a chord (Text other
			// than "?"), and it also ends override mode.
			if (currentChordHistoryItem.IsDummy && currentChordHistoryItem.Text != "?" && e.Button == MouseButtons.Right) {
				// ダミーの場合、次のダミーペインが右クリックごとに生成される
				currentChordHistoryItem.IsDummy = false;
				insertNewDummyItem();
				ClearOverrideMode();
			}

			// The index is relative to M.theKey, and 36 keeps the sum non-negative: root 2 with
			// theKey 7 gives 7. With fractional_chord_bass set, slash chords shift by their
			// bassVector.
			int key = (36 + currentChordHistoryItem.Key - M.theKey) % 12;
			int chord = currentChordHistoryItem.Chord;
			if (MainForm.Instance.ChordStructs[chord].bassVector != 0) {
				if (MainForm.SubConfig.fractional_chord_bass) {
					key += MainForm.Instance.ChordStructs[chord].bassVector;
					key = (36 + key) % 12;
				}
			}
			int btnIndex = key + chord * 12;
			VolumeDown();
			// A bass differing from the root is passed as note 36 + Bass, otherwise -1.
			// resetVolume on mouse up undoes VolumeDown, and IgnoreCounter delays the pictureBox1
			// repaint until three ticks after release.
			M.ClickChordButton(btnIndex, false, currentChordHistoryItem.Bass != currentChordHistoryItem.Key ? 36 + currentChordHistoryItem.Bass : -1, -1, true, true);

			upper_pictureBox.Invalidate();
			IgnoreCounter = 3;
			UpperMouseMode = UpperMouseModes.Wait_Drag;
			upperStartPoint = e.Location;
		}

		/// <summary>
		/// Ends the press from MouseDown: stops the chord, clears Wait_Drag and restores the
		/// volume.
		/// </summary>
		private void upper_pictureBox_MouseUp(object sender, MouseEventArgs e) {
			M.AllNotesOff(-1);
			UpperMouseMode = UpperMouseModes.Default;
			resetVolume();
		}
	}
}
