/*
 * Works with Excel through late-bound COM and places images on the clipboard. ioImgDeXls starts
 * Excel, opens a workbook and copies the used range of its first sheet to the clipboard. It then
 * reads the clipboard image and converts it to a System.Drawing Bitmap through BitmapFromSource.
 * PutEnhMetafileOnClipboard places a copy of a GDI+ metafile on the clipboard as an enhanced
 * metafile, using the user32 and gdi32 calls declared here. ivblnXlsInstalado caches whether the
 * Excel ProgID resolves.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Drawing;
using System.Data.OleDb;
using System.Drawing.Imaging;
using System.Windows.Media;
using System.Windows;
using System.Reflection.Emit;
using System.Windows.Media.Imaging;

namespace Selriro.MileVex.UiBr
{
    public static class AuxXls
    {
        [DllImport("user32.dll")]
        static extern bool OpenClipboard(IntPtr hWndNewOwner);
        [DllImport("user32.dll")]
        static extern bool EmptyClipboard();
        [DllImport("user32.dll")]
        static extern IntPtr SetClipboardData(uint uFormat, IntPtr hMem);
        [DllImport("user32.dll")]
        static extern bool CloseClipboard();
        [DllImport("gdi32.dll")]
        static extern IntPtr CopyEnhMetaFile(IntPtr hemfSrc, IntPtr hNULL);
        [DllImport("gdi32.dll")]
        static extern bool DeleteEnhMetaFile(IntPtr hemf);

        /// <summary>
        /// Null until the first read of ivblnXlsInstalado, after which it holds that result for the
        /// rest of the process.
        /// </summary>
        static bool? sivblnXlsInstalado;
        public static bool ivblnXlsInstalado { get {
                if (!sivblnXlsInstalado.HasValue)
                {
                    try
                    {
                        // Passing true makes a missing ProgID raise an exception, which the catch
                        // turns into false. Excel itself is not started.
                        Type typeExcel = Type.GetTypeFromProgID("Excel.Application", true);

                        sivblnXlsInstalado = true;
                    }
                    catch (Exception)
                    {
                        sivblnXlsInstalado = false;
                    }
                }
                return sivblnXlsInstalado.Value;
            } }

        /// <summary>
        /// Encodes the WPF bitmap as BMP in memory and decodes it with GDI+. It then draws the
        /// image onto a new Bitmap of the same size. GDI+ needs the source stream of a stream-built
        /// Bitmap to stay open, so the copy is what lets the result outlive the stream disposed at
        /// the end of the using block.
        /// </summary>
        static Bitmap BitmapFromSource(BitmapSource bitmapsource)
        {
            Bitmap zzBmp;
            using (System.IO.MemoryStream outStream = new System.IO.MemoryStream())
            {
                BitmapEncoder enc = new System.Windows.Media.Imaging.BmpBitmapEncoder();
                enc.Frames.Add(BitmapFrame.Create(bitmapsource));
                enc.Save(outStream);
                zzBmp = new System.Drawing.Bitmap(outStream);

                Bitmap bitmap = new Bitmap(zzBmp.Width, zzBmp.Height);
                Graphics zzGraphics = Graphics.FromImage(bitmap);
                zzGraphics.DrawImage(zzBmp, new Rectangle(0, 0, bitmap.Width, bitmap.Height), 0, 0, zzBmp.Width, zzBmp.Height, GraphicsUnit.Pixel);
                zzBmp.Dispose();
                zzBmp = bitmap;
            }

            return zzBmp;
        }

        public static Image ioImgDeXls(string vivnomXlsFile)
        {
            // Every Excel member is reached through InvokeMember on the runtime COM type, so no
            // Office interop assembly is referenced.
            object xlsApp = Activator.CreateInstance(Type.GetTypeFromProgID("Excel.Application"));

            // Each COM object has its own variable so that every one obtained before a failure can
            // still be released.
            object xlsWorkbooks = null, xlsWorkbook = null, xlsWorksheets = null, xlsWorksheet = null, xlsUsedRange = null;
            try
            {
                xlsWorkbooks = xlsApp.GetType().InvokeMember("Workbooks", BindingFlags.GetProperty,
                            null, xlsApp, null);
                Thread.Sleep(10);
                xlsWorkbook = xlsWorkbooks.GetType().InvokeMember("Open", BindingFlags.InvokeMethod,
                            null, xlsWorkbooks, new object[] { vivnomXlsFile });
                Thread.Sleep(10);
                xlsWorksheets = xlsWorkbook.GetType().InvokeMember("Sheets", BindingFlags.GetProperty,
                            null, xlsApp, null);
                Thread.Sleep(10);

                // Item 1 is the first sheet; the COM collection index starts at 1.
                xlsWorksheet = xlsWorksheets.GetType().InvokeMember("Item", BindingFlags.GetProperty,
                            null, xlsWorksheets, new object[] { 1 });
                Thread.Sleep(10);

                xlsUsedRange = xlsWorksheet.GetType().InvokeMember("UsedRange", BindingFlags.GetProperty,
                            null, xlsWorksheet, null);
            }
            catch
            {
                // When opening fails, the workbook is closed without saving, Excel is quit and
                // each reference obtained is released before the exception is rethrown.
                // xlsUsedRange is never set here, because its assignment is the last step.
                if (xlsWorkbook != null)
                    xlsWorkbook.GetType().InvokeMember("Close", BindingFlags.InvokeMethod,
                    null, xlsWorkbook, new object[] { false });
                xlsApp.GetType().InvokeMember("Quit", BindingFlags.InvokeMethod,
                null, xlsApp, null);
                if (xlsWorksheet != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(xlsWorksheet);
                if (xlsWorksheets != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(xlsWorksheets);
                if (xlsWorkbook != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(xlsWorkbook);
                if (xlsWorkbooks != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(xlsWorkbooks);
                System.Runtime.InteropServices.Marshal.ReleaseComObject(xlsApp);
                throw;
            }

            // A 1x1 black-and-white placeholder, returned when no image can be read from the
            // clipboard.
            BitmapSource bmp = BitmapSource.Create(1, 1, 1, 1, PixelFormats.BlackWhite, null, new byte[] { 0 }, 1);

            try
            {
                Thread.Sleep(50);


                xlsUsedRange.GetType().InvokeMember("Copy", BindingFlags.GetProperty,
                        null, xlsUsedRange, null);

                int i = 0;
                // Reads the clipboard up to 10 times, 10 ms apart, retrying only when GetImage
                // throws. A null result ends the loop at once and keeps the placeholder.
                while (i < 10)
                {
                    try
                    {
                        bmp = Clipboard.GetImage() ?? bmp;
                        break;
                    }
                    catch
                    {
                    }
                    Thread.Sleep(10);
                    i++;
                }
            }
            catch (Exception zex)
            {
                System.Windows.Forms.MessageBox.Show("II: " + zex.ToString());
            }
            finally
            {
                // Clears the clipboard whether or not an image was read, so the copied range is
                // not left there. The workbook is then closed without saving and Excel is quit.
                Clipboard.Clear();
                if (xlsWorkbook != null)
                {
                    xlsWorkbook.GetType().InvokeMember("Close", BindingFlags.InvokeMethod,
                    null, xlsWorkbook, new object[] { false });
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(xlsWorkbook);
                }
              
                if (xlsApp != null)
                {
                    xlsApp.GetType().InvokeMember("Quit", BindingFlags.InvokeMethod,
                    null, xlsApp, null);
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(xlsApp);
                }
                if (xlsWorkbooks != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(xlsWorkbooks);
                if (xlsWorkbook != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(xlsWorkbook);
                if (xlsWorksheets != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(xlsWorksheets);
                if (xlsWorksheet != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(xlsWorksheet);
                if (xlsUsedRange != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(xlsUsedRange);
            }
            // Converted so that callers receive a System.Drawing.Image rather than a WPF
            // BitmapSource.
            return BitmapFromSource(bmp);
        }

        public static Boolean PutEnhMetafileOnClipboard(IntPtr hWnd, System.Drawing.Imaging.Metafile mf)
        {
            bool bResult = false;
            IntPtr hEMF, hEMF2;
            hEMF = mf.GetHenhmetafile(); // invalidates mf
            if (!hEMF.Equals(new IntPtr(0)))
            {
                // Once SetClipboardData succeeds, the clipboard owns the handle passed to it, so
                // the call is given a copy while the original is deleted below.
                hEMF2 = CopyEnhMetaFile(hEMF, new IntPtr(0));
                if (!hEMF2.Equals(new IntPtr(0)))
                {
                    // hWnd becomes the clipboard owner. If opening or emptying the clipboard
                    // fails, nothing is set and the result stays false.
                    if (OpenClipboard(hWnd))
                    {
                        if (EmptyClipboard())
                        {
                            IntPtr hRes = SetClipboardData(14 /*CF_ENHMETAFILE*/, hEMF2);
                            // SetClipboardData returns the handle it stored, so success is judged
                            // by comparing that handle with the copy.
                            bResult = hRes.Equals(hEMF2);
                            CloseClipboard();
                        }
                    }
                }
                DeleteEnhMetaFile(hEMF);
            }
            return bResult;
        }

    }
}
