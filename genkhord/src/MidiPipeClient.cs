/*
 * Sends note events to another local process as three-byte messages over the write-only named pipe
 * "GenkhordMidiPipe". The constructor only creates the stream; Connect makes the connection.
 * SendMidiNote drops messages while the pipe is disconnected. After a failed write it builds a new
 * stream and tries to reconnect once, and the failed message is not resent.
 */
using System;
using System.IO.Pipes;

namespace genkhord
{
    public class MidiPipeClient
    {
        private NamedPipeClientStream pipeClient;

        public MidiPipeClient()
        {
            pipeClient = new NamedPipeClientStream(".", "GenkhordMidiPipe", PipeDirection.Out, PipeOptions.None);
        }

        public bool Connect(int timeout = 50)
        {
            try
            {
                if (!pipeClient.IsConnected)
                {
                    // Each attempt uses a new stream that replaces the previous one. A connected
                    // stream is left as it is.
                    pipeClient.Dispose();
                    pipeClient = new NamedPipeClientStream(".", "GenkhordMidiPipe", PipeDirection.Out, PipeOptions.None);
                    // The timeout is in milliseconds. If no server answers in time, a
                    // TimeoutException is thrown, and Connect returns false.
                    pipeClient.Connect(timeout);
                }
                
                return pipeClient.IsConnected;
            }
            catch (TimeoutException)
            {

                return false;
            }
            catch (Exception ex)
            {

                return false;
            }
        }

        public bool IsConnected => pipeClient.IsConnected;

        public void SendMidiNote(byte noteNumber, bool isNoteOn, byte velo)
        {

            if (!pipeClient.IsConnected)
            {
                return;
            }
            // Message layout: note number, then 1 for note on or 0 for note off, then velocity.
            byte[] data = new byte[] { noteNumber, (byte)(isNoteOn ? 1 : 0), velo };
            try
            {
                pipeClient.Write(data, 0, data.Length);
                pipeClient.Flush();
            }
            catch (Exception ex)
            {
                try
                {
                    pipeClient.Dispose();
                }
                catch
                {
                }

                // The stream is rebuilt and one reconnect is attempted. If that fails, IsConnected
                // stays false and later notes are dropped.
                pipeClient = new NamedPipeClientStream(".", "GenkhordMidiPipe", PipeDirection.Out, PipeOptions.None); ;
                Connect(50);
            }
        }

        public void Close()
        {
            pipeClient?.Dispose();
        }


    }
}
