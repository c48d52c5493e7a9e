/*
 * Builds a Windows cursor from a boolean pixel mask by calling the Win32 CreateCursor API
 * directly. The marked pixels invert whatever is under them, and every other pixel leaves the
 * screen unchanged. CreateInversingCursor packs the mask into monochrome AND and XOR planes and
 * wraps the native handle in a WinForms Cursor. DisposeCursor releases both the wrapper and the
 * native cursor when the caller is done.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace MapEditor
{
    internal class CustomCursor
    {
        [DllImport("user32.dll")]
        private static extern IntPtr CreateCursor(IntPtr hInst, int xHotSpot, int yHotSpot, int nWidth, int nHeight, byte[] pvANDPlane, byte[] pvXORPlane);

        [DllImport("user32.dll")]
        private static extern bool DestroyCursor(IntPtr hCursor);

        [DllImport("kernel32.dll")]
        private static extern IntPtr GetModuleHandle(IntPtr lpModuleName);

        public static Cursor CreateInversingCursor(bool[,] mask, int width, int height)
        {
            // Row width in bits is rounded up to a multiple of 16 so rows are word aligned, and
            // fullHeight is rounded the same way. Example: width 20 gives pitch 32, so each row
            // takes 4 bytes.
            int pitch = ((int)Math.Ceiling(width / 16.0f)) * 16;
            int fullHeight = ((int)Math.Ceiling(height / 16.0f)) * 16;
            byte[] andmask = new byte[pitch / 8 * fullHeight];    //width of mask / 8, height of mask
            byte[] xormask = new byte[andmask.Length];            //width of mask / 8, height of mask

            for (int andMaskPos = 0; andMaskPos < andmask.Length; andMaskPos++)
            {
                // An AND bit of 1 keeps the screen pixel: with XOR bit 0 the pixel stays as it is,
                // and with XOR bit 1 it is inverted. So only the XOR plane decides which pixels
                // show.
                andmask[andMaskPos] = 0xFF;
            }

            int xorMaskPos = 0;

            for (int y = 0; y < height; y++)
            {
                // Each row starts at byte offset y * pitch / 8. Padding bytes and the rows from
                // height to fullHeight stay zero, so they are transparent.
                xorMaskPos = y * pitch / 8;

                for (int x = 0; x < width; x += 8)
                {
                    // Packs eight pixels into one byte with the leftmost pixel in the high bit.
                    // The bounds checks zero the bits past width in a row's last byte.
                    xormask[xorMaskPos] =
                            (byte)(
                            ((x < width) && mask[x, y] ? 0x80 : 0) |
                            ((x + 1 < width) && mask[x + 1, y] ? 0x40 : 0) |
                            ((x + 2 < width) && mask[x + 2, y] ? 0x20 : 0) |
                            ((x + 3 < width) && mask[x + 3, y] ? 0x10 : 0) |
                            ((x + 4 < width) && mask[x + 4, y] ? 0x08 : 0) |
                            ((x + 5 < width) && mask[x + 5, y] ? 0x04 : 0) |
                            ((x + 6 < width) && mask[x + 6, y] ? 0x02 : 0) |
                            ((x + 7 < width) && mask[x + 7, y] ? 0x01 : 0));

                    xorMaskPos++;
                }
            }

            // The hotspot is the centre of the unpadded area, while the plane buffers are sized by
            // pitch and fullHeight.
            IntPtr icon = CreateCursor(GetModuleHandle(IntPtr.Zero), width / 2, height / 2, pitch, fullHeight, andmask, xormask);
            return new Cursor(icon);
        }

        public static void DisposeCursor(Cursor cursor)
        {
            // The handle is read before Dispose so it is still at hand for the DestroyCursor call.
            IntPtr h = cursor.Handle;
            cursor.Dispose();
            DestroyCursor(h);
        }
    }
}
