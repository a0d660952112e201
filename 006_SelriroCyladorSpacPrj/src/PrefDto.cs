/*
 * Holds a project's width and height preferences as a data contract whose two doubles are the
 * serialized members.
 */
using System.Runtime.Serialization;

namespace Selriro.Cylador.SpacPrj {
    public interface IPrjPref {
        double ivvalWidth { get; set; }
        double ivvalHeight { get; set; }
    }

    [DataContract]
    public class PrjPref : IPrjPref {
        [DataMember]
        public double ivvalWidth { get; set; }
        [DataMember]
        public double ivvalHeight { get; set; }

        public PrjPref() {
        }
		/// <summary>
		/// With the flag true the size becomes 600 wide by 500 high; with it false, or through the
		/// parameterless constructor, both stay 0.
		/// </summary>
		public PrjPref(bool vivblnCargarDefaults) {
            if(vivblnCargarDefaults) {
                ivvalHeight = 500;
                ivvalWidth = 600;
            }
		}
    }
}
