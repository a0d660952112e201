using System;
using System.IO;
using System.Linq;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using System.Windows;
using System.Runtime.InteropServices;
using System.Drawing.Imaging;
using Selriro.ZalsaVik.Wpf;

namespace Selriro.ZalsaVik.Wpf
{
    /// <summary>
    /// Proporciona métodos auxiliares para cargar, guardar y convertir imágenes.
    /// </summary>
    public static class ImgAux
    {
        #region Declaración e inicialización de variables privadas
        // Cabeceras de archivo por formato de imagen
        private static readonly Guid GUID_ContainerFormatBmp  = new Guid (0x0af1d87e, 0xfcfe, 0x4188, 0xbd, 0xeb, 0xa7, 0x90, 0x64, 0x71, 0xcb, 0xe3); // Guid: {0AF1D87E-FCFE-4188-BDEB-A7906471CBE3}
        /// <summary>
        /// Each value must be the container-format GUID that BitmapEncoder.Create expects for the
        /// format named in the field, because that GUID alone decides which encoder is built.
        /// </summary>
        private static readonly Guid GUID_ContainerFormatIco  = new Guid (0xa3a860c4, 0x338f, 0x4c17, 0x91, 0x9a, 0xfb, 0xa4, 0xb5, 0x62, 0x8f, 0x21);
        private static readonly Guid GUID_ContainerFormatGif  = new Guid (0x1f8a5601, 0x7d4d, 0x4cbd, 0x9c, 0x82, 0x1b, 0xc8, 0xd4, 0xee, 0xb9, 0xa5);
        private static readonly Guid GUID_ContainerFormatJpeg = new Guid (0x19e4a5aa, 0x5662, 0x4fc5, 0xa0, 0xc0, 0x17, 0x58, 0x02, 0x8e, 0x10, 0x57);
        private static readonly Guid GUID_ContainerFormatPng  = new Guid (0x1b7cfaf4, 0x713f, 0x473c, 0xbb, 0xcd, 0x61, 0x37, 0x42, 0x5f, 0xae, 0xaf); // Guid: {1B7CFAF4-713F-473C-BBCD-6137425FAEAF}
        private static readonly Guid GUID_ContainerFormatTiff = new Guid (0x163bcc30, 0xe2e9, 0x4f0b, 0x96, 0x1d, 0xa3, 0xe9, 0xfd, 0xb7, 0x88, 0xa3);
        private static readonly Guid GUID_ContainerFormatWmp  = new Guid (0x57a37caa, 0x367a, 0x4540, 0x91, 0x6b, 0xf1, 0x83, 0xc5, 0x09, 0x3a, 0x4b);
        #endregion


        #region Métodos privados
        /// <summary>
        /// Obtiene la cabecera del archivo correspondiente a un formato de imagen.
        /// </summary>
        /// <param name="WpfImageFormat">Formato de imagen de la cabecera que se desa obtener.</param>
        /// <returns>Cabecera del archivo</returns>
        private static Guid GetContainerFormat (WpfImageFormat WpfImageFormat)
        {
            // Returns Guid.Empty for values outside the listed formats. Save never gets here with
            // such a value, because it checks the range first.
            switch (WpfImageFormat)
            {
                case WpfImageFormat.Bmp  : return GUID_ContainerFormatBmp ;
                case WpfImageFormat.Ico  : return GUID_ContainerFormatIco ;
                case WpfImageFormat.Gif  : return GUID_ContainerFormatGif ;
                case WpfImageFormat.Jpeg : return GUID_ContainerFormatJpeg;
                case WpfImageFormat.Png  : return GUID_ContainerFormatPng ;
                case WpfImageFormat.Tiff : return GUID_ContainerFormatTiff;
                case WpfImageFormat.Wmp  : return GUID_ContainerFormatWmp ;
                // Only reachable by a direct call with an unlisted value, since Save rejects
                // anything outside Bmp..Wmp.
                default                  : return Guid.Empty              ;
            }
        }
        #endregion


