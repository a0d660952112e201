/*
 * Holds the color, width and angle used to draw graph branches, and builds a frozen WPF pen and
 * brush from them on demand. Changing the color, directly or through a color schema, drops the
 * cached pen and brush so the next read rebuilds them. The color is stored as a string both in the
 * DataContract members and in the SerializationInfo values, which the constructor reads back under
 * the keys GetObjectData writes.
 */
using System.Runtime.Serialization;
using System.Windows.Media;
using Selriro.ZalsaVik.Wpf;
using System.Xml.Serialization;

namespace Selriro.ZalsaVik.Graphics.Diagramming
{
    /// <summary>
    /// Estilo de los Rameggi del Gráfico
    /// </summary>
    [DataContract()]
    public class GrafoStyle : IGrafoStyle
    {
        private string mivcodSchema;

        /// <summary>
        /// Setting the code builds a ColorSchema from it and applies it, which also replaces the
        /// branch color.
        /// </summary>
        public string ivcodSchema { get { return mivcodSchema; } set { AsignarSchema(new ColorSchema(value)); } }

        private System.Windows.Media.Color mioClrRama;

        public System.Windows.Media.Color ioClrRama
        {
            get { return mioClrRama; }
            set
            {
                mioClrRama = value;
                // Clearing the caches makes the pen and brush pick up the new color on their next
                // read.
                mioPenRama = null;
                mioBrushRama = null;
            }
        }

        /// <summary>
        /// Carries the color as a string for DataContract serialization; the setter goes through
        /// ioClrRama so the caches are cleared too.
        /// </summary>
        [DataMember()]
        private string ivstrClrRama
        {
            get { return SerializationHelper.ColorSerializado(ioClrRama); }
            set { ioClrRama = SerializationHelper.ColorDeSerializado(value); }
        }

        [DataMember()]
        public double ivvalAngulo { get; set; }

        [DataMember()]
        public double ivvalAnchoRama { get; set; }

        [XmlIgnore()]
        public System.Windows.Media.Pen ioPenRama
        {
            get
            {
                if (mioPenRama == null)
                {
                    // The pen takes its brush from ioBrushRama and the width current at its first
                    // read.
                    mioPenRama = new System.Windows.Media.Pen(ioBrushRama, ivvalAnchoRama);
                }
                // A frozen pen is read-only and can be shared across threads.
                mioPenRama.Freeze();
                return mioPenRama;
            }
            set { mioPenRama = value; }
        }

        [XmlIgnore()]
        public System.Windows.Media.Brush ioBrushRama
        {
            get
            {
                if (mioBrushRama == null)
                {
                    mioBrushRama = new System.Windows.Media.SolidColorBrush(ioClrRama);
                }
                mioBrushRama.Freeze();
                return mioBrushRama;
            }
            set { mioBrushRama = value; }
        }

        #region IMembers
        public GrafoStyle() { }

        /// <summary>
        /// The flag is not read; any value loads the color of the shared ColorSchema.Instancia and
        /// sets the width to 2.
        /// </summary>
        public GrafoStyle(bool vivblnCargarDefaults)
        {
            AsignarSchema(null);
            ivvalAnchoRama = 2;
            ivvalAngulo = 1.047;
        }
        #endregion

        #region Metodos Privados
        private System.Windows.Media.Pen mioPenRama = null;
        private System.Windows.Media.Brush mioBrushRama = null;

        public void AsignarSchema(ColorSchema vioColorSchema)
        {
            var iocmpn = vioColorSchema ?? ColorSchema.Instancia;
            mioClrRama = iocmpn.ioClr02FgLineGraph.ioClr;
            mioPenRama = null;
            mioBrushRama = null;
            // A null schema means the shared instance was used, and that is recorded as an empty
            // code.
            if (vioColorSchema == null) mivcodSchema = ""; else mivcodSchema = vioColorSchema.ivcodSchema;
        }
        #endregion

        #region Serialize
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("ivvalAngulo", ivvalAngulo);
            info.AddValue("ivvalAnchoRama", ivvalAnchoRama);
            info.AddValue("ioClrRama", SerializationHelper.ColorSerializado(ioClrRama));
            info.AddValue("ivcodSchema", mivcodSchema);
        }

        //Usado para deserializar
        public GrafoStyle(SerializationInfo info, StreamingContext context)
        {
            ivvalAngulo = info.GetDouble("ivvalAngulo");
            ivvalAnchoRama = info.GetDouble("ivvalAnchoRama");
            // The schema is applied before the color so the stored color overrides the one the
            // schema sets.
            ivcodSchema = info.GetString("ivcodSchema");
            ioClrRama = SerializationHelper.ColorDeSerializado(info.GetString("ioClrRama"));
        }
        #endregion
    }
}
