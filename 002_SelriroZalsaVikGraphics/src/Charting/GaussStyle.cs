/*
 * Describes how a Gauss chart is drawn: two line colors, the curve width, the label font and an
 * optional color-schema code, all persisted through a data contract. The WPF objects a renderer
 * needs, a Typeface and two Pens, are built on first read and cached in fields. Setters of the
 * inputs they depend on null that cache so the next read rebuilds it. Colors are persisted as
 * strings through private properties, and assigning a schema code overwrites both colors, so a
 * color set after the schema survives while one set before it does not.
 */
using System;
using System.Windows.Media;
using Selriro.ZalsaVik.Wpf;
using System.Runtime.Serialization;
using System.Windows;

namespace Selriro.ZalsaVik.Graphics.Charting
{
    [DataContract]
    public class GaussStyle : IGaussStyle
    {
        Typeface mioTypeFace = null;
        Pen mioPenLineaGauss = null;
        Pen mioPenLineasEspe = null;
        private string mivcodSchema;
        private Color mioClrLineaGauss;
        private Color mioClrLineasEspe;
        private string mivstrFontFamily;

        [DataMember]
        public string ivcodSchema
        {
            get
            {
                return mivcodSchema;
            }
            set
            {
                // Null or empty selects the default ColorSchema.Instancia; AsignarSchema then
                // stores an empty code, so the value round-trips as empty.
                if (String.IsNullOrEmpty(value)) AsignarSchema(null); 
                else AsignarSchema(new ColorSchema(value));
            }
        }
       public Color ioClrLineaGauss
        {
            get
            {
                return mioClrLineaGauss;
            }
            set
            {
                mioClrLineaGauss = value;
                // Drops the cached pen so ioPenLineaGauss rebuilds it with the new color on its
                // next read.
                mioPenLineaGauss = null;
            }
        }
        /// <summary>
        /// The Color property itself carries no DataMember, so the color is persisted only as this
        /// string; being private does not stop the data-contract serializer from using it.
        /// </summary>
        [DataMember]
        string ivstrClrLineaGauss
        {
            get
            {
                return SerializationHelper.ColorSerializado(ioClrLineaGauss);
            }
            set
            {
                ioClrLineaGauss = SerializationHelper.ColorDeSerializado(value);
            }
        }
        public Color ioClrLineasEspe
        {
            get
            {
                return mioClrLineasEspe;
            }
            set
            {
                mioClrLineasEspe = value;                
                mioPenLineasEspe = null;
            }
        }
        [DataMember]
        string ivstrClrLineasEspe
        {
            get
            {
                return SerializationHelper.ColorSerializado(ioClrLineasEspe);
            }
            set
            {
                ioClrLineasEspe = SerializationHelper.ColorDeSerializado(value);
            }
        }

        [DataMember]
        public double ivvalAnchoLineaGauss { get; set; }
        [DataMember]
        public double ivvalFontSizeLabel { get; set; }
        [DataMember]
        public string ivstrFontFamily 
        {
            get {
                return mivstrFontFamily;
            }
            set {
                mivstrFontFamily = value;                
                // Clears the cached Typeface so ioTypeFace builds a new one from this family name
                // on its next read.
                mioTypeFace = null;
            } 
        }

        public Typeface ioTypeFace
        {
            get
            {
                if (mioTypeFace == null)
                {
                    mioTypeFace = new Typeface(
                        new FontFamily(ivstrFontFamily),
                        FontStyles.Normal,
                        FontWeights.Normal,
                        FontStretches.Normal);
                }
                return mioTypeFace;
            }
        }

        public Pen ioPenLineaGauss
        {
            get
            {
                if (mioPenLineaGauss == null)
                {
                    // Color and width are read here, when the pen is first built after a reset.
                    mioPenLineaGauss = new Pen(new SolidColorBrush(ioClrLineaGauss), ivvalAnchoLineaGauss);
                }
                // Freeze runs on every read, so a pen supplied through the setter is also frozen
                // before use and can no longer be modified afterwards.
                mioPenLineaGauss.Freeze();
                return mioPenLineaGauss;
            }
            set
            {
                mioPenLineaGauss = value;
            }
        }

        public Pen ioPenLineasEspe
        {
            get
            {
                if (mioPenLineasEspe == null)
                {
                    // Fixed width of 2 and a dashed style; this pen does not use
                    // ivvalAnchoLineaGauss and is frozen here when it is created.
                    mioPenLineasEspe = new Pen(new SolidColorBrush(ioClrLineasEspe), 2);
                    mioPenLineasEspe.DashStyle = DashStyles.Dash;
                    mioPenLineasEspe.Freeze();
                }
                return mioPenLineasEspe;
            }
            set
            {
                mioPenLineasEspe = value;
            }
        }

        public GaussStyle()
        {

        }

        /// <summary>
        /// The flag's value is not read; either argument gives the default schema, Verdana at size
        /// 10 and a curve width of 1.
        /// </summary>
        public GaussStyle(bool vivblnCargarDefaults)
        {
            AsignarSchema(null);
            this.ivstrFontFamily = "Verdana";
            ivvalFontSizeLabel = 10;
            ivvalAnchoLineaGauss = 1;
        }

        public void AsignarSchema(ColorSchema vioColorSchema)
        {
            // A null argument falls back to the shared ColorSchema.Instancia for the colors, while
            // the stored code below is left empty rather than copied from it.
            ColorSchema loColorSchema = vioColorSchema == null ? ColorSchema.Instancia : vioColorSchema;

            mioClrLineasEspe = loColorSchema.ioClr02FgLineGraph.ioClr; mioPenLineasEspe = null;
            // Each color is written to its field directly and its pen cache cleared by hand,
            // matching what the public color setters do.
            mioClrLineaGauss = loColorSchema.coClrContrastandoCon(1)[1]; mioPenLineaGauss = null;
            if (vioColorSchema == null) mivcodSchema = ""; else mivcodSchema = vioColorSchema.ivcodSchema;
        }

    }
}
