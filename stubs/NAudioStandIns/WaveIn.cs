// Stand-in for NAudio's WaveIn, a sound-card input (winmm, not available here). It is a device that
// delivers, in buffers at the real-time rate, the WAV file named by the environment variable
// GENKHORD_WAVEIN as if it were being recorded, over and over, converted to the device format; with no
// such file it delivers silence. DataAvailable is raised on the creating thread's context.
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using NAudio.Wave.SampleProviders;

namespace NAudio.Wave
{
    public class WaveIn : IWaveIn
    {
        readonly SynchronizationContext context = SynchronizationContext.Current;
        Thread thread;
        volatile bool recording;

        public WaveFormat WaveFormat { get; set; } = new WaveFormat(44100, 16, 2);
        public int DeviceNumber { get; set; }
        public int BufferMilliseconds { get; set; } = 100;
        public event EventHandler<WaveInEventArgs> DataAvailable;
        public event EventHandler<StoppedEventArgs> RecordingStopped;

        public void StartRecording()
        {
            if (recording) return;
            recording = true;
            thread = new Thread(capture) { IsBackground = true };
            thread.Start();
        }

        public void StopRecording()
        {
            if (!recording) return;
            recording = false;
            thread.Join();
            raise(() => RecordingStopped?.Invoke(this, new StoppedEventArgs()));
        }

        void capture()
        {
            var file = Environment.GetEnvironmentVariable("GENKHORD_WAVEIN");
            WaveFileReader reader = null;
            IWaveProvider source = null;
            if (!string.IsNullOrEmpty(file) && File.Exists(file))
            {
                reader = new WaveFileReader(file);
                ISampleProvider s = reader.ToSampleProvider();
                if (s.WaveFormat.Channels == 1 && WaveFormat.Channels == 2) s = new MonoToStereoSampleProvider(s);
                if (s.WaveFormat.SampleRate != WaveFormat.SampleRate) s = new WdlResamplingSampleProvider(s, WaveFormat.SampleRate);
                source = new SampleToWaveProvider16(s);
            }
            int size = WaveFormat.ConvertLatencyToByteSize(BufferMilliseconds);
            var clock = Stopwatch.StartNew();
            long delivered = 0;
            while (recording)
            {
                if (delivered * 1000.0 / WaveFormat.AverageBytesPerSecond > clock.ElapsedMilliseconds)
                {
                    Thread.Sleep(5);
                    continue;
                }
                var buffer = new byte[size];
                int n = 0;
                while (source != null && n < size)
                {
                    int r = source.Read(buffer, n, size - n);
                    if (r == 0)
                    {
                        if (reader.Position == 0) break;
                        reader.Position = 0;
                    }
                    n += r;
                }
                delivered += size;
                var args = new WaveInEventArgs(buffer, size);
                raise(() => DataAvailable?.Invoke(this, args));
            }
            reader?.Dispose();
        }

        // The handlers are read when the call runs, so a handler removed meanwhile is not called.
        void raise(Action call)
        {
            if (context != null) context.Post(_ => call(), null);
            else call();
        }

        public void Dispose()
        {
            StopRecording();
        }
    }
}
