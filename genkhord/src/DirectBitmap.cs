/*
 * Wraps a pinned int array as the pixel memory of a GDI+ 32bpp premultiplied ARGB Bitmap, so
 * whatever is written to Bits appears in Bitmap the next time it is drawn. Each pixel is one
 * packed 0xAARRGGBB int, addressed row-major as x + y * Width. The drawing helpers write straight
 * into that array, and most of them do no bounds checks of their own. The gradient rectangle
 * methods read from two static colour tables that SetupGraduation fills, so it must run before any
 * of them is called. Dispose releases the Bitmap and then the pin.
 */
using genkhord.Properties;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Runtime.InteropServices;

namespace genkhord
{
    public class DirectBitmap : IDisposable
    {
        public Bitmap Bitmap { get; private set; }
        /// <summary>
        /// One int per pixel with a row stride of Width. Bitmap points at this array's memory, so
        /// it is never reallocated.
        /// </summary>
        public int[] Bits { get; private set; }
        public bool Disposed { get; private set; }
        public int Height { get; private set; }
        public int Width { get; private set; }

        /// <summary>
        /// Keeps Bits pinned so the address handed to Bitmap stays valid until Dispose frees it.
        /// </summary>
        protected GCHandle BitsHandle { get; private set; }

        public DirectBitmap(int width, int height)
        {
            // Only zero sizes are replaced, giving a default of 128x16.
            if (width == 0) width = 128;
            if (height == 0) height = 16;
            Width = width;
            Height = height;
            Bits = new int[width * height];
            BitsHandle = GCHandle.Alloc(Bits, GCHandleType.Pinned);
            // The stride is width * 4 bytes because each pixel is one 4-byte int.
            Bitmap = new Bitmap(width, height, width * 4, PixelFormat.Format32bppPArgb, BitsHandle.AddrOfPinnedObject());
        }

        public void SetPixel(int x, int y, Color color)
        {
            // There is no bounds check: an x past Width lands in the next row, and an index
            // outside the array throws IndexOutOfRangeException.
            int index = x + (y * Width);
            int col = color.ToArgb();
            Bits[index] = col;
        }

        public void SetPixel(int x, int y, uint color)
        {
            int index = x + (y * Width);
            // The uint is reinterpreted bit for bit in the default unchecked context, so
            // 0xFF000000 is stored as a negative int.
            Bits[index] = (int)color;
        }
        public void SetPixelClamp(int x, int y, uint color)
        {
            var index = x + (y * Width);
            // Only the flat index is tested, so an x past Width still wraps into the next row.
            // Only writes that fall outside the whole array are dropped.
            if (index < 0 || index >= Bits.Length)
                return;
            Bits[index] = (int)color;
        }

        // 'or' variants
        public void SetPixelOr(int x, int y, uint color)
        {
            int index = x + (y * Width);
            // The OR can only set bits. For example, 0xFF000010 | 0x00000001 gives 0xFF000011.
            Bits[index] |= (int)color;
        }

        public void SetPixelOrClamp(int x, int y, uint color)
        {
            var index = x + (y * Width);
            if (index < 0 || index >= Bits.Length)
                return;
            Bits[index] |= (int)color;
        }

        public void SetPixelAdd(int x, int y, Color color)
        {
            int index = x + (y * Width);
            int col = Bits[index];
            // Unpacks the existing RGB, adds color's channels with saturation at 255, and forces
            // alpha to 255; color.A is ignored. For example, R 200 + 100 gives 255.
            int R = (col >> 16) & 0x00ff;
            int G = (col >> 8) & 0x00ff;
            int B = (col >> 0) & 0x00ff;
            int A = 255;
            R = Math.Min(R + color.R, 255);
            G = Math.Min(G + color.G, 255);
            B = Math.Min(B + color.B, 255);

            int C = (R << 16) | (G << 8) | B | (A << 24);

            Bits[index] = C;
        }

        public void SetHLine(int x, int y, int len, Color color)
        {
            // Writes len consecutive ints, so a run that passes the row end continues at the start
            // of the next row.
            int index = x + (y * Width);
            int col = color.ToArgb();
            for (int i = 0; i < len; i++)
            {
                Bits[index++] = col;
            }
        }

        public void SetVLine(int x, int y0, int y1, Color color)
        {
            int col = color.ToArgb();
            // Both ends are inclusive and their order does not matter. When y0 == y1, the else
            // branch writes a single pixel.
            if (y0 < y1)
            {
                for (var y = y0; y <= y1; y++)
                {
                    int index = x + y * Width;
                    Bits[index] = col;
                }
            }
            else
            {
                for (var y = y1; y <= y0; y++)
                {
                    int index = x + y * Width;
                    Bits[index] = col;
                }
            }

        }

        public void FillRectangle(int x, int y, int dx, int dy, uint color)
        {
            // The rectangle is rejected when x + dx reaches Width or x is negative; y is not
            // checked.
            if (x + dx >= Width) return;
            if (x < 0) return;
            int index = x + (y * Width);
            int col = (int)color;

            for (int yi = 0; yi < dy; yi++)
            {
                for (int xi = 0; xi < dx; xi++)
                {
                    Bits[index + xi] = col;
                }
                index += Width; // Move to the next row
            }
        }

