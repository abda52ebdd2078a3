// Stand-in for AudioFileReader and Mp3FileReader of NAudio's meta package (it does not restore for net48
// here). AudioFileReader reads an audio file as IEEE float samples with a Volume; Mp3FileReader reads an
// MP3 file as 16-bit PCM. MP3 decoding is handed on to NLayer, WAV and AIFF to NAudio.Core's readers.
using System;
using System.IO;
using NLayer;

namespace NAudio.Wave
{
    public class AudioFileReader : WaveStream, ISampleProvider
    {
        readonly WaveStream reader;
        readonly ISampleProvider samples;

        public string FileName { get; }
        public float Volume { get; set; } = 1;

        public AudioFileReader(string fileName)
        {
            FileName = fileName;
            switch (Path.GetExtension(fileName).ToLowerInvariant())
            {
                case ".mp3": reader = new Mp3FloatStream(fileName); break;
                case ".wav": reader = new WaveFileReader(fileName); break;
                case ".aif":
                case ".aiff": reader = new AiffFileReader(fileName); break;
                default: throw new NotSupportedException(Path.GetExtension(fileName) + " files can't be decoded here");
            }
            samples = reader.ToSampleProvider();
        }

        public override WaveFormat WaveFormat => samples.WaveFormat;

        public override long Length => reader.Length / reader.BlockAlign * WaveFormat.BlockAlign;

        public override long Position
        {
            get => reader.Position / reader.BlockAlign * WaveFormat.BlockAlign;
            set => reader.Position = value / WaveFormat.BlockAlign * reader.BlockAlign;
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            var floats = new float[count / 4];
            int n = Read(floats, 0, floats.Length);
            Buffer.BlockCopy(floats, 0, buffer, offset, n * 4);
            return n * 4;
        }

        public int Read(float[] buffer, int offset, int count)
        {
            int n = samples.Read(buffer, offset, count);
            if (Volume != 1)
                for (int i = offset; i < offset + n; i++) buffer[i] *= Volume;
            return n;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) reader.Dispose();
            base.Dispose(disposing);
        }
    }

    public class Mp3FileReader : WaveStream
    {
        /// <summary> The whole file decoded once: NLayer's own seeking fails at some positions, and the meters seek often </summary>
        readonly byte[] pcm;
        long position;
        /// <summary> Reads and seeks may come from two threads (player and meters), as NAudio's reader allows </summary>
        readonly object repositionLock = new object();

        public Mp3FileReader(string mp3FileName)
        {
            using (var source = new Mp3FloatStream(mp3FileName))
            using (var output = new MemoryStream())
            {
                WaveFormat = new WaveFormat(source.WaveFormat.SampleRate, 16, source.WaveFormat.Channels);
                var floats = new byte[source.WaveFormat.AverageBytesPerSecond];
                int n;
                while ((n = source.Read(floats, 0, floats.Length)) > 0)
                {
                    for (int i = 0; i < n / 4; i++)
                    {
                        var v = (short)Math.Max(short.MinValue, Math.Min(short.MaxValue, BitConverter.ToSingle(floats, i * 4) * 32768f));
                        output.WriteByte((byte)v);
                        output.WriteByte((byte)(v >> 8));
                    }
                }
                pcm = output.ToArray();
            }
        }

        public override WaveFormat WaveFormat { get; }

        public override long Length => pcm.Length;

        public override long Position
        {
            get => position;
            set { lock (repositionLock) position = Math.Max(0, Math.Min(pcm.Length, value / WaveFormat.BlockAlign * WaveFormat.BlockAlign)); }
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            lock (repositionLock)
            {
                int n = (int)Math.Max(0, Math.Min(count, pcm.Length - position));
                Buffer.BlockCopy(pcm, (int)position, buffer, offset, n);
                position += n;
                return n;
            }
        }
    }

    /// <summary> An MP3 file decoded by NLayer, as IEEE float samples </summary>
    class Mp3FloatStream : WaveStream
    {
        readonly MpegFile mpeg;

        public Mp3FloatStream(string fileName)
        {
            mpeg = new MpegFile(fileName);
            WaveFormat = WaveFormat.CreateIeeeFloatWaveFormat(mpeg.SampleRate, mpeg.Channels);
        }

        public override WaveFormat WaveFormat { get; }
        public override long Length => mpeg.Length;
        public override long Position
        {
            get => mpeg.Position;
            set => mpeg.Position = value;
        }

        public override int Read(byte[] buffer, int offset, int count) => mpeg.ReadSamples(buffer, offset, count);

        protected override void Dispose(bool disposing)
        {
            if (disposing) mpeg.Dispose();
            base.Dispose(disposing);
        }
    }
}
