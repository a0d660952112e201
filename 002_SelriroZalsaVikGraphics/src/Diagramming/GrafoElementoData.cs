/*
 * Holds the serializable data, size and shape preferences, and text style of a diagram element for
 * DataContractSerializer. GrafoElementoStyle keeps colors, font style and weight as WPF types and
 * exposes them to the serializer as private strings. It lazily builds a typeface and frozen
 * brushes, which its setters discard when an input changes. Its colors come from a color schema,
 * and AsignarSchema replaces only colors that still match the previous schema, so colors set by
 * hand survive a schema change.
 */
using System.Windows.Markup;
using System.Windows.Controls;

using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Documents;
using Selriro.ZalsaVik.Wpf;
using Selriro.ZalsaVik;
using System.Runtime.Serialization;

namespace Selriro.ZalsaVik.Graphics.Diagramming
{
	[DataContract]
	public class GrafoElementoData : IGrafoElementoData
	{
		[DataMember]
		public string ivstr { get; set; }

		[DataMember]
		public string ivobs { get; set; }

		/// <summary>
		/// The field itself is the serialized member, so deserialization restores the stored text
		/// without passing through the wrapping setter below.
		/// </summary>
		[DataMember]
		string mivxamlTTip;
		public string ivxamlTTip
		{
			get { return mivxamlTTip; }
			set
			{
				// Text already containing "<Span>", and null or empty text (no tooltip), is stored
				// as is; anything else is wrapped in a Span carrying the WPF presentation namespace
				// so it can be parsed as XAML.
				if (string.IsNullOrEmpty(value) || value.Contains("<Span>")) mivxamlTTip = value;
				else mivxamlTTip = "<Span xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\">" + value + "</Span>";
			}
		}

		public GrafoElementoData()
		{
		}

		public GrafoElementoData(bool vivblnCargarDefaults)
		{
			if (!vivblnCargarDefaults) return;
		}
	}

	[DataContract]
	public class GrafoElementoPref : IGrafoElementoPref
	{
		[DataMember]
		public eGrafoElementoForma ieGrafoElementoForma { get; set; }
		[DataMember]
		public double ivvalWidth { get; set; }
		[DataMember]
		public double ivvalHeight { get; set; }
		[DataMember]
		public double ivvalRatioHWenTexto { get; set; }
		[DataMember]
		public bool ivblnAutoTextoLineBreak { get; set; }
		[DataMember]
		public bool ivblnAutoWidth { get; set; }
		[DataMember]
		public bool ivblnAutoHeight { get; set; }
		[DataMember]
		public double ivvalAnchoBorder { get; set; }
		/// <summary>
		/// Not a DataMember, so DataContract serialization leaves it out.
		/// </summary>
		public string ivstrUriImgLowerLeft { get; set; }

		public GrafoElementoPref()
		{
			ivvalWidth = 100;
			ivvalHeight = 100;
			ieGrafoElementoForma = eGrafoElementoForma.Circulo;
			ivvalAnchoBorder = 1;
		}
	
		/// <summary>
		/// With true, loads the parameterless constructor's defaults plus a text ratio of 1 and
		/// automatic line breaks; with false every member keeps its type default, such as 0 width
		/// and height.
		/// </summary>
		public GrafoElementoPref(bool vivblnCargarDefaults)
		{
			if (!vivblnCargarDefaults) return;
			ivvalWidth = 100;
			ivvalHeight = 100;
			ivvalRatioHWenTexto = 1;
			ivvalAnchoBorder = 1;
			ieGrafoElementoForma = eGrafoElementoForma.Circulo;
			ivblnAutoTextoLineBreak = true;
		}
	}

	[DataContract]
	public class GrafoElementoStyle : IGrafoElementoStyle
	{
		/// <summary>
		/// Code last applied by AsignarSchema: an empty string means ColorSchema.Instancia was
		/// applied, and null means no schema has been applied yet.
		/// </summary>
		string mivcodSchema;
		/// <summary>
		/// Ej: "R"   "R,#0000ff"
		/// Permite ambas posibilidades: con y sin color, para manterner retrocompatibilidad con código antiguo
		/// </summary>
		[DataMember]
		public string ivcodSchema
		{
			get
			{
				return mivcodSchema;
			}
			set
			{
				// An empty code falls back to ColorSchema.Instancia; otherwise the code is parsed,
				// and the stored code becomes whatever the parsed schema reports in its
				// ivcodSchema.
				if (string.IsNullOrEmpty(value)) AsignarSchema(null);
				else AsignarSchema(new ColorSchema(value));
			}
		}

		Color mioClrFont;
		public Color ioClrFont
		{
			get
			{
				return mioClrFont;
			}
			set
			{
				mioClrFont = value;
				mioBrush = null;
			}
		}

		/// <summary>
		/// String view of ioClrFont for the serializer; setting it goes through ioClrFont and so
		/// also drops the cached brush. ivstrClrBg works the same way for the background.
		/// </summary>
		[DataMember]
		private string ivstrClrFont
		{
			get { return SerializationHelper.ColorSerializado(ioClrFont); }
			set { ioClrFont = SerializationHelper.ColorDeSerializado(value); }
		}

