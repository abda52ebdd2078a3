/*
 * Forwards note on and note off events through a MidiPipeClient, which is created lazily on the
 * first KeyOn or Connect. Each note number has a count of its KeyOn calls, so AllNotesOff only
 * releases the keys that are still held. The ch argument is accepted but is never sent.
 */
using System;

namespace genkhord
{
    public class VMIDI
    {
        /// <summary>
        /// Counts, indexed by MIDI note number 0–127. A key outside that range throws
        /// IndexOutOfRangeException.
        /// </summary>
        private int[] buf = new int[128];
        MidiPipeClient midiPipeClient;
        public void Init()
        {

        }
        /// <summary>
        /// Returns true when this call had to create the client or attempt a connection. The count
        /// is raised and the send attempted even if the connection failed, in which case
        /// SendMidiNote drops the message.
        /// </summary>
        public bool KeyOn(int key, int ch, int vel = 127) // Midi Note Number
        {
            bool r = false;
            if (midiPipeClient == null)
            {
                midiPipeClient = new MidiPipeClient();
                r = true;
            }
            if (!midiPipeClient.IsConnected)
            {
                midiPipeClient.Connect(50);
                r = true;
            }

            buf[key]++;
            midiPipeClient.SendMidiNote((byte)key, true, (byte)vel);
            return r;
        }
        public void KeyOff(int key, int ch)
        {
            if (midiPipeClient == null)
            {
                return;
            }
            if (!midiPipeClient.IsConnected)
            {
                return;
            }
            // The count never goes below zero. For example, one KeyOn followed by two KeyOffs
            // leaves 0 and still sends both note offs.
            buf[key]--;
            if (buf[key] < 0)
            {
                buf[key] = 0;
            }


            midiPipeClient.SendMidiNote((byte)key, false, 0);
        }

        /// <summary>
        /// Sends one note off per held key, however high its count. The final clear zeroes the
        /// counts even when KeyOff returned early because the pipe was disconnected.
        /// </summary>
        public void AllNotesOff(int ch)
        {
            for (int i = 0; i < 128; i++)
            {
                if (buf[i] != 0)
                {
                    KeyOff(i, ch);
                }
            }
            Array.Clear(buf, 0, buf.Length);
        }



        public void Close()
        {
            midiPipeClient?.Close();
            midiPipeClient = null;
        }

        /// <summary>
        /// Returns true immediately when already connected; otherwise it tries to connect within
        /// timeout milliseconds.
        /// </summary>
        public bool Connect(int timeout)
        {
            if (midiPipeClient == null)
            {
                midiPipeClient = new MidiPipeClient();
            }
            if (midiPipeClient.IsConnected)
            {
                return true;
            }
            return midiPipeClient.Connect(timeout);
        }

        public string GetStatusText()
        {
            if (midiPipeClient == null)
            {
                return "Null";
            }
            if (!midiPipeClient.IsConnected)
            {
                return "Disconnected";
            }
            return "Connected";
        }
    }
}
