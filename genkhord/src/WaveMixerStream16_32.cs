using NAudio.Wave;
using System;
using System.Collections.Generic;
using System.Linq;

namespace genkhord
{
    // ref) NAudio/WaveMixerStream32.cs
    public class WaveMixerStream16_32 : WaveStream, ISampleProvider
    {
        private readonly List<WaveStream> inputStreams;

        private readonly object inputsLock;

        private WaveFormat waveFormat;

        // 最長入力ファイルの長さ[Byte]
        private long length_inputbuf_bytes;

        // 入力バッファの位置[Byte]
        private long input_position_byte;

        // トラック毎にミキシングレベルを指定する
        public float[] Mix = new float[8] { 1, 1, 1, 1, 1, 1, 1, 1 };

        /// <summary>
        /// Creates a new 32 bit WaveMixerStream
        /// </summary>
        public WaveMixerStream16_32() {
            this.AutoStop = true;
            this.waveFormat = WaveFormat.CreateIeeeFloatWaveFormat(44100, 2);
            this.input_bytesPerSample = 2;
            this.output_bytesPerSample = 4;

            this.inputStreams = new List<WaveStream>();
            this.inputsLock = new object();
        }

        public WaveStream GetStream(int ch) {
            return this.inputStreams[ch];
        }

        /// <summary>
        /// Creates a 32 bit wave mixer stream for the given input streams
        /// </summary>
        /// <param name="inputStreams">The input streams</param>
        /// <param name="autoStop">Automatically stop when all inputs have been read</param>
        public WaveMixerStream16_32(IEnumerable<WaveStream> inputStreams, bool autoStop)
            : this()
        {
            this.AutoStop = autoStop;
            foreach (var inputStream in inputStreams)
            {
                this.AddInputStream(inputStream);
            }
        }

        public override TimeSpan CurrentTime {
            get {
                // AverageBytesPerSecond here is 352800 (44100 × 2 channels × 4 bytes).
                return TimeSpan.FromSeconds((double)this.Position/this.WaveFormat.AverageBytesPerSecond);
            }
            set {
                this.Position = (long)(value.TotalSeconds * this.WaveFormat.AverageBytesPerSecond);
            }
        }

        //---------------------------
        public override TimeSpan TotalTime {
            get {
                return TimeSpan.FromSeconds((double)this.Length/this.WaveFormat.AverageBytesPerSecond);
            }
        }

        /// <summary>
        /// 入力ファイルを追加する
        /// </summary>
        public void AddInputStream(WaveStream waveStream) {
            lock (this.inputsLock) {
                this.inputStreams.Add(waveStream);

                // 最長バッファ長を更新
                this.length_inputbuf_bytes = Math.Max( this.length_inputbuf_bytes, waveStream.Length );

                waveStream.Position = this.input_position_byte;
            }
        }

        /// <summary>
        /// 入力ファイルを取り除く
        /// </summary>
        public void RemoveInputStream(WaveStream waveStream) {
            lock (this.inputsLock)
            {
                // The length is recomputed only when the stream was actually in the list. With no
                // inputs left it becomes 0.
                if ( this.inputStreams.Remove(waveStream) )
                {
                    // 残りのストリームで最長バッファ長を更新
                    long new_length_inputbuf_bytes = 0;  // byte
                    foreach (var inputStream in this.inputStreams)
                    {
                        new_length_inputbuf_bytes = Math.Max(new_length_inputbuf_bytes, inputStream.Length);
                    }
                    this.length_inputbuf_bytes = new_length_inputbuf_bytes;
                }
            }
        }

        /// <summary>
        /// The number of inputs to this mixer
        /// 入力ファイル数
        /// </summary>
        public int InputCount {
            get {
                return this.inputStreams.Count;
            }
        }

        /// <summary>
        /// Automatically stops playback when all inputs have been read
        /// ファイルの最後尾でストップさせるか
        /// </summary>
        public bool AutoStop { get; set; }

        /// <summary>
        /// Byte reading is not used; reports count as read without filling the buffer
        /// </summary>
        /// <param name="buffer">Buffer to read into</param>
        /// <param name="offset">Offset in buffer to read into</param>
        /// <param name="count">Number of bytes to read</param>
        /// <returns>The requested count.</returns>
        public override int Read(byte[] buffer, int offset, int count) {
            return count;  // エラー回避
        }

        private static unsafe void Sum32BitAudio( float[] destBuffer, int offset, byte[] sourceBuffer, int bytesRead, float mix )
        {
            fixed ( float* pDestBuffer = &destBuffer[offset] )
            fixed ( byte* psourceBuffer = &sourceBuffer[0] )
            {
                var pAudio = pDestBuffer;
                short* pShortBuffer = (short*)psourceBuffer;

                // Only whole 16-bit samples are summed. destBuffer needs offset plus this many
                // floats.
                int sampleCount = bytesRead / 2;
                for (int n = 0; n < sampleCount; n++)
                {
                    // Dividing by 32768 maps shorts to [-1, 1): -32768 becomes -1.0, and 16384 at
                    // mix 0.5 adds 0.25. Tracks are summed without clipping, so the total can
                    // exceed 1.
                    pAudio[n] += pShortBuffer[n] / 32768f * mix;
                }
            }
        }

