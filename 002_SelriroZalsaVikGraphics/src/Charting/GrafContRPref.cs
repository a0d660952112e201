/*
 * Holds data-contract-serialized preferences: one boolean that only the bool constructor turns on,
 * and three manual double values plus a boolean that AsignarLimitesManual sets all at once.
 */
using Selriro.ZalsaVik.Wpf;
using System.Runtime.Serialization;

namespace Selriro.ZalsaVik.Graphics.Charting
{
	[DataContract]
	public class GrafContRPref : IGrafContRPref
	{			
		[DataMember]
		public bool ivblnEvaluarRuleSobreLimites { get; set; }

		[DataMember]
		public double ivvalLICManual { get; set; }
		
		[DataMember]
		public double ivvalLCManual { get; set; }
		
		[DataMember]
		public double ivvalLSCManual { get; set; }
		
		[DataMember]
		public bool ivblnLimitesManual { get; set; }



		/// <summary>
		/// Stores the three values as given and marks them as set; their ordering is not checked.
		/// </summary>
		public void AsignarLimitesManual(double vivvalLIC, double vivvalLC, double vivvalLSC)
		{
			ivvalLICManual = vivvalLIC;
			ivvalLCManual = vivvalLC;
			ivvalLSCManual = vivvalLSC;
			ivblnLimitesManual = true;
		}

		public GrafContRPref() { }

        /// <summary>
        /// The argument is not read: this overload always sets ivblnEvaluarRuleSobreLimites to
        /// true, while the parameterless one leaves it false.
        /// </summary>
        public GrafContRPref(bool vivblnCargarDefaults)
        {
            ivblnEvaluarRuleSobreLimites = true;
        }

	}
}
