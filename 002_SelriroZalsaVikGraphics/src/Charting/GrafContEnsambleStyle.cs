/*
 * Holds the text styling of a chart ensemble, seeded from a ColorSchema and serialized as strings.
 * Font color, family, style and weight are kept in fields, and the brush, pen and typeface built
 * from them are cached lazily. Each setter that changes an input clears the matching cache, so the
 * next read rebuilds it. AsignarSchema resets color and family from a schema and clears all three
 * caches.
 */
using System.Runtime.Serialization;
using System.Windows.Media;
using Selriro.ZalsaVik.Wpf;


namespace Selriro.ZalsaVik.Graphics.Charting
{
	// ==================================================================================================================

	[DataContract]
	public class GrafContEnsambleStyle : IGrafContEnsambleStyle
	{
		private string mivcodSchema;
		/// <summary>
		/// A null or empty code applies ColorSchema.Instancia and stores an empty code; any other
		/// value builds a ColorSchema from it. DataContract members with no Order are read
		/// alphabetically, so this is set before the saved color and family, which then override
		/// the schema's values.
		/// </summary>
		[DataMember] public string ivcodSchema
		{
			get { return mivcodSchema; }
			set
			{
				if (string.IsNullOrEmpty(value))
					AsignarSchema(null);
				else
					AsignarSchema(new ColorSchema(value));
			}
		} // ivcodSchema //...................................

		private Color mioClrFont;
		public Color ioClrFont
		{
			get { return mioClrFont; }
			set
			{
				mioClrFont = value;
 				// Clearing both caches makes ioBrush and ioPen rebuild with the new color; a pen
 				// assigned through ioPen is dropped as well.
 				mioBrush= null;
			   mioPen = null;
			}
		} // ioClrFont //.....................................

		/// <summary>
		/// The color goes through SerializationHelper as a string, because Color itself is not a
		/// DataMember.
		/// </summary>
		[DataMember]
		private string ivstrClrFont
		{
			get { return SerializationHelper.ColorSerializado(ioClrFont); }
			set { ioClrFont = SerializationHelper.ColorDeSerializado(value); }
		} // ivstrClrFont


		
		[DataMember] public double ivvalFontSize { get; set; }

		private string mivstrFontFamily;
		[DataMember] public string ivstrFontFamily
		{
			get { return mivstrFontFamily; }
			set
			{
				mivstrFontFamily = value;
				mioTypeFace = null;
			}
		} // ivstrFontFamily //...............................

		private System.Windows.FontStyle mieFontStyle;
		public System.Windows.FontStyle ieFontStyle
		{
			get { return mieFontStyle; }
			set
			{
				mieFontStyle = value;
				mioTypeFace = null;
			}
		} // ieFontStyle //...................................

		[DataMember]
		private string ivstrFontStyle
		{
			get { return ieFontStyle.ToString(); }
			set { ieFontStyle = SerializationHelper.FontStyleDeserializado(value); }
		} // ivstrFontStyle //................................

		private System.Windows.FontWeight mieFontWeight;
		public System.Windows.FontWeight ieFontWeight
		{
			get { return mieFontWeight; }
			set
			{
				mieFontWeight = value;
				mioTypeFace   = null;
			}
		} // ieFontWeight //...................................

		[DataMember]
		private string ivstrFontWeight
		{
			get { return ieFontWeight.ToString(); }
			set { ieFontWeight = SerializationHelper.FontWeightDeserializado(value); }
		} // ivstrFontWeight //................................
		 

		private Typeface mioTypeFace = null;
		public          Typeface ioTypeFace
		{
			get
			{
				// The typeface is built lazily and cached from ieFontStyle and ieFontWeight.
				if (mioTypeFace == null)
					mioTypeFace = new Typeface(ColorSchema.ioFontFamilyDeStrFont(ivstrFontFamily), 
														ieFontStyle, 
														ieFontWeight,
                                    System.Windows.FontStretches.Normal);
				return mioTypeFace;
			}
		} // ioTypeFace //.....................................
		

		private Brush mioBrush = null;
		public  Brush ioBrush
		{
			get
			{
				if (mioBrush == null)
				{
					// Frozen so the brush is immutable and the same instance is returned on every
					// read until the color changes.
					mioBrush = new SolidColorBrush(ioClrFont);
					mioBrush.Freeze();
				}
				return mioBrush;
			}
		} // ioBrush //.........................................

		
		private Pen mioPen = null;
		public  Pen ioPen {
			get
			{
				if (mioPen == null)
				{
					// The pen reuses the cached brush with thickness 1 and is also frozen.
					mioPen = new Pen(ioBrush, 1);
					mioPen.Freeze();
				}

				return mioPen;
			}
			set { mioPen = value; }
		} // ioPen //...........................................



		public GrafContEnsambleStyle() { }
		/// <summary>
		/// Applies the default schema, then size 12 with normal, bold text; the CargarDefaults
		/// argument is not read.
		/// </summary>
		public GrafContEnsambleStyle(bool CargarDefaults)
		{
			AsignarSchema(null);

			ivvalFontSize  = 12;
			ieFontStyle  = System.Windows.FontStyles.Normal;
			ieFontWeight = System.Windows.FontWeights.Bold;
		} // GrafContEnsambleStyle //...................

		public void AsignarSchema(ColorSchema vioColorSchema)
		{
			var vioSchema = vioColorSchema ?? ColorSchema.Instancia;

			ivstrFontFamily = vioSchema.ivstrFontChart;
			// Written to the field rather than the property, so the caches are cleared together
			// below.
			mioClrFont      = vioSchema.ioClr04FgPpalYTextBox.ioClr;

			mioBrush = null;
			mioPen   = null;
			mioTypeFace = null;

			mivcodSchema    = vioColorSchema == null ? "" : vioColorSchema.ivcodSchema;
		}
	} // class GrafContEnsambleStyle
} // namespace Selriro.ZalsaVik.Graphics.Charting
