/*
 * Keeps one value of the struct type T in a named memory-mapped region, at offset 0. open attaches
 * to an existing region with that name, or creates one sized to T's marshaled size when none
 * exists, and then maps a view over it. read and write copy the whole struct through that view,
 * and return false when no view is mapped. close disposes the view and the mapping, and the
 * finalizer calls close, so open must come before any read or write.
 */
using System.Runtime.InteropServices;
using System.IO.MemoryMappedFiles;

namespace genkhord
{
    public class SharedMemory<T> where T : struct
    {
        MemoryMappedFile mMemoryMappedFile;
        /// <summary>
        /// View over the whole mapping. read and write check it for null to tell whether open
        /// succeeded.
        /// </summary>
        MemoryMappedViewAccessor mMemoryMappedViewAccessor;

        public SharedMemory()
        {
            mMemoryMappedFile = null;
            mMemoryMappedViewAccessor = null;
        }
        ~SharedMemory()
        {
            // Releases the mapping when the object is collected without an explicit close.
            close();
        }
        /**
         * 共有メモリを開く。
         * @param sharedMemoryName 開く共有メモリの名前。
         * @return 成功時true、失敗時false。
         */
        public bool open(string sharedMemoryName)
        {
            bool ret = true;

            try
            {
                // OpenExisting throws FileNotFoundException when no region has that name, which
                // falls through to creating one of Marshal.SizeOf<T>() bytes; a struct of two int
                // fields, for example, gives 8 bytes.
                try
                {
                    // 既存のものを開く
                    mMemoryMappedFile = MemoryMappedFile.OpenExisting(sharedMemoryName);
                }
                catch (System.IO.FileNotFoundException)
                {
                    // なかったら作る
                    mMemoryMappedFile = MemoryMappedFile.CreateOrOpen(sharedMemoryName, Marshal.SizeOf<T>());
                }
                // A view made with no offset or size spans the whole mapping. Any other exception,
                // from either open call or from here, reaches the outer catch and yields false.
                mMemoryMappedViewAccessor = mMemoryMappedFile.CreateViewAccessor();
            }
            catch
            {
                ret = false;
            }

            return ret;
        }
        /**
         * 共有メモリを閉じる。
         * @return 常にtrue。
         */
        public bool close()
        {
            bool ret = true;

            // The null checks let close run before open, or run more than once.
            if (mMemoryMappedViewAccessor != null) mMemoryMappedViewAccessor.Dispose();
            if (mMemoryMappedFile != null) mMemoryMappedFile.Dispose();
            mMemoryMappedViewAccessor = null;

            return ret;
        }
        /**
         * 共有メモリから読み込む
         * @param structure 受け取る構造体。
         * @return 成功時true、失敗時false。
         */
        public bool read(ref T structure)
        {
            bool ret = true;

            if (mMemoryMappedViewAccessor == null)
            {
                ret = false;
            }
            else
            {
                // Copies T's size in bytes from offset 0; structure stays as passed when no view
                // exists.
                mMemoryMappedViewAccessor.Read<T>(0, out structure);
            }

            return ret;
        }
        /**
         * 共有メモリへの書き込み
         * @param structure 書き込む構造体。
         * @return 成功時true、失敗時false。
         */
        public bool write(T structure)
        {
            bool ret = true;

            if (mMemoryMappedViewAccessor == null)
            {
                ret = false;
            }
            else
            {
                mMemoryMappedViewAccessor.Write<T>(0, ref structure);
            }

            return ret;
        }
    }
}
