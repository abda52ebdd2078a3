/*
 * Exposes one float array both as raw IEEE float bytes through the WaveStream read and as float
 * samples through the ISampleProvider read. Both reads share one byte position, four bytes per
 * float, so mixed calls continue from the same sample. Length reports bytes, not samples.
 */
using NAudio.Wave;
using System;

namespace genkhord
{
    public class FloatBufferReader : WaveStream, ISampleProvider
    {
        private readonly float[] buffer;
        private readonly WaveFormat waveFormat;
        /// <summary>
        /// Byte offset into the float array, kept at a multiple of four by the setter and both
        /// reads.
        /// </summary>
        private long position;

        public FloatBufferReader(float[] buffer, WaveFormat waveFormat)
        {
            this.buffer = buffer ?? throw new ArgumentNullException(nameof(buffer));
            this.waveFormat = waveFormat;
            this.position = 0;
        }

        public override WaveFormat WaveFormat => waveFormat;

        public override long Length
        {
            get
            {
                return buffer.Length * 4;
            }
        }

        public override long Position
        {
            get => position;
            // A value of 10 becomes 8, so the next read starts at the third float.
            set => position = (value / 4) * 4; // Align to sample boundaries
        }

        // WaveStream Read, produces the floats' own bytes (the format given is IEEE float)
        public override int Read(byte[] buffer, int offset, int count)
        {
            int totalBytesRead = 0;
            // Stops once fewer than four bytes are wanted, so no partial sample is written; for
            // example, a count of 10 copies two floats and returns 8.
            while (count > 3 && position / 4 < this.buffer.Length)
            {
                // The byte read treats position as a four-byte offset and advances it by four per
                // sample.
                int samplesToCopy = Math.Min(count / 4, this.buffer.Length - (int)(position / 4));
                Buffer.BlockCopy(this.buffer, (int)position, buffer, offset, samplesToCopy * 4);

                count -= samplesToCopy * 4;
                offset += samplesToCopy * 4;
                totalBytesRead += samplesToCopy * 4;
                position += samplesToCopy * 4;
            }

            // Returns 0 once the position has reached the end of the array.
            return totalBytesRead;
        }

        // ISampleProvider Read - produces float samples
        public int Read(float[] buffer, int offset, int count)
        {
            long currentSampleIndex = position / 4; // float -> 4 bytes
            int samplesRead = 0;

            // Copies up to count samples and returns fewer when the array runs out.
            for (int n = 0; n < count && currentSampleIndex < this.buffer.Length; n++)
            {
                buffer[offset++] = this.buffer[currentSampleIndex++];
                samplesRead++;
            }

            position += samplesRead * 4;
            return samplesRead;
        }

        public int Read(float[] buffer, int offset, int count, PlaybackState playbackState)
        {
            // The playback state is ignored.
            return Read(buffer, offset, count);
        }
    }
}