        #region Métodos públicos de extensión
        /// <summary>
        /// Guarda la imagen, en su estado actual, en un stream, precisamente en el que se especifica en
        /// el parámetro stream, cambiando al formato de imagen especificado en el parámetro WpfImageFormat.
        /// </summary>
        /// <param name="bitmap">Imagen que se desea guardar, en su estado actual, en un stream.</param>
        /// <param name="stream">Stream en el que se desea guardar la imagen.</param>
        /// <param name="WpfImageFormat">Formato en el que se desea guardar la imagen.</param>
        public static void Save (this BitmapSource bitmap, Stream stream, WpfImageFormat WpfImageFormat)
        {
            // Comprobar el parámetro WpfImageFormat
            if ((int)WpfImageFormat > (int)WpfImageFormat.Wmp  ||
                (int)WpfImageFormat < (int)WpfImageFormat.Bmp) { throw new ArgumentOutOfRangeException ("WpfImageFormat"); }

            // Crear la imagen en el nuevo formato
            BitmapEncoder bitmapEncoder = BitmapEncoder.Create (GetContainerFormat (WpfImageFormat));
            // The check treats Bmp as the lowest and Wmp as the highest enum value with every
            // format in between. A new format added outside that range is rejected before it
            // reaches the encoder.
            if (bitmapEncoder != null)
            {
                // Guardar la imagen en un stream
                bitmapEncoder.Frames.Add (BitmapFrame.Create (bitmap));
                // Writes only this one frame at the stream's current position. The stream is
                // neither rewound nor closed, so it stays owned by the caller.
                bitmapEncoder.Save       (stream);
            }
        }
        #endregion


        #region Métodos públicos
        /// <summary>
        /// Carga una imagen desde un stream.
        /// </summary>
        /// <param name="stream">Stream que contiene la imagen.</param>
        /// <returns>Imagen.</returns>
        public static BitmapSource Load (Stream stream)
        {
            // Crear un descodificador de imagen
            BitmapDecoder bitmapDecoder = BitmapDecoder.Create (stream, BitmapCreateOptions.None, BitmapCacheOption.Default);
            // Only Frames[0] is kept, so later frames of a multi-frame GIF or TIFF are dropped.
            // The PNG round trip copies the pixels out of the caller's stream, so the result does
            // not read from that stream afterwards.
            if (bitmapDecoder != null)
            {
                // Crear un codificador de formato .png
                PngBitmapEncoder      pngBitmapEncoder  = new PngBitmapEncoder ();
                MemoryStream          memoryStream      = new MemoryStream    ();
                BitmapImage           bitmapImage       = new BitmapImage     ();

                // Copiar en el stream la imagen del descodificador en formato .png
                pngBitmapEncoder.Frames.Add (BitmapFrame.Create ((BitmapSource)(bitmapDecoder.Frames[0])));
                pngBitmapEncoder.Save       (memoryStream);

                // Cargar el stream en la imagen
                // El "stream" no se cierra debido a que la imagen sí necesita acceder a él, por eso se crea uno
                //  nuevo con los contenidos del "stream" original.
                bitmapImage.BeginInit ();
                bitmapImage.StreamSource = new MemoryStream (memoryStream.ToArray ());
                bitmapImage.EndInit ();
                // ToArray has already copied the bytes into the image's own stream, so closing
                // this buffer does not affect the returned image.
                memoryStream.Close  ();

                return bitmapImage;
            }
            // Reached only when BitmapDecoder.Create returns null.
            return null;
        }

