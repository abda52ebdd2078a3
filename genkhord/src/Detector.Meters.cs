/*
 * Drives the four stem channel strips and the visual meters of the detector form.
 * SetupChannelStrips binds each stem to its checkbox, solo button and wheel control, and caches
 * the stem's colour. The solo and click handlers rewrite the checkbox states, then call
 * updateStemMix and updateSoloButtons so the mixer and the button colours follow. A render thread
 * repeatedly marshals updateMeterPictureBoxes onto the UI thread. That method interpolates the
 * playback position, plots a linear or Lissajous trace into meterBitmap and a waveform plus level
 * meters into statusbarBitmap, and the Paint handlers only blit those bitmaps. In stem mode the
 * trace is read straight from the mixer's streams, so the mixer's position and gains are saved
 * first and restored afterward.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using NAudio.Wave;
using Markdig;
using NAudio.Wave.SampleProviders;
using System.Threading;
using static System.Windows.Forms.VisualStyles.VisualStyleElement.TrackBar;
using Microsoft.Win32;

namespace genkhord
{
	public partial class Detector : Form
	{
		/// <summary>
		/// Builds the four strips in display order Drums, Bass, Other, Vocal, with Index matching
		/// the array slot. Each strip's starting IsChecked comes from the matching stem*Check
		/// field.
		/// </summary>
		private void SetupChannelStrips()
		{
			ChStrips = new ChStrip[4];
			int ch = 0;
			ChStrips[ch] = new ChStrip()
			{
				Name = "Drums",
				checkBox = DrumsCheckBox,
				wheelPot = drumsWheelPot,
				soloButton = drums_solo_CheckBox,
				color = Color.FromArgb(255, 64, 160),
				stemId = StemIds.Drums,
				IsChecked=stemDrumsCheck,
				Index = ch
			};
			ch++;

			ChStrips[ch] = new ChStrip()
			{
				Name = "Bass",
				checkBox = bassCheckBox,
				wheelPot = bassWheelPot,
				soloButton = bass_solo_CheckBox,
				color = Color.FromArgb(128, 255, 128),
				stemId = StemIds.Bass,
				IsChecked = stemBassCheck,
				Index = ch
			};
			ch++;

			ChStrips[ch] = new ChStrip()
			{
				Name = "Other",
				checkBox = otherCheckBox,
				wheelPot = otherWheelPot,
				soloButton = other_solo_CheckBox,
				color = Color.FromArgb(240, 160, 64),
				stemId = StemIds.Other,
				IsChecked = stemOtherCheck,
				Index = ch
			};
			ch++;

			ChStrips[ch] = new ChStrip()
			{
				Name = "Vocal",
				checkBox = vocalCheckBox,
				wheelPot = vocalWheelPot,
				soloButton = vocal_solo_CheckBox,
				color = Color.FromArgb(64, 128, 255),
				stemId = StemIds.Vocal,
				IsChecked = stemVocalCheck,
				Index = ch
			};

			// Each control's Tag points back at its strip, so a shared handler can recover the
			// strip from sender. color_uint caches the ARGB value for the per-pixel drawing in
			// updateMeterPictureBox, and a stem that starts unchecked gets a gray wheel.
			foreach (var strip in ChStrips)
			{
				strip.color_uint = (UInt32)strip.color.ToArgb();
				strip.checkBox.FlatAppearance.CheckedBackColor = strip.color;
				strip.soloButton.FlatAppearance.CheckedBackColor = strip.color;
				strip.wheelPot.ForeColor = strip.IsChecked ? strip.color : Color.Gray;
				strip.checkBox.Tag = strip;
				strip.soloButton.Tag = strip;
				strip.wheelPot.Tag = strip;
				strip.checkBox.Checked = strip.IsChecked;
			}

			updateSoloButtons();
		}

		/// <summary>
		/// Lights a solo button only in the solo state. When exactly one strip is checked, that
		/// strip's button takes its colour and the rest go gray; with zero, two, three or four
		/// checked, every button is gray. allCheckBox, whose handler calls stemPlayAll, appears
		/// only in stem playback while at least one stem is off.
		/// </summary>
		void updateSoloButtons()
		{
			int ch = 0;
			foreach (var strip in ChStrips)
			{
				if (strip.IsChecked)
					ch++;
			}
			if (ch == 1)
			{
				foreach (var strip in ChStrips)
				{
					strip.soloButton.BackColor = strip.IsChecked ? strip.color : Color.Gray;
				}
			}
			else
			{
				foreach (var strip in ChStrips)
				{
					strip.soloButton.BackColor = Color.Gray;
				}
			}
			allCheckBox.Visible = ch != 4 && IsStemPlayMode;
		}

		/// <summary>
		/// Toggles drums solo. b is false only when drums is the sole checked stem: the solo is
		/// then released through stemPlayAll, and otherwise drums is checked and the other three
		/// cleared. Example: with drums and bass on, b is true, only drums stays on and the banner
		/// reads ON; a second click finds drums alone, so b is false and all stems return.
		/// </summary>
		private void drumsWheelPot_Click(object sender, EventArgs e)
		{
			bool b = !DrumsCheckBox.Checked || bassCheckBox.Checked || otherCheckBox.Checked || vocalCheckBox.Checked;
			if (b)
			{
				DrumsCheckBox.Checked = b;
				bassCheckBox.Checked = !b;
				otherCheckBox.Checked = !b;
				vocalCheckBox.Checked = !b;
			}
			else
			{
				stemPlayAll();
			}
			// updateStemMix and updateSoloButtons run after the checkbox writes, so both work from
			// the new stem selection.
			updateStemMix();

			startAnimation("Drums Solo : " + (b ? "ON" : "OFF"), false);
			updateSoloButtons();
		}

		/// <summary>
		/// Same toggle as drumsWheelPot_Click, applied to bass.
		/// </summary>
		private void bassWheelPot_Click(object sender, EventArgs e)
		{
			bool b = DrumsCheckBox.Checked || !bassCheckBox.Checked || otherCheckBox.Checked || vocalCheckBox.Checked;
			if (b)
			{
				DrumsCheckBox.Checked = !b;
				bassCheckBox.Checked = b;
				otherCheckBox.Checked = !b;
				vocalCheckBox.Checked = !b;
			}
			else
			{
				stemPlayAll();
			}
			updateStemMix();

			startAnimation("Bass Solo : " + (b ? "ON" : "OFF"), false);
			updateSoloButtons();
		}

		/// <summary>
		/// Same toggle as drumsWheelPot_Click, applied to the Other stem.
		/// </summary>
		private void otherWheelPot_Click(object sender, EventArgs e)
		{
			bool b = DrumsCheckBox.Checked || bassCheckBox.Checked || !otherCheckBox.Checked || vocalCheckBox.Checked;
			if (b)
			{
				DrumsCheckBox.Checked = !b;
				bassCheckBox.Checked = !b;
				otherCheckBox.Checked = b;
				vocalCheckBox.Checked = !b;
			}
			else
			{
				stemPlayAll();
			}
			updateStemMix();

			startAnimation("Keyboards/Other Solo : " + (b ? "ON" : "OFF"), false);
			updateSoloButtons();
		}

		/// <summary>
		/// Same toggle as drumsWheelPot_Click, applied to vocals.
		/// </summary>
		private void vocalWheelPot_Click(object sender, EventArgs e)
		{
			bool b = DrumsCheckBox.Checked || bassCheckBox.Checked || otherCheckBox.Checked || !vocalCheckBox.Checked;
			if (b)
			{
				DrumsCheckBox.Checked = !b;
				bassCheckBox.Checked = !b;
				otherCheckBox.Checked = !b;
				vocalCheckBox.Checked = b;
			}
			else
			{
				stemPlayAll();
			}
			updateStemMix();

			startAnimation("Vocal Solo : " + (b ? "ON" : "OFF"), false);
			updateSoloButtons();
		}

		/// <summary>
		/// The four solo buttons forward to the wheel click handlers with a null sender and null
		/// args, which those handlers never read.
		/// </summary>
		private void drums_solo_CheckBox_MouseDown(object sender, MouseEventArgs e)
		{
			drumsWheelPot_Click(null, null);
		}

		private void bass_solo_CheckBox_MouseDown(object sender, MouseEventArgs e)
		{
			bassWheelPot_Click(null, null);
		}

		private void other_solo_CheckBox_MouseDown(object sender, MouseEventArgs e)
		{
			otherWheelPot_Click(null, null);
		}

		private void vocal_solo_CheckBox_MouseDown(object sender, MouseEventArgs e)
		{
			vocalWheelPot_Click(null, null);
		}

		/// <summary>
		/// Blits the frame prepared by updateMeterPictureBox and overlays the static guides; in Off
		/// mode nothing is drawn at all.
		/// </summary>
		private void meterPictureBox_Paint(object sender, PaintEventArgs e)
		{
			Graphics g = e.Graphics;

			if(MeterMode== MeterModes.Off)
			{
				return;
			}

			if (MeterMode == MeterModes.Linear)
			{
				g.DrawImageUnscaled(meterBitmap.Bitmap, 0, 0);
				// Linear mode adds a gray reference line at y = 48 plus a one-pixel border.
				int lineYP = 48;
				g.DrawLine(Pens.Gray, 0, lineYP, meterPictureBox.Width - 1, lineYP);
				g.DrawRectangle(Pens.Gray, 0,0, meterPictureBox.Width-1,meterPictureBox.Height-1);
				return;
			}

			if (MeterMode == MeterModes.Lissajous)
			{
				g.DrawImageUnscaled(meterBitmap.Bitmap, 0, 0);

				int width = meterPictureBox.Width;
				int eleWidth = meterPictureBox.Width / 2;
				int height = meterPictureBox.Height;
				// eleOffset is the top of the plot region, whose height equals half the bitmap
				// width. Lines from the two top corners to the bottom centre therefore run at 45
				// degrees, so a left-only signal plots along the left line and a right-only one
				// along the right line.
				int eleOffset = meterBitmap.Height - meterBitmap.Width / 2;
				int eleHeight = meterPictureBox.Height;

				int centerX = eleWidth;
				int eleTop = meterPictureBox.Height;

				g.DrawLine(Pens.Gray, 0, eleOffset, centerX, eleTop);
				g.DrawLine(Pens.Gray, width, eleOffset, centerX, eleTop);
				g.DrawLine(Pens.Gray, 0, height - 1, width, height - 1);
				g.DrawLine(Pens.Gray, 0, 0, 0, eleTop);
				g.DrawLine(Pens.Gray, width - 1, 0, width - 1, eleTop);

				double circleMaxRadius = meterBitmap.Height - eleOffset;
				// roundedMaxDb is the per-channel amplitude that reaches the top of the plot (1 /
				// scale). Its level in dB is truncated toward zero to a multiple of 5.
				double roundedMaxDb = 1 / scale_wheelPot.Value;
				double maxdB = 20 * Math.Log10(roundedMaxDb);
				maxdB = Math.Truncate(maxdB / 5) * 5;

				// Three rings are drawn: at that level, 5 dB below and 10 dB below, with radius
				// amplitude × scale × plot height. Example: scale 1 gives 0, -5 and -10 dB at 1,
				// 0.56 and 0.32 of the height. Scale 0.5 gives about 6.02 dB, truncated to 5, so
				// the rings are at 5, 0 and -5, and the white 0 dB ring sits at half height.
				for (double db = maxdB; db >= maxdB - 10; db -= 5)
				{
					double multiplier = Math.Pow(10, db / 20);
					var r = (float)(multiplier * circleMaxRadius / roundedMaxDb);
					g.DrawEllipse(db == 0 ? Pens.White : Pens.Gray, 
						centerX - r, eleTop - r, r * 2, r * 2);

					// Labels sit at both ends of each diameter, 15 px above the bottom, because
					// each ring is centred on the bottom edge and only its upper half is visible.
					g.DrawString(db.ToString(), M.smallFont, Brushes.White, centerX + r, height - 15);
					g.DrawString(db.ToString(), M.smallFont, Brushes.White, centerX - r, height - 15);
				}
			}
		}

		/// <summary>
		/// Runs on its own thread. Invoke blocks until updateMeterPictureBoxes finishes on the UI
		/// thread and the loop then waits 5 ms, so each frame takes the drawing time plus 5 ms. The
		/// loop has no exit condition of its own.
		/// </summary>
		private void renderThreadMethod()
		{
			var renderDelegate = new RenderDelegate(updateMeterPictureBoxes);
			while (true)
			{
				this.Invoke(renderDelegate);
				Thread.Sleep(5);
			}
		}

		/// <summary>
		/// Returns a byte position that keeps advancing between updates of
		/// audioFileReader.Position. The raw position becomes the new baseline when it has changed,
		/// when the tick count has not advanced or has wrapped, when there is no baseline yet
		/// (lastTick 0) or when not playing. Otherwise elapsed ms × speed_pot × bytes per ms is
		/// added. Example: 16-bit stereo at 44.1 kHz is 176400 bytes/s, or 176.4 per ms, so at
		/// speed 1 and 20 ms later the result is lastPosition + 3528.
		/// </summary>
		long getCurrentPosition()
		{
			if (audioFileReader == null)
			{
				lastTick = 0;
				lastPosition = 0;
				return 0;
			}
			long pos = audioFileReader.Position;

			int now = Environment.TickCount;
			if (pos != lastPosition || now <= lastTick || lastTick == 0 || !IsPlaying)
			{
				lastPosition = pos;
				lastTick = now;
				return pos;
			}
			else
			{
				//ピッチ変動対応
				double bytePerMSec = (audioFileReader.WaveFormat.AverageBytesPerSecond / 1000d);
				double delta = speed_pot.Value * (now - lastTick) * bytePerMSec;
				// posAdj is not rounded to a frame boundary; the stem branch of
				// updateMeterPictureBox rounds it down to 4 bytes.
				long posAdj = lastPosition + (long)delta;
				return posAdj;
			}

		}

		/// <summary>
		/// Converts the interpolated byte position to time; for example, 176400 bytes at 176400
		/// bytes/s is one second.
		/// </summary>
		TimeSpan getCurrentTime()
		{
			if (audioFileReader == null)
				return TimeSpan.Zero;
			long pos = getCurrentPosition();

			return TimeSpan.FromSeconds(pos / (double)audioFileReader.WaveFormat.AverageBytesPerSecond);
		}


		void updateMeterPictureBoxes()
		{
			long pos = getCurrentPosition();
			updateMeterPictureBox(pos);
		}

		/// <summary>
		/// Draws one frame at currentPosition, a byte offset into audioFileReader. Both bitmaps are
		/// filled with their clear brushes. The trace then goes into meterBitmap, and a mono
		/// waveform plus the level meters go into statusbarBitmap to the right of statsXOffset.
		/// Returns before clearing anything while the meter is Off or Mode is Default or Paused.
		/// </summary>
		void updateMeterPictureBox(long currentPosition)
		{
			if (!isMeterEnabled)
				return;
			if (Mode == Modes.Default || Mode == Modes.Paused)
				return;

			using (Graphics g = Graphics.FromImage(meterBitmap.Bitmap))
			{
				g.FillRectangle(clear_br, meterPictureBox.ClientRectangle);
			}
			using (Graphics g = Graphics.FromImage(statusbarBitmap.Bitmap))
			{
				g.FillRectangle(clear_br2, statusbar_pictureBox.ClientRectangle);
			}

			int statsXOffset = 430;
			int statsXwidth = statusbarBitmap.Width - statsXOffset;

			double currentRmsL = 0;
			double currentRmsR = 0;

			// Non-stem playback reads theBuffer as interleaved left/right pairs starting at even
			// indexes.
			if (!IsStemPlayMode && audioFileReader!=null)
			{
				int eleOffset = meterBitmap.Height - meterBitmap.Width / 2;

				if (theBuffer == null)
					return;

				// The byte position maps proportionally onto theBuffer, then moves back
				// DETECTOR_SAMPLES * (DETECTOR_OCTAVE_STEP / 4) * 2 entries. It is clamped at 0
				// and made even, so [index] and [index + 1] form a pair.
				long index = (long)((double)currentPosition / audioFileReader.Length * theBuffer.Length);

				index -= DETECTOR_SAMPLES * (DETECTOR_OCTAVE_STEP / 4) * 2;
				if (index < 0)
					index = 0;
				if (index % 2 != 0)
					index--;

				// Each plotted point advances skip entries. The frame is abandoned when
				// DETECTOR_SAMPLES strides from index would reach the end of theBuffer.
				int skip = DETECTOR_OCTAVE_STEP/2;
				if (index + DETECTOR_SAMPLES * skip >= theBuffer.Length)
					return;

				long bufferIdx = index;
				// Lissajous: x is l - r over -2..2, with a positive difference toward the left
				// edge; y is l + r over 0..2, rising from the bottom of the plot region. Points
				// with |l - r| >= 2 or a negative sum are dropped. Example: l = r = 0.5 lands at
				// half width and halfway up the region.
				if (MeterMode == MeterModes.Lissajous)
				{
					for (int ch = 0; ch < theMeterBufferLen; ch++)
					{
						var l = theBuffer[bufferIdx+0- 0] * scale_wheelPot.Value;
						var r = theBuffer[bufferIdx + 1 - 0] * scale_wheelPot.Value;
						bufferIdx += skip;

						var lr = l - r;
						if (lr >= 2 || lr <= -2)
							continue;
						var lrSum = l + r;
						if (lrSum < 0)
							continue;

						double fx = (lr + 2) / 4;
						double fy = lrSum / 2;

						int ix = (int)((1 - fx) * this.meterBitmap.Width);
						int iy = eleOffset + (int)((1 - fy) * (this.meterBitmap.Height - eleOffset));

						this.meterBitmap.SetPixelClamp(ix, iy, 0xffffffff);
					}
				}
				else if(MeterMode == MeterModes.Linear)
				{
					// Linear: theMeterBufferLen points are spread across the width. The sum l + r
					// over -2..2 maps to 0..1 of the region below eleOffset, with a positive sum
					// plotted lower.
					double scaleWidth = (double)this.meterBitmap.Width / theMeterBufferLen;
					for (int ch = 0; ch < theMeterBufferLen; ch++)
					{
						var l = theBuffer[bufferIdx - 0] * scale_wheelPot.Value;
						var r = theBuffer[bufferIdx + 1 - 0] * scale_wheelPot.Value;
						bufferIdx += skip;

						var lrSum = (l + r) ;

						double fy = lrSum/4 + 0.5;

						int iy = eleOffset + (int)(fy * (this.meterBitmap.Height - eleOffset));

						double t = ch * scaleWidth;
						this.meterBitmap.SetPixelClamp((int)t, iy, 0xffffffff);
					}
				}


				// The status-bar waveform continues from where the meter loop left bufferIdx,
				// covering the next theMeterBufferLen strides. The values later passed to
				// drawLevelMeters are the largest absolute left and right samples among the first
				// 4410 points, not an RMS.
				double statsXScaleWidth = (double)statsXwidth / theMeterBufferLen;
				for (int ch = 0; ch < theMeterBufferLen; ch++)
				{
					var left = theBuffer[bufferIdx ];
					var right = theBuffer[bufferIdx + 1 ];
					if(ch<44100/10)
					{
						currentRmsL = Math.Max(Math.Abs(left), currentRmsL);
						currentRmsR = Math.Max(Math.Abs(right), currentRmsR);
					}
					bufferIdx += skip;

					// The mono average over -1..1 maps to 0..1 of the status bar height.
					var c = (left + right) / 2;
					var cy = c * 0.5 + 0.5;

					int iy = (int)(statusbarBitmap.Height * cy);

					var t = ch * statsXScaleWidth;

					this.statusbarBitmap.SetPixelClamp((int)t + statsXOffset, iy, 0xffffffff);
				}
			}
			else
			{
				//ステム音声をLissajous作画

				if (audioFileReader is WaveMixerStream16_32 waveMixerStream16_32)
				{
					// Stem playback reads the mixer's own streams, which moves the shared Position
					// and uses Mix. Both are saved here and written back at the end, so playback
					// resumes where it was with its gains unchanged.
					var pos = waveMixerStream16_32.Position;
					var mix = new float[5]; 
					Array.Copy(waveMixerStream16_32.Mix, mix, 5);
					
					var readPos = currentPosition;
					// Rounds down to a 4-byte 16-bit stereo frame so the Int16 pairs decode in
					// step. The read window starts 32768 * 2 * 3 = 196608 bytes earlier, about 1.1
					// s at 176400 bytes/s, clamped at 0.
					readPos = (readPos / 4) * 4;

					var readPos2 = Math.Max(0, readPos - 32768 * 2 * 3);

					// With bypass off, stems whose saved gain is 0 are skipped and the rest are
					// drawn at gain × scale wheel. With bypass on, every stem is drawn at the
					// wheel scale alone. The saved array mix is indexed by stemId, not by strip
					// order.
					bool sw = getStemBypassStatus();
					int eleOffset = meterBitmap.Height - meterBitmap.Width / 2;
					//各楽器波形と全楽器波形をLissajous作画

					for (int sti = 0; sti < ChStrips.Length; sti++)
					{
						// The live gains are zeroed before each stem read; the saved copy restores
						// them after the loop.
						Array.Clear(waveMixerStream16_32.Mix, 0, 5);
						
						int sti2=(int)ChStrips[sti].stemId;
						var s = waveMixerStream16_32.GetStream(sti2);

						var scale = scale_wheelPot.Value;
						if (!sw)
						{
							if (mix[sti2] == 0)
								continue;
							scale = mix[sti2] * scale_wheelPot.Value;
						}

						// Every stem read starts from the same readPos2, so all traces cover the
						// same window.
						waveMixerStream16_32.Position = readPos2;//ループ防止
						s.Read(this.theMeterBuffer, 0, theMeterBufferBytes);
						var color = ChStrips[sti].color_uint;

						// Same mapping as the non-stem Lissajous, except sums of 2 or more are
						// also dropped and each stem draws in its strip colour.
						if (MeterMode == MeterModes.Lissajous)
						{
							for (int ch = 0; ch < theMeterBufferBytes; ch += 4)
							{
								// Little-endian 16-bit decode: the Int16 cast restores the sign,
								// so bytes 00 80 give -32768, which is -1.0 before scaling.
								double left = (Int16)(theMeterBuffer[ch + 0] | (theMeterBuffer[ch + 1] << 8)) / 32768d * scale;
								double right = (Int16)(theMeterBuffer[ch + 2] | (theMeterBuffer[ch + 3] << 8)) / 32768d * scale;

								var lr = left - right;
								if (lr >= 2 || lr <= -2)
									continue;
								var lrSum = left + right;
								if (lrSum >= 2)
									continue;
								if (lrSum < 0)
									continue;

								double fx = (lr + 2) / 4;
								double fy = lrSum / 2;

								int ix = (int)((1 - fx) * meterBitmap.Width);
								int iy = eleOffset + (int)((1 - fy) * (meterBitmap.Height - eleOffset));

								meterBitmap.SetPixelOrClamp(ix, iy, color);
							}
						}
						else if (MeterMode == MeterModes.Linear)
						{
							// x is the byte offset over the buffer length, so theMeterBufferBytes
							// / 4 frames span the width; sums outside -2..2 are dropped.
							double scaleWidth = (double)this.meterBitmap.Width / theMeterBufferBytes;
							for (int ch = 0; ch < theMeterBufferBytes; ch += 4)
							{
								double left = (Int16)(theMeterBuffer[ch + 0] | (theMeterBuffer[ch + 1] << 8)) / 32768d * scale;
								double right= (Int16)(theMeterBuffer[ch + 2] | (theMeterBuffer[ch + 3] << 8)) / 32768d * scale;

								var lrSum = (left + right);
								if (lrSum >= 2 || lrSum <= -2)
									continue;

								double fy = lrSum / 4 + 0.5;

								int iy = eleOffset + (int)(fy * (this.meterBitmap.Height - eleOffset));

								double t = ch * scaleWidth;
								this.meterBitmap.SetPixelOrClamp((int)t, iy, color);
							}
						}

					}

					// The status-bar waveform and the peak values come from the full mix
					// (StemIds.All) over the same window, scaled by neither the gains nor the
					// wheel.
					WaveStream waveMasterMixerStream16 = waveMixerStream16_32.GetStream((int)StemIds.All);
					waveMixerStream16_32.Position = readPos2;

					waveMasterMixerStream16.Read(this.theMeterBuffer, 0, theMeterBufferBytes);

					double statsXScaleWidth = (double)statsXwidth / theMeterBufferBytes;
					for (int ch = 0; ch < theMeterBufferBytes; ch += 4)
					{
						double left = (Int16)(theMeterBuffer[ch + 0] | (theMeterBuffer[ch + 1] << 8)) / 32768d;
						double right = (Int16)(theMeterBuffer[ch + 2] | (theMeterBuffer[ch + 3] << 8)) / 32768d;

						double c = (left + right) / 2;
						var cy = c * 0.5 + 0.5;

						int iy = (int)(statusbarBitmap.Height * cy);
						
						// Peaks come from the first 44100 / 10 * 4 = 17640 bytes, which is 4410
						// stereo frames or 0.1 s at 44.1 kHz.
						if (ch < 44100 / 10 * 4)
						{
							currentRmsL = Math.Max(Math.Abs(left), currentRmsL);
							currentRmsR = Math.Max(Math.Abs(right), currentRmsR);
						}


						double t = ch * statsXScaleWidth;
						this.statusbarBitmap.SetPixelClamp((int)t + statsXOffset, iy, 0xffffffff);
					}

					// Restores the gains and the playback position saved before the meter reads.
					Array.Copy(mix, waveMixerStream16_32.Mix, 5);
					waveMixerStream16_32.Position = pos;
				}
			}
			// Reached with 0, 0 when no trace branch ran, for example in stem mode with a reader
			// that is not a WaveMixerStream16_32.
			drawLevelMeters(currentRmsL, currentRmsR);

			meterPictureBox?.Refresh();
			statusbar_pictureBox?.Refresh();
		}

		/// <summary>
		/// Feeds the two peaks and currentRMS into the left and right LevelMeterElement, then
		/// paints into statusbarBitmap: the left meter in rows 0..12, the right in rows 23..35,
		/// plus scale ticks and numeric labels. Tick x is PixelsPerDecibel * (dB - MinDecibelInt),
		/// every 6 dB from -36 to -12 and every 3 dB from -9 to 0.
		/// </summary>
		void drawLevelMeters(double i_left,double i_right)
		{
			LevelMeters[0].Set(i_left, currentRMS[0]);
			LevelMeters[1].Set(i_right, currentRMS[1]);

			int levelLeft = LevelMeters[0].RMSX;
			int levelRight = LevelMeters[1].RMSX;

			using (Graphics g = Graphics.FromImage(statusbarBitmap.Bitmap))
			{
				// The red intensity rises from 127 toward 254 as MaxRMSCounter approaches
				// MaxCounter, giving a clip-indicator fade.
				uint clipColor = (uint)(127 * LevelMeters[0].MaxRMSCounter / LevelMeterElement.MaxCounter + 127) << 16;
				statusbarBitmap.FillRectangle((LevelMeters[0].MaxRMSX + LevelMeters[1].MaxRMSX) / 2 - 4, 14, 8, 8, 0xff000000 | clipColor);

				for (int db = -36; db <= -12; db += 6)
				{
					int x = LevelMeterElement.PixelsPerDecibel * (db - LevelMeterElement.MinDecibelInt);
					statusbarBitmap.SetRectangle(x, 0, 1, 36, 0xff808080);
					g.DrawString(db.ToString(), M.smallFont, Brushes.Silver, x - 20, 11);
				}
				for (int db = -9; db <= 0; db += 3)
				{
					int x = LevelMeterElement.PixelsPerDecibel * (db - LevelMeterElement.MinDecibelInt);
					statusbarBitmap.SetRectangle(x, 0, 1, 36, 0xff808080);
					g.DrawString(db.ToString(), M.smallFont, Brushes.Silver, db == 0 ? x - 9 : x - 13, 11);
				}

				// Each channel gets a SetRectangleGrad3 bar built from X and RMSX, a dark-red
				// max-peak line, a light-red peak line and an 18 px white RMS marker; the two
				// markers meet at row 18.
				statusbarBitmap.SetRectangleGrad3(0, 0, LevelMeters[0].X, LevelMeters[0].RMSX, 13);
				statusbarBitmap.SetRectangle(LevelMeters[0].MaxPeakX, 0, 1, 13, 0xffa00000);
				statusbarBitmap.SetRectangle(LevelMeters[0].PeakX, 0, 1, 13, 0xffff8080);
				statusbarBitmap.FillRectangle(levelLeft, 0, 1, 18, 0xffffffff);

				statusbarBitmap.SetRectangleGrad3(0, 23, LevelMeters[1].X, LevelMeters[1].RMSX, 13);
				statusbarBitmap.SetRectangle(LevelMeters[1].MaxPeakX, 23, 1, 13, 0xffa00000);
				statusbarBitmap.SetRectangle(LevelMeters[1].PeakX, 23, 1, 13, 0xffff8080);
				statusbarBitmap.FillRectangle(levelRight, 18, 1, 18, 0xffffffff);

				// The RMS figure sits 31 px left of its marker. It is plain black when Decibel
				// exceeds that channel's currentRMS entry, and otherwise white over a black copy
				// offset by one pixel.
				var level = LevelMeters[0].RMS.ToString("0.0");
				if (LevelMeters[0].Decibel > currentRMS[0])
				{
					g.DrawString(level, M.medFont, Brushes.Black, levelLeft - 31, -3);
				}
				else
				{
					g.DrawString(level, M.medFont, Brushes.Black, levelLeft - 31+1, -2);
					g.DrawString(level, M.medFont, Brushes.White, levelLeft - 31, -3);
				}

				var level2 = LevelMeters[1].RMS.ToString("0.0");
				if (LevelMeters[1].Decibel > currentRMS[1])
				{
					g.DrawString(level2, M.medFont, Brushes.Black, levelRight - 31, 20);
				}
				else
				{
					g.DrawString(level2, M.medFont, Brushes.Black, levelRight - 31+1, 21);
					g.DrawString(level2, M.medFont, Brushes.White, levelRight - 31, 20);
				}

				// The held peak reads -∞ at or below -40 dB. The max-peak figure is drawn only
				// when its marker is more than 25 px right of the peak marker.
				if (LevelMeters[0].isPeakHolding)
				{
					string text = LevelMeters[0].PeakDecibel <= -40 ? "-∞" : LevelMeters[0].PeakDecibel.ToString("0.0");
					g.DrawString(text, M.smallFont, Brushes.LightCoral, LevelMeters[0].PeakX, 0);
				}
				if (LevelMeters[0].MaxPeakX - LevelMeters[0].PeakX > 25)
				{
					g.DrawString(LevelMeters[0].MaxPeak.ToString("0.0"), M.smallFont, Brushes.Red, LevelMeters[0].MaxPeakX, 0);
				}

				if (LevelMeters[1].isPeakHolding)
				{
					string text = LevelMeters[1].PeakDecibel <= -40 ? "-∞" : LevelMeters[1].PeakDecibel.ToString("0.0");
					g.DrawString(text, M.smallFont, Brushes.LightCoral, LevelMeters[1].PeakX, 23);
				}
				if (LevelMeters[1].MaxPeakX - LevelMeters[1].PeakX > 25)
				{
					g.DrawString(LevelMeters[1].MaxPeak.ToString("0.0"), M.smallFont, Brushes.Red, LevelMeters[1].MaxPeakX, 23);
				}

			}
		}



		/// <summary>
		/// Puts both meters at the -40 dB floor that the labels show as -∞ and clears both bitmaps.
		/// ResetMeters then also refreshes the status bar.
		/// </summary>
		void clearMetersAndStatusbar()
		{
			for (int i = 0; i < 2; i++)
			{
				LevelMeters[i].PeakDecibel = -40;
				LevelMeters[i].Decibel = -40;
			}
			using (Graphics g = Graphics.FromImage(meterBitmap.Bitmap))
			{
				g.FillRectangle(clear_br, meterPictureBox.ClientRectangle);
			}
			using (Graphics g = Graphics.FromImage(statusbarBitmap.Bitmap))
			{
				g.FillRectangle(clear_br2, statusbar_pictureBox.ClientRectangle);
			}
			ResetMeters();
			meterPictureBox?.Refresh();
		}

		/// <summary>
		/// When not playing, the trace drawn at the previous scale is wiped here.
		/// </summary>
		private void scale_wheelPot_ValueChanged(object sender, EventArgs e)
		{
			if(!IsPlaying)
				meterBitmap.Clear();
		}

		/// <summary>
		/// Lissajous only: marks the wheel event handled and scales by 3% per notch, so 1.0 becomes
		/// 1.03 or 0.97. A step that would reach or pass Maximum or Minimum is discarded, not
		/// clamped.
		/// </summary>
		private void MeterPictureBox_MouseWheel(object sender, MouseEventArgs e)
		{
			if (MeterMode == MeterModes.Lissajous)
			{
				if (e is HandledMouseEventArgs h)
				{
					h.Handled = true;
				}
				double v = scale_wheelPot.Value;
				if (e.Delta > 0)
				{
					v *= 1.03;
				}
				else
				{
					v *= 0.97;
				}
				if (v >= scale_wheelPot.Maximum)
					return;
				if (v <= scale_wheelPot.Minimum)
					return;
				scale_wheelPot.Value = v;
			}
		}

		/// <summary>
		/// meterBitmap must match the picture box size, because Paint blits it unscaled and
		/// plotting uses its Width and Height.
		/// </summary>
		private void meterPictureBox_SizeChanged(object sender, EventArgs e)
		{
			meterBitmap.Dispose();
			meterBitmap = new DirectBitmap(meterPictureBox.Width, meterPictureBox.Height);
		}

		/// <summary>
		/// Cycles Off to Linear, Linear to Lissajous and Lissajous back to Linear; this button
		/// never returns to Off.
		/// </summary>
		private void meterModeButton_MouseDown(object sender, MouseEventArgs e)
		{
			if (MeterMode == MeterModes.Off)
			{
				MeterMode = MeterModes.Linear;
			}else if (MeterMode == MeterModes.Linear)
			{
				MeterMode = MeterModes.Lissajous;
			}
			else
			{
				MeterMode = MeterModes.Linear;
			}
			updateMeterMode();
		}

		/// <summary>
		/// Linear draws at scale 1: entering Linear stores the wheel value in
		/// old_scale_wheelPot_Value and sets 1, and any other mode restores the stored value. The
		/// wheel is visible only in Lissajous.
		/// </summary>
		private void updateMeterMode()
		{
			meterModeButton.Text = MeterMode == MeterModes.Linear ? "ー" : "○";
			scale_wheelPot.Visible = (MeterMode == MeterModes.Lissajous);

			if (MeterMode == MeterModes.Linear)
			{
				old_scale_wheelPot_Value = scale_wheelPot.Value;
				scale_wheelPot.Value = 1;
			}
			else
			{
				scale_wheelPot.Value = old_scale_wheelPot_Value;
			}
		}

		private bool isMeterEnabled
		{
			get
			{
				return MeterMode != MeterModes.Off;
			}
		}

		/// <summary>
		/// A left click forwards to the hold button handler; any other button cycles the meter
		/// mode.
		/// </summary>
		private void meterPictureBox_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				holdButton_MouseDown(null, null);
				return;
			}

			meterModeButton_MouseDown(null, null);
		}

		public void ResetMeters()
		{
			LevelMeters[0].Reset();
			LevelMeters[1].Reset();
			statusbar_pictureBox?.Refresh();
		}

        private void drums_solo_CheckBox_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void other_solo_CheckBox_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void vocal_solo_CheckBox_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void bass_solo_CheckBox_CheckedChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Unmutes every stem, then syncs the mixer and the solo buttons in that order.
        /// </summary>
        private void allCheckBox_MouseDown(object sender, MouseEventArgs e)
        {
			stemPlayAll();
			updateStemMix();
			updateSoloButtons();
		}

        /// <summary>
        /// A left click forwards to the play button handler; a right click resets both level
        /// meters.
        /// </summary>
        private void statusBar_pictureBox_MouseDown(object sender, MouseEventArgs e)
        {
			if (e.Button == MouseButtons.Left)
			{
				play_button_MouseDown(null, null);
				return;
			}
			if (e.Button == MouseButtons.Right)
			{
				ResetMeters();
			}
		}

        private void statusBar_pictureBox_Paint(object sender, PaintEventArgs e)
        {
			Graphics g=e.Graphics;
			g.DrawImageUnscaled(statusbarBitmap.Bitmap, 0, 0);
		}

        /// <summary>
        /// Recreates the bitmap at the new size; the null-conditional dispose allows the field to
        /// be null.
        /// </summary>
        private void statusBar_pictureBox_SizeChanged(object sender, EventArgs e)
        {
			statusbarBitmap?.Dispose();
			statusbarBitmap = new DirectBitmap(statusbar_pictureBox.Width, statusbar_pictureBox.Height);
		}

		/// <summary>
		/// Reads InstallLocation from the uninstall registry key. Registry.GetValue yields null
		/// when the key or value is absent, and then the Program Files default path is returned.
		/// Neither branch checks that the file exists.
		/// </summary>
		private string getNplay24Exe()
		{
			const string registoryPath = @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\{B56749E0-A8B1-426F-8312-10E53D1E648D}_is1";
			var installFolder = Microsoft.Win32.Registry.GetValue(registoryPath, "InstallLocation", null) as string;
			if (installFolder == null)
				return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), "Nplay24", "Nplay24.exe");
			var exe = Path.Combine(installFolder, "Nplay24.exe");
			return exe;
		}

		/// <summary>
		/// Reads the same key as getNplay24Exe but picks Nplay25.exe in the install folder. Without
		/// an install location it returns the same Program Files path as getNplay24Exe.
		/// </summary>
		private string getNplay25Exe()
		{
			const string registoryPath = @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\{B56749E0-A8B1-426F-8312-10E53D1E648D}_is1";
			var installFolder = Microsoft.Win32.Registry.GetValue(registoryPath, "InstallLocation", null) as string;
			if (installFolder == null)
				return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), "Nplay24", "Nplay24.exe");
			var exe = Path.Combine(installFolder, "Nplay25.exe");
			return exe;
		}

		/// <summary>
		/// Returns the path of Nplay25.exe in the running assembly's folder, without checking that
		/// it exists.
		/// </summary>
		private string getNplay25ExeCD()
		{
			string location = System.Reflection.Assembly.GetExecutingAssembly().Location;
			string exeFolder = Path.GetDirectoryName(location);
			var file = Path.Combine(exeFolder, "Nplay25.exe");

			return file;
		}
	}
}
