using System.Drawing;
using System.Drawing.Imaging;

using System.IO;

using System.Windows.Media.Imaging;

namespace Selriro.ZalsaVik.Wpf.Converters
{
    public static class BitmapConversion
    {
        /// <summary>
        /// Converts a <see cref="BitmapSource"/> to a <see cref="System.Drawing.Bitmap"/>.
        /// </summary>
        /// <param name="bitmapsource">The BitmapSource to convert</param>
        /// <returns>A Drawing.Bitmap</returns>
        public static System.Drawing.Bitmap ToWinFormsBitmap(this BitmapSource bitmapsource) {
            // Goes through a BMP stream because System.Drawing cannot read a BitmapSource
            // directly.
            using (MemoryStream outStream = new MemoryStream()) {
                BitmapEncoder enc = new BmpBitmapEncoder();
                enc.Frames.Add(BitmapFrame.Create(bitmapsource));
                enc.Save(outStream);
                // A Bitmap built on a stream needs that stream while it lives, so it is copied
                // into one that does not before the stream is disposed.
                using (Bitmap bitmap = new System.Drawing.Bitmap(outStream)) {
                    return new Bitmap(bitmap);
                }
            }
        }

        /// <summary>
        /// Converts a <see cref="System.Drawing.Bitmap"/> to a <see cref="BitmapSource"/>.
        /// </summary>
        /// <param name="bitmap">The Bitmap to convert.</param>
        /// <returns>A BitmapSource</returns>
        public static BitmapSource ToWpfBitmap(this System.Drawing.Bitmap bitmap) {
            using (MemoryStream stream = new MemoryStream()) {
                bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Bmp);

                // Rewinds so the decoder reads the bitmap from the start.
                stream.Position = 0;
                BitmapImage result = new BitmapImage();
                result.BeginInit();
                // According to MSDN, "The default OnDemand cache option retains access to the stream until the image is needed."
                // Force the bitmap to load right now so we can dispose the stream.
                result.CacheOption = BitmapCacheOption.OnLoad;
                result.StreamSource = stream;
                result.EndInit();
                // Freezing makes the image read-only, so it can be shared with other threads.
                result.Freeze();
                return result;
            }
        }
    }
}