        public void SetRectangle(int x, int y, int dx, int dy, uint color)
        {
            if (x + dx >= Width) return;
            if (x < 0) return;
            int index = x + (y * Width);
            int col = (int)color;

            for (int yi = 0; yi < dy; yi++)
            {
                // Only even column offsets are written, giving stripes with a gap column between
                // them. For example, dx = 5 fills x, x+2 and x+4.
                for (int xi = 0; xi < dx; xi += 2)
                {
                    Bits[index + xi] = col;
                }
                index += Width; // Move to the next row
            }
        }

        /// <summary>
        /// Colours are picked by the offset xi from x, not by the absolute column, so every row
        /// starts the gradient at its left edge. The table has 800 entries.
        /// </summary>
        public void SetRectangleGrad(int x, int y, int dx, int dy, int step = 2)
        {
            if (x + dx >= Width) return;
            int index = x + (y * Width);
            for (int yi = 0; yi < dy; yi++)
            {
                for (int xi = 0; xi < dx; xi += step)
                {
                    Bits[index + xi] = gradcolors[xi];
                }
                index += Width; // Move to the next row
            }
        }
        /// <summary>
        /// Even offsets up to and including dx2 take the darkened table; offsets after dx2 take the
        /// normal one.
        /// </summary>
        public void SetRectangleGrad2(int x, int y, int dx, int dx2, int dy)
        {
            if (x + dx >= Width) return;
            if (x + dx2 >= Width) return;

            int index = x + (y * Width);
            
            for (int yi = 0; yi < dy; yi++)
            {
                for (int xi = 0; xi < dx; xi += 2)
                {
                    if (xi <= dx2)
                    {
                        Bits[index + xi] = gradcolors_dark[xi];
                    }
                    else
                    {
                        Bits[index + xi] = gradcolors[xi];
                    }
                }

                index += Width; // Move to the next row
            }
        }

        /// <summary>
        /// Works one column pair at a time, row by row. The first column is darkened where (xi -
        /// 40) % 60 == 0 (xi = 40, 100, 160, ...). From xi &gt;= dx2 - 1 on, the second column is
        /// black; before that it repeats the gradient.
        /// </summary>
        public void SetRectangleGrad3(int x, int y, int dx, int dx2, int dy)
        {
            if (x + dx >= Width) return;
            if (x + dx2 >= Width) return;

            uint black = 0xFF000000;
            for (int xi = 0; xi < dx; xi += 2)
            {
                int index = x + (y * Width);
                int col = (xi - 40) % 60 == 0 ? gradcolors_dark[xi] : gradcolors[xi];
                if (xi >= dx2 - 1)
                {
                    for (int yi = 0; yi < dy; yi++)
                    {
                        Bits[index + xi] = col;
                        Bits[index + xi + 1] = (int)black;
                        index += Width; // Move to the next row
                    }
                }
                else
                {
                    for (int yi = 0; yi < dy; yi++)
                    {
                        Bits[index + xi] = col;
                        Bits[index + xi + 1] = gradcolors[xi];
                        index += Width; // Move to the next row
                    }
                }
            }
        }

        /// <summary>
        /// Static tables shared by every instance; they stay null until SetupGraduation runs.
        /// </summary>
        private static int[] gradcolors;
        private static int[] gradcolors_dark;

        public static void SetupGraduation()
        {
            // Gives 800 entries, where the first 400 span the full width of the grad image and the
            // rest clamp to its last pixel. With a 100-pixel image, i = 200 samples pixel 50, and
            // i = 400 gives 100, which is clamped to 99.
            int distance = 400;
            gradcolors = new int[distance * 2];
            for (int i = 0; i < gradcolors.Length; i++)
            {
                int notenum = (int)(Resources.grad.Width * ((double)i / distance));
                if (notenum >= Resources.grad.Width)
                    notenum = Resources.grad.Width - 1;
                var col = Resources.grad.GetPixel(notenum, 0);
                gradcolors[i] = col.ToArgb();
            }

            gradcolors_dark = new int[distance * 2];
            for (int i = 0; i < gradcolors_dark.Length; i++)
            {
                int notenum = (int)(Resources.grad.Width * ((double)i / distance));
                if (notenum >= Resources.grad.Width)
                    notenum = Resources.grad.Width - 1;
                var col = Resources.grad.GetPixel(notenum, 0);
                // Each channel is scaled to 80% with integer division, so 200 becomes 160. This
                // FromArgb overload sets alpha to 255.
                col = Color.FromArgb(col.R * 8 / 10, col.G * 8 / 10, col.B * 8 / 10);
                gradcolors_dark[i] = col.ToArgb();
            }
        }


        /// <summary>
        /// No bounds check, the same as SetPixel.
        /// </summary>
        public Color GetPixel(int x, int y)
        {
            int index = x + (y * Width);
            int col = Bits[index];
            Color result = Color.FromArgb(col);

            return result;
        }


        public void Scroll()
        {
            // Shifts every row up by one. Array.Copy handles the overlapping ranges, and the last
            // row keeps its old contents for the caller to redraw.
            Array.Copy(Bits, Width, Bits, 0, Width*(Height - 1));
        }

        public void Clear()
        {
            // Zero is transparent black (alpha 0).
            Array.Clear(Bits, 0, Width * Height);
        }

        public void Fill(Color col)
        {
            var ic = col.ToArgb();
            for (var i=0; i<Bits.Length;i++)
            {
                Bits[i] = ic;
            }
        }

        public void Dispose()
        {
            // The flag makes a second call do nothing. The Bitmap is disposed before the pin is
            // freed, so it no longer uses the memory once that memory can move.
            if (Disposed) return;
            Disposed = true;
            Bitmap.Dispose();
            BitsHandle.Free();
        }
    }
}
