/*
 * Passes audio from a wrapped sample provider through unchanged and, while a MonitorEvent handler
 * is attached, reports a running RMS level for each of two interleaved channels. Each Read squares
 * and sums the samples it returns into an RMSBlock and appends that block to RMSBlocks. It then
 * totals the blocks from newest to oldest until about Duration seconds of frames are covered, and
 * discards the older blocks. The single args instance is refilled and raised on every metered
 * Read.
 */
using System;
using System.Collections.Generic;
using NAudio.Wave;

namespace genkhord
{
    /// <summary>
    /// Simple Sample Provider for measuing sound level
    /// </summary>
    public class MeteringSampleProvider : ISampleProvider
    {
        private readonly ISampleProvider source;
        /// <summary>
        /// Reused for every raise of MonitorEvent, so a handler that keeps a reference to it sees
        /// its values overwritten by later reads.
        /// </summary>
        private readonly MonitorEventArgs args;

        /// <summary>
        /// Interval for calculation. Default: 3 seconds.
        /// </summary>
        public double Duration { get; set; } = 3;
        public class MonitorEventArgs : EventArgs
        {
            public double left;
            public double right;
        }
        /// <summary>
        /// Grows by one block on each metered Read and is trimmed from the front in Read, oldest
        /// blocks first.
        /// </summary>
        public List<RMSBlock> RMSBlocks = new List<RMSBlock>();
        public class RMSBlock
        {
            /// <summary>
            /// Left sum of squares
            /// </summary>
            public double sum_left_square;
            /// <summary>
            /// Right sum of squares
            /// </summary>
            public double sum_right_square;
            /// <summary>
            /// number of samples in this block
            /// </summary>
            public int count;
        }

        /// <summary>
        /// Instantiates a new instance of MeteringSampleProvider
        /// </summary>
        /// <param name="i_source">Source wave/audio provider to monitor</param>
        public MeteringSampleProvider(ISampleProvider i_source)
        {
            source = i_source;
            args = new MonitorEventArgs();
        }

        public int Read(float[] buffer, int offset, int count)
        {
            var read = source.Read(buffer, offset, count);

            if (MonitorEvent != null)
            {
                float sum_left_square = 0;
                float sum_right_square = 0;
                int count_in_this_block = 0;
                // An odd read leaves a lone final sample, which is dropped so the left/right pairs
                // stay aligned. For example, read 5 gives end = offset + 4, which is two frames.
                int end = offset + (read % 2 == 1 ? read - 1 : read);
                for (int i = offset; i < end; i = i + 2)
                {
                    sum_left_square += buffer[i] * buffer[i];
                    sum_right_square += buffer[i + 1] * buffer[i + 1];
                    ++count_in_this_block;
                }
                RMSBlock nb = new RMSBlock() { sum_left_square = sum_left_square, sum_right_square = sum_right_square, count = count_in_this_block };
                RMSBlocks.Add(nb);
                double total_left = 0;
                double total_right = 0;
                // Window size in frames: for example, 44100 Hz times 3 seconds gives 132300.
                long full_block_count = (long)(WaveFormat.SampleRate * Duration);
                long init_block_count = 0;
                for (int i = RMSBlocks.Count - 1; i >= 0; --i)
                {
                    RMSBlock rmsb = RMSBlocks[i];
                    total_left += rmsb.sum_left_square;
                    total_right += rmsb.sum_right_square;
                    init_block_count += rmsb.count;
                    // Once the newest blocks exceed the window, every block before index i is
                    // removed. Block i itself stays, so the total can run slightly past Duration,
                    // and a lone newest block is never removed.
                    if (init_block_count > full_block_count && i > 0)
                    {
                        RMSBlocks.RemoveRange(0, i);
                        break;
                    }
                }
                args.left = Math.Sqrt(total_left / init_block_count);
                args.right = Math.Sqrt(total_right / init_block_count);
                MonitorEvent(this, args);
            }
            return read;
        }
        public event EventHandler<MonitorEventArgs> MonitorEvent;

        public WaveFormat WaveFormat
        {
            get { return source.WaveFormat; }
        }
    }
}
