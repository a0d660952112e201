/*
 * Exposes the group's style settings by forwarding each property to the private GrafContGrupStyle
 * object, then raising PropertyChanged and invalidating layout and rendering. Arrange is
 * invalidated along with the visual because ArrangeOverride rebuilds the background rectangle and
 * the data-group header shapes from the style's brushes, typeface and font size. A new color or
 * font therefore shows only once arrange runs again. AsignarSchema also pushes the schema down to
 * every ensemble and to the shared X axis.
 */
#region usings...

using System.ComponentModel;
using System.Windows;
using System.Windows.Media;

using Selriro.MileVex.UiBrDc;
using Selriro.ZalsaVik.Wpf;

#endregion

namespace Selriro.ZalsaVik.Graphics.Charting
{
	/// <summary>
	/// The IGrafContGrupStyle part of GrafContGrup.
	/// </summary>
	public sealed partial class GrafContGrup
	{
		#region Implementación de IGrafContGrupStyle
		#region Implementación específica
		public string ivcodSchema
		{
			get
			{
				return mioGrafContGrupStyle.ivcodSchema;
			}
		}
		/// <summary>
		/// Applies the schema to the group's own style first, then to each ensemble and the X axis,
		/// so all parts draw with the same palette. The notification names ivcodSchema because that
		/// getter reads the code the style has just stored.
		/// </summary>
		public void AsignarSchema(ColorSchema vioColorSchema)
		{
			mioGrafContGrupStyle.AsignarSchema(vioColorSchema);
			
			foreach (GrafContEnsamble loHE in mcoGrafContEnsambles) loHE.AsignarSchema(vioColorSchema);
			mioEjeX.AsignarSchema(vioColorSchema);
			
			OnPropertyChanged("ivcodSchema");
			// Unlike the setters below, this also invalidates measure, so the axis and ensembles
			// that received the schema go through Medir again before the next arrange.
			InvalidateArrange(); InvalidateMeasure(); InvalidateVisual();
		}
		#endregion
		#region Implementación básica
		/// <summary>
		/// Backing style object, created with defaults by the parameterless constructor that every
		/// constructor chains to, so these accessors never see it null.
		/// </summary>
		private GrafContGrupStyle mioGrafContGrupStyle;
		public Color ioClrFondo
		{
			get
			{
				return mioGrafContGrupStyle.ioClrFondo;
			}
			set
			{
				mioGrafContGrupStyle.ioClrFondo = value;
				OnPropertyChanged("ioClrFondo");
				InvalidateArrange(); InvalidateVisual();  // debe hacer refresco/redimensionado de los Canvas
			}
		}
		public Color ioClrFondoDataGrup
		{
			get
			{
				return mioGrafContGrupStyle.ioClrFondoDataGrup;
			}
			set
			{
				mioGrafContGrupStyle.ioClrFondoDataGrup = value;
				OnPropertyChanged("ioClrFondoDataGrup");
				InvalidateArrange(); InvalidateVisual();
			}
		}
		public Color ioClrFont
		{
			get
			{
				return mioGrafContGrupStyle.ioClrFont;
			}
			set
			{
				mioGrafContGrupStyle.ioClrFont = value;
				OnPropertyChanged("ioClrFont");
				InvalidateArrange(); InvalidateVisual();  // debe hacer refresco/redimensionado de los Canvas
			}
		}
		public double ivvalFontSize
		{
			get
			{
				return mioGrafContGrupStyle.ivvalFontSize;
			}
			set
			{
				// Sizes below 1 are silently ignored: for example, 0.5 leaves the current size in
				// place and raises no PropertyChanged.
				if (value < 1) return;
				mioGrafContGrupStyle.ivvalFontSize = value;
				OnPropertyChanged("ivvalFontSize");
				InvalidateArrange(); InvalidateVisual();  // debe hacer refresco/redimensionado de los Canvas
			}
		}
		
		public string ivstrFontFamily
		{
			get
			{
				return mioGrafContGrupStyle.ivstrFontFamily;
			}
			set
			{
				mioGrafContGrupStyle.ivstrFontFamily = value;
				OnPropertyChanged("ivstrFontFamily");
				{
					InvalidateArrange(); InvalidateVisual(); // debe hacer refresco/redimensionado de los Canvas
				}
			}
		}
		public FontWeight ieFontWeight
		{
			get
			{
				return mioGrafContGrupStyle.ieFontWeight;
			}
			set
			{
				mioGrafContGrupStyle.ieFontWeight = value;
				OnPropertyChanged("ieFontWeight");
				InvalidateArrange(); InvalidateVisual();  // debe hacer refresco/redimensionado de los Canvas
			}
		}
		public FontStyle ieFontStyle
		{
			get
			{
				return mioGrafContGrupStyle.ieFontStyle;
			}
			set
			{
				mioGrafContGrupStyle.ieFontStyle = value;
				OnPropertyChanged("ieFontStyle");
				InvalidateArrange(); InvalidateVisual(); // debe hacer refresco/redimensionado de los Canvas
			}
		}
		#endregion
		#endregion
	}
}
