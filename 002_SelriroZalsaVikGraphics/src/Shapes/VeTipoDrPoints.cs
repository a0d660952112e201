/*
 * Holds a fixed set of entries, each pairing an eTipoDrPoint value with a name and an image, and
 * looks them up by that value. The constructor adds one entry per value and loads each image from
 * a packed resource, converting it into a GDI+ bitmap. coVeTipoDrPoints builds a fresh collection,
 * images included, on every read. coEnumItems turns the entries into a number-to-name map the
 * first time it is read and reuses that map afterwards.
 */
using System;
using System.Collections.Generic;
using Selriro.MileVex.UiBr;
using System.Collections.ObjectModel;
using System.Drawing;

namespace Selriro.ZalsaVik.Graphics.Shapes
{
    public class VeTipoDrPoints : KeyedCollection<eTipoDrPoint, VeTipoDrPoint>, IVSelEnum
    {
        /// <summary>
        /// Decodes the resource with WPF, re-encodes it as BMP into a memory stream and loads that
        /// into GDI+. The result is copied into a second Bitmap because a Bitmap built from a
        /// stream needs the stream kept open, and this stream is disposed when the using block
        /// ends.
        /// </summary>
        public static System.Drawing.Bitmap BitmapSourceToBitmap2(string vivnomResource)
        {
            var bitmapImage = new System.Windows.Media.Imaging.BitmapImage();
            bitmapImage.BeginInit();
            // This loads the image as a pack resource from the FenteTro assembly's Resources
            // folder. A missing name fails when EndInit runs.
            bitmapImage.UriSource = new Uri("pack://application:,,,/FenteTro;component/Resources/" + vivnomResource);
            bitmapImage.EndInit();
            using (System.IO.MemoryStream outStream = new System.IO.MemoryStream())
            {
                System.Windows.Media.Imaging.BitmapEncoder enc = new System.Windows.Media.Imaging.BmpBitmapEncoder();
                enc.Frames.Add(System.Windows.Media.Imaging.BitmapFrame.Create(bitmapImage));
                enc.Save(outStream);
                System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(outStream);
                return new System.Drawing.Bitmap(bitmap);
            }
        }
        /// <summary>
        /// Each read constructs a new collection and reloads all nine images, so callers should
        /// keep the returned instance instead of reading the property repeatedly.
        /// </summary>
        public static VeTipoDrPoints coVeTipoDrPoints
        {
            get
            {
                return new VeTipoDrPoints();
            }
        }

        private Dictionary<short, string> mcoEnumItems = null;
        internal VeTipoDrPoints()
            : base()
        {
            // Keys come from each entry's enum value, so adding the same value twice throws an
            // ArgumentException.
            Add(new VeTipoDrPoint(FenteTro.DrPoint_Circulo, eTipoDrPoint.Circulo, BitmapSourceToBitmap2("eTipoDrPoint_Circulo16x16.png")));
            Add(new VeTipoDrPoint(FenteTro.DrPoint_Cruz, eTipoDrPoint.Cruz, BitmapSourceToBitmap2("eTipoDrPoint_Cruz16x16.png")));
            Add(new VeTipoDrPoint(FenteTro.DrPoint_Cruz45, eTipoDrPoint.Cruz45, BitmapSourceToBitmap2("eTipoDrPoint_Cruz4516x16.png")));
            Add(new VeTipoDrPoint(FenteTro.DrPoint_Cuadrado, eTipoDrPoint.Cuadrado, BitmapSourceToBitmap2("eTipoDrPoint_Cuadrado16x16.png")));
            Add(new VeTipoDrPoint(FenteTro.DrPoint_Rombo, eTipoDrPoint.Rombo, BitmapSourceToBitmap2("eTipoDrPoint_Rombo16x16.png")));
            Add(new VeTipoDrPoint(FenteTro.DrPoint_TrianguloHaciaAbajo, eTipoDrPoint.TrianguloHaciaAbajo, BitmapSourceToBitmap2("eTipoDrPoint_TriangAbajo16x16.png")));
            Add(new VeTipoDrPoint(FenteTro.DrPoint_TrianguloHaciaArriba, eTipoDrPoint.TrianguloHaciaArriba, BitmapSourceToBitmap2("eTipoDrPoint_TriangArriba16x16.png")));
            Add(new VeTipoDrPoint(FenteTro.DrPoint_TrianguloHaciaArribaYAbajo, eTipoDrPoint.TrianguloHaciaArribaYAbajo, BitmapSourceToBitmap2("eTipoDrPoint_TriangArribaAbajo16x16.png")));
            Add(new VeTipoDrPoint(FenteTro.DrPoint_Tilde, eTipoDrPoint.Tilde, BitmapSourceToBitmap2("eTipoDrPoint_Tilde16x16.png")));
        }

        /// <summary>
        /// Makes the enum value the lookup key, so this[eTipoDrPoint] finds an entry while
        /// this[int] still indexes by position.
        /// </summary>
        protected override eTipoDrPoint GetKeyForItem(VeTipoDrPoint item)
        {
            return item.ie;
        }

        public Dictionary<short, string> coEnumItems
        {
            get
            {
                // Built on first read and then cached, so entries added later do not appear. Each
                // key is the enum value cast to short.
                if (mcoEnumItems == null)
                {
                    mcoEnumItems = new Dictionary<short, string>();
                    for (int i = 0; i < Count; i++)
                    {
                        mcoEnumItems.Add((short)this[i].ie, this[i].ivnom);
                    }
                }
                return mcoEnumItems;
            }
        }
    }
    public class VeTipoDrPoint
    {
        /// <summary>
        /// Name, enum value and image are set once here and exposed only through getters.
        /// </summary>
        internal VeTipoDrPoint(string vivnom, eTipoDrPoint vie, System.Drawing.Image vioimg)
        {
            mivnom = vivnom;
            mie = vie;
            mioimg = vioimg;
        }
        private string mivnom;
        private eTipoDrPoint mie;
        private System.Drawing.Image mioimg;
        public string ivnom
        {
            get
            {
                return mivnom;
            }
        }
        public eTipoDrPoint ie
        {
            get
            {
                return mie;
            }
        }
        public System.Drawing.Image ioimg
        {
            get
            {
                return mioimg;
            }
        }
    }
}
