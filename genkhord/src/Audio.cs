using System;
using NAudio.Midi;

namespace genkhord
{
    /// <summary>
    /// The one sound layer that every window plays through: MIDI goes to NAudio's MidiOut on
    /// SubConfig.midiout_device_id, VST to the DAW plug-in over VMIDI's pipe. A device that
    /// cannot be opened leaves the notes unplayed.
    /// </summary>
    public static class Audio
    {
        static MidiOut midiOut;
        static VMIDI vmidi;
        static MainForm.Enum_Sound sound = MainForm.Enum_Sound.MIDI;
        /// <summary> Notes held per channel, so that AllNotesOff can end them </summary>
        static readonly bool[,] held = new bool[16, 128];

        /// <summary> The MIDI output devices, by number </summary>
        public static string[] MidiOutDevices()
        {
            var names = new string[MidiOut.NumberOfDevices];
            for (int i = 0; i < names.Length; i++)
            {
                names[i] = MidiOut.DeviceInfo(i).ProductName;
            }
            return names;
        }

        public static string[] MidiInDevices()
        {
            var names = new string[MidiIn.NumberOfDevices];
            for (int i = 0; i < names.Length; i++)
            {
                names[i] = MidiIn.DeviceInfo(i).ProductName;
            }
            return names;
        }

        public static void ChangeSound(MainForm.Enum_Sound s)
        {
            Close();
            sound = s;
        }

        static MidiOut getMidiOut()
        {
            if (midiOut == null)
            {
                try
                {
                    midiOut = new MidiOut(MainForm.SubConfig.midiout_device_id);
                    midiOut.Send(MidiMessage.ChangePatch((MainForm.Instance?.ProgramChangeValue ?? MainForm.SubConfig.prg) - 1, 1).RawData);
                    midiOut.Send(MidiMessage.ChangeControl(7, Math.Min(127, MainForm.SubConfig.vol), 1).RawData);
                }
                catch (Exception)
                {
                    midiOut = null;
                }
            }
            return midiOut;
        }

        static void send(MidiMessage m)
        {
            getMidiOut()?.Send(m.RawData);
        }

        /// <summary> ch is 0-based </summary>
        public static void NoteOn(int note, int velocity, int ch)
        {
            held[ch, note] = true;
            if (sound == MainForm.Enum_Sound.VST)
            {
                (vmidi = vmidi ?? new VMIDI()).KeyOn(note, ch, velocity);
            }
            else
            {
                send(MidiMessage.StartNote(note, velocity, ch + 1));
            }
        }

        public static void NoteOff(int note, int ch)
        {
            held[ch, note] = false;
            if (sound == MainForm.Enum_Sound.VST)
            {
                vmidi?.KeyOff(note, ch);
            }
            else
            {
                send(MidiMessage.StopNote(note, 0, ch + 1));
            }
        }

        /// <summary> Ends the held notes of channel ch, or of every channel when ch is -1 </summary>
        public static void AllNotesOff(int ch)
        {
            for (int c = 0; c < 16; c++)
            {
                if (ch != -1 && c != ch) continue;
                for (int n = 0; n < 128; n++)
                {
                    if (held[c, n]) NoteOff(n, c);
                }
            }
            if (sound == MainForm.Enum_Sound.VST)
            {
                vmidi?.AllNotesOff(ch);
            }
        }

        /// <summary> program is 1-based, as General MIDI numbers them </summary>
        public static void ProgramChange(int program, int ch)
        {
            if (sound == MainForm.Enum_Sound.MIDI)
            {
                send(MidiMessage.ChangePatch(program - 1, ch + 1));
            }
        }

        public static void Volume(int vol, int ch)
        {
            if (sound == MainForm.Enum_Sound.MIDI)
            {
                send(MidiMessage.ChangeControl(7, Util.Clamp(vol, 0, 127), ch + 1));
            }
        }

        /// <summary> Ends every note and closes the device; the next note opens it again </summary>
        public static void Close()
        {
            AllNotesOff(-1);
            midiOut?.Dispose();
            midiOut = null;
            vmidi?.Close();
            vmidi = null;
        }
    }
}
