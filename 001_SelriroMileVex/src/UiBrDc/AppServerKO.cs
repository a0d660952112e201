/*
 * Protobuf contracts describing an application server by name and its connections, each with a
 * number and a name.
 */
using ProtoBuf;

namespace Selriro.MileVex.UiBrDc
{
    [ProtoContract()]
    public class AppServerKO
    {
        [ProtoMember(1)]
        public string ivnomServer;
        [ProtoMember(2)]
        public AppServerCnnKO[] aoAppServerCnnKOs;
    }

    [ProtoContract()]
    public class AppServerCnnKO
    {
        [ProtoMember(1)]
        public int ivnumCnn;

        [ProtoMember(2)]
        public string ivnomCnn;
    }
}
