using NAudio.Wave;
using System;

namespace genkhord
{
    public class FloatBufferWaveStream : WaveStream
    {
        private readonly float[] buffer;
        private readonly WaveFormat waveFormat;
        private long position;

        public FloatBufferWaveStream(float[] buffer, WaveFormat waveFormat)
        {
            this.buffer = buffer ?? throw new ArgumentNullException(nameof(buffer));
            // Output format is always 16-bit PCM at the source rate and channel count, whatever
            // bit depth the given format declares.
            this.waveFormat = new WaveFormat(waveFormat.SampleRate, 16, waveFormat.Channels);
            this.position = 0;
        }

        public override WaveFormat WaveFormat => waveFormat;

        /// <summary>
        /// Reports two bytes per float sample, matching the two bytes per sample that Read emits.
        /// </summary>
        public override long Length
        {
            get
            {
                return buffer.Length * 2;
            }
        }

        /// <summary>
        /// Position here counts bytes of 16-bit output; the sample index into the float array is
        /// kept internally.
        /// </summary>
        public override long Position
        {
            get => position * 2;
            set => position = value / 2;
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            int totalBytesRead = 0;
            while (count > 1 && position < this.buffer.Length)
            {
                // Two output bytes per sample; an odd trailing byte in count is left unfilled.
                int samplesToCopy = Math.Min(count / 2, this.buffer.Length - (int)position);
                for (int i = 0; i < samplesToCopy; i++)
                {
                    // Scaling by 32767 maps 1.0 to 32767 and -1.0 to -32767; values outside that
                    // range overflow the cast rather than clip.
                    short sampleValue = (short)(this.buffer[position + i] * 32767); // Convert float to 16-bit PCM
                    // Low byte first, giving little-endian PCM.
                    buffer[offset + i * 2] = (byte)(sampleValue & 0xFF);
                    buffer[offset + i * 2 + 1] = (byte)((sampleValue >> 8) & 0xFF);
                }

                count -= samplesToCopy * 2;
                offset += samplesToCopy * 2;
                totalBytesRead += samplesToCopy * 2;
                position += samplesToCopy;
            }

            return totalBytesRead;
        }
    }
}
