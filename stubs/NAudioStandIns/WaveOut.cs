// Stand-in for NAudio.WinForms' WaveOut, a sound-card output (the package is not served here and this
// machine has no sound card). It is a device that pulls its provider at the real-time rate on a thread of
// its own, keeping DesiredLatency ahead of the clock, and raises PlaybackStopped on the creating thread's
// context when the provider runs dry or Stop is called. What it plays goes nowhere, unless the environment
// variable GENKHORD_WAVEOUT names a WAV file: that file then receives the output, so a run can be heard.
using System;
using System.Diagnostics;
using System.Threading;

namespace NAudio.Wave
{
    public class WaveOut : IWavePlayer
    {
        readonly SynchronizationContext context = SynchronizationContext.Current;
        IWaveProvider provider;
        WaveFileWriter writer;
        Thread thread;
        volatile PlaybackState state = PlaybackState.Stopped;

        public int DeviceNumber { get; set; }
        public int DesiredLatency { get; set; } = 300;
        public float Volume { get; set; } = 1;
        public PlaybackState PlaybackState => state;
        public WaveFormat OutputWaveFormat => provider?.WaveFormat;
        public event EventHandler<StoppedEventArgs> PlaybackStopped;

        public void Init(IWaveProvider waveProvider)
        {
            provider = waveProvider;
            var file = Environment.GetEnvironmentVariable("GENKHORD_WAVEOUT");
            if (!string.IsNullOrEmpty(file))
            {
                writer?.Dispose();
                writer = new WaveFileWriter(file, provider.WaveFormat);
            }
        }

        public void Play()
        {
            if (provider == null) throw new InvalidOperationException("Must call Init first");
            var paused = state == PlaybackState.Paused;
            state = PlaybackState.Playing;
            if (!paused && (thread == null || !thread.IsAlive))
            {
                thread = new Thread(pump) { IsBackground = true };
                thread.Start();
            }
        }

        public void Pause()
        {
            if (state == PlaybackState.Playing) state = PlaybackState.Paused;
        }

        public void Stop()
        {
            if (state == PlaybackState.Stopped) return;
            state = PlaybackState.Stopped;
            if (thread != Thread.CurrentThread) thread?.Join();
        }

        void pump()
        {
            var format = provider.WaveFormat;
            var buffer = new byte[format.ConvertLatencyToByteSize(20)];
            var clock = new Stopwatch();
            long played = 0;
            Exception error = null;
            try
            {
                while (state != PlaybackState.Stopped)
                {
                    if (state == PlaybackState.Paused)
                    {
                        clock.Stop();
                        Thread.Sleep(5);
                        continue;
                    }
                    clock.Start();
                    // Only DesiredLatency of sound is kept queued ahead of the real-time clock.
                    if (played * 1000.0 / format.AverageBytesPerSecond - clock.ElapsedMilliseconds > DesiredLatency)
                    {
                        Thread.Sleep(5);
                        continue;
                    }
                    int n = provider.Read(buffer, 0, buffer.Length);
                    if (n <= 0) break;
                    played += n;
                    if (writer != null)
                    {
                        if (Volume != 1 && format.BitsPerSample == 16)
                        {
                            for (int i = 0; i + 1 < n; i += 2)
                            {
                                var v = (short)(BitConverter.ToInt16(buffer, i) * Volume);
                                buffer[i] = (byte)v;
                                buffer[i + 1] = (byte)(v >> 8);
                            }
                        }
                        writer.Write(buffer, 0, n);
                    }
                }
            }
            catch (Exception ex)
            {
                error = ex;
            }
            state = PlaybackState.Stopped;
            writer?.Flush();
            var args = new StoppedEventArgs(error);
            // The handlers are read when the call runs, so a handler removed meanwhile is not called.
            if (context != null) context.Post(_ => PlaybackStopped?.Invoke(this, args), null);
            else PlaybackStopped?.Invoke(this, args);
        }

        public void Dispose()
        {
            Stop();
            writer?.Dispose();
            writer = null;
        }
    }
}
