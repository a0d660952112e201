/*
 * Protobuf contracts for a three-level tree: connection info (owner, number, language, code and
 * name) holds GCnn groups, and each group holds properties with code, name, short type code, notes
 * and an ivrtf string. The ProtoMember numbers are the wire tags, so they must stay unchanged for
 * existing data to read back.
 */
using ProtoBuf;

namespace Selriro.MileVex.UiBrDc
{
    [ProtoContract()]
    public class GCnnPropsInfoKO
    {
        [ProtoMember(1)]
        public int ivnumCnnOwner;

        [ProtoMember(2)]
        public int ivnumCnn;

        [ProtoMember(3)]
        public string ivcodLng;

        [ProtoMember(4)]
        public string ivcodCnn;

        [ProtoMember(5)]
        public string ivnomCnn;

        [ProtoMember(6)]
        public GCnnInfoKO[] aoGCnnInfoKOs;
    }

    [ProtoContract()]
    public class GCnnInfoKO
    {
        [ProtoMember(1)]
        public string ivcodGCnn;

        [ProtoMember(2)]
        public string ivnomGCnn;

        [ProtoMember(3)]
        public GCnnPropInfoKO[] aoGCnnPropInfoKOs;
    }

    [ProtoContract()]
    public class GCnnPropInfoKO
    {
        [ProtoMember(1)]
        public string ivcodProp;

        [ProtoMember(2)]
        public string ivnomProp;

        [ProtoMember(3)]
        public short ieTipoProp;

        [ProtoMember(4)]
        public string ivobs;

        [ProtoMember(5)]
        public string ivrtf;
    }
}
