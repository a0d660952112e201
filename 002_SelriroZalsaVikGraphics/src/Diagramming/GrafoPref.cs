/*
 * Serializable graph preferences: canvas width and height, locator type and origin-node position;
 * only the flag constructor fills in defaults.
 */
using System.Runtime.Serialization;

namespace Selriro.ZalsaVik.Graphics.Diagramming
{
    [DataContract]
    public class GrafoPref : IGrafoPref
    {
        [DataMember]
        public double ivvalWidth { get; set; }
        [DataMember]
        public double ivvalHeight{ get; set; }
        [DataMember]
        public eGrafoLocatorType ieGrafoLocatorType { get; set; }
        [DataMember]
        public eUbicacionNodoOrigen ieUbicacionNodoOrigen { get; set; }


        public GrafoPref() { }

        /// <summary>
        /// The default origin Right is the only value GrafoLocatorRadial.Ubicar accepts.
        /// </summary>
        public GrafoPref(bool vivblnCargarDefaults)
        {
            if (vivblnCargarDefaults)
            {
                ieUbicacionNodoOrigen = eUbicacionNodoOrigen.Right;
                ieGrafoLocatorType = eGrafoLocatorType.Tree;
                ivvalHeight = 500;
                ivvalWidth = 600;
            }
        }
    }
}
