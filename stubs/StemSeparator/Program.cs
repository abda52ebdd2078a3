// Stand-in for GenkhordSpleeter.exe, the outside stem separation program that Spleeter.cs starts beside
// the program (it can't be had here). It takes the path of a WAV and writes four WAVs of the same format
// beside it, <name>.bass.wav, <name>.vocal.wav, <name>.drums.wav and <name>.other.wav, printing
// "Processing <percent> %" lines as it goes. The stems are band filters, not a trained separation:
// bass below 200 Hz, vocal the centre (L+R)/2 between 300 Hz and 3.4 kHz, drums above 5 kHz, and other
// the rest, so that the four stems add up to the input.
using System;
using System.Globalization;
using System.IO;
using NAudio.Dsp;
using NAudio.Wave;

static class Program
{
    static int Main(string[] args)
    {
        if (args.Length != 1 || !File.Exists(args[0]))
        {
            Console.Error.WriteLine("usage: GenkhordSpleeter <input.wav>");
            return 1;
        }
        string input = args[0];
        string baseName = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(input)), Path.GetFileNameWithoutExtension(input));
        using (var reader = new WaveFileReader(input))
        {
            var format = reader.WaveFormat;
            var source = reader.ToSampleProvider();
            int channels = format.Channels, rate = format.SampleRate;
            var bass = new BiQuadFilter[channels];
            var drums = new BiQuadFilter[channels];
            for (int c = 0; c < channels; c++)
            {
                bass[c] = BiQuadFilter.LowPassFilter(rate, 200, 0.707f);
                drums[c] = BiQuadFilter.HighPassFilter(rate, 5000, 0.707f);
            }
            var vocalLow = BiQuadFilter.HighPassFilter(rate, 300, 0.707f);
            var vocalHigh = BiQuadFilter.LowPassFilter(rate, 3400, 0.707f);

            string[] names = { "bass", "vocal", "drums", "other" };
            var writers = new WaveFileWriter[names.Length];
            for (int i = 0; i < names.Length; i++)
            {
                writers[i] = new WaveFileWriter(baseName + "." + names[i] + ".wav", format);
            }
            long total = Math.Max(1, reader.SampleCount * channels);
            long done = 0;
            var buffer = new float[rate * channels];
            var frame = new float[names.Length, channels];
            int read;
            while ((read = source.Read(buffer, 0, buffer.Length - buffer.Length % channels)) > 0)
            {
                for (int n = 0; n + channels <= read; n += channels)
                {
                    float mid = 0;
                    for (int c = 0; c < channels; c++) mid += buffer[n + c] / channels;
                    float vocal = vocalHigh.Transform(vocalLow.Transform(mid));
                    for (int c = 0; c < channels; c++)
                    {
                        float x = buffer[n + c];
                        frame[0, c] = bass[c].Transform(x);
                        frame[1, c] = vocal;
                        frame[2, c] = drums[c].Transform(x);
                        frame[3, c] = x - frame[0, c] - vocal - frame[2, c];
                        for (int i = 0; i < names.Length; i++) writers[i].WriteSample(Math.Max(-1f, Math.Min(1f, frame[i, c])));
                    }
                }
                done += read;
                Console.WriteLine("Processing " + (100.0 * done / total).ToString("0.0", CultureInfo.InvariantCulture) + " %");
            }
            foreach (var w in writers) w.Dispose();
        }
        Console.WriteLine("Done");
        return 0;
    }
}
