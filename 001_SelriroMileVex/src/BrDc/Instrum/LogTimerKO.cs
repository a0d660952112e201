/*
 * Holds four tick counts as a protobuf contract; tags 1 to 4 fix each field's identity on the
 * wire.
 */
using ProtoBuf;

namespace Selriro.MileVex.BrDc.Instrum
{
    [ProtoContract]
    public class LogTimerKO
    {
        [ProtoMember(1)]
        public long ivnumBrWsTicks;
        [ProtoMember(2)]
        public long ivnumWsDcTicks;
        [ProtoMember(3)]
        public long ivnumDcTicks;
        [ProtoMember(4)]
        public long ivnumDcDbTicks;
    }
}
