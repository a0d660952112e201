/*
 * Holds a serializable data-group preference: an active flag plus a group id.
 */
using System.Runtime.Serialization;

namespace Selriro.ZalsaVik.Graphics.Charting
{
	[DataContract]
	public class GrafContDataGrupPref : IGrafContDataGrupPref
	{
		[DataMember]
		public bool ivblnActivo { get; set; }
		[DataMember]
		public int ivnumIdDataGrup { get; set; }

		
		public GrafContDataGrupPref() { }

		/// <summary>
		/// With false, the fields stay at false and 0.
		/// </summary>
		public GrafContDataGrupPref(bool vivblnLevantarDefault) {
			if(vivblnLevantarDefault) {
				ivblnActivo = true;
				ivnumIdDataGrup = -1;
			}
		} 


	}
}
