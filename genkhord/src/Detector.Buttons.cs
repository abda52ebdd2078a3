/*
 * Event handlers and helpers for the Detector form: the sonograph, speed, pitch, center cancel,
 * repeat and shuffle buttons, form load and close, the spiral and key-sensor picture boxes, and
 * folder-art lookup for the browser. The knob handlers write a snapped value back to their knob,
 * so a guard flag (speed_pot_changing, pitch_pot_changing) makes that write return early instead
 * of reprocessing. Both paint handlers store geometry in fields that the mouse handlers read
 * (spiral_level_thickness for playSpiral, keySensorRadius and the sensor center for the key-sensor
 * click), so a box must be painted before clicks map correctly. Mouse-down handlers start notes
 * and record them (lastnoteonnumber, keySensorKey, keySensorNote), and the matching mouse-up
 * handlers call M.AllNotesOff and clear that state.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace genkhord
{
	public partial class Detector : System.Windows.Forms.Form
	{

		/// <summary>
		/// Each bitmap gets the full width and half the height, so the chord and bass images split
		/// the box between them. The old bitmaps are disposed before they are replaced.
		/// </summary>
		void pictureBox1_SizeChanged(object sender, EventArgs e)
		{
			this.sonoBitmap_chord.Dispose();
			this.sonoBitmap_chord = new DirectBitmap(this.pictureBox1.Width, this.pictureBox1.Height / 2);
			this.sonoBitmap_bass.Dispose();
			this.sonoBitmap_bass = new DirectBitmap(this.pictureBox1.Width, this.pictureBox1.Height / 2);
		}

		/// <summary>
		/// Steps SonographMode to the next enum value. From Both it wraps to Spectrum instead of
		/// moving past the end.
		/// </summary>
		void sonograph_button_MouseDown(object sender, MouseEventArgs e)
		{
			int next = (int)this.SonographMode;
			next += 1;
			if (this.SonographMode == SonographModes.Both)
			{
				next = (int)SonographModes.Spectrum;
			}
			this.SonographMode = (SonographModes)next;

			this.updateSonographButton();
		}

		/// <summary>
		/// Modes not listed in the switch leave the button text unchanged.
		/// </summary>
		private void updateSonographButton()
		{
			switch (this.SonographMode)
			{
				case SonographModes.Spectrum:
					this.sonograph_button.Text = Localizer.T("Spectrum", "スペクトラム");
					break;
				case SonographModes.Sonogram:
					this.sonograph_button.Text = Localizer.T("Sonogrph", "ソノグラム");
					break;
				case SonographModes.Both:
					this.sonograph_button.Text = Localizer.T("両方", ""); ;
					break;
				
			}
			
		}

		/// <summary>
		/// sender and e are unused, so other handlers call this with nulls after setting the knob.
		/// Values from 0.95 to 1.05 snap to exactly 1 and show gray. Lower values show lime and
		/// higher values show red. For example, 1.03 becomes 1 and the label reads "100%", while
		/// 0.8 stays 0.8 and the label reads "80%".
		/// </summary>
		void speed_pot_ValueChanged(object sender, EventArgs e)
		{
			if (speed_pot_changing)
			{
				return;
			}

			double v = this.speed_pot.Value;

			if (v < 0.95)
			{
				this.speed_pot.ForeColor = Color.Lime;
			}
			else if (v > 1.05)
			{

				this.speed_pot.ForeColor = Color.Red;
			}
			else
			{
				v = 1;
				// Setting Value to 1 can raise this handler again. The flag makes that nested call
				// return, so the snap is not processed twice.
				speed_pot_changing = true;
				this.speed_pot.Value = 1;
				speed_pot_changing = false;
				this.speed_pot.ForeColor = Color.DimGray;
			}

			this.speed_label.Text = string.Format("{0:###}%", v * 100);

			// The label and color update even with no speedControl. The playback rate, the
			// on-screen message and the button refresh happen only when one exists.
			if (speedControl != null)
			{
				speedControl.PlaybackRate = (float)v;

				startAnimation(String.Format("Playback Speed : {0:###}%", v * 100), false);

				updateButtons(false);
			}
		}

		/// <summary>
		/// Each wheel event moves the knob by 0.1 in the direction of Delta, whatever its size, and
		/// clamps the result to the knob's Minimum and Maximum. The handler is then called
		/// directly, so snapping and colors apply here too. For example, 1.0 scrolled up gives
		/// about 1.1, shown as "110%".
		/// </summary>
		void Speed_pot_MouseWheel(object sender, MouseEventArgs e)
		{
			double v = this.speed_pot.Value;

			if (e.Delta > 0)
			{
				v += 0.1f;
			}
			else
			{
				v -= 0.1f;
			}

			if (v < this.speed_pot.Minimum)
			{
				v = this.speed_pot.Minimum;
			}
			else if (v > this.speed_pot.Maximum)
			{
				v = this.speed_pot.Maximum;
			}

			this.speed_pot.Value = v;

			this.speed_pot_ValueChanged(null, null);

			// Setting Handled on HandledMouseEventArgs stops the wheel message from being passed
			// on further.
			HandledMouseEventArgs hme = e as HandledMouseEventArgs;
			if (hme != null)
			{
				hme.Handled = true;
			}

			startAnimation(String.Format("Playback Speed : {0:###}%", v * 100), false);
		}

		/// <summary>
		/// Left clicks do nothing. Middle restores normal speed (1), and right sets half speed
		/// (0.5).
		/// </summary>
		private void speed_pot_MouseClick(object sender, MouseEventArgs e)
		{
			if (e.Button == System.Windows.Forms.MouseButtons.Left)
			{
				return;
			}
			else if (e.Button == MouseButtons.Middle)
			{
				this.speed_pot.Value = 1;
				speed_pot_ValueChanged(null, null);
			}
			else if (e.Button == MouseButtons.Right)
			{
				this.speed_pot.Value = .5f;
				speed_pot_ValueChanged(null, null);
			}

		}

		private void speed_label_MouseDown(object sender, MouseEventArgs e)
		{
			this.speed_pot.Value = 1;
			this.speed_pot_ValueChanged(null, null);
		}

		/// <summary>
		/// The knob spans -1 to 1, which maps to -12 to +12 semitones. v*12 is truncated toward
		/// zero and the knob is snapped to i/12. For example, v = 0.3 gives 3.6, so i = 3, f = 0.25
		/// and the label is "+3". v = -0.3 gives i = -3 and the label "-3".
		/// </summary>
		void pitchPot_ValueChanged(object sender, EventArgs e)
		{
			if (pitch_pot_changing)
			{
				return;
			}
			double v = this.pitchPot.Value;
			int i = (int)Math.Truncate(v * 12f);
			float f = i / 12f;

			if (i == 0)
			{
				this.pitchPot.ForeColor = Color.DimGray;
			}
			else if (i > 0)
			{
				this.pitchPot.ForeColor = Color.Red;
			}
			else
			{
				this.pitchPot.ForeColor = Color.Lime;
			}

			// The write-back happens only when the value is not already on a semitone step. The
			// flag keeps the resulting ValueChanged from re-entering.
			if (f != v)
			{
				pitch_pot_changing = true;
				this.pitchPot.Value = f;
				pitch_pot_changing = false;
			}

			this.pitchLabel.Text = i == 0 ? "0" : i > 0 ? string.Format("+{0}", i) : string.Format("{0}", i);

			if (speedControl != null)
			{
				speedControl.Pitch = f;

				startAnimation(String.Format("Pitch Shift: {0}", i), false);

				updateButtons(false);
			}
		}

		/// <summary>
		/// The step is slightly larger than 1/12 so that truncation in pitchPot_ValueChanged lands
		/// past a semitone boundary even with float rounding. For example, from 0.25 (+3) scrolling
		/// up gives 0.3417, then 4.1, which truncates to +4. Results are clamped to ±1, that is ±12
		/// semitones.
		/// </summary>
		void pitchPot_MouseWheel(object sender, MouseEventArgs e)
		{
			double v = this.pitchPot.Value;

			if (e.Delta > 0)
			{
				v += 1.1f / 12f;
			}
			else
			{
				v -= 1.1f / 12f;
			}

			if (v > 1)
			{
				v = 1;
			}
			else if (v < -1)
			{
				v = -1;
			}

			this.pitchPot.Value = v;

			this.pitchPot_ValueChanged(null, null);

			HandledMouseEventArgs hme = e as HandledMouseEventArgs;
			if (hme != null)
			{
				hme.Handled = true;
			}
		}

		/// <summary>
		/// Any mouse button resets the pitch shift to zero.
		/// </summary>
		private void pitchPot_MouseClick(object sender, MouseEventArgs e)
		{
			this.pitchPot.Value = 0;
			this.pitchPot_ValueChanged(null, null);
		}

		void centerCancel_button_MouseDown(object sender, MouseEventArgs e)
		{
			// The form flag and speedControl's flag are each inverted separately rather than
			// copied, so they stay equal only if they were equal beforehand.
			this.isCenterCancel = !this.isCenterCancel;
			startAnimation("Center Cancel : " + (this.isCenterCancel ? "ON" : "OFF"),false);
			this.updateCenterCancelButton();
			if (speedControl != null)
			{
				speedControl.IsCenterCancel = !speedControl.IsCenterCancel;
			}
		}

		void updateCenterCancelButton()
		{
			if (this.isCenterCancel)
			{
				this.centerCancel_button.Image = global::genkhord.Properties.Resources.center_cancel_on;
			}
			else
			{
				this.centerCancel_button.Image = global::genkhord.Properties.Resources.center_cancel_off;
			}
		}

		private void ejectButton_MouseDown(object sender, MouseEventArgs e)
		{
			this.OpenFile();
		}


		/// <summary>
		/// A RepeatMode outside the three cases leaves i null, which keeps the current repeat
		/// image. The shuffle image is updated every time.
		/// </summary>
		private void updateRepeatAndShuffleButton()
		{
			Image i = null;
			switch (RepeatMode)
			{
				case RepeatModes.RepeatOne:
					i = global::genkhord.Properties.Resources.playmode_repeat;
					break;
				case RepeatModes.Stop:
					i = global::genkhord.Properties.Resources.playmode_1;
					break;
				case RepeatModes.NextSong:
					i = global::genkhord.Properties.Resources.playmode_continue;
					break;
			}
			if (i != null)
			{
				this.repeatButton.Image = i;
			}
			this.shuffleModeButton.Image = ShuffleMode ? global::genkhord.Properties.Resources.playmode_shuffle : global::genkhord.Properties.Resources.playmode_shuffle_off;
		}

		private void repeatButton_MouseDown(object sender, MouseEventArgs e)
		{
			int n = (int)RepeatMode;
			// A left click steps forward and any other button steps back. The value wraps at both
			// ends between NextSong (the first) and Stop (the last), with RepeatModes.Max acting as
			// the count.
			n += (e.Button == MouseButtons.Left) ? 1 : -1;
			if (n < 0)
			{
				n = (int)RepeatModes.Stop;
			}
			if (n >= (int)RepeatModes.Max)
			{
				n = (int)RepeatModes.NextSong;
			}
			RepeatMode = (RepeatModes)n;

			this.updateRepeatAndShuffleButton();

			startAnimation("Repeat Mode : " + RepeatMode.ToString(), false);
		}

		private void shuffleModeButton_MouseDown(object sender, MouseEventArgs e)
		{
			ShuffleMode = !ShuffleMode;
			this.updateRepeatAndShuffleButton();
			startAnimation("Shuffle Mode : " + (ShuffleMode ? "ON" : "OFF"), false);
		}


		/// <summary>
		/// Restores the saved window rectangle, calls checkUpdates only when Program.IsPlayer is
		/// set, and starts renderThreadMethod on its own thread. Detector_FormClosing aborts and
		/// joins that thread.
		/// </summary>
		private void Detector_Load(object sender, EventArgs e)
		{
			MainForm.SetWindowPosition(this, MainForm.SubConfig.rectDetector, true);

			if (Program.IsPlayer)
			{
				checkUpdates();
			}

			renderThread = new System.Threading.Thread(this.renderThreadMethod);
			renderThread.Start();

		}

		private void Detector_FormClosing(object sender, FormClosingEventArgs e)
		{

			// A minimized window does not report its normal location and size, so it is restored
			// before its bounds are saved to rectDetector.
			if (this.WindowState == FormWindowState.Minimized)
			{
				this.WindowState = FormWindowState.Normal;
			}
			MainForm.SubConfig.rectDetector = new Rectangle(this.Location, this.Size);
			// Knob values are stored as scaled integers: volumes ×100 and gain ×50. For example, a
			// volume knob at 0.75 is saved as 75.
			MainVolume = (int)(this.volume_pot.Value * 100);
			MuteVolume = (int)(this.muteVolumePot.Value * 100);
			InputGain = (int)(this.gainPot.Value * 50);

			EQ_Freq = this.lowPot.Value;
			EQ_Octaves = this.widthOcatavePot.Value;
			BassEQ_Freq = this.bass_lowPot.Value;
			BassEQ_Octaves = this.bass_widthOctavePot.Value;

			// Playback is stopped and given 50 ms before the render thread is aborted and joined.
			// The field is then cleared so the thread is not stopped twice.
			if (IsPlaying)
			{
				this.stopbutton_MouseDown(null, null);
				System.Threading.Thread.Sleep(50);
			}
			if (this.renderThread != null)
			{
				this.renderThread.Abort();
				this.renderThread.Join();
				this.renderThread = null;
			}
		}


		/// <summary>
		/// Switches the spiral between chromatic order and circle-of-fifths order, then repaints
		/// it.
		/// </summary>
		private void fifthButton_MouseDown(object sender, MouseEventArgs e)
		{
			this.IsChromaticMode = !this.IsChromaticMode;
			updateFifthButton();
			this.SpiralPictureBox.Invalidate();
		}

		private void updateFifthButton()
		{
			if (this.IsChromaticMode)
			{
				this.fifthButton.Text = "ST";
			}
			else
			{
				this.fifthButton.Text = "5th";
			}
		}

		/// <summary>
		/// Draws the outer ring, the first detected chord name, twelve note labels and the spectrum
		/// spiral. Positions start at the top and go clockwise at 30 degrees each. Notes whose bit
		/// is set in keyItemsBits are highlighted, and a white circle marks the pointer while a
		/// spiral note sounds.
		/// </summary>
		private void SpiralPictureBox_Paint(object sender, PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
			int spiralSize = Math.Min(this.SpiralPictureBox.Width, this.SpiralPictureBox.Height);
			int center_x = this.SpiralPictureBox.Width / 2;
			int center_y = this.SpiralPictureBox.Height / 2;
			int center_r = (int)(spiralSize * 0.45f);
			int key_r = (int)(spiralSize * 0.45f);
			//円を描く
			g.DrawEllipse(Pens.DimGray, center_x - key_r, center_y - key_r, key_r * 2, key_r * 2);
			//コード
			if (!IsOverrideMode && this.answerChordsList.Count != 0)
			{
				int x = 0;
				// The loop breaks after its first pass, so only answerChordsList[0] is drawn, at
				// the top-left. Its color comes from its bass relative to M.theKey, with +12
				// keeping the index non-negative.
				for (int i = 0; i < this.answerChordsList.Count; ++i)
				{
					var ci = this.answerChordsList[i];
					g.DrawString(ci.Text, M.notesFont, M.IntervalBrushes[(ci.Bass - M.theKey + 12) % 12], x, 0);
					break;
				}
			}
			//テキスト色描画
			string[] keyNames = M.GetKeynameWODouble();
			System.Collections.Generic.List<Point> coghonPoints = new System.Collections.Generic.List<Point>(4);
			for (int i = 0; i < 12; ++i)
			{
				// In fifths order, position i shows note i*7 mod 12. For example, position 1 shows
				// 7 and position 2 shows 2.
				int ii = this.IsChromaticMode ? i : (i * 7 % 12);
				int keyNum = (ii - M.theKey + 12) % 12;
				double angle = ((double)i / 12) * Math.PI * 2 - 90 * Detector.DEGtoRAD;
				double x = Math.Cos(angle) * key_r + center_x;
				double y = Math.Sin(angle) * key_r + center_y;
				if (this.answerChordsList.Count != 0 && (keyItemsBits & (1u << ii)) != 0)
				{
					if (IsChromaticMode)
					{
						coghonPoints.Add(new Point((int)(x), (int)(y)));
						// Each slice spans 30 degrees and starts 90 + 15 degrees back, so the slice
						// is centered on the note's label with 0 at the top.
						g.FillPie(M.IntervalDimBrushes[keyNum], center_x - key_r - 2, center_y - key_r - 2, key_r * 2 + 4, key_r * 2 + 4, i * 30 - 90 - 15, 30);
					}
					else
					{
						for (int j = i + 1; j < 12; ++j)
						{
							int jj = this.IsChromaticMode ? j : (j * 7 % 12);
							if ((keyItemsBits & (1u << jj)) != 0)
							{
								double angle2 = ((double)j / 12) * Math.PI * 2 - 90 * Detector.DEGtoRAD;
								double x2 = Math.Cos(angle2) * key_r + center_x;
								double y2 = Math.Sin(angle2) * key_r + center_y;
								g.DrawLine(Pens.DimGray, (float)x, (float)y, (float)x2, (float)y2);
							}
						}
					}

					Brush brush = M.IntervalBrushes[keyNum];
					g.DrawString(keyNames[ii], M.notesFont, brush, (float)x - 10, (float)y - 12);
				}
				else
				{
					g.DrawString(keyNames[ii], M.smallFont, Brushes.LightGray, (float)x - 6, (float)y - 8);
				}
			}
			// The outline needs at least three corners, and points are added only in chromatic
			// mode.
			if (coghonPoints.Count >= 3)
			{
				g.DrawPolygon(Pens.DimGray, coghonPoints.ToArray());
			}
			//渦巻きの表面積描画
			if (theResult != null)
			{
				// hz1 is the width of one bin of theResult across half the sample rate, scaled by
				// DETECTOR_OCTAVE_STEP / 4 to get spectrum_hz per index.
				double hz1 = ((double)this.SampleRate / 2) / theResult.Length;
				double spectrum_hz = hz1 / (DETECTOR_OCTAVE_STEP / 4);
				this.spiral_level_thickness = spiralSize / 12 / 2;

				for (int i = 1; i < theResult.Length; ++i)
				{
					// Bins with a level under 20 are skipped.
					if (theResult[i] < 20) continue;
					double hz = spectrum_hz * i;
					// log2 is a fractional note number plus 0.5, so truncating it gives the
					// nearest note. A bin exactly at Util.Tuning gives 69.5, so integer = 69.
					// octaveLevel (note / 12) sets the distance from the center, and bins at level
					// 2 or below are dropped.
					double log2 = Math.Log(hz / Util.Tuning, 2) * 12 + 69.5;
					double octaveLevel = (log2) / 12;
					double integer = Math.Truncate(log2);

					if (octaveLevel <= 2) continue; //音名が決められないよ
					// Fifths mode keeps the fraction and the octave but moves the pitch class to
					// its fifths slot. For example, note 67 gives 67*7 mod 12 = 1, which matches
					// label position 1.
					if (!this.IsChromaticMode)
					{
						var a = log2 % 1;
						var b = integer * 7 % 12;
						log2 = a + b + Math.Truncate(octaveLevel) * 12;
					}
					// Subtracting 0.5 removes the rounding offset, so a bin centered on a note
					// points at that note's label.
					double angle = (((log2 - 0.5) % 12) / 12) * Math.PI * 2 - 90 * Detector.DEGtoRAD;
					//渦巻きの描画
					int hogeKeyNum = 120 + (int)Math.Truncate(integer);
					hogeKeyNum = (hogeKeyNum - M.theKey + 12) % 12;
					double startR = octaveLevel * this.spiral_level_thickness;
					double endR = startR + this.spiral_level_thickness * theResult[i] / 256;
					double startX = Math.Cos(angle) * startR + center_x;
					double startY = Math.Sin(angle) * startR + center_y;
					double endX = Math.Cos(angle) * endR + center_x;
					double endY = Math.Sin(angle) * endR + center_y;

					g.DrawLine(M.IntervalPens4[hogeKeyNum], (float)startX, (float)startY, (float)endX, (float)endY);
				}
			}
			//渦巻き上の現在鳴らしてる音の表示
			if (lastnoteonnumber != -1)
			{
				int r = 8;
				g.DrawEllipse(Pens.White, spiralPoint.X - r, spiralPoint.Y - r, r * 2, r * 2);
			}
		}

		/// <summary>
		/// Plays the note under the pointer. The spiral is repainted for the pointer marker only
		/// when IsHold is set, and the move and up handlers follow the same rule.
		/// </summary>
		private void SpiralPictureBox_MouseDown(object sender, MouseEventArgs e)
		{
			this.playSpiral(e.Location);
			if (this.IsHold)
			{
				this.SpiralPictureBox.Invalidate();
			}
		}

		private void SpiralPictureBox_MouseMove(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				this.playSpiral(e.Location);
				if (this.IsHold)
				{
					this.SpiralPictureBox.Invalidate();
				}
			}
		}

		/// <summary>
		/// Ends all notes and clears lastnoteonnumber, which hides the pointer circle and lets the
		/// next press sound even on the same note.
		/// </summary>
		private void SpiralPictureBox_MouseUp(object sender, MouseEventArgs e)
		{
			this.M.AllNotesOff(-1);
			lastnoteonnumber = -1;
			if (this.IsHold)
			{
				this.SpiralPictureBox.Invalidate();
			}
		}

		/// <summary>
		/// Reverses the spiral layout drawn in SpiralPictureBox_Paint. The angle is measured
		/// clockwise from the top and rounded to the nearest 30-degree slot. The distance divided
		/// by spiral_level_thickness gives the octave. For example, a point straight right of
		/// center at 5.2 thicknesses gives 90°, slot 3 and octave 5: note 63 in chromatic order, or
		/// 60 + 9 = 69 in fifths order.
		/// </summary>
		private void playSpiral(Point p)
		{
			this.spiralPoint = p;
			int center_x = this.SpiralPictureBox.Width / 2;
			int center_y = this.SpiralPictureBox.Height / 2;
			int x = p.X - center_x;
			int y = p.Y - center_y;
			double angle = (Math.Atan2(y, x) + 90.0 * Detector.DEGtoRAD) / Math.PI * 180;
			if (angle < 0)
			{
				angle += 360;
			}
			double length = Math.Sqrt((center_x - p.X) * (center_x - p.X) + (center_y - p.Y) * (center_y - p.Y));
			double angleInt = Math.Truncate(0.5 + angle/30);
			// An angle near 360 rounds to slot 12, and the modulo wraps it to 0.
			int keyNum = (12 + (int)angleInt) % 12;
			if (!this.IsChromaticMode)
			{
				keyNum = (keyNum * 7 ) % 12;
			}
			double lengthInt = Math.Truncate(length / this.spiral_level_thickness);
			int noteNum = (int)Math.Truncate(lengthInt * 12 + (keyNum));
			// Anything above 127 is folded into the top octave (116 to 127), keeping its pitch
			// class, so that the MIDI note number stays valid.
			if (noteNum >= 128)
			{
				noteNum = 116 + (noteNum - 116) % 12;
			}
			if (noteNum < 0 || noteNum >= 128)
			{
				return;
			}
			// Dragging within the same note does not retrigger it.
			if (lastnoteonnumber == noteNum)
			{
				return;
			}
			this.M.NoteOn(noteNum, -1, -1);
			lastnoteonnumber = noteNum;

		}


		#region キーセンサー
		/// <summary>
		/// r is the squared distance from the sensor center stored by the last paint. A click
		/// within 30 px picks the top-scoring key, but only when all 12 scores exist. A click
		/// within the ring plus 30 px picks the fifths slot under the pointer. Clicks farther out
		/// stop the sensor note and return before the volume is changed.
		/// </summary>
		private void KeyDetecotorPictureBox_MouseDown(object sender, MouseEventArgs e)
		{
			float r = (e.X - this.keySensorCenterX) * (e.X - this.keySensorCenterX) + (e.Y - this.keySensorCenterY) * (e.Y - this.keySensorCenterY);

			int newkey = -1;
			#region じゃんけん
			if (r <= 30 * 30 && this.DetectedKeyScores_Sorted.Count == 12)
			{
				this.VolumeDown();
				newkey = this.DetectedKeyScores_Sorted[0].key;
			}
			#endregion
			#region 検出音鍵盤
			else if (r <= (this.keySensorRadius + 30) * (this.keySensorRadius + 30))
			{
				this.VolumeDown();
				double angle = Math.Atan2(e.Y - this.keySensorCenterY, e.X - this.keySensorCenterX) / Math.PI * 180;
				// +90 makes the top read as 0, and +15 centers each 30-degree slot on its label.
				// For example, a click straight up gives 15, so slot 0 and key 0. A click to the
				// right gives 105, so slot 3, and 3*7 mod 12 = 9.
				angle = (angle + 90 + 360 + 30 / 2) % 360 ;
				newkey = (int)(angle / 30);
				newkey = (newkey * 7) % 12;
			}
			#endregion
			else
			{
				this.keySensorNote = -1;
				this.keySensorNoting = false;
				return;
			}
			// Clicking the same key in the same mode steps keySensorNote through 0 to 6 and wraps
			// back. A new key or mode resets it to 0 and passes M.SetTheKey the key plus 9 in
			// minor. For example, key 0 in minor passes 9.
			if (this.keySensorKey == newkey && this.IsSensorMajor == this.keySensorKeyMajor)
			{
				this.keySensorNote++;
				if (this.keySensorNote >= 7)
				{
					this.keySensorNote = 0;
				}
			}
			else
			{
				this.keySensorKey = newkey;
				this.keySensorKeyMajor = this.IsSensorMajor;
				this.keySensorNote = 0;
				int d = (this.keySensorKey + (this.IsSensorMajor ? 0 : 9)) % 12;
				this.M.SetTheKey(d, this.IsSensorMajor, false);
			}
			// Three notes an octave apart are sent, starting at base 48 in major or 36 in minor,
			// plus the table offset for the current step.
			if (this.IsSensorMajor)
			{
				this.M.NoteOn(this.keySensorKey + Detector.white_keys[this.keySensorNote] + 48, -1, -1);
				this.M.NoteOn(this.keySensorKey + Detector.white_keys[this.keySensorNote] + 48 + 12, -1, -1);
				this.M.NoteOn(this.keySensorKey + Detector.white_keys[this.keySensorNote] + 48 + 24, -1, -1);
			}
			else
			{
				// In minor, the base note offset is 36 rather than 48.
				this.M.NoteOn(this.keySensorKey + Detector.white_mkeys[this.keySensorNote] + 36, -1, -1);
				this.M.NoteOn(this.keySensorKey + Detector.white_mkeys[this.keySensorNote] + 36 + 12, -1, -1);
				this.M.NoteOn(this.keySensorKey + Detector.white_mkeys[this.keySensorNote] + 36 + 24, -1, -1);
			}
			this.KeyDetecotorPictureBox.Invalidate();
			keySensorNoting = true;
		}

		/// <summary>
		/// Draws nothing while Mode is Playing_AB. The radius and center stored here are what
		/// KeyDetecotorPictureBox_MouseDown uses for hit testing.
		/// </summary>
		private void KeyDetecotorPictureBox_Paint(object sender, PaintEventArgs e)
		{
			if (Mode == Modes.Playing_AB)
			{
				return;
			}
			Graphics g = e.Graphics;
			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
			this.keySensorRadius = this.KeyDetecotorPictureBox.Width * 0.35f;
			this.keySensorCenterX = this.KeyDetecotorPictureBox.Width / 2;
			this.keySensorCenterY = this.KeyDetecotorPictureBox.Height / 2;
			//ピアノの外径
			float wr = 42;
			float y = this.keySensorCenterY;
			float x = this.keySensorCenterX - this.pianoImage.Width / 2;
			//じゃんけん外径
			float key_r = this.KeyDetecotorPictureBox.Width * 0.45f;
			var key_rect = new Rectangle((int)(this.keySensorCenterX - key_r), (int)(this.keySensorCenterY - key_r), (int)(key_r * 2), (int)(key_r * 2));
			//じゃんけん内径
			float scoreSensorScoreR = this.KeyDetecotorPictureBox.Width * 0.5f;
			Rectangle scoreMarkerRect = new Rectangle((int)(this.keySensorCenterX - scoreSensorScoreR),
				(int)(this.keySensorCenterY - scoreSensorScoreR),
				(int)(scoreSensorScoreR * 2), (int)(scoreSensorScoreR * 2));
			//スペクトラム描画範囲
			float spectrumR = this.KeyDetecotorPictureBox.Width * 0.3f - 10;
			var spectrumRect = new Rectangle((int)(this.keySensorCenterX - spectrumR), (int)(this.keySensorCenterY - spectrumR), (int)(spectrumR * 2), (int)(spectrumR * 2));
			//外枠
			Rectangle innerCircleRect = new Rectangle((int)(this.keySensorCenterX - wr), (int)(this.keySensorCenterY - wr), (int)(wr * 2), (int)(wr * 2));
			//キーごとの占有時間の外枠
			double historyLeft = 0;
			// The history strip divides the width into Count + 1 cells. Each entry's bits above 16
			// give a pitch class, which is colored relative to M.theKey.
			double historyWidth = (double)this.KeyDetecotorPictureBox.Width / (this.keysSensorInputHistory.Count + 1);
			for (int i = 0; i < this.keysSensorInputHistory.Count; ++i)
			{
				int num = (int)(this.keysSensorInputHistory[i] >> 16) % 12;
				num = (num + 12 - this.M.theKey) % 12;
				g.FillRectangle(this.M.IntervalBrushes[num], (float)historyLeft, 0, (float)historyWidth, 16);
				historyLeft += historyWidth;
			}
			//ピアノ鍵盤
			bool max2key = false;
			// Key ranking is drawn only when keySensorMax is nonzero and all 12 scores exist, and
			// only when the top and bottom scores differ (isl > 0).
			bool ok = !(this.keySensorMax == 0 || this.DetectedKeyScores_Sorted.Count != 12);
			if (ok)
			{
				int num = 12;
				int a = this.DetectedKeyScores_Sorted[0].score;
				int b = this.DetectedKeyScores_Sorted[num - 1].score;
				int isl = a - b;
				int key = this.DetectedKeyScores_Sorted[0].key;
				if (isl > 0)
				{

					//1オクターブおきの線 周りの
					for (int i = 0; i < 12; i += 2)
					{
						g.DrawPie(Pens.Gray, key_rect, 15 + i * 30, 30);
					}
					if (this.keySensorNoting && this.keySensorKey != -1)//手で弾いてる時
					{
						int kk = this.keySensorKey * 7 % 12;
						double a2 = (kk / 12.0 - 0.25) * Math.PI * 2;
						float hogeX = this.keySensorCenterX + (float)(Math.Cos(a2) * this.keySensorRadius);
						float hogeY = this.keySensorCenterY + (float)(Math.Sin(a2) * this.keySensorRadius);
						float hogehogeR = 70;
						RectangleF hogehogeRect = new RectangleF(hogeX - hogehogeR, hogeY - hogehogeR, hogehogeR * 2, hogehogeR * 2);
						string hogeKeyname = this.IsSensorMajor ? M.keyName_major_ASCII[this.keySensorKey ] :M.keyName_minor_ASCII[(this.keySensorKey + 9)%12]+"m";
						g.DrawString(hogeKeyname, M.notesFont, Brushes.Red, hogehogeRect, Util.CenterStringFormat);
					}
					else//じゃんけん描画
					{
						//最上位に来る音名
						//じゃんけんは一位から順番に描画する
						int topKeyNum = (this.DetectedKeyScores_Sorted[0].key + 6) % 12;
						double topScore = this.DetectedKeyScores_Sorted[this.DetectedKey2Index_Dict[topKeyNum]].score;

						max2key = topScore == this.DetectedKeyScores_Sorted[11].score;
						for (int i = 0; i < 12; ++i)
						{
							var ksc = this.DetectedKeyScores_Sorted[i];
							//並び順は完全5度順
							int keyk = (ksc.key * 7 ) % 12;
							double a2 = (keyk / 12.0 - 0.25) * Math.PI * 2;
							string keyname;
							if (M.ScaleNameMode == MainForm.EScaleNameModes.CDE)
							{
								keyname = this.IsSensorMajor ? M.keyName_major_ASCII[ksc.key] : M.keyName_minor_ASCII[(ksc.key + 9 )%12] + "m";
							}
							else
							{
								keyname = this.IsSensorMajor ? M.keyName_major_iroha[ksc.key] + "長" : M.keyName_minor_iroha[(ksc.key + 9) % 12] + "短";
							}
							var labelX = this.keySensorCenterX + (float)(Math.Cos(a2) * this.keySensorRadius);
							var labelY = this.keySensorCenterY + (float)(Math.Sin(a2) * this.keySensorRadius);
							float hogehogeR = 70;
							var hogehogeRect = new RectangleF(labelX - hogehogeR, labelY - hogehogeR, hogehogeR * 2, hogehogeR * 2);
							if (ksc.score > b)
							{
								var max2 = this.DetectedKeyScores_Sorted[this.DetectedKey2Index_Dict[(ksc.key + 6) % 12]].score == this.DetectedKeyScores_Sorted[11].score;
								bool marker = max2 || ksc.score == a;
								// Opacity grows with the square of the score's position between
								// lowest and highest, from 64 to 255. For example, a score halfway
								// between gives 64 + 191 × 0.25 = 111. Keys tied for lowest get
								// only a small gray label.
								int alpha = 64 + (int)(191 * Math.Pow((float)(ksc.score - b) / (float)isl, 2));
								var brush = new SolidBrush(Color.FromArgb(alpha, Color.White));

								int keyangle = keyk * 30 - 15 - 90;
								bool top = i == 0 && max2key;
								if (top)//周りに赤で囲む
								{
									// keyAngle moves 15% of the way to the target on each paint.
									// Shifting it by 360 first makes it turn the short way around
									// the circle.
									if (keyangle - this.keyAngle > 180)
									{
										this.keyAngle += 360;
									}
									else if (keyangle - this.keyAngle < -180)
									{
										this.keyAngle -= 360;
									}
									this.keyAngle += (keyangle - this.keyAngle) * 0.15f;
									g.FillPie(Brushes.Red, scoreMarkerRect, this.keyAngle, 30);
								}

								g.FillPie(top ? Brushes.Gold : brush, key_rect, keyangle, 30);
								g.DrawString(keyname, marker ? M.notesFont : M.medFont, Brushes.Black, hogehogeRect, Util.CenterStringFormat);
								brush.Dispose();
							}
							else
							{
								g.DrawString(keyname, M.smallFont, Brushes.DimGray, hogehogeRect, Util.CenterStringFormat);
							}
						}
					}

					//スペクトラム ピアノ描画より下に書く
					bool spectrumWarn = ((this.holdButtonCounter/3) % 2) == 0;
					int localKeyPos = (M.theKey*7 - 4 + 12) % 12;
					g.DrawPie(spectrumWarn ? Pens.White : Pens.Black, key_rect, 15 + localKeyPos * 30, 30);

					int localKey = this.keySensorNoting && this.keySensorKey != -1 ? this.keySensorKey : key;
					if (this.keySensorNoting)
					{
						g.FillEllipse(Brushes.Black, spectrumRect);
					}
					else
					{
						g.FillEllipse(Brushes.Black, spectrumRect);
						g.FillPie(max2key ? Brushes.Gold : Brushes.White, spectrumRect, localKey * 7 % 12 * 30 - 15 - 90, 30);

						g.FillEllipse(Brushes.Black, innerCircleRect);
					}
					//ピアノ
					if (wr < spectrumR)//内側にスペース描画時は描画しない
					{
						g.DrawEllipse(max2key ? Pens.Gold : Pens.Gray, this.keySensorCenterX - wr, this.keySensorCenterY - wr, wr * 2, wr * 2);
						g.DrawImageUnscaled(this.pianoImage, (int)x, (int)y);
						float hogeR = 9;
						for (int i = 0; i < 7; ++i)
						{
							int key2 = (Detector.white_keys[i] + localKey) % 12;
							float x2 = this.piano_keyboardx[key2] + x;
							float y2 = 14 * this.keyboardy[key2] + y + 2;
							int color = Detector.white_keys[i];
							// In minor, each dot's color index is shifted by 3 mod 12.
							if (!this.IsSensorMajor)
							{
								color = 3 + color;
								color = color % 12;
							}
							e.Graphics.FillEllipse(this.M.IntervalBrushes[color], x2, y2, hogeR, hogeR);
							e.Graphics.DrawEllipse(Pens.Black, x2, y2, hogeR, hogeR);
						}
						//真ん中の音名文字
						float keyy = this.keySensorCenterY - 9;
						float keyx = this.keySensorCenterX - 18;
						// keySharps is indexed by fifths position. A positive value draws that
						// many sharps and a negative value draws that many flats, each staggered 5
						// px apart.
						int sharpsnum = this.M.keySharps[(localKey * 7 % 12)];
						if (sharpsnum > 0)
						{
							for (int i = 0; i < sharpsnum; ++i)
							{
								int hogey = (int)(keyy - (M.keySharpsLine[i] * 7));
								g.DrawString("♯", M.medFont, Brushes.White, keyx + (i * 5), hogey);
							}
						}
						else
						{
							for (int i = 0; i < -sharpsnum; ++i)
							{
								int hogey = (int)(keyy - (M.keyFlatLine[i] * 7) - 2);
								g.DrawString("♭", M.medFont, Brushes.White, keyx + (i * 5), hogey);
							}
						}

					}
				}
			}
			else//オートマチックじゃないとき
			{
				// With no ranking, IsSensorMajor is forced to true and a plain fifths ring is
				// drawn, with the played key or M.theKey shaded.
				this.IsSensorMajor = true;
				int keySensorHoge = this.keySensorNoting && this.keySensorKey != -1 ? this.keySensorKey : this.M.theKey;
				for (int i = 0; i < 12; ++i)
				{
					var j = (i * 7) % 12;
					double angle = (i / 12.0 - 0.25) * Math.PI * 2;
					string keyname = this.M.keyName_major_ASCII[j];
					var labelX = this.keySensorCenterX + (float)(Math.Cos(angle) * this.keySensorRadius);
					var labelY = this.keySensorCenterY + (float)(Math.Sin(angle) * this.keySensorRadius);
					float hogehogeR = 70;
					var hogehogeRect = new RectangleF(labelX - hogehogeR, labelY - hogehogeR, hogehogeR * 2, hogehogeR * 2);
					if (j == keySensorHoge)
					{
						g.FillPie(Brushes.DimGray, key_rect, i * 30 - 15 - 90, 30);
					}

					g.DrawString(keyname, M.smallFont, j == keySensorHoge ? Brushes.Black : Brushes.DimGray, hogehogeRect, Util.CenterStringFormat);
					g.DrawPie(Pens.DimGray, key_rect, i * 30 - 15 - 90, 30);
				}
				g.FillEllipse(Brushes.Black, spectrumRect);
			}

			g.DrawEllipse(max2key ? Pens.Gold : ok ? Pens.White : Pens.DimGray, key_rect);
			g.DrawEllipse(max2key ? Pens.Gold : ok ? Pens.White : Pens.DimGray, spectrumRect);
		}

		/// <summary>
		/// Pairs with MouseDown: it stops all notes, undoes VolumeDown through resetVolume and
		/// repaints only if a sensor note was active.
		/// </summary>
		private void KeyDetecotorPictureBox_MouseUp(object sender, MouseEventArgs e)
		{
			M.AllNotesOff(-1);
			this.resetVolume();
			if(this.keySensorNoting)
			{
				this.keySensorNoting = false;
				this.KeyDetecotorPictureBox.Invalidate();
			}
		}
		#endregion
		#region Browsing

		/// <summary>
		/// The setter also copies the path into directoryTextBox when Instance is set.
		/// </summary>
		public static string CurrentDirectory
		{
			get
			{
				return currentDirectory;
			}
			set
			{
				currentDirectory = value;
				if (Instance != null)
				{
					Instance.directoryTextBox.Text = currentDirectory;

				}
			}
		}

		/// <summary>
		/// Disposes the previous picture before clearing it, so the image's resources are released.
		/// </summary>
		void clearBrowserPicture()
		{
			if (this.browser.Picture != null)
			{
				this.browser.Picture.Dispose();
				this.browser.Picture = null;
			}
		}

		/// <summary>
		/// Uses Folder.jpg when it exists. Otherwise it passes files to ReadTag one at a time and
		/// stops once browser.Picture is set. Non-mp3 files are counted, and the third one ends the
		/// search, though earlier ones are still read. For example, with a.txt, b.mp3, c.wav and
		/// d.jpg, the first three are read and d.jpg ends the search.
		/// </summary>
		void ReadFolderJPG(string path, bool recursive)
		{
			clearBrowserPicture();
			string jpg = System.IO.Path.Combine(path, "Folder.jpg");
			if (System.IO.File.Exists(jpg))
			{
				this.browser.Picture = System.Drawing.Image.FromFile(jpg);
				return;
			}

			// EnumerateFiles yields files lazily, so returning early avoids listing a whole
			// recursive tree.
			var files = System.IO.Directory.EnumerateFiles(path, "*.*", recursive ? System.IO.SearchOption.AllDirectories : System.IO.SearchOption.TopDirectoryOnly);
			int count = 0;
			foreach (var file in files)
			{
				if (!file.EndsWith(".mp3", StringComparison.CurrentCultureIgnoreCase))
				{
					++count;
					if (count >= 3)
					{
						return;
					}
				}
				var item = new BItem()
				{
					Path = file,
				};
				ReadTag(item, true);
				if (browser.Picture != null)
				{
					return;
				}
			}
		}

		#endregion
	}
}
