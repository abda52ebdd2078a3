/*
 * Interface requiring a readable and writable boolean error flag on implementers.
 */
using NAudio.Wave;

namespace genkhord
{
    public interface ieeeWave
    {
        bool ErrorOccured { get; set; }
    }
}
