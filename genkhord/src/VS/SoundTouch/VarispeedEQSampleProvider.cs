using System;
using System.Runtime.InteropServices;
using NAudio.Dsp;
using NAudio.Wave;
using VS.SoundTouch;

namespace CYLARIA.SoundTouch
{
    /// <summary>
    /// How the player's speed is applied: as tempo (the pitch stays) or as rate (the pitch follows),
    /// and whether SoundTouch's anti-alias filter is used.
    /// </summary>
    public class SoundTouchProfile
    {
        public bool UseTempo { get; set; }
        public bool UseAntiAliasing { get; set; }

        public SoundTouchProfile(bool useTempo, bool useAntiAliasing)
        {
            UseTempo = useTempo;
            UseAntiAliasing = useAntiAliasing;
        }
    }

    /// <summary>
    /// The player's sound stage: centre cancel (L-R) and a band EQ from LowFreq to HighFreq on the
    /// source, then speed (PlaybackRate) and pitch (Pitch, in octaves) through the SoundTouch library.
    /// </summary>
    public class VarispeedEQSampleProvider : ISampleProvider, IDisposable
    {
        readonly ISampleProvider source;
        readonly SoundTouchProfile profile;
        readonly float[] sourceBuffer;
        readonly float[] outputBuffer;
        readonly int channels;
        readonly object lockObject = new object();
        IntPtr handle;
        BiQuadFilter[] lowCut, highCut;
        bool endOfSource;
        float playbackRate = 1, pitch;

        public bool IsCenterCancel { get; set; }
        public bool IsEnabledEQ { get; set; }
        public float LowFreq { get; set; } = 100;
        public float HighFreq { get; set; } = 5000;

        public VarispeedEQSampleProvider(ISampleProvider source, int readDurationMilliseconds, SoundTouchProfile soundTouchProfile)
        {
            this.source = source;
            profile = soundTouchProfile;
            channels = source.WaveFormat.Channels;
            // Floats per read: SampleRate × channels × milliseconds / 1000, e.g. 44100 × 2 × 100 /
            // 1000 = 8820 for 100 ms of stereo.
            sourceBuffer = new float[source.WaveFormat.SampleRate * channels * readDurationMilliseconds / 1000];
            // One receive call asks for at most this many floats (see Read), so four source
            // buffers' worth is the most handed out per call.
            outputBuffer = new float[sourceBuffer.Length * 4];
            handle = Native.soundtouch_createInstance();
            Native.soundtouch_setSampleRate(handle, (uint)source.WaveFormat.SampleRate);
            Native.soundtouch_setChannels(handle, (uint)channels);
            Native.soundtouch_setSetting(handle, (int)SoundTouchSettings.UseAaFilter, profile.UseAntiAliasing ? 1 : 0);
            UpdateFilters();
        }

        public WaveFormat WaveFormat => source.WaveFormat;

        public float PlaybackRate
        {
            get => playbackRate;
            set
            {
                // Only the native call is locked, so a change never reaches SoundTouch while Read
                // or Dispose is using the handle.
                playbackRate = value;
                lock (lockObject)
                {
                    // Tempo changes the speed and keeps the pitch; rate changes both together.
                    if (profile.UseTempo) Native.soundtouch_setTempo(handle, value);
                    else Native.soundtouch_setRate(handle, value);
                }
            }
        }

        public float Pitch
        {
            get => pitch;
            set
            {
                pitch = value;
                // In octaves: 1 doubles every frequency, -1 halves it.
                lock (lockObject) Native.soundtouch_setPitchOctaves(handle, value);
            }
        }

        /// <summary> Builds the EQ band's filters from LowFreq and HighFreq, one pair per channel </summary>
        public void UpdateFilters()
        {
            int rate = source.WaveFormat.SampleRate;
            var low = new BiQuadFilter[channels];
            var high = new BiQuadFilter[channels];
            for (int c = 0; c < channels; c++)
            {
                low[c] = BiQuadFilter.HighPassFilter(rate, LowFreq, 0.707f);
                // Kept 1 Hz under half the sample rate (22049 at 44100 Hz), because a biquad's
                // corner must lie below Nyquist.
                high[c] = BiQuadFilter.LowPassFilter(rate, Math.Min(HighFreq, rate / 2f - 1), 0.707f);
            }
            // New arrays are swapped in whole, with fresh filter state. process takes its own
            // copies, so one buffer is never split between old and new filters.
            lowCut = low;
            highCut = high;
        }

