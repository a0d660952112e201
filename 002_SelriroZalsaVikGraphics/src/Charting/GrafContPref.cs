/*
 * Holds boolean chart display switches, serialized as a data contract.
 */
namespace Selriro.ZalsaVik.Graphics.Charting {
	using System.Runtime.Serialization;

	[DataContract]
	public class GrafContPref : IGrafContPref {
		[DataMember]
		public bool ivblnMostrarEjeX { get; set; }

		[DataMember]
		public bool ivblnMostrarEjeY { get; set; }

		[DataMember]
		public bool ivblnParamPorDataGrup { get; set; }

		[DataMember]
		public bool ivblnFaseI { get; set; }

		[DataMember]
		public bool ivblnMostrarLabelsLimites { get; set; }

		[DataMember]
		public bool ivblnMostrarLabelsDatos { get; set; }

		public GrafContPref() { }

		public GrafContPref(bool vivblnCargarDefaults) {
			ivblnMostrarEjeX = true;
			ivblnMostrarEjeY = true;
			ivblnParamPorDataGrup = false;
			ivblnFaseI = true;
		}
	}
}
