/*
 * Deep-copies an object graph by writing it with BinaryFormatter into a memory stream and reading
 * it back.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
namespace Selriro.MileVex.UiBrDc {
    /// <summary>Deep copy of a [Serializable] object graph through the binary formatter.</summary>
    public static class ObjectCopier {
        public static T Clone<T>(T vioSource) {
            // A null source returns default(T) without touching the formatter.
            if (ReferenceEquals(vioSource, null)) return default(T);
            BinaryFormatter loFormatter = new BinaryFormatter();
            using (MemoryStream loStream = new MemoryStream()) {
                // Every object reached must be [Serializable]; a field marked NonSerialized, such
                // as the PropertyChanged event in TrfDatos, comes back empty in the copy.
                loFormatter.Serialize(loStream, vioSource);
                // Rewinds the stream, or Deserialize would start reading at its end.
                loStream.Position = 0;
                return (T)loFormatter.Deserialize(loStream);
            }
        }
    }
}