        /// <summary>
        /// Convierte una imagen a un array de bytes.
        /// </summary>
        /// <param name="imageToConvert">Imagen a convertir.</param>
        /// <param name="formatOfImage">Formato de la imagen que se consigue en el array de bytes.</param>
        /// <returns>Array de bytes que representa a la imagen deseada.</returns>
        public static byte[] ConvertImageToByteArray (BitmapSource imageToConvert, WpfImageFormat formatOfImage)
        {
            // Exceptions pass through unchanged. These include the ArgumentOutOfRangeException
            // Save throws for a format outside Bmp..Wmp.
            try
            {
                using (MemoryStream memoryStream = new MemoryStream ())
                {
                    Save (imageToConvert, memoryStream, formatOfImage);
                    // ToArray returns the whole buffer whatever the stream position is after Save.
                    return memoryStream.ToArray ();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Obtiene la imagen correspondiente a la ruta indicada.
        /// </summary>
        /// <param name="vivstrUriImg">Ruta del fichero de imagen.</param>
        /// <returns>Imagen</returns>
        public static BitmapSource ioImgFromUri(string vivstrUriImg)
        {
            // A null schema makes the overload use the shared ColorSchema.Instancia.
            return ioImgFromUri(vivstrUriImg, null);
        }
        
        /// <summary>
        /// Obtiene la imagen correspondiente a la ruta indicada.
        /// </summary>
        /// <param name="vivstrUriImg">Ruta del fichero de imagen.</param>
        /// <param name="vivcodSchema">Esquema a seguir en la imagen.</param>
        /// <returns>Imagen</returns>
        public static BitmapSource ioImgFromUri(string vivstrUriImg, string vivcodSchema)
        {
            // ".." marks a themed image name. Every occurrence is replaced, for example
            // "icon..png" becomes "icon.w.png" when ivblnBlancoContrastaConFondo is true and
            // "icon.b.png" otherwise.
            if (vivstrUriImg.Contains(".."))
            {
                bool lblnFondoOscuro = false;
                if (vivcodSchema == null)
                {   // Se obtiene de la instancia sin crearse XD
                    lblnFondoOscuro = ColorSchema.Instancia.ivblnBlancoContrastaConFondo;
                }
                else
                {   // Se obtiene de la instancia creada
                    lblnFondoOscuro = new ColorSchema(vivcodSchema).ivblnBlancoContrastaConFondo;
                }
                return new BitmapImage(new Uri(vivstrUriImg.Replace("..", lblnFondoOscuro ? ".w." : ".b.")));
            }
            else
            {
                // new Uri(string) needs an absolute URI, such as a pack or file URI. A relative
                // path throws UriFormatException.
                return new BitmapImage(new Uri(vivstrUriImg));
            }
        }

        /// <summary>
        /// Obtiene una imagen de windows.forms a partir de una imagen WPF.
        /// </summary>
        /// <param name="vioImg">Imagen WPF a convertir</param>
        /// <returns>Imagen convertida en el objeto del framework de windows.forms</returns>
        public static System.Drawing.Bitmap ioWinFormsBitmapFromImage(BitmapSource vioImg)
        {
            int width = vioImg.PixelWidth;
            int height = vioImg.PixelHeight;
            // Converts the source to Bgra32, 4 bytes per pixel, and copies them verbatim. The bytes land in
            // Format32bppArgb, whose in-memory order is B,G,R,A, the same as Bgra32.
            // Example: 100 px wide gives a stride of 400 and a buffer of 400 × height
            // bytes.
            int stride = width * 4; //Making stide as 32bbp.

            byte[] bits = new byte[height * stride];
            new FormatConvertedBitmap(vioImg, PixelFormats.Bgra32, null, 0).CopyPixels(bits, stride, 0);
            System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            BitmapData bmpDat = bmp.LockBits(new System.Drawing.Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.WriteOnly, bmp.PixelFormat);
            // A single block copy is valid because a 32 bpp GDI+ row is exactly width × 4 bytes,
            // so bmpDat.Stride equals the stride used above.
            Marshal.Copy(bits, 0, bmpDat.Scan0, bits.Length);
            // Bits must be unlocked before the bitmap is used. The caller owns the returned Bitmap
            // and must dispose it.
            bmp.UnlockBits(bmpDat);
            return bmp;
        }
        #endregion
    }
}
