// Stand-in for the SerializationWriter/SerializationReader of the "fast serialization" library,
// which no registry serves. The project only names them in two interfaces, so a plain
// BinaryWriter/BinaryReader does.
using System.IO;

namespace Selriro.MileVex.UiBrDc.Instrum
{
    public class SerializationWriter : BinaryWriter
    {
        public SerializationWriter(Stream vioStream) : base(vioStream) { }
    }

    public class SerializationReader : BinaryReader
    {
        public SerializationReader(Stream vioStream) : base(vioStream) { }
    }
}
