using ProtoBuf;

namespace Selriro.MileVex.UiBrDc.IFace
{
    /// <summary>
    /// One property (column) of the objects that an ICyladorSupplierDc serves.
    /// </summary>
    [ProtoContract]
    public class CyladorSupplierItemPropDescriptor
    {
        [ProtoMember(1)]
        public string ivcodProp;
        [ProtoMember(2)]
        public string ivstrHeader;
        [ProtoMember(3)]
        public bool ivblnEsClave;
        [ProtoMember(4)]
        public bool ivblnEsDescripcion;
    }
}
