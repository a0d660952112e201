using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using Selriro.ZalsaVik.Fonts;

namespace Selriro.ZalsaVik.Wpf
{
    /// <summary>
    /// A named colour scheme: five main colours, the additional ones for series, and the font of
    /// the charts. Instancia is the scheme in use; ActSchema changes it and hands its colours to
    /// the WinForms ColorPattern. An unknown code takes the default scheme. No field is of a WPF
    /// type, so WinForms code that reads ieFontFamily also loads where WPF doesn't.
    /// </summary>
    public class ColorSchema
    {
        private const string COD_DEFAULT = "Light";
        // Per code: 01 main background, 02 graph lines, 03 panel background, 04 main text,
        // 05 panel text, then the additional colours.
        private static readonly Dictionary<string, string> scoPaletas = new Dictionary<string, string>
        {
            { "Light", "#F4F4EC #3A6EA5 #D7D4A2 #202020 #202020 #4F81BD #C0504D #9BBB59 #8064A2 #4BACC6 #F79646" },
            { "Dark", "#1E1E1E #8FC1E8 #3C3C3C #F0F0F0 #E0E0E0 #5DA5DA #FAA43A #60BD68 #F17CB0 #B2912F #DECF3F" },
            { "Neutral", "#EDEAE5 #5A5A5A #C9C3B8 #2B2B2B #2B2B2B #7A6F5D #A39C8F #4E5D6C #8C7B6B #6E7F80 #B5A48B" },
            { "Monochromatic", "#FFFFFF #1F4E79 #DEEAF6 #1F1F1F #1F4E79 #2E75B6 #9DC3E6 #1F4E79 #5B9BD5 #BDD7EE #203864" },
            { "Seasonal01", "#F3F9EE #4C8C2B #CDE6B8 #1E2B17 #1E2B17 #7FBF3F #F2C14E #E98AA5 #58A4B0 #B07BAC #F28C28" },
            { "Seasonal02", "#FFF9E8 #C9541E #F6D98B #3A2A12 #3A2A12 #F29F05 #D95204 #2A9D8F #E9C46A #264653 #E76F51" },
            { "Seasonal03", "#F7EFE6 #8C3B1A #E3C4A1 #2E1A0F #2E1A0F #B5651D #7F4F24 #A68A64 #936639 #582F0E #C8553D" },
            { "Seasonal04", "#EEF3F7 #2F4B66 #C7D6E3 #1B2733 #1B2733 #5B84B1 #A7BED3 #3E5C76 #8E9AAF #6C8EAD #D1DDE8" },
        };
        private static readonly Random sioRandom = new Random();
        private static ColorSchema mioInstancia;

        private string mivcodSchema;

        public ColorSchema(string codSchema)
        {
            Cargar(codSchema);
        }

        /// <summary>
        /// The scheme in use; the first read makes the default one current.
        /// </summary>
        public static ColorSchema Instancia
        {
            get
            {
                if (mioInstancia == null)
                {
                    mioInstancia = new ColorSchema(COD_DEFAULT);
                    ColorPattern.GetColorPattern().AsignarColores(mioInstancia);
                }
                return mioInstancia;
            }
        }

        public static eFontFamily ieFontFamily { get; set; }

        public string ivcodSchema { get { return mivcodSchema; } }
        public ColorSchemaClr ioClr01BkPpalYTextBox { get; private set; }
        public ColorSchemaClr ioClr02FgLineGraph { get; private set; }
        public ColorSchemaClr ioClr03BkPnl { get; private set; }
        public ColorSchemaClr ioClr04FgPpalYTextBox { get; private set; }
        public ColorSchemaClr ioClr05FgPnl { get; private set; }
        public ColorSchemaClr[] aoClrAdicionals { get; private set; }

        /// <summary>
        /// The main background lightened halfway to white.
        /// </summary>
        public Color ioClrClarito
        {
            get
            {
                Color c = ioClr01BkPpalYTextBox.ioClr;
                return Color.FromRgb((byte)((c.R + 255) / 2), (byte)((c.G + 255) / 2), (byte)((c.B + 255) / 2));
            }
        }

        public Color ioClrHighLightItem { get { return aoClrAdicionals[0].ioClr; } }

        public SolidColorBrush ioBrush04FgPpalYTextBox { get { return new SolidColorBrush(ioClr04FgPpalYTextBox.ioClr); } }

        /// <summary>
        /// True when the main background is dark, so white text and white icons show on it.
        /// </summary>
        public bool ivblnBlancoContrastaConFondo { get { return ivnumLuminancia(ioClr01BkPpalYTextBox.ioClr) < 0.5; } }

        /// <summary>
        /// The family name of the chart font, after ieFontFamily.
        /// </summary>
        public string ivstrFontChart
        {
            get
            {
                switch (ieFontFamily)
                {
                    case eFontFamily.JosefinSans: return "Josefin Sans";
                    case eFontFamily.SourceSansPro: return "Source Sans Pro";
                    case eFontFamily.Asap: return "Asap";
                    default: return "Segoe UI";
                }
            }
        }

        public List<Color> coClrArmonicos
        {
            get
            {
                List<Color> lco = new List<Color>();
                foreach (ColorSchemaClr lo in aoClrAdicionals) lco.Add(lo.ioClr);
                return lco;
            }
        }

