namespace VS.SoundTouch
{
    /// <summary>
    /// Available Setting options. 
    /// This enum represent the id of soundtouch settings in libSoundTouch.
    /// </summary> 
    enum SoundTouchSettings
    {
        /// <summary>
        /// Enable or disable anti-alias filter in pre-processor. 
        /// 0 = disable, != 0 = enable.
        /// </summary>
        UseAaFilter = 0,

        /// <summary>
        /// Pre-processor anti-alias filter length 
        /// (8 .. 128 taps, default = 32)
        /// </summary>
        AaFilterLength = 1,

        /// <summary>
        /// Enable/disable quick seeking algorithm in tempo change (default = enabled). 
        /// Zero = disable, != 0 = enable.
        /// </summary>
        /// <remarks>
        /// Tempo change algorithm consists of sequence processing and overlapping. 
        /// By default SoundTouch uses a default quick seeking algorithm for 
        /// the purpose which is a bit faster than exact method, yet still 
        /// produces quite as good results.
        /// </remarks>
        UseQuickSeek,
        /// <summary>
        /// Time-stretch algorithm single processing sequence length in milliseconds. 
        /// This determines how long is one sequence (in ms) that is processed at once 
        /// in time-stretch algorithm.
        /// (default = 82 ms).
        /// </summary>
        SequenceMs,
        /// <summary>
        /// Time-stretch algorithm seeking window length in milliseconds (default = 28 ms). 
        /// </summary>
        /// <remarks>
        /// Seeking window determines how far the algorithm can seek from the 
        /// "current location" when mixing a new sound sequence to the 
        /// output stream.
        /// </remarks>
        SeekWindowMs,

        /// <summary>
        /// Time-stretch overlap length in milliseconds 
        /// (default = 12 ms);
        /// </summary>
        /// <remarks>
        /// When the chopped sound sequences are mixed back together, to form 
        /// a continuous sound stream, this parameter defines the overlap 
        /// length which is used for cross fading between two consecutive sequences.
        /// </remarks>
        OverlapMs
    }

}