        public int Read(float[] buffer, int offset, int count)
        {
            lock (lockObject)
            {
                int read = 0;
                while (read < count)
                {
                    // SoundTouch counts in frames, not floats. The request is capped by what is
                    // still wanted and by outputBuffer, then divided by the channel count.
                    int frames = (int)Native.soundtouch_receiveSamples(handle, outputBuffer, (uint)Math.Min(count - read, outputBuffer.Length) / (uint)channels);
                    if (frames > 0)
                    {
                        Array.Copy(outputBuffer, 0, buffer, offset + read, frames * channels);
                        read += frames * channels;
                        continue;
                    }
                    // After the flush has been drained, Read returns fewer than count, and 0 once
                    // nothing is left.
                    if (endOfSource) break;
                    int n = source.Read(sourceBuffer, 0, sourceBuffer.Length);
                    if (n == 0)
                    {
                        // Makes SoundTouch give out the samples it still holds, so the last part
                        // of the source is heard too.
                        Native.soundtouch_flush(handle);
                        endOfSource = true;
                        continue;
                    }
                    // Centre cancel and EQ act on the source before the speed and pitch change, so
                    // LowFreq and HighFreq are frequencies of the source.
                    process(sourceBuffer, n);
                    Native.soundtouch_putSamples(handle, sourceBuffer, (uint)(n / channels));
                }
                // Once the end has been handed out, a source that was moved back can be read again.
                if (read == 0) endOfSource = false;
                return read;
            }
        }

        void process(float[] samples, int n)
        {
            var low = lowCut;
            var high = highCut;
            // Steps one whole frame at a time; a trailing partial frame is left as it is.
            for (int i = 0; i + channels <= n; i += channels)
            {
                if (IsCenterCancel && channels == 2)
                {
                    float l = samples[i], r = samples[i + 1];
                    // Sound that is equal in both channels cancels. A left-only signal also shows
                    // up inverted on the right.
                    samples[i] = l - r;
                    samples[i + 1] = r - l;
                }
                if (IsEnabledEQ)
                {
                    for (int c = 0; c < channels; c++)
                        samples[i + c] = high[c].Transform(low[c].Transform(samples[i + c]));
                }
            }
        }

        public void Dispose()
        {
            lock (lockObject)
            {
                // A second Dispose finds the handle zeroed and does nothing.
                if (handle != IntPtr.Zero) Native.soundtouch_destroyInstance(handle);
                handle = IntPtr.Zero;
            }
        }

        /// <summary> SoundTouch's C interface (SoundTouch.dll; libSoundTouchDll.so.1 through the dllmap in App.config) </summary>
        static class Native
        {
            const string Dll = "SoundTouch.dll";
            [DllImport(Dll)] public static extern IntPtr soundtouch_createInstance();
            [DllImport(Dll)] public static extern void soundtouch_destroyInstance(IntPtr h);
            [DllImport(Dll)] public static extern void soundtouch_setRate(IntPtr h, float newRate);
            [DllImport(Dll)] public static extern void soundtouch_setTempo(IntPtr h, float newTempo);
            [DllImport(Dll)] public static extern void soundtouch_setPitchOctaves(IntPtr h, float newPitch);
            [DllImport(Dll)] public static extern void soundtouch_setChannels(IntPtr h, uint numChannels);
            [DllImport(Dll)] public static extern void soundtouch_setSampleRate(IntPtr h, uint srate);
            [DllImport(Dll)] public static extern int soundtouch_setSetting(IntPtr h, int settingId, int value);
            [DllImport(Dll)] public static extern void soundtouch_flush(IntPtr h);
            [DllImport(Dll)] public static extern void soundtouch_putSamples(IntPtr h, float[] samples, uint numSamples);
            [DllImport(Dll)] public static extern uint soundtouch_receiveSamples(IntPtr h, float[] outBuffer, uint maxSamples);
        }
    }
}
