// SHELL (to be written by the Detector work): stand-ins for NAudio.WinForms' WaveOut and WaveIn, the NAudio
// meta package's AudioFileReader and Mp3FileReader, and NAudio.Vorbis' VorbisWaveReader.
namespace NAudio.Wave
{
    public class WaveOut { }
    public class WaveIn { }
    public class AudioFileReader { }
    public class Mp3FileReader { }
}

namespace NAudio.Vorbis
{
    public class VorbisWaveReader { }
}
