/*
 * Relays reads from a wrapped sample provider and, while Enabled, copies each returned sample into
 * a fixed circular buffer of RingLength floats, overwriting the oldest data once the write
 * position wraps.
 */
using System;
using NAudio.Wave;

namespace genkhord
{
    /// <summary>
    /// An ISampleProvider that relays all calls to the underlying ISampleProvider,
    /// keeping the samples read in a ring buffer
    /// </summary>
    public class RingSampleProvider : ISampleProvider
    {
        private readonly ISampleProvider source;
        private readonly MonitorEventArgs args;
        public float[] RingBuffer = new float[RingLength];
        /// <summary>
        /// Index of the next slot to write; once the ring has wrapped, it also marks the oldest
        /// stored sample.
        /// </summary>
        public int RingStartPosition = 0;
        public const int RingLength = 44100 * 2 * 60;
        public long Tick;
        /// <summary>
        /// When false, Read is a plain pass-through, and the ring, args and Tick keep their
        /// previous values.
        /// </summary>
        public bool Enabled = true;

        /// <summary>
        /// Instantiates a new instance of RingSampleProvider
        /// </summary>
        /// <param name="i_source">Source wave/audio provider to monitor</param>
        public RingSampleProvider(ISampleProvider i_source)
        {
            source = i_source;
            args = new MonitorEventArgs();
        }

        public class MonitorEventArgs : EventArgs
        {
            public float[] Buffer;
            public int Count;
        }
        public event EventHandler<MonitorEventArgs> MonitorEvent;

        public WaveFormat WaveFormat
        {
            get { return source.WaveFormat; }
        }

        public int Read(float[] buffer, int offset, int count)
        {
            int num = source.Read(buffer, offset, count);
            if (Enabled)
            {
                args.Buffer = buffer;
                args.Count = num;
                // Environment.TickCount in milliseconds, recording when samples were last
                // captured.
                Tick = Environment.TickCount;
                for (int i = 0; i < num; ++i)
                {
                    // Reads start at offset, where the source wrote into the caller's buffer, not
                    // at index 0.
                    RingBuffer[RingStartPosition] = buffer[offset + i];
                    ++RingStartPosition;
                    if (RingStartPosition >= RingLength) { RingStartPosition = 0; }
                }
            }
            return num;
        }
        public void Clear()
        {
            // Zeroes the stored samples only; RingStartPosition keeps its current value.
            Array.Clear(RingBuffer, 0, RingLength);
        }
    }
}
