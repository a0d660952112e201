/*
 * Holds the line style of a fishbone diagram: branch color, line width and branch angle. The color
 * comes from a color schema whose code is kept with it. The pen and brush are built lazily from
 * the color and width, then frozen. Setting the color, the pen or the brush, or applying a schema,
 * clears that cache. The style can be stored through its data-contract members or through
 * GetObjectData and the matching constructor.
 */
using Selriro.ZalsaVik.Wpf;
using System.Windows;
using System.Windows.Media;
using System.Runtime.Serialization;

namespace Selriro.ZalsaVik.Graphics.Diagramming
{
    [DataContract()]
    public class IshikawaStyle : IIshikawaStyle
    {
        public string ivcodSchema
        {
            get { return mivcodSchema; }
            // Setting the code builds a ColorSchema from it and applies it, so the branch color
            // follows.
            set { AsignarSchema(new ColorSchema(value)); }
        }
        private string mivcodSchema;

        /// <summary>
        /// Dropping the cached pen and brush makes the next read rebuild them with the new color.
        /// </summary>
        public Color ioClrRama { get { return mioClrRama; } set { mioClrRama = value; mioPenRama = null; mioBrushRama = null; } }
        private Color mioClrRama;
        /// <summary>
        /// The color is stored as a string through SerializationHelper rather than as a Color.
        /// </summary>
        [DataMember()]
        private string ivstrClrRama { get { return SerializationHelper.ColorSerializado(ioClrRama); } set { ioClrRama = SerializationHelper.ColorDeSerializado(value); } }

        [DataMember()]
        public double ivvalAngulo { get; set; }

        [DataMember()]
        public double ivvalAnchoRama { get; set; }


        /// <summary>
        /// XmlIgnore keeps XmlSerializer from writing the pen and brush; they are rebuilt from
        /// color and width.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public Pen ioPenRama
        {
            get
            {
                // The pen is built from the current brush and ivvalAnchoRama. Only the color
                // setter, the pen and brush setters and AsignarSchema clear the cached pen.
                if (mioPenRama == null) { mioPenRama = new Pen(ioBrushRama, ivvalAnchoRama); }
                // A frozen pen cannot be modified and can be shared across threads.
                mioPenRama.Freeze();
                return mioPenRama;
            }
            set { mioPenRama = value; }
        }
        private Pen mioPenRama = null;

        [System.Xml.Serialization.XmlIgnore()]
        public Brush ioBrushRama
        {
            get
            {
                if (mioBrushRama == null) { mioBrushRama = new SolidColorBrush(ioClrRama); }
                mioBrushRama.Freeze();
                return mioBrushRama;
            }
            set { mioBrushRama = value; }
        }
        private Brush mioBrushRama = null;

        public IshikawaStyle() { }

        public IshikawaStyle(bool vivblnCargarDefaults)
        {
            AsignarSchema(null);
            ivvalAnchoRama = 2.0;
            // 1.047 radians is about π/3, the 60 degrees mentioned on Ishikawa.ivvalAngulo.
            ivvalAngulo = 1.047;
        }

        public void AsignarSchema(ColorSchema vioColorSchema)
        {
            // Without a schema, the colors come from ColorSchema.Instancia but the stored code
            // stays empty.
            ColorSchema loColorSchema = vioColorSchema ?? ColorSchema.Instancia;
            mioClrRama = loColorSchema.ioClr02FgLineGraph.ioClr;
            mioPenRama = null;
            mioBrushRama = null;
            if (vioColorSchema == null) mivcodSchema = ""; else mivcodSchema = vioColorSchema.ivcodSchema;
        }

        /// <summary>
        /// These names are the ones the serialization constructor below reads back.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("ivvalAngulo", ivvalAngulo);
            info.AddValue("ivvalAnchoRama", ivvalAnchoRama);
            info.AddValue("ioClrRama", SerializationHelper.ColorSerializado(ioClrRama));
            info.AddValue("ivcodSchema", mivcodSchema);
        }

        #region constructores
        public IshikawaStyle(SerializationInfo info, StreamingContext context)
        {
            ivvalAngulo = info.GetDouble("ivvalAngulo");
            ivvalAnchoRama = info.GetDouble("ivvalAnchoRama");
            // The code is applied before the stored color, so the saved color overrides the one
            // the schema sets.
            ivcodSchema = info.GetString("ivcodSchema");
            ioClrRama = SerializationHelper.ColorDeSerializado(info.GetString("ioClrRama"));
        }
        #endregion
    }
}
