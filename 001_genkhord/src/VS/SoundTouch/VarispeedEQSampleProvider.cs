// SHELL (to be written by the Detector work): speed, pitch, centre cancel and EQ over libSoundTouch.
namespace CYLARIA.SoundTouch
{
    public class VarispeedEQSampleProvider { }
    public class SoundTouchProfile { }
}
