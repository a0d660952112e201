#region usings...

using System.ComponentModel;

using Selriro.MileVex.UiBrDc;
using Selriro.ZalsaVik.Wpf;

#endregion

namespace Selriro.ZalsaVik.Graphics.Charting
{
	/// <summary>
	/// Description of GrafContGrupGenPref.
	/// </summary>
	public sealed partial class GrafContGrup
	{
		#region Implementación de IGrafContGrupPref
		private GrafContGrupPref mioGrafContGrupPref;
		/// <summary>
		/// There is no equality check, so every set notifies. Preparar later overwrites the value
		/// with the manager's title.
		/// </summary>
		public string ivstrTitulo
		{
			get
			{
				return mioGrafContGrupPref.ivstrTitulo;
			}
			set
			{
				mioGrafContGrupPref.ivstrTitulo = value; OnPropertyChanged("ivstrTitulo");
				InvalidateArrange(); InvalidateVisual(); // debe hacer refresco/redimensionado de los Canvas
			}
		}
		public string ivstrSubTitulo
		{
			get
			{
				return mioGrafContGrupPref.ivstrSubTitulo;
			}
			set
			{
				mioGrafContGrupPref.ivstrSubTitulo = value; OnPropertyChanged("ivstrSubTitulo");
				InvalidateArrange(); InvalidateVisual(); // debe hacer refresco/redimensionado de los Canvas
			}
		}
		/// <summary>
		/// Ojo, si se cambia de criterio, se limpian los datos adicionales. Si tenía valores introducidos por el
		/// usuario, los pierde y no hay ninguna comprobación. En general en toda la aplicación es así.
		/// En este caso obliga a que no pueda ser nulo, sino itemDefault
		/// </summary>
		public string ivcodCriterioDataGrup
		{
			get
			{
				return mioGrafContGrupPref.ivcodCriterioDataGrup;
			}
			set
			{
				// The old values are kept so that a criterion the manager can't prepare is undone.
				// On failure, the notification makes bound controls show the restored code again.
				string lostrOldCodCriterio = mioGrafContGrupPref.ivcodCriterioDataGrup;
				string lostrOldInfoAdicional = mioGrafContGrupPref.ivstrInfoAdicionalDataGrup;
				string lostrOldLngInfoAdicional = mioGrafContGrupPref.ivstrLngInfoAdicionalDataGrup;
				mioGrafContGrupPref.ivcodCriterioDataGrup = value;
				// Cleared so the manager starts the new criterion with no additional info and can
				// fill it in through Preparar.
				mioGrafContGrupPref.ivstrInfoAdicionalDataGrup = null;
				mioGrafContGrupPref.ivstrLngInfoAdicionalDataGrup = null;
				
				if (Preparar(eTipoPreparacion.Interactiva))
				{
					InvalidateMeasure(); InvalidateArrange(); InvalidateVisual(); // debe hacer refresco/redimensionado de los Canvas
				}
				else 
				{
					mioGrafContGrupPref.ivcodCriterioDataGrup = lostrOldCodCriterio;
					mioGrafContGrupPref.ivstrInfoAdicionalDataGrup = lostrOldInfoAdicional;
					mioGrafContGrupPref.ivstrLngInfoAdicionalDataGrup = lostrOldLngInfoAdicional;
					OnPropertyChanged("ivcodCriterioDataGrup");
				}
			}
		}
		public string ivstrInfoAdicionalDataGrup
		{
			get
			{
				return mioGrafContGrupPref.ivstrInfoAdicionalDataGrup;
			}
			set
			{
				// Equal values are ignored, so a two-way binding doesn't loop.
				if (mioGrafContGrupPref.ivstrInfoAdicionalDataGrup == value) return;
				mioGrafContGrupPref.ivstrInfoAdicionalDataGrup = value;
				OnPropertyChanged("ivstrInfoAdicionalDataGrup");
				InvalidateArrange(); InvalidateVisual(); // debe hacer refresco/redimensionado de los Canvas
			}
		}
		public string ivstrLngInfoAdicionalDataGrup
		{
			get
			{
				return mioGrafContGrupPref.ivstrLngInfoAdicionalDataGrup;
			}
			set
			{
				if (mioGrafContGrupPref.ivstrLngInfoAdicionalDataGrup == value) return;
				mioGrafContGrupPref.ivstrLngInfoAdicionalDataGrup = value;
				OnPropertyChanged("ivstrLngInfoAdicionalDataGrup");
				InvalidateArrange(); InvalidateVisual(); // debe hacer refresco/redimensionado de los Canvas
			}
		}
		#endregion
	}
}