        /// <summary>
        /// Gets the block alignment of the output format
        /// </summary>
        public override int BlockAlign {
            get {
                return this.waveFormat.BlockAlign;
            }
        }

        /// <summary>
        /// Returns the total output length in bytes (twice the longest input length)
        /// </summary>
        public override long Length {
            get {
                // Each 16-bit input sample becomes a 4-byte float, so output bytes are twice input
                // bytes. For example, 176400 input bytes (1 s of 44.1 kHz stereo) give 352800
                // output bytes, which is one second at the output rate.
                return 2*this.length_inputbuf_bytes;
            }
        }

        /// <summary>
        /// Gets or Sets the current position in the stream
        /// </summary>
        public override long Position {
            get {
                return this.input_position_byte*2;
            }
            set
            {
                lock (this.inputsLock)
                {
                    // Converts the output-byte position to an input-byte position, the same factor
                    // of two used in Length.
                    value /= 2;
                    value = Math.Min(value, this.length_inputbuf_bytes);
                    foreach (var inputStream in this.inputStreams)
                    {
                        // Shorter tracks are parked at their own end, so they contribute silence
                        // until the position moves back.
                        inputStream.Position = Math.Min(value, inputStream.Length);
                    }
                    this.input_position_byte = value;
                }
            }
        }

        /// <summary>
        /// Gets the WaveFormat of this stream
        /// </summary>
        public override WaveFormat WaveFormat {
            get {
                return this.waveFormat;
            }
        }

        /// <summary>
        /// Disposes this WaveStream
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                // The mixer disposes every input it still holds, so callers must not reuse them
                // after disposal.
                lock (this.inputsLock) {
                    foreach (var inputStream in this.inputStreams) {
                        inputStream.Dispose();
                    }
                }
            }
            base.Dispose(disposing);
        }

        //---------
        /// <summary>
        /// 入力のステレオ16ビット整数、出力が32ビットの実数
        /// </summary>
        private readonly int input_bytesPerSample;
        private readonly int output_bytesPerSample;

        //-----------
        public int Read(float[] buffer, int offset, int count)
        {
            // ブロック数[sample]
            // [sample]は、[byte] / 1ブロック[byte]
            int nBlock = count*2;

            // 最長で読み込む長さ[byte]
            if (this.AutoStop)
            {   
                // 入力位置
                // Readingでステレオのサンプル数だけ読み込んで使っているが、
                // 本当の読み込み数はcountの2倍だった。
                // Readingのcountがモノラルとして推測されている。
                long posByte = input_position_byte;
                // Keeps the remaining-length calculation on a 2-byte sample boundary.
                if ( posByte % 2L == 1L ) posByte--;

                if (posByte + nBlock > length_inputbuf_bytes) 
                {
                    // 残りの長さがnBlockを下回る場合は、はみ出ない長さにする
                    nBlock = (int)(length_inputbuf_bytes - posByte);
                }
            }

            // An odd byte count would split a 16-bit sample.
            if (nBlock % this.input_bytesPerSample != 0)
            {
                throw new ArgumentException("_Must read an whole number of samples", "count");
            }

            // The whole requested range is cleared first, so any part that no track fills stays
            // silent.
            Array.Clear( buffer, offset, count );
            var maxBytesRead = 0;

            // One scratch buffer is shared by all tracks. Each read writes from index 0, and only
            // bytesRead bytes are summed, so data left from an earlier track is never mixed in.
            var sourceBuffer = new byte[nBlock];
            lock (inputsLock)
            {
                int n = 0;
                foreach (var inputStream in inputStreams)
                {
                    if (inputStream.HasData(nBlock))
                    {
                        var bytesRead = inputStream.Read(sourceBuffer, 0, nBlock);
                        maxBytesRead = Math.Max(maxBytesRead, bytesRead);
                        // Levels come from Mix by track order. Mix holds eight entries, so this
                        // path needs no more than eight inputs.
                        if (bytesRead > 0) Sum32BitAudio( buffer, offset, sourceBuffer, bytesRead, Mix[n] );
                    }
                    else
                    {
                        // このチャンネルのファイルは終了している
                        maxBytesRead = Math.Max(maxBytesRead, nBlock);
                        // An exhausted track is still advanced, so its position keeps step with
                        // the others.
                        inputStream.Position += nBlock;
                    }
                    n++;
                }
            }
            // maxBytesReadはInputbufferから見て何バイト読んだか。
            // そのうち何バイトをバッファに入れたかはbytesRead。
            // 読み込み後、入力位置をなるべく正確になるようにすすめる。
            this.input_position_byte += nBlock;
            return nBlock / this.input_bytesPerSample;
        }
    }
}