        /// <summary>
        /// The additional colours, each one made to stand out against main colour vivnumClr
        /// (1 to 5).
        /// </summary>
        public List<Color> coClrContrastandoCon(int vivnumClr)
        {
            ColorSchemaClr[] laoPpal = { ioClr01BkPpalYTextBox, ioClr02FgLineGraph, ioClr03BkPnl, ioClr04FgPpalYTextBox, ioClr05FgPnl };
            double lnumFondo = ivnumLuminancia(laoPpal[vivnumClr - 1].ioClr);
            List<Color> lco = new List<Color>();
            foreach (ColorSchemaClr lo in aoClrAdicionals)
            {
                Color c = lo.ioClr;
                if (Math.Abs(ivnumLuminancia(c) - lnumFondo) < 0.3)
                    c = lnumFondo < 0.5 ? Color.FromRgb((byte)((c.R + 255) / 2), (byte)((c.G + 255) / 2), (byte)((c.B + 255) / 2)) : Color.FromRgb((byte)(c.R / 2), (byte)(c.G / 2), (byte)(c.B / 2));
                lco.Add(c);
            }
            return lco;
        }

        /// <summary>
        /// A colour to write on vioClr: white or black when vivblnBlancoONegro, else the main
        /// background or main text colour of the scheme, whichever stands out more.
        /// </summary>
        public Color ioClrContrastandoCon(Color vioClr, bool vivblnBlancoONegro)
        {
            double lnum = ivnumLuminancia(vioClr);
            if (vivblnBlancoONegro) return lnum < 0.5 ? Colors.White : Colors.Black;
            Color lFondo = ioClr01BkPpalYTextBox.ioClr, lTexto = ioClr04FgPpalYTextBox.ioClr;
            return Math.Abs(ivnumLuminancia(lFondo) - lnum) > Math.Abs(ivnumLuminancia(lTexto) - lnum) ? lFondo : lTexto;
        }

        public Color ioClrRandom()
        {
            return Color.FromRgb((byte)sioRandom.Next(256), (byte)sioRandom.Next(256), (byte)sioRandom.Next(256));
        }

        /// <summary>
        /// Makes vivcodSchema the scheme in use, for WPF and for the WinForms ColorPattern.
        /// </summary>
        public void ActSchema(string vivcodSchema)
        {
            Cargar(vivcodSchema);
            ColorPattern.GetColorPattern().AsignarColores(this);
        }

        /// <summary>
        /// Puts the scheme's brushes into the window's dictionary, under the names of the colours,
        /// and paints the window with them.
        /// </summary>
        public static void ActualizarWindowSchema(Window vioWindow, ResourceDictionary vioResourceDictionary, string vivcodSchema)
        {
            ColorSchema lo = new ColorSchema(vivcodSchema);
            vioResourceDictionary["ioClr01BkPpalYTextBox"] = new SolidColorBrush(lo.ioClr01BkPpalYTextBox.ioClr);
            vioResourceDictionary["ioClr02FgLineGraph"] = new SolidColorBrush(lo.ioClr02FgLineGraph.ioClr);
            vioResourceDictionary["ioClr03BkPnl"] = new SolidColorBrush(lo.ioClr03BkPnl.ioClr);
            vioResourceDictionary["ioClr04FgPpalYTextBox"] = new SolidColorBrush(lo.ioClr04FgPpalYTextBox.ioClr);
            vioResourceDictionary["ioClr05FgPnl"] = new SolidColorBrush(lo.ioClr05FgPnl.ioClr);
            vioWindow.Background = (Brush)vioResourceDictionary["ioClr01BkPpalYTextBox"];
            vioWindow.Foreground = (Brush)vioResourceDictionary["ioClr04FgPpalYTextBox"];
        }

        /// <summary>
        /// The font family of that name; null or empty gives the chart font of ieFontFamily.
        /// </summary>
        public static FontFamily ioFontFamilyDeStrFont(string vivstrFont)
        {
            if (string.IsNullOrEmpty(vivstrFont)) vivstrFont = Instancia.ivstrFontChart;
            return new FontFamily(vivstrFont);
        }

        private void Cargar(string vivcodSchema)
        {
            string lstrPaleta;
            if (vivcodSchema == null || !scoPaletas.TryGetValue(vivcodSchema, out lstrPaleta))
            {
                vivcodSchema = COD_DEFAULT;
                lstrPaleta = scoPaletas[COD_DEFAULT];
            }
            mivcodSchema = vivcodSchema;
            string[] lastr = lstrPaleta.Split(' ');
            ColorSchemaClr[] lao = new ColorSchemaClr[lastr.Length];
            for (int i = 0; i < lastr.Length; i++)
                lao[i] = new ColorSchemaClr { ioClr = (Color)ColorConverter.ConvertFromString(lastr[i]) };
            ioClr01BkPpalYTextBox = lao[0];
            ioClr02FgLineGraph = lao[1];
            ioClr03BkPnl = lao[2];
            ioClr04FgPpalYTextBox = lao[3];
            ioClr05FgPnl = lao[4];
            aoClrAdicionals = new ColorSchemaClr[lao.Length - 5];
            Array.Copy(lao, 5, aoClrAdicionals, 0, aoClrAdicionals.Length);
        }

        private static double ivnumLuminancia(Color c)
        {
            return (0.299 * c.R + 0.587 * c.G + 0.114 * c.B) / 255;
        }
    }
}
