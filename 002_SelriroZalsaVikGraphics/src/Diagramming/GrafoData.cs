/*
 * Serializable graph data type with no data members; neither constructor sets any state, whatever
 * the flag.
 */
using System.Runtime.Serialization;

namespace Selriro.ZalsaVik.Graphics.Diagramming
{
    [DataContract]
    public class GrafoData : IGrafoData
    {
        public GrafoData()
        {
        }

        public GrafoData(bool vivblnCargarDefaults)
        {
            if (vivblnCargarDefaults)
            {
            }
        }
    }
}
