/*
 * Keeps a project's colour-schema code and serializes it by hand through ISerializable under a
 * single key.
 */
using Selriro.ZalsaVik.Wpf;
using System;
using System.Runtime.Serialization;
using System.Text;

namespace Selriro.Cylador.SpacPrj {
    public interface IPrjStyle {
        string ivcodSchemaYVersion { get; }
    }

    [Serializable]
    public class PrjStyle : IPrjStyle, ISerializable {
        string mivcodSchemaYVersion;
        public string ivcodSchemaYVersion {
            get {
                return mivcodSchemaYVersion;
            }
            // The stored code is whatever ivcodSchema the ColorSchema built from value reports, so
            // reading the property back may not return the assigned string.
            set {
                AsignarSchema(new ColorSchema(value));
            }
        }

		public PrjStyle() {

		}
		public PrjStyle(bool vivblnCargarDefaults) {
            AsignarSchema(ColorSchema.Instancia);
		}

		public void AsignarSchema(ColorSchema vioColorSchema) {
            mivcodSchemaYVersion = vioColorSchema.ivcodSchema;
		}

        public void GetObjectData(SerializationInfo info, StreamingContext context) {
            info.AddValue("ivcodSchemaYVersion", mivcodSchemaYVersion);
        }

        /// <summary>
        /// Implementation of ISerializable constructor
        /// </summary>
        public PrjStyle(SerializationInfo info, StreamingContext context) {
            // Reads the key written by GetObjectData straight into the field, skipping the setter,
            // so no ColorSchema is built on load; both key strings must stay identical.
            mivcodSchemaYVersion = info.GetString("ivcodSchemaYVersion");
        }
    }
}
