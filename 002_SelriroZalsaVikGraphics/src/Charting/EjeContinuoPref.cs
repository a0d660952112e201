/*
 * Holds the serializable display preferences of a continuous chart axis: tick line visibility,
 * unit text and its alignment, tick data type, exact end values and an optional manual scale. The
 * tick type setter changes two display flags as a side effect, so assigning it after those flags
 * can overwrite them. The instance check validates the manual scale only while it is switched on,
 * and then defers to the static check.
 */
using System;
using System.Windows;
using System.Runtime.Serialization;
namespace Selriro.ZalsaVik.Graphics.Charting {
	[DataContract]
	public class EjeContinuoPref : IEjeContinuoPref {
		[DataMember]
		public bool ivblnVerLineaTrf { get; set; }
		public static bool VerificarEscalaManual(double vivvalIni, double vivvalPaso, double vivvalFin, out string rivstrMsg) {
			rivstrMsg = "";
			// A start equal to or above the end is rejected.
			if (vivvalIni >= vivvalFin) {
				rivstrMsg = String.Format(FenteTro.EjeContinuoPref_EscalaManual_IniMayorIgualFin, vivvalIni.ToString(), vivvalFin.ToString());
				return false;
			}
			// Reached only with a valid range; a zero or negative step fails here, so start 0,
			// step 0, end 10 returns the step message.
			if (vivvalPaso <= 0) {
				rivstrMsg = String.Format(FenteTro.EjeContinuoPref_EscalaManual_PasoInvalido, vivvalPaso.ToString());
				return false;
			}
			return true;
		}

		public HorizontalAlignment ieAlignUnid { get; set; }

		[DataMember]
		private string ivstrAlignUnid {
			get { return ieAlignUnid.ToString(); }
			set { ieAlignUnid = Wpf.SerializationHelper.HorizontalAlignmentDeserializado(value); }
		}

		[DataMember]
		public string ivcodUnid { get; set; }
		private eTipoDatoTick  mieTipoDatoTick;
		[DataMember]
		public eTipoDatoTick ieTipoDatoTick {
			get { return mieTipoDatoTick; }
			set { 
				// Positive-integer ticks force the exact lower end to be shown, and DateTime ticks
				// turn off the unit beside the value.
				mieTipoDatoTick = value;
				if (mieTipoDatoTick == eTipoDatoTick.EnteroPositivo) {
					ivblnMostrarExtremoInferiorExacto = true;
				}
				if (mieTipoDatoTick == eTipoDatoTick.DateTime) {
					ivblnMostrarUnidadAlLadoDelValor = false;
				}
			}
		}

		[DataMember]
		public bool ivblnMostrarExtremoInferiorExacto { get; set; }
		[DataMember]
		public bool ivblnMostrarExtremoSuperiorExacto { get; set; }

		[DataMember]
		public bool ivblnMostrarUnidadAlLadoDelValor { get; set; }


		[DataMember]
		public bool ivblnEscalaManual { get; set; }
		
		[DataMember]
		public double ivvalEscalaManualIni { get; set; }
		[DataMember]
		public double ivvalEscalaManualFin { get; set; }
		[DataMember]
		public double ivvalEscalaManualPaso { get; set; }

		public EjeContinuoPref() { }
		public EjeContinuoPref(bool vivblnCargarDefault)
		{
            ieAlignUnid = HorizontalAlignment.Right;
			ivblnVerLineaTrf = true;
			ivblnEscalaManual = false;
			ivblnMostrarExtremoInferiorExacto = true;
			ivblnMostrarExtremoSuperiorExacto = true;
		}

		public bool VerificarEscalaManual(out string rivstrMsg) {
			if (ivblnEscalaManual == false) {
				rivstrMsg = "";
				return true;
			}
			return VerificarEscalaManual(ivvalEscalaManualIni, ivvalEscalaManualPaso, ivvalEscalaManualFin, out rivstrMsg);
		}
	}
}
