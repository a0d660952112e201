/*
 * Exposes the ensemble-level display preferences on the group. Each public setter returns at once
 * when the value is unchanged, so no notification or relayout follows. Otherwise it stores the
 * value in the group's preference object, copies it to every current ensemble, raises
 * PropertyChanged and invalidates. ivblnMostrarEspe is kept on the ensemble preference itself,
 * while the other flags live one level down in its chart preference.
 */
#region usings...

using System.ComponentModel;

using Selriro.MileVex.UiBrDc;
using Selriro.ZalsaVik.Wpf;

#endregion

namespace Selriro.ZalsaVik.Graphics.Charting
{
	/// <summary>
	/// Description of EjeDVMultiPrefs.
	/// </summary>
	public sealed partial class GrafContGrup
	{
		#region GrafContEnsamble
		#region Implementación de IGrafContEnsamblePref
		public bool ivblnMostrarEspe
		{
			get
			{
				return mioGrafContGrupPref.ioGrafContEnsamblePref.ivblnMostrarEspe;
			}
			set
			{
				// Equal values return early, so repeated writes from bindings cause no redraw.
				if (mioGrafContGrupPref.ioGrafContEnsamblePref.ivblnMostrarEspe == value) return;
				mioGrafContGrupPref.ioGrafContEnsamblePref.ivblnMostrarEspe = value;
				
				// Only the ensembles that exist now are updated by this loop.
				foreach (GrafContEnsamble loHE in mcoGrafContEnsambles) loHE.ivblnMostrarEspe = value;

				OnPropertyChanged("ivblnMostrarEspe");
				//recalcula el Eje Y se puede cambiar
				InvalidateMeasure();InvalidateArrange(); InvalidateVisual();
			}
		}
		#endregion
		#region ToFrenarXAML
		// Es incorrecto implementar la interface en interna y destinarla a OnPropertyChanged (no es reactivo)
		// ante cambios realizados en el código, sólo en el XAML
		// De todos modos se fué haciendo según vino en gana, XAML hibridado con acceso por código
		string IGrafContEnsamblePref.ivstrTitulo
		{
			// The explicit interface title is a constant and ignores writes, so setting a title
			// through IGrafContEnsamblePref on the group has no effect. The group's own title is
			// the public ivstrTitulo.
			get
			{
				return "";
			}
			set
			{
			}
		}
		#endregion
		#endregion
		
		#region Implementación de IGrafContEnsamblePref
		/// <summary>
		/// Unlike ivblnMostrarEspe, this flag and those below are stored in the nested chart
		/// preference.
		/// </summary>
		public bool ivblnMostrarEjeX
		{
			get
			{
				return mioGrafContGrupPref.ioGrafContEnsamblePref.ioGrafContPref.ivblnMostrarEjeX;
			}
			set
			{
				if (mioGrafContGrupPref.ioGrafContEnsamblePref.ioGrafContPref.ivblnMostrarEjeX == value) return;
				mioGrafContGrupPref.ioGrafContEnsamblePref.ioGrafContPref.ivblnMostrarEjeX = value;
				
				foreach (GrafContEnsamble leHE in mcoGrafContEnsambles) leHE.ivblnMostrarEjeX = value;

				OnPropertyChanged("ivblnMostrarEjeX");
				InvalidateMeasure();InvalidateArrange(); InvalidateVisual();
			}
		}
		public bool ivblnMostrarEjeY
		{
			get
			{
				return mioGrafContGrupPref.ioGrafContEnsamblePref.ioGrafContPref.ivblnMostrarEjeY;
			}
			set
			{
				if (mioGrafContGrupPref.ioGrafContEnsamblePref.ioGrafContPref.ivblnMostrarEjeY == value) return;
				mioGrafContGrupPref.ioGrafContEnsamblePref.ioGrafContPref.ivblnMostrarEjeY = value;
				
				foreach (GrafContEnsamble leHE in mcoGrafContEnsambles) leHE.ivblnMostrarEjeY = value;

				OnPropertyChanged("ivblnMostrarEjeY");
				InvalidateMeasure();InvalidateArrange(); InvalidateVisual();
			}
		}
		public bool ivblnParamPorDataGrup
		{
			get
			{
				return mioGrafContGrupPref.ioGrafContEnsamblePref.ioGrafContPref.ivblnParamPorDataGrup;
			}
			set
			{
				if (mioGrafContGrupPref.ioGrafContEnsamblePref.ioGrafContPref.ivblnParamPorDataGrup == value) return;
				mioGrafContGrupPref.ioGrafContEnsamblePref.ioGrafContPref.ivblnParamPorDataGrup = value;
				
				foreach (GrafContEnsamble leHE in mcoGrafContEnsambles) leHE.ivblnParamPorDataGrup = value;

				OnPropertyChanged("ivblnParamPorDataGrup");
				InvalidateMeasure();InvalidateArrange(); InvalidateVisual();
			}
		}
		public bool ivblnFaseI
		{
			get
			{
				return mioGrafContGrupPref.ioGrafContEnsamblePref.ioGrafContPref.ivblnFaseI;
			}
			// This setter does not invalidate measure, so the margins from the last measure are
			// reused when the chart is arranged again.
			set
			{
				if (mioGrafContGrupPref.ioGrafContEnsamblePref.ioGrafContPref.ivblnFaseI == value) return;
				mioGrafContGrupPref.ioGrafContEnsamblePref.ioGrafContPref.ivblnFaseI = value;
				
				foreach (GrafContEnsamble loHE in mcoGrafContEnsambles) loHE.ivblnFaseI = value;

				OnPropertyChanged("ivblnFaseI");
				//No necesito recalcular el Eje i se puede cambiar 
				InvalidateArrange(); InvalidateVisual();
			}
		}

		public bool ivblnMostrarLabelsLimites
		{
			get
			{
				return mioGrafContGrupPref.ioGrafContEnsamblePref.ioGrafContPref.ivblnMostrarLabelsLimites;
			}
			set
			{
				// Measure is invalidated as well, so the side margins are gathered again before
				// arranging.
				if (mioGrafContGrupPref.ioGrafContEnsamblePref.ioGrafContPref.ivblnMostrarLabelsLimites == value) return;
				mioGrafContGrupPref.ioGrafContEnsamblePref.ioGrafContPref.ivblnMostrarLabelsLimites = value;

				foreach (GrafContEnsamble loHE in mcoGrafContEnsambles) loHE.ivblnMostrarLabelsLimites = value;

				OnPropertyChanged("ivblnMostrarLabelsLimites");
				//recalcula el Eje Y se puede cambiar
				InvalidateMeasure();InvalidateArrange(); InvalidateVisual();
			}
		}
		public bool ivblnMostrarLabelsDatos
		{
			get
			{
				return mioGrafContGrupPref.ioGrafContEnsamblePref.ioGrafContPref.ivblnMostrarLabelsDatos;
			}
			set
			{
				if (mioGrafContGrupPref.ioGrafContEnsamblePref.ioGrafContPref.ivblnMostrarLabelsDatos == value) return;
				mioGrafContGrupPref.ioGrafContEnsamblePref.ioGrafContPref.ivblnMostrarLabelsDatos = value;

				foreach (GrafContEnsamble loHE in mcoGrafContEnsambles) loHE.ivblnMostrarLabelsDatos = value;

				OnPropertyChanged("ivblnMostrarLabelsDatos");
				//recalcula el Eje Y se puede cambiar
				InvalidateMeasure();InvalidateArrange(); InvalidateVisual();
			}
		}
		#endregion
	}
}
