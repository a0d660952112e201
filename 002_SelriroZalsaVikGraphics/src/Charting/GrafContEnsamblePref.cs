/*
 * Holds serializable display preferences for a chart ensemble; ioGrafContPref is not a DataMember,
 * so it is not part of the serialized contract.
 */
using System.Runtime.Serialization;


namespace Selriro.ZalsaVik.Graphics.Charting
{
	// ==================================================================================================================

	[DataContract]
	public class GrafContEnsamblePref : IGrafContEnsamblePref
	{
		[DataMember] public bool ivblnVisible { get; set; }
		[DataMember] public string ivstrTitulo { get; set; }
		[DataMember] public bool ivblnMostrarEspe { get; set; }

		public GrafContPref ioGrafContPref { get; set; }


		public GrafContEnsamblePref()
		{
		}

		/// <summary>
		/// Turns visibility on and creates ioGrafContPref; the parameterless constructor leaves
		/// them false and null.
		/// </summary>
		public GrafContEnsamblePref(bool vivblnCargarDefaults)
		{
			ivblnVisible = true;
			ioGrafContPref = new GrafContPref();
		}
	} // class GrafContEnsamblePref
} // namespace Selriro.ZalsaVik.Graphics.Charting
