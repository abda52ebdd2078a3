// Stand-in for NAudio.Vorbis' VorbisWaveReader (the package is not served here): reads an Ogg Vorbis file
// as IEEE float samples, handing the decoding on to NVorbis.
using System;
using NAudio.Wave;
using NVorbis;

namespace NAudio.Vorbis
{
    public class VorbisWaveReader : WaveStream, ISampleProvider
    {
        readonly VorbisReader reader;

        public VorbisWaveReader(string fileName)
        {
            reader = new VorbisReader(fileName);
            WaveFormat = WaveFormat.CreateIeeeFloatWaveFormat(reader.SampleRate, reader.Channels);
        }

        public override WaveFormat WaveFormat { get; }

        public override long Length => reader.TotalSamples * WaveFormat.BlockAlign;

        public override long Position
        {
            get => reader.SamplePosition * WaveFormat.BlockAlign;
            set => reader.SamplePosition = value / WaveFormat.BlockAlign;
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            var floats = new float[count / 4];
            int n = Read(floats, 0, floats.Length);
            Buffer.BlockCopy(floats, 0, buffer, offset, n * 4);
            return n * 4;
        }

        public int Read(float[] buffer, int offset, int count) => reader.ReadSamples(buffer, offset, count);

        protected override void Dispose(bool disposing)
        {
            if (disposing) reader.Dispose();
            base.Dispose(disposing);
        }
    }
}