		Color mioClrBg;
		public Color ioClrBg
		{
			get
			{
				return mioClrBg;
			}
			set
			{
				mioClrBg = value;
				mioBrushBg = null;
			}
		}

		[DataMember]
		private string ivstrClrBg
		{
			get { return SerializationHelper.ColorSerializado(ioClrBg); }
			set { ioClrBg = SerializationHelper.ColorDeSerializado(value); }
		}

		[DataMember]
		public double ivvalFontSize { get; set; }

		FontStyle mieFontStyle;
		public FontStyle ieFontStyle
		{
			get
			{
				return mieFontStyle;
			}
			set
			{
				mieFontStyle = value;
				mioTypeFace = null;
			}
		}

		[DataMember]
		private string ivstrFontStyle
		{
			get { return ieFontStyle.ToString(); }
			set { ieFontStyle = SerializationHelper.FontStyleDeserializado(value); }
		}

		FontWeight mieFontWeight;
		public FontWeight ieFontWeight
		{
			get
			{
				return mieFontWeight;
			}
			set
			{
				mieFontWeight = value;
				mioTypeFace = null;
			}
		}

		[DataMember]
		private string ivstrFontWeight
		{
			get { return ieFontWeight.ToString(); }
			set { ieFontWeight = SerializationHelper.FontWeightDeserializado(value); }
		}

		Typeface mioTypeFace = null;
		Brush mioBrush = null;
		Brush mioBrushBg = null;

		string mivstrFontFamily;
		[DataMember]
		public string ivstrFontFamily
		{
			get
			{
				return mivstrFontFamily;
			}
			set
			{
				mivstrFontFamily = value;
				mioTypeFace = null;
			}
		}
		
		/// <summary>
		/// XmlIgnore keeps these derived WPF objects out of XmlSerializer output; they are not
		/// DataMembers either.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public Typeface ioTypeFace
		{
			get
			{
				if (mioTypeFace == null)
				{
					// Family, style and weight are applied; changing any of them clears this cache.
					mioTypeFace = new Typeface(new FontFamily(ivstrFontFamily), ieFontStyle, ieFontWeight, FontStretches.Normal);
				}
				return mioTypeFace;
			}
		}
		
		[System.Xml.Serialization.XmlIgnore]
		public Brush ioBrush
		{
			get
			{
				if (mioBrush == null)
				{
					mioBrush = new SolidColorBrush(ioClrFont);
					// A frozen brush is immutable, so it can be shared between elements and used
					// from other threads.
					mioBrush.Freeze();
				}
				return mioBrush;
			}
			// An assigned brush lasts until ioClrFont is set or AsignarSchema replaces the font
			// color, either of which drops it for one rebuilt from the color.
			set { mioBrush = value; }
		}

		[System.Xml.Serialization.XmlIgnore]
		public Brush ioBrushBg
		{
			get
			{
				if (mioBrushBg == null)
				{
					mioBrushBg = new SolidColorBrush(ioClrBg);
					mioBrushBg.Freeze();
				}
				return mioBrushBg;
			}
			set { mioBrushBg = value; }
		}

		public GrafoElementoStyle()
		{
		}

		public GrafoElementoStyle(bool vivblnCargarDefaults)
		{
			// Runs while mivcodSchema is still null, so both colors are taken from the schema.
			AsignarSchema(null);
			ivstrFontFamily = "Segoe UI";
			ivvalFontSize = 12;
			ieFontStyle = FontStyles.Normal;
			ieFontWeight = FontWeights.Normal;
		}

		/// <summary>
		/// Forma para asignar esquema del Style
		/// </summary>
		/// <param name="vioColorSchema">Si es null, cargará ColorSchema.Instancia</param>
		public void AsignarSchema(ColorSchema vioColorSchema)
		{
			ColorSchema voSchema = vioColorSchema;
			if (voSchema == null) voSchema = ColorSchema.Instancia;

			// A color counts as set by hand, and is kept, when it differs from what the previous
			// schema assigned. Example: previous code "R", font still equal to R's foreground,
			// background changed; the new schema replaces the font color only.
			bool bORvoClrFont = true;
			bool bORvoClrBg = true;

			// With no previous code there is nothing to compare, so both colors are replaced.
			if (!string.IsNullOrEmpty(mivcodSchema))
			{
				ColorSchema voSchemaAnterior = new ColorSchema(mivcodSchema);
				if (this.mioClrFont != voSchemaAnterior.ioClr04FgPpalYTextBox.ioClr) bORvoClrFont = false;
				if (this.mioClrBg != voSchemaAnterior.ioClr01BkPpalYTextBox.ioClr) bORvoClrBg = false;
			}

			if (bORvoClrFont)
			{
				mioClrFont = voSchema.ioClr04FgPpalYTextBox.ioClr;
				mioBrush = null;
			}

			if (bORvoClrBg)
			{
				mioClrBg = voSchema.ioClr01BkPpalYTextBox.ioClr;
				mioBrushBg = null;
			}

			// Null records an empty code, which turns off the comparison above on the next call.
			if (vioColorSchema == null) mivcodSchema = "";
			else mivcodSchema = vioColorSchema.ivcodSchema;
		}
	}
}
