/*
 * Carries group-level chart preferences as a data contract; the boolean constructor fills a
 * default title, an empty subtitle and a default ensemble preference object.
 */
namespace Selriro.ZalsaVik.Graphics.Charting {
	using System.Runtime.Serialization;

	[DataContract]
	public class GrafContGrupPref : IGrafContGrupPref {
		[DataMember]
		public string ivstrTitulo { get; set; }

		[DataMember]
		public string ivstrSubTitulo { get; set; }

		[DataMember]
		public string ivcodCriterioDataGrup { get; set; }

		[DataMember]
		public string ivstrInfoAdicionalDataGrup { get; set; }

		[DataMember]
		public string ivstrLngInfoAdicionalDataGrup { get; set; }

		/// <summary>
		/// Without DataMember this property is left out of data-contract serialization, so after
		/// deserialization it stays null.
		/// </summary>
		public GrafContEnsamblePref ioGrafContEnsamblePref { get; set; }


		public GrafContGrupPref() { }

		public GrafContGrupPref(bool vivblnCargarDefaults) {
			ivstrTitulo = "Gráfico de Control SPAC";
			ivstrSubTitulo = "";
			ioGrafContEnsamblePref = new GrafContEnsamblePref(true);
		}
	}
}
