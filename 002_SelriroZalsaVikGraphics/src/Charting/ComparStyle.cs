using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Selriro.ZalsaVik.Wpf;
using System.Runtime.Serialization;

namespace Selriro.ZalsaVik.Graphics.Charting
{
	/// <summary>
	/// Estilos de un gráfico de comparativa
	/// </summary>
	[DataContract]
	public class ComparStyle : IComparStyle
	{
		string mivcodSchema;
		/// <summary>
		/// Código de estilo del esquema de colores
		/// </summary>
		[DataMember]
		public string ivcodSchema
		{
			get { return mivcodSchema; }
			set
			{
				// Empty or null selects the current global schema and stores an empty code; any
				// other value builds a schema from that code.
				if (string.IsNullOrEmpty(value))
					AsignarSchema(null);
				else
					AsignarSchema(new ColorSchema(value));
			}
		}

		Color mioClrPuntoSeleccionado;
		/// <summary>
		/// Color del punto de datos seleccionado (borde y relleno)
		/// </summary>
		public Color ioClrPuntoSeleccionado
		{
			get { return mioClrPuntoSeleccionado; }
			set { mioClrPuntoSeleccionado = value; }
		}

		/// <summary>
		/// Color del punto de datos seleccionado (borde y relleno) en formato serializado.
		/// (Uso exclusivo por System.Runtime.Serialization)
		/// </summary>
		[DataMember]
		string ivstrClrPuntoSeleccionado
		{
			// Color cannot be serialized directly, so this private member carries it as text for
			// the data contract; setting it also updates the public color.
			get { return SerializationHelper.ColorSerializado(ioClrPuntoSeleccionado); }
			set { ioClrPuntoSeleccionado = SerializationHelper.ColorDeSerializado(value); }
		}

		/// <summary>
		/// Tamaño de la fuente de los letreros finales
		/// </summary>
		[DataMember]
		public double ivvalFontSizeLim { get; set; }

		/// <summary>
		/// Tamaño de la fuente de las etiquetas
		/// </summary>
		[DataMember]
		public double ivvalFontSizeLabel { get; set; }


		string mivstrFontFamily;
		/// <summary>
		/// Familia de la fuente empleada en texto.
		/// </summary>
		[DataMember]
		public string ivstrFontFamily
		{
			get { return mivstrFontFamily; }
			// Changing the family drops both cached typefaces, so the next read rebuilds them with
			// the new family.
			set { mivstrFontFamily = value; mioTypeFaceLim = null; mioTypeFaceLabel = null; }
		}

		Typeface mioTypeFaceLim = null;
		/// <summary>
		/// Tipo de fuente para valores de los límites
		/// </summary>
		public Typeface ioTypeFaceLim
		{
			get
			{
				if (mioTypeFaceLim == null)
				{
					// Built lazily on first read and cached until the family or schema changes;
					// the limit font is normal weight, the label font below is bold.
					mioTypeFaceLim = new Typeface(ColorSchema.ioFontFamilyDeStrFont(ivstrFontFamily),
						FontStyles.Normal, FontWeights.Normal, FontStretches.Normal);
				}
				return mioTypeFaceLim;
			}
		}

		Typeface mioTypeFaceLabel = null;
		/// <summary>
		/// Tipo de fuente para etiquetas de dim's
		/// </summary>
		public Typeface ioTypeFaceLabel
		{
			get
			{
				if (mioTypeFaceLabel == null)
				{
					mioTypeFaceLabel = new Typeface(ColorSchema.ioFontFamilyDeStrFont(ivstrFontFamily),
						FontStyles.Normal, FontWeights.Bold, FontStretches.Normal);
				}
				return mioTypeFaceLabel;
			}
		}

		Brush mioBrushInteriorPuntoSeleccionado = null;
		/// <summary>
		/// Brush del interior para los puntos seleccionados
		/// </summary>
		public Brush ioBrushInteriorPuntoSeleccionado { get
			{
				if (mioBrushInteriorPuntoSeleccionado == null)
				{
					ColorSchema lioSchema = ColorSchema.Instancia;
					mioBrushInteriorPuntoSeleccionado = new SolidColorBrush();
					// The fill pulses between the global highlight color and the selected-point
					// color, one second each way, reversing forever. The colors are taken when the
					// brush is first built; later color changes need the cache cleared.
					ColorAnimation lioAnimation = new ColorAnimation(lioSchema.ioClrHighLightItem, ioClrPuntoSeleccionado,
						new Duration(new TimeSpan(0, 0, 1)));
					lioAnimation.RepeatBehavior = RepeatBehavior.Forever;
					lioAnimation.AutoReverse = true;
					// The brush is not frozen because an animated brush must stay modifiable.
					mioBrushInteriorPuntoSeleccionado.BeginAnimation(SolidColorBrush.ColorProperty, lioAnimation);
				}
				return mioBrushInteriorPuntoSeleccionado;
			} set
			{
				mioBrushInteriorPuntoSeleccionado = value;
			}
		}


		Pen mioPenBordePuntoSeleccionado = null;
		/// <summary>
		/// Pen del borde para los puntos seleccionados
		/// </summary>
		public Pen ioPenBordePuntoSeleccionado {
			get
			{
				if (mioPenBordePuntoSeleccionado == null)
				{
					// The pen is frozen, so it cannot be modified later; assign a new pen instead.
					mioPenBordePuntoSeleccionado = new Pen(new SolidColorBrush(ioClrPuntoSeleccionado), 3);
					mioPenBordePuntoSeleccionado.Freeze();
				}
				return mioPenBordePuntoSeleccionado;
			}
			set { mioPenBordePuntoSeleccionado = value; }
		}

		/// <summary>
		/// Constructor estándar inalterado
		/// </summary>
		public ComparStyle() : base()
		{ }

		/// <summary>
		/// Constructor con la opción de que cargue los defaults definidos por la aplicación
		/// </summary>
		public ComparStyle(bool vivblnCargarDefaults)
		{
			// Loads colors and font from the current global schema, whatever the flag value. The
			// parameterless constructor leaves everything unset.
			AsignarSchema(null);
			ivvalFontSizeLim = 15;
			ivvalFontSizeLabel = 15;
		}


		/// <summary>
		/// Asigna las propiedades de colores y demás del ColorSchema a las propiedades de esto.
		/// Si se le pasa null, se toma la Instancia actual
		/// </summary>
		/// <param name="vioColorSchema"></param>
		public void AsignarSchema(ColorSchema vioColorSchema)
		{
			ColorSchema lioColorSchema = vioColorSchema ?? ColorSchema.Instancia;
			// The selected-point color changes here, so the cached brush and pen must be cleared
			// or they keep the old color.
			ioClrPuntoSeleccionado = lioColorSchema.ioClr04FgPpalYTextBox.ioClr;
			mioBrushInteriorPuntoSeleccionado = null;
			mioPenBordePuntoSeleccionado = null;

			// Going through the property setter already clears the typeface caches; the lines that
			// follow clear them again.
			ivstrFontFamily = lioColorSchema.ivstrFontChart;
			mioTypeFaceLim = null;
			mioTypeFaceLabel = null;

			// Only an explicitly passed schema keeps its code; null means the global instance,
			// recorded as an empty code so it serializes back as that choice.
			if (vioColorSchema == null)
				mivcodSchema = "";
			else
				mivcodSchema = vioColorSchema.ivcodSchema;


		}
	}

}
