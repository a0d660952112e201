/*
 * Holds the serializable look of a grouped histogram: a background colour, a cached frozen brush
 * built from it, and a nested ensemble style, which AsignarSchema fills from a ColorSchema. The
 * colour is serialized as a string, and the schema code as a DataMember whose setter reapplies the
 * schema. A flag is raised between the OnDeserializing and OnDeserialized callbacks. While it is
 * up, that setter does not reapply the schema, so values read from the stream are not replaced by
 * schema colours.
 */
using Selriro.ZalsaVik.Wpf;
using System.Windows;
using System.Windows.Media;
using System.Runtime.Serialization;

namespace Selriro.ZalsaVik.Graphics.Charting
{
    [DataContract]
    public class HistoGrupStyle : IHistoGrupStyle
    {
        #region Propiedades

        [DataMember]
        public HistoEnsambleStyle ioHistoEnsambleStyle { get; set; }

        private string mivcodSchema = null;
        /// <summary>
        /// True only while the serializer is filling this object; ivcodSchema's setter checks it.
        /// </summary>
        private bool mivblnDeserializando;
        [OnDeserializing]
        private void AlDeserializar(StreamingContext vioContexto) { mivblnDeserializando = true; }
        [OnDeserialized]
        private void AlDeserializado(StreamingContext vioContexto) { mivblnDeserializando = false; }
        [DataMember]
        public string ivcodSchema
        {
            get
            {
                return mivcodSchema;
            }
            // Outside of loading, setting the code reapplies the whole schema, so it overwrites the
            // background colour and the nested ensemble style. While loading, only the code is kept.
            // A null or empty code means the default ColorSchema.Instancia.
            set
            {
                if (mivblnDeserializando)
                    mivcodSchema = value ?? "";
                else if (string.IsNullOrEmpty(value))
                    AsignarSchema(null);
                else
                    AsignarSchema(new ColorSchema(value));
            }
        }

        private System.Windows.Media.Color mioClrFondo;
        public System.Windows.Media.Color ioClrFondo
        {
            get
            {
                return mioClrFondo;
            }
            set
            {
                mioClrFondo = value;
                mioBrushFondo = null; // para forzar la creación de un brush en función del nuevo color
            }
        }

        /// <summary>
        /// Private, so only the serializer sees it; it carries ioClrFondo as text, and its setter
        /// goes through ioClrFondo so the cached brush is dropped as well.
        /// </summary>
        [DataMember]
        private string ivstrClrFondo
        {
            get
            {
                return SerializationHelper.ColorSerializado(ioClrFondo);
            }
            set
            {
                ioClrFondo = SerializationHelper.ColorDeSerializado(value);
            }
        }

        private Brush mioBrushFondo = null;
        public Brush ioBrushFondo
        {
            get
            {
                // Rebuilt only after ioClrFondo or AsignarSchema clears the cache, then frozen, so
                // every read returns the same immutable brush.
                if (mioBrushFondo == null)
                {
                    mioBrushFondo = new SolidColorBrush(ioClrFondo);
                }
                mioBrushFondo.Freeze();

                return mioBrushFondo;
            } // get
        }
        #endregion Propiedades

        public HistoGrupStyle() { }
        public HistoGrupStyle(bool CargarDefaults)
        {
            // The nested style must exist before AsignarSchema, which forwards the schema to it.
            ioHistoEnsambleStyle = new HistoEnsambleStyle(true);

            AsignarSchema(null);
        }

        public void AsignarSchema(ColorSchema vioColorSchema)
        {
            ColorSchema loSchemaNoNulo = vioColorSchema ?? ColorSchema.Instancia;
            mioClrFondo = loSchemaNoNulo.ioClr01BkPpalYTextBox.ioClr;

            // The nested style receives the original argument, null included, not the fallback
            // schema used above.
            ioHistoEnsambleStyle.AsignarSchema(vioColorSchema);

            if (vioColorSchema == null)
                mivcodSchema = "";
            else
                mivcodSchema = vioColorSchema.ivcodSchema;

            // Needed because the colour was written to the field directly, bypassing the setter
            // that would drop the cache.
            mioBrushFondo = null;
        }
    }
}
