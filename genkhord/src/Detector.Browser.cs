/*
 * Lists a folder's subfolders and audio files in a custom-drawn browser, reads their tags and
 * keeps the cursor, playing row, scroll position and album art in step. LoadDirectory fills BItems
 * synchronously, then reads tags for the files on a background task and sorts the list by SortMode
 * once every tag is read. A newer load cancels the tag reading of an older one through the shared
 * currentCancelTokenSource. ReadTag uses a hand-written ID3v2 reader for .mp3 files and falls back
 * to TagLib for other files or when no ID3v2 header is found. The paint handler draws a header
 * row, the visible rows from browser.Top and the album art in the space left below, and keeps the
 * scroll wheel pot in step with browser.Top.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Threading.Tasks;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;

using NAudio;
using NAudio.Midi;
using NAudio.Wave;
using NAudio.Dsp;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using TagLib;

using ScintillaNET;

namespace genkhord
{
    /*
     * detector()
     * Directory handling and browse view control
     */
    public partial class Detector : Form
    {
        // read tag data from audio file
        public bool ReadTag(BItem bi, bool picture = false)
        {
            // For .mp3 files the ID3v2 reader runs first, and TagLib runs only when that reader
            // returns false. That happens when the file does not start with an ID3 tag of major
            // version 2, 3 or 4, or is shorter than ten bytes.
            string ext = Path.GetExtension(bi.Path).ToLower();
            if (ext == ".mp3")
            {
                bool b = ReadMp3Tag(bi, picture);
                if (b)
                    return b;
            }
            try
            {
                // TagLib.File.Create throws on files it cannot open or parse, and the outer catch
                // turns that into a false result. Title, Artist and Album take whatever TagLib
                // returns, so they can be null.
                TagLib.File f = TagLib.File.Create(bi.Path);
                bi.Year = f.Tag.Year.ToString();
                bi.Album = f.Tag.Album;
                bi.Artist = f.Tag.FirstPerformer;
                bi.Title = f.Tag.Title;

                // Only the first embedded picture is decoded. If decoding fails, browser.Picture
                // keeps its previous value.
                if (picture && f.Tag.Pictures.Length > 0)
                {
                    try
                    {
                        TagLib.IPicture pic = f.Tag.Pictures[0];
                        MemoryStream stream = new MemoryStream(pic.Data.Data);
                        stream.Seek(0, SeekOrigin.Begin);
                        Image img = Image.FromStream(stream);
                        browser.Picture = img;
                        stream.Dispose();
                    }
                    catch { }
                }
                // True means TagLib opened the file, even when every tag field came back empty.
                return true;
            }
            catch { }
            return false;
        }
        /// <summary>
        /// Parses an ID3v2 tag by hand, fills Title, Artist, Album and Year, and with picture set
        /// also decodes APIC or PIC image data into browser.Picture. Returns false only when the
        /// ten-byte header is too short or is not an ID3 header of major version 2, 3 or 4.
        /// </summary>
        private bool ReadMp3Tag(BItem bi, bool picture = false)
        {
            // The picture is cleared before parsing, so a file with no picture frame leaves the
            // art empty rather than showing the previous file's image.
            if (picture)
                clearBrowserPicture();

            int verType;
            int total_size = 0;
            using (FileStream fs = System.IO.File.OpenRead(bi.Path))
            {
                using (BinaryReader reader = new BinaryReader(fs))
                {
                    total_size = 0;
                    // The ID3v2 header has the "ID3" marker, the major version, a revision byte, a
                    // flags byte and four size bytes. The revision and flags bytes are not read.
                    byte[] buffer = reader.ReadBytes(10);
                    if (buffer.Length < 10)
                        return false;

                    // verType is the width of a frame ID and of a frame size field: 4 for major
                    // versions 3 and 4, and 3 for the shorter frames of version 2.
                    if (buffer[0] == 'I' && buffer[1] == 'D' && buffer[2] == '3' && buffer[3] == 4)
                        verType = 4;
                    else if (buffer[0] == 'I' && buffer[1] == 'D' && buffer[2] == '3' && buffer[3] == 3)
                        verType = 4;
                    else if (buffer[0] == 'I' && buffer[1] == 'D' && buffer[2] == '3' && buffer[3] == 2)
                        verType = 3;
                    else
                        return false;

                    // The size is a synchsafe integer, seven bits a byte, clamped to the bytes left
                    // in the file. For example, 00 00 10 00 gives 2048, so a file with only 1500
                    // bytes after the header reads 1500.
                    total_size = (buffer[6] << 21) + (buffer[7] << 14) + (buffer[8] << 7) + buffer[9];
                    // Version 4 stores frame sizes as synchsafe integers.
                    bool synchsafeFrames = buffer[3] == 4;
                    long remaining = fs.Length - fs.Position;
                    if (total_size > remaining)
                        total_size = (int)Math.Max(0, remaining);
                    buffer = reader.ReadBytes(total_size);

                    Dictionary<string, string> d = new Dictionary<string, string>();

                    int pos = 0;
                    // Frames are read one after another. The loop stops at the first zero byte,
                    // which is where padding starts, and also when a header or a frame body would
                    // run past the buffer.
                    while (pos < buffer.Length)
                    {
                        if (buffer[pos] == 0)
                            break;

                        // A frame header is 10 bytes when verType is 4 (4 ID, 4 size, 2 flags) and
                        // 6 bytes when verType is 3 (3 ID, 3 size).
                        int headerSize = verType * 2 + (verType == 4 ? 2 : 0);
                        if (headerSize > buffer.Length - pos)
                            break;

                        string fid = Encoding.ASCII.GetString(buffer, pos, verType);
                        pos += verType;

                        int fsize = 0;
                        if (verType == 3)
                            fsize = (buffer[pos] << 16) + (buffer[pos + 1] << 8) + buffer[pos + 2];
                        else if (verType == 4 && synchsafeFrames)
                            fsize = (buffer[pos] << 21) + (buffer[pos + 1] << 14) + (buffer[pos + 2] << 7) + buffer[pos + 3];
                        else if (verType == 4)
                            fsize = (buffer[pos] << 24) + (buffer[pos + 1] << 16) + (buffer[pos + 2] << 8) + buffer[pos + 3];
                        // The two flag bytes that follow in versions 3 and 4 are read past and not
                        // used.
                        pos += verType;

                        if (verType == 4)
                        {
                            byte b5 = buffer[pos++];
                            byte b6 = buffer[pos++];
                        }
                        // This check ensures that every slice below, both text and picture, lies
                        // inside the tag buffer.
                        if (fsize < 0 || fsize > buffer.Length - pos)
                            break;
                        if (fid[0] == 'T')
                        {
                            // A text frame of size zero has no encoding byte. pos already stands
                            // after its header, so continuing moves on to the next frame.
                            if (fsize < 1)
                                continue;
                            Encoding encode = Encoding.Unicode;
                            // The first byte of a text frame selects the decoder. 0 reads as
                            // Shift_JIS. 1 stays UTF-16 little-endian unless a FE FF byte-order
                            // mark follows. 3 reads as UTF-8. Any other value stays UTF-16
                            // little-endian.
                            switch (buffer[pos++])
                            {
                                case 0:
                                    encode = Encoding.GetEncoding("Shift_JIS");
                                    break;
                                case 1:
                                    if (pos + 1 < buffer.Length && buffer[pos] == 0xfe && buffer[pos + 1] == 0xff)
                                        encode = Encoding.BigEndianUnicode;
                                    break;
                                case 3:
                                    encode = Encoding.UTF8;
                                    break;
                                default:
                                    break;
                            }

                            // The encoding byte is part of fsize, so the text is fsize - 1 bytes.
                            // A byte-order mark is dropped here; trailing zeros remain in the
                            // string and are handled after the loop.
                            string value = encode.GetString(buffer, pos, fsize - 1).TrimStart('\uFEFF');
                            pos += fsize - 1;

                            // A later frame with the same ID replaces the earlier value.
                            d[fid] = value;
                        }
                        else
                        {
                            // Non-text frames are only examined when a picture is requested.
                            // Either way, pos moves past their whole body at the end.
                            if (picture)
                            {
                                try
                                {
                                    if (fid == "APIC")
                                    {
                                        // An APIC body is laid out as an encoding byte, a
                                        // zero-terminated MIME string, a picture-type byte, a
                                        // zero-terminated description and then the image bytes. p
                                        // walks over each part, and whatever remains up to end is
                                        // handed to Image.FromStream.
                                        int end = pos + fsize;
                                        int p = pos;
                                        p++;
                                        for (; p < end && buffer[p] != 0; p++) ;
                                        p++;
                                        p++;
                                        for (; p < end && buffer[p] != 0; p++) ;
                                        p++;
                                        int l = end - p;
                                        if (l > 0)
                                        {
                                            byte[] b = new byte[l];
                                            Array.Copy(buffer, p, b, 0, l);
                                            using (MemoryStream stream = new MemoryStream(b))
                                            {
                                                Image img = Image.FromStream(stream);
                                                browser.Picture = img;
                                            }
                                        }
                                    }
                                    else if (fid == "PIC")
                                    {
                                        // A PIC body starts with an encoding byte, a
                                        // three-character format and a picture-type byte, which
                                        // makes the five bytes skipped here. A zero-terminated
                                        // description follows, then the image bytes.
                                        int end = pos + fsize;
                                        int p = pos;
                                        p += 5;
                                        for (; p < end && buffer[p] != 0; p++) ;
                                        p++;
                                        int l = end - p;
                                        if (l > 0)
                                        {
                                            byte[] b = new byte[l];
                                            Array.Copy(buffer, p, b, 0, l);
                                            using (MemoryStream stream = new MemoryStream(b))
                                            {
                                                Image img = Image.FromStream(stream);
                                                browser.Picture = img;
                                            }
                                        }
                                    }
                                }
                                catch (Exception)
                                {
                                }
                            }

                            pos += fsize;
                        }
                    }

                    // The frame IDs differ by width: four-letter IDs for versions 3 and 4, and
                    // three-letter IDs for version 2. Zero bytes left over from the fixed-size
                    // decoding become spaces and are then trimmed away.
                    if (verType == 4)
                    {
                        if (d.TryGetValue("TIT2", out string title))
                            bi.Title = title?.Replace('\0', ' ').Trim();
                        if (d.TryGetValue("TPE1", out string artist))
                            bi.Artist = artist?.Replace('\0', ' ').Trim();
                        if (d.TryGetValue("TALB", out string album))
                            bi.Album = album?.Replace('\0', ' ').Trim();
                        if (d.TryGetValue("TYER", out string year))
                            bi.Year = year?.Replace('\0', ' ').Trim();
                    }
                    else if (verType == 3)
                    {
                        if (d.TryGetValue("TT2", out string title))
                            bi.Title = title?.Replace('\0', ' ').Trim();
                        if (d.TryGetValue("TP1", out string artist))
                            bi.Artist = artist?.Replace('\0', ' ').Trim();
                        if (d.TryGetValue("TAL", out string album))
                            bi.Album = album?.Replace('\0', ' ').Trim();
                        if (d.TryGetValue("TYE", out string year))
                            bi.Year = year?.Replace('\0', ' ').Trim();
                    }

                    // A title of one character or less falls back to the file name. An artist or
                    // album that short becomes empty. A field that stayed null is left null.
                    if (bi.Title != null && bi.Title.Length <= 1)
                        bi.Title = bi.Name;
                    if (bi.Artist != null && bi.Artist.Length <= 1)
                        bi.Artist = "";
                    if (bi.Album != null && bi.Album.Length <= 1)
                        bi.Album = "";

                    return true;
                }
            }
        }

        /// <summary>
        /// Runs LoadDirectory1 under lockObject. LoadDirectory1 is async void and returns to this
        /// method at its first await, so the tag reading and the sorting finish after the lock is
        /// released and after updateAlbumArtPanel has run.
        /// </summary>
        public void LoadDirectory(string i_dir = null, bool push = true)
        {
            lock (lockObject)
            {
                clearBrowserPicture();
                LoadDirectory1(i_dir, push);
                updateAlbumArtPanel(browser.cursor);
            }
        }
        /// <summary>
        /// Pushes the folder being left onto the back history, switches CurrentDirectory when i_dir
        /// is given, and rebuilds BItems with folders first and then supported files. It then reads
        /// tags in the background and sorts once every tag has been read.
        /// </summary>
        private async void LoadDirectory1(string i_dir = null, bool push = true)
        {
            this.Cursor = Cursors.WaitCursor;
            // Consecutive duplicates are not pushed. With an empty stack, a blank CurrentDirectory
            // is not pushed either, so the first load adds nothing to the history.
            if (push)
            {
                if (folderHistoryStack.Count == 0)
                {
                    if (!string.IsNullOrWhiteSpace(CurrentDirectory))
                        folderHistoryStack.Push(CurrentDirectory);
                }
                else if (folderHistoryStack.Peek() != CurrentDirectory)
                    folderHistoryStack.Push(CurrentDirectory);
            }
            if (i_dir != null)
                CurrentDirectory = i_dir;

            startAnimation(CurrentDirectory, false);
            updateBackFolderButton();

            // The playing mark, cursor and scroll are reset, and playing is set again only if a
            // listed file matches currentPlayingFile.
            browser.playing = -1;
            browser.cursor = 0;

            browser.Top = 0;

            BItems.Clear();
            int idx = 0;

            // add folders
            List<string> dirs = new List<string>();
            try
            {
                // Folder entries are always sorted by path, whatever SortMode is. Names starting
                // with "." are left out of the list.
                dirs = Directory.GetDirectories(CurrentDirectory).ToList();
                dirs.Sort();
                foreach (string d in dirs)
                {
                    string name = Path.GetFileName(d);
                    if (name.StartsWith("."))
                        continue;
                    BItems.Add(new BItem() { IsDir = true, Path = d, Name = name });
                    idx++;
                }
            }
            catch
            {
            }

            // With FromSubDirectory set, files are also gathered from each immediate subfolder,
            // including those hidden from the list by a leading ".". Those files come before the
            // current folder's own files, because the current folder is appended last.
            if (!FromSubDirectory)
                dirs.Clear();
            dirs.Add(CurrentDirectory); // from current directory

            // add mp3 files
            List<BItem> mp3files = new List<BItem>();
            try
            {
                foreach (string ds in dirs)
                {
                    List<string> files = new List<string>();
                    try
                    {
                        files = Directory.GetFiles(ds).ToList();
                    }
                    catch
                    {
                    }

                    // In the Default mode this ordering by path is final. The other modes are
                    // applied by setSortMode after the tags have been read.
                    if (SortMode == SortModes.Default)
                        files.Sort();

                    foreach (string f in files)
                    {
                        string file = Path.GetFileName(f);
                        if (IsSupportedFile(f))
                        {
                            BItem bi = new BItem() { Path = f, Name = file };
                            BItems.Add(bi);
                            mp3files.Add(bi);
                            // idx counts every item added to BItems, folders included, so it is
                            // the index the playing mark needs. The match is on the file name
                            // only, not the full path.
                            if (currentPlayingFile.Equals(file, StringComparison.CurrentCultureIgnoreCase))
                                browser.playing = idx;

                            // A file is marked as having stems when Spleeter.GetAudioFilePath with
                            // an empty name gives a path that exists.
                            string f2 = Spleeter.GetAudioFilePath(f, "");
                            bi.HasStems = System.IO.File.Exists(f2);

                            idx++;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            browserPictureBox.Invalidate();

            // Cancelling the older source stops an earlier load's tag loop after its current file,
            // and also keeps that load from sorting BItems.
            if (currentCancelTokenSource != null)
                currentCancelTokenSource.Cancel();

            if (mp3files.Count > 0)
            {
                using (CancellationTokenSource cancelTokenSource = new CancellationTokenSource())
                {
                    currentCancelTokenSource = cancelTokenSource;
                    CancellationToken cancelToken = cancelTokenSource.Token;

                    // Tags are read on a thread-pool thread without the picture, and the list is
                    // repainted after each file so that titles appear as they arrive.
                    await Task.Run(() =>
                    {
                        foreach (BItem bi in mp3files)
                        {
                            try
                            {
                                ReadTag(bi);
                            }
                            catch (Exception)
                            {
                            }
                            browserPictureBox.Invalidate();
                            if (cancelToken.IsCancellationRequested)
                                return false;
                        }
                        browserPictureBox.Invalidate();
                        return true;
                    }, cancelToken);
                    // Sorting waits until every tag is read, because the comparers use Title,
                    // Artist and Album. It runs here, back on the UI thread.
                    if (!cancelToken.IsCancellationRequested)
                        setSortMode(SortMode);
                    // The field is cleared only if no newer load has replaced it meanwhile, so a
                    // later load's source is never dropped.
                    if (currentCancelTokenSource == cancelTokenSource)
                        currentCancelTokenSource = null;
                }
            }

            this.Cursor = null;
            return;
        }

        // sort by title/artist/album
        private void Sort()
        {
            // Folders always sort before files and among themselves by Name. In Title mode files
            // compare by Title, or by Name when Title is null, then by Artist and then by Album.
            // Null Artist and Album values count as empty.
            if (SortMode == SortModes.Title)
            {
                BItems.Sort((a, b) =>
                {
                    if (a.IsDir && b.IsDir)
                        return a.Name.CompareTo(b.Name);
                    if (a.IsDir) return -1;
                    if (b.IsDir) return 1;

                    int r = (a.Title ?? a.Name).CompareTo(b.Title ?? b.Name);
                    if (r != 0) return r;
                    r = (a.Artist ?? "").CompareTo(b.Artist ?? "");
                    if (r != 0) return r;
                    r = (a.Album ?? "").CompareTo(b.Album ?? "");
                    return r;
                });
            }
            else if (SortMode == SortModes.Artist)
            {
                BItems.Sort((a, b) =>
                {
                    if (a.IsDir && b.IsDir)
                        return a.Name.CompareTo(b.Name);
                    if (a.IsDir) return -1;
                    if (b.IsDir) return 1;

                    int r = (a.Artist ?? "").CompareTo(b.Artist ?? "");
                    if (r != 0) return r;
                    r = (a.Album ?? "").CompareTo(b.Album ?? "");
                    if (r != 0) return r;
                    // Artist and Album modes break ties on Name, which makes files with equal tags
                    // keep file-name order.
                    r = (a.Name ?? a.Title).CompareTo(b.Name ?? b.Title);
                    return r;
                });
            }
            // Default mode matches none of these branches, so BItems stays in load order.
            if (SortMode == SortModes.Album)
            {
                BItems.Sort((a, b) =>
                {
                    if (a.IsDir && b.IsDir)
                        return a.Name.CompareTo(b.Name);
                    if (a.IsDir) return -1;
                    if (b.IsDir) return 1;

                    int r = (a.Album ?? "").CompareTo(b.Album ?? "");
                    if (r != 0) return r;
                    r = (a.Artist ?? "").CompareTo(b.Artist ?? "");
                    if (r != 0) return r;
                    r = (a.Name ?? a.Title).CompareTo(b.Name ?? b.Title);
                    return r;
                });
            }
        }

        // get parent path
        string getParentPath(string path)
        {
            // Returns null at a root, where Directory.GetParent gives null, and also when the path
            // is invalid and GetParent throws.
            try
            {
                DirectoryInfo parentDir = Directory.GetParent(path);
                if (parentDir == null)
                    return null;
                return parentDir.FullName;
            }
            catch
            {
                return null;
            }
        }

        // initialize directory.
        public void InitDirectory()
        {
            try
            {
                // A missing or vanished folder falls back to the user's Music folder. If that
                // lookup throws, "C:\" is used instead.
                if (CurrentDirectory == null || !Directory.Exists(CurrentDirectory))
                {
                    CurrentDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyMusic);
                }
            }
            catch
            {
                CurrentDirectory = "C:\\";
            }
        }

        // Set a file path of play mark.
        public void SetPlayingMark(string path, bool cursor = false, bool loadDirectory = true)
        {
            // The file's folder is loaded only when it differs from CurrentDirectory, so marking a
            // file in the shown folder keeps the scroll and the history as they are.
            string parent = getParentPath(path);
            if (loadDirectory && parent != null && parent != CurrentDirectory)
                LoadDirectory(parent);

            browser.playing = -1;
            int i = 0;
            // A copy: the folder just loaded sorts BItems on its tag-reading thread meanwhile
            foreach (BItem bi in BItems.ToArray())
            {
                // Only file entries are matched, and only by full path, ignoring case under the
                // current culture. If no entry matches, playing stays at -1.
                if (!bi.IsDir && path.Equals(bi.Path, StringComparison.CurrentCultureIgnoreCase))
                {
                    setPlayingMark1(i);
                    break;
                }
                i++;
            }
            browserPictureBox.Invalidate();
        }
        /// <summary>
        /// Makes item i both the playing and the cursor row, scrolls it into view, stores it as
        /// CurrentBItem and rereads its ID3 tag with the picture, which refreshes browser.Picture.
        /// Out-of-range indexes are ignored.
        /// </summary>
        private void setPlayingMark1(int i)
        {
            if (i < 0 || i >= BItems.Count)
                return;
            BItem bi = BItems[i];
            browser.playing = i;
            browser.cursor = i;
            SetScroll(i);

            CurrentBItem = bi;

            try
            {
                ReadMp3Tag(bi, true);
            }
            catch (Exception)
            {
            }
        }

        // Set a file path of play cursor.
        public void SetCursor(string path)
        {
            // The cursor starts at 0, so a path that is neither listed nor below a listed folder
            // leaves the cursor on the first row.
            browser.cursor = 0;
            bool found = false;
            int i = 0;
            foreach (BItem bi in BItems)
            {
                if (path.Equals(bi.Path, StringComparison.CurrentCultureIgnoreCase))
                {
                    browser.cursor = i;
                    SetScroll(i);
                    found = true;
                    break;
                }
                i++;
            }
            string current = path;
            // Walks up the path until an ancestor is listed. For example, with C:\Music shown, the
            // path C:\Music\A\B\x.mp3 selects the entry C:\Music\A. The walk ends at the root,
            // when getParentPath returns null.
            while (!found)
            {
                current = getParentPath(current);
                if (current == null)
                    break;

                int idx = 0;
                foreach (BItem bi in BItems)
                {
                    if (current.Equals(bi.Path, StringComparison.CurrentCultureIgnoreCase))
                    {
                        browser.cursor = idx;
                        SetScroll(idx);
                        found = true;
                        break;
                    }
                    idx++;
                }
            }

            browserPictureBox.Invalidate();
        }

        // Set the scroll so that the item at idx is shown.
        private void SetScroll(int idx)
        {
            // Rows below the header that fit wholly. For example, a height of 400 with y0 20 and
            // dy 19 gives 380 / 19 = 20 rows.
            browser.displayItems = (browserPictureBox.Height - browser.y0) / browser.dy;

            if (idx >= BItems.Count)
                idx = BItems.Count - 1;
            // An item that is already visible leaves the scroll as it is.
            if (browser.Top <= idx && browser.Top + browser.displayItems > idx)
                return;
            // An item on the last page pins Top to the last page. For example, with 30 items and
            // 20 rows, Top becomes 10, and a list shorter than one page keeps Top at 0.
            if (idx >= BItems.Count - browser.displayItems)
            {
                browser.Top = BItems.Count - browser.displayItems;
                if (browser.Top >= BItems.Count) browser.Top = 0;
                if (browser.Top < 0) browser.Top = 0;
            }
            else
            {
                // Otherwise the item is centred. For example, idx 50 with 20 rows gives Top 40,
                // and negative results, such as from idx -1, clamp to 0.
                int t = idx - browser.displayItems / 2;
                if (t < 0) t = 0;
                if (t >= BItems.Count) t = 0;
                browser.Top = t;
            }
            browserPictureBox.Invalidate();
        }


        /*
         * Draw browser picture canvas's paint event 
         */
        private void browserPictureBox_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // The row count is recomputed on each paint so that resizing the box changes how many
            // rows are drawn.
            browser.displayItems = (browserPictureBox.Height - browser.y0) / browser.dy;

            int x;
            int y = 0;

            Brush b3 = new SolidBrush(Color.FromArgb(48, 255, 255, 255));
            Brush b4 = new SolidBrush(Color.FromArgb(48, 255, 255, 255));

            // The header row has four columns of fixed widths separated by 2 pixels. The active
            // sort column is highlighted and marked with ▾, and Year is never a sort key.
            x = browser.left_x;

            RectangleF rt = new RectangleF(x, y, browser.w_title, browser.y0);
            x += browser.w_title + 2;
            g.FillRectangle(SortMode == SortModes.Title ? Brushes.White : Brushes.Gray, rt);
            g.DrawString(SortMode == SortModes.Title ? "Title ▾" : "Title", M.medFont, Brushes.Black, rt);

            rt = new RectangleF(x, y, browser.w_artist, browser.y0);
            x += browser.w_artist + 2;
            g.FillRectangle(SortMode == SortModes.Artist ? Brushes.LightBlue : Brushes.Gray, rt);
            g.DrawString(SortMode == SortModes.Artist ? "Artist ▾" : "Artist", M.medFont, Brushes.Black, rt);

            rt = new RectangleF(x, y, browser.w_album, browser.y0);
            x += browser.w_album + 2;
            g.FillRectangle(SortMode == SortModes.Album ? Brushes.LightGreen : Brushes.Gray, rt);
            g.DrawString(SortMode == SortModes.Album ?"Album ▾" : "Album", M.medFont, Brushes.Black, rt);

            rt = new RectangleF(x, y, browser.w_year, browser.y0);
            g.FillRectangle(Brushes.LightYellow, rt);
            g.DrawString("Year", M.smallFont, Brushes.Black, rt);

            // rows are drawn from browser.Top, and y ends at the row where drawing stopped, which
            // is where the album art area begins.
            if (browser.Top < 0)
                browser.Top = 0;
            for (int idx = 0; idx < browser.displayItems; idx++)
            {
                int i = browser.Top + idx;
                x = browser.left_x;
                y = idx * browser.dy + browser.y0;
                int y2 = y + 3;
                if (i >= BItems.Count)
                    break;

                BItem bi = BItems[i];
                // Folders show their name with a trailing "/" in gold. The cursor row fills the
                // whole width in gold and draws the name in black.
                if (bi.IsDir)
                {
                    if (i == browser.mouseover)
                        g.FillRectangle(b4, 0, y, browserPictureBox.Width, browser.dy);
                    if (i == browser.cursor)
                    {
                        g.FillRectangle(Brushes.Gold, 0, y, browserPictureBox.Width, browser.dy);
                        g.DrawString(bi.Name + "/", M.smallFont, Brushes.Black, x, y2);
                    }
                    else
                    {
                        g.DrawString(bi.Name + "/", M.smallFont, Brushes.Gold, x, y2);
                    }
                }
                else
                {
                    x = browser.left_x;
                    // A file with neither artist nor album shows its title alone, unclipped, so a
                    // long file name can run across the other columns.
                    if (string.IsNullOrEmpty(bi.Artist) && string.IsNullOrEmpty(bi.Album))
                    {
                        g.DrawString(bi.Title ?? bi.Name, M.smallFont, Brushes.White, x, y);
                        x += browser.w_title + 2;
                    }
                    else
                    {
                        g.DrawString(bi.Title ?? bi.Name, M.medFont, Brushes.White, new RectangleF(x, y, browser.w_title, browser.dy));
                        x += browser.w_title + 2;
                        g.DrawString(bi.Artist, M.medFont, Brushes.LightBlue, new RectangleF(x, y, browser.w_artist, browser.dy));
                        x += browser.w_artist + 2;
                        g.DrawString(bi.Album, M.smallFont, Brushes.LightGreen, new RectangleF(x, y, browser.w_album, browser.dy));
                        x += browser.w_album + 2;
                    }

                    if (i == browser.mouseover)
                    {
                        g.FillRectangle(b4, browser.left_x, y, browserPictureBox.Width - browser.left_x, browser.dy);

                        if (browser.mouseoverOnPlayMark)
                        {
                            g.DrawString("▶", M.notesFont, Brushes.Lime, -4, y - 7);
                        }
                    }

                    // The star sits left of left_x and is green only while stem play mode is on.
                    if (bi.HasStems)
                        g.DrawString("★", M.smallFont, IsStemPlayMode ? Brushes.Green : Brushes.Gray, 8, y + 2);

                    // The playing row gets an outline, a translucent fill and a ▶ mark. The cursor
                    // fill is drawn only when the cursor is on some other row.
                    if (i == browser.playing)
                    {
                        g.DrawRectangle(Pens.LightCyan, browser.left_x, y, browserPictureBox.Width - 1 - browser.left_x, browser.dy);
                        g.FillRectangle(b3, browser.left_x, y, browserPictureBox.Width - browser.left_x, browser.dy);
                        g.DrawString("▶", M.medFont, Brushes.White, 0, y);
                    }
                    else
                    {
                        if (i == browser.cursor)
                            g.FillRectangle(b3, browser.left_x, y, browserPictureBox.Width - browser.left_x, browser.dy);
                    }
                }
            }
            b3.Dispose();

            // Display album art image.
            if (!AlbumArtPanel.Visible)
            {
                if (browser.Picture != null)
                {
                    // The art fits inside the space under the last row, less a 4-pixel margin, and
                    // is skipped when that space is 32 pixels or less either way, and also while
                    // the separate album art panel is visible.
                    int margin = 4;
                    int height = browserPictureBox.Height - y - 2 * margin;
                    int width = browserPictureBox.Width - margin;
                    if (height > 32 && width > 32)
                    {
                        double aspect = (double)browser.Picture.Width / browser.Picture.Height;
                        double aspect2 = (double)width / height;
                        int w, h, x1, y1;
                        // A picture wider than the space fills its width, left-aligned at the
                        // margin. Otherwise it fills the height and is centred. For example, a
                        // square picture in a space 296 wide and 200 high is drawn 200 by 200 at x
                        // = 48. Either way it sits against the bottom margin.
                        if (aspect > aspect2)
                        {
                            w = width;
                            h = (int)(width / aspect);
                            x1 = margin;
                            y1 = browserPictureBox.Height - h - margin;
                        }
                        else
                        {
                            w = (int)(height * aspect);
                            h = height;
                            x1 = (width - w) / 2;
                            y1 = browserPictureBox.Height - h - margin;
                        }
                        e.Graphics.DrawImage(browser.Picture, x1, y1, w, h);
                    }
                }
            }

            // ALWAYS
            // show scroll bar
            updateBrowserScrollWheelPot();
        }
        private void updateBrowserScrollWheelPot()
        {
            // n is the largest Top value. The pot reads 1 at the top and 0 at the bottom. For
            // example, 120 items and 20 rows give n = 100, and Top 25 gives 0.75. A list that fits
            // on one page leaves the pot unchanged.
            int n = BItems.Count - browser.displayItems;
            if (n <= 0) return;
            double v = 1.0 - (double)browser.Top / n;
            browserScroll_wheelPot.Value = v;
        }
        private void broserScroll_wheelPot_ValueChanged(object sender, System.EventArgs e)
        {
            int n = BItems.Count - browser.displayItems;
            if (n <= 0) return;
            // This is the inverse of updateBrowserScrollWheelPot: 0.75 with n = 100 gives Top 25.
            // Refresh repaints at once rather than waiting for an invalidate.
            browser.Top = (int)(n * (1.0 - browserScroll_wheelPot.Value));
            browserPictureBox.Refresh();
        }

        // Play the file at the cursor, or the playing file when the cursor is on a folder.
        bool playCursorFile()
        {
            // Returns true only when playback of a file was started.
            if (BItems.Count == 0)
                return false;

            if (browser.cursor >= BItems.Count || browser.cursor < 0)
                return false;

            BItem bi = BItems[browser.cursor];
            if (!bi.IsDir)
            {
                browser.playing = browser.cursor;
                browserPictureBox.Invalidate();
                StartPlaying(bi.Path, true, true);
                return true;
            }
            else
            {
                // With the cursor on a folder, the playing row is restarted instead, and the
                // cursor moves onto it.
                if (browser.playing == -1)
                    return false;
            }

            bi = BItems[browser.playing];
            if (!bi.IsDir)
            {
                browser.cursor = browser.playing;
                browserPictureBox.Invalidate();
                StartPlaying(bi.Path, true, true);
                return true;
            }
            return false;
        }

        // Sorting BItems by SortMode method.
        private void setSortMode(SortModes s)
        {
            SortMode = s;
            // The cursor and playing items are remembered by reference so that their new indexes
            // can be found after sorting. Both indexes must be -1 or within BItems.
            BItem cursor = browser.cursor == -1 ? null : BItems[browser.cursor];
            BItem playing = browser.playing == -1 ? null : BItems[browser.playing];
            Sort();
            // The cursor keeps its offset from the top row. For example, cursor 30 with Top 25
            // gives an offset of 5, and if the item moves to 70, Top becomes 65.
            int i = browser.cursor - browser.Top;
            int c = BItems.IndexOf(cursor);
            int p = BItems.IndexOf(playing);
            // With no cursor item, or one that has gone from the list, the cursor goes to the
            // first row.
            if (c == -1) c = 0;
            // Playing stays -1 when nothing was playing. That index then reaches SetScroll below
            // and scrolls the list to the top.
            if (p == -1 && playing != null) p = 0;
            browser.Top = c - i;
            if (browser.Top < 0)
                browser.Top = 0;
            browser.cursor = c;
            browser.playing = p;
            browserPictureBox.Invalidate();
            // The final scroll brings the playing item into view, or the top of the list when
            // nothing plays, which takes precedence over keeping the cursor's row.
            SetScroll(p);
        }
    }
}
