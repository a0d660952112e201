/*
 * Holds serializable chart preferences: which control rules to evaluate, manual lower, center and
 * upper limit values with a flag marking them in use, and whether to show the Espe lines and their
 * labels.
 */
using System.Runtime.Serialization;



namespace Selriro.ZalsaVik.Graphics.Charting
{
		[DataContract]
		public class GrafContXmPref : IGrafContXmPref
		{
				[DataMember]
				public bool ivblnEvaluarRuleSobreLimites { get; set; }
				[DataMember]
				public bool ivblnEvaluarRule2de3sobre2s { get; set; }
				[DataMember]
				public bool ivblnEvaluarRule4de5sobre1s { get; set; }
				[DataMember]
				public bool ivblnEvaluarRule8deUnLado { get; set; }
				[DataMember]
				public bool ivblnEvaluarRuleTendencia6 { get; set; }

				[DataMember]
				public double ivvalLICManual { get; set; }
				[DataMember]
				public double ivvalLCManual { get; set; }
				[DataMember]
				public double ivvalLSCManual { get; set; }
				[DataMember]
				public bool ivblnLimitesManual { get; set; }


				[DataMember]
				public bool ivblnMostrarEspe { get; set; }
				[DataMember]
				public bool ivblnMostrarLabelsEspe { get; set; }



				/// <summary>
				/// Sets the manual flag in the same call as the three limits; this method only
				/// turns the flag on, never off.
				/// </summary>
				public void AsignarLimitesManual(double vivvalLIC, double vivvalLC, double vivvalLSC)
				{
						ivvalLICManual = vivvalLIC;
						ivvalLCManual = vivvalLC;
						ivvalLSCManual = vivvalLSC;
						ivblnLimitesManual = true;
				}



				#region "Constructores"
				public GrafContXmPref()
				{

				}

				/// <summary>
				/// The argument is ignored: even false turns on the over-limits rule, and every
				/// other setting keeps its type default (false or 0).
				/// </summary>
				public GrafContXmPref(bool vivblnCargarDefaults)
				{
						ivblnEvaluarRuleSobreLimites = true;
				}


				#endregion

		}


}
