/*
 * Declares a DPI kind enumeration and handler delegates for MIDI and timer events.
 */
using NAudio.Utils;
using NAudio.Wave;

namespace genkhord {
    public enum DpiType
    {
        Effective,
        Angular,
        Raw,
    }

    public delegate void MidiEventHandler(NAudio.Midi.MidiEvent e);
    public delegate void TimerEventHandler(TimerEvent e);
}
