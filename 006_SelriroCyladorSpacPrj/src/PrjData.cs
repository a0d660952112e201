/*
 * Defines the serializable data of a project and of one project item as DataContract members, so
 * they round-trip through a data-contract serializer. PrjItem holds a PrjItemData and edits it
 * through its own properties.
 */
using System.Runtime.Serialization;
using Selriro.MileVex.UiBrDc;

namespace Selriro.Cylador.SpacPrj
{
    [DataContract]
    public class PrjData : IPrjData
    {
        [DataMember]
        public string ivnom { get; set; }
        [DataMember]
        public eEstadoAvance ieEstadoAvance { get; set; }
    }

    [DataContract]
    public class PrjItemData : IPrjItemData
    {
        [DataMember]
        public string ivnom { get; set; }
        [DataMember]
        public string ivobs { get; set; }
        [DataMember]
        public eEstadoAvance ieEstadoAvance { get; set; }
        [DataMember]
        public string ivnomExtension { get; set; }
        [DataMember]
        public string ivstrCommandLineParams { get; set; }
        [DataMember]
        public string ivuidAdj { get; set; }
    }
}
