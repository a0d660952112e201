/*
 * Holds the appearance settings of a chart group: the background, data-group band and text colors,
 * and the font family, style, weight and size. Brushes, the pen and the typeface are built lazily
 * from these values, frozen and cached. Each setter that changes a source value clears every cache
 * built from it, so the next read rebuilds it. Colors are persisted through private string
 * properties marked for DataContract serialization, and GetObjectData with its matching
 * constructor write and read the same settings by name. AsignarSchema takes the three colors from
 * a color schema, or from the shared default when given null, and remembers the schema code.
 */
namespace Selriro.ZalsaVik.Graphics.Charting {
	using System.Text;
	using System.Runtime.Serialization;
	using System.Windows.Media;

	using Selriro.ZalsaVik.Wpf;

	/// <summary>
	/// Only members marked DataMember are serialized; colors and font style and weight travel as
	/// strings through the private properties.
	/// </summary>
	[DataContract]
	public class GrafContGrupStyle : IGrafContGrupStyle {

		private string mivcodSchema;

		[DataMember]
		public string ivcodSchema {
			get { return mivcodSchema; }
			// Setting a code reapplies that schema's colors and discards any colors set earlier; a
			// null or empty code falls back to the default schema.
			set {
				if (string.IsNullOrEmpty(value)) AsignarSchema(null);
				else AsignarSchema(new ColorSchema(value));
			}
		}

		private System.Windows.Media.Color mioClrFondo;
		public System.Windows.Media.Color ioClrFondo {
			get { return mioClrFondo; }
			// The background color feeds the plain background brush and all three fade brushes, so
			// all of them are reset.
			set { mioClrFondo = value; mioBrushFondo = null;
				mioBrushFondoDataGrupFadeDer = null;
				mioBrushFondoDataGrupFadeDerIzq = null;
				mioBrushFondoDataGrupFadeIzq = null; }
		}

		[DataMember]
		private string ivstrClrFondo {
			get { return SerializationHelper.ColorSerializado(ioClrFondo); }
			set { ioClrFondo = SerializationHelper.ColorDeSerializado(value); }
		}

		private System.Windows.Media.Brush mioBrushFondo = null;
		public System.Windows.Media.Brush ioBrushFondo {
			get {
				// When the color is Transparent, no brush is created and null is returned.
				if (mioBrushFondo == null && ioClrFondo != System.Windows.Media.Colors.Transparent) {
					mioBrushFondo = new SolidColorBrush(ioClrFondo);
					mioBrushFondo.Freeze();
				}
				return mioBrushFondo;
			}
		}


		private System.Windows.Media.Color mioClrFondoDataGrup;
		public System.Windows.Media.Color ioClrFondoDataGrup {
			get { return mioClrFondoDataGrup; }
			set {
				mioClrFondoDataGrup = value; mioBrushFondoDataGrup = null;
				mioBrushFondoDataGrupFadeDer = null;
				mioBrushFondoDataGrupFadeDerIzq = null;
				mioBrushFondoDataGrupFadeIzq = null;
			}
		}

		[DataMember]
		private string ivstrClrFondoDataGrup {
			get { return SerializationHelper.ColorSerializado(ioClrFondoDataGrup); }
			set { ioClrFondoDataGrup = SerializationHelper.ColorDeSerializado(value); }
		}

		private System.Windows.Media.Brush mioBrushFondoDataGrup = null;
		/// <summary>
		/// Created on first read and frozen, so the cached instance can be shared; a color change
		/// sets it back to null.
		/// </summary>
		public System.Windows.Media.Brush ioBrushFondoDataGrup {
			get {
				if (mioBrushFondoDataGrup == null) {
					mioBrushFondoDataGrup = new SolidColorBrush(ioClrFondoDataGrup);
					mioBrushFondoDataGrup.Freeze();
				}
				return mioBrushFondoDataGrup;
			}
		}

		private System.Windows.Media.Brush mioBrushFondoDataGrupFadeIzq = null;
		/// <summary>
		/// Gradient from the background color to the band color across the first tenth of the
		/// shape's width in relative coordinates, then solid band color. On a 200 px band, the fade
		/// spans the left 20 px.
		/// </summary>
		public System.Windows.Media.Brush ioBrushFondoDataGrupFadeIzq {
			get {
				if (mioBrushFondoDataGrupFadeIzq == null) {
					LinearGradientBrush loBrushFadeIzq = new LinearGradientBrush();
					loBrushFadeIzq.StartPoint = new System.Windows.Point(0.0, 0.0);
					loBrushFadeIzq.EndPoint = new System.Windows.Point(0.1, 0.0);
					loBrushFadeIzq.GradientStops.Add(new GradientStop(ioClrFondo, 0.0));
					loBrushFadeIzq.GradientStops.Add(new GradientStop(ioClrFondoDataGrup, 1.0));
					mioBrushFondoDataGrupFadeIzq = loBrushFadeIzq;
				}
				mioBrushFondoDataGrupFadeIzq.Freeze();
				return mioBrushFondoDataGrupFadeIzq;
			}
		}

		private System.Windows.Media.Brush mioBrushFondoDataGrupFadeDer = null;
		public System.Windows.Media.Brush ioBrushFondoDataGrupFadeDer {
			get {
				if (mioBrushFondoDataGrupFadeDer == null) {
					LinearGradientBrush loBrushFadeDer = new LinearGradientBrush();
					// Mirror of the left fade: solid band color up to 90% of the width, then
					// fading to the background over the last tenth.
					loBrushFadeDer.StartPoint = new System.Windows.Point(0.9, 0.0);
					loBrushFadeDer.EndPoint = new System.Windows.Point(1.0, 0.0);
					loBrushFadeDer.GradientStops.Add(new GradientStop(ioClrFondoDataGrup, 0.0));
					loBrushFadeDer.GradientStops.Add(new GradientStop(ioClrFondo, 1.0));
					mioBrushFondoDataGrupFadeDer = loBrushFadeDer;
				}
				mioBrushFondoDataGrupFadeDer.Freeze();
				return mioBrushFondoDataGrupFadeDer;
			}
		}

		private System.Windows.Media.Brush mioBrushFondoDataGrupFadeDerIzq = null;
		public System.Windows.Media.Brush ioBrushFondoDataGrupFadeDerIzq {
			get {
				// Both edges fade: background at 0, band color from 0.1 to 0.9, and background
				// again at 1, for bands scrolled out on both sides.
				if (mioBrushFondoDataGrupFadeDerIzq == null) {
					LinearGradientBrush loBrushFadeDer = new LinearGradientBrush();
					loBrushFadeDer.StartPoint = new System.Windows.Point(0.0, 0.0);
					loBrushFadeDer.EndPoint = new System.Windows.Point(1.0, 0.0);
					loBrushFadeDer.GradientStops.Add(new GradientStop(ioClrFondo, 0.0));
					loBrushFadeDer.GradientStops.Add(new GradientStop(ioClrFondoDataGrup, 0.1));
					loBrushFadeDer.GradientStops.Add(new GradientStop(ioClrFondoDataGrup, 0.9));
					loBrushFadeDer.GradientStops.Add(new GradientStop(ioClrFondo, 1.0));
					mioBrushFondoDataGrupFadeDerIzq = loBrushFadeDer;
				}
				mioBrushFondoDataGrupFadeDerIzq.Freeze();
				return mioBrushFondoDataGrupFadeDerIzq;
			}
		}

		private System.Windows.Media.Color mioClrFont;
		public System.Windows.Media.Color ioClrFont {
			get { return mioClrFont; }
			// The pen is built from the text brush, so both caches are cleared together.
			set { mioClrFont = value; mioPen = null; mioBrush = null; }
		}

		[DataMember]
		private string ivstrClrFont {
			get { return SerializationHelper.ColorSerializado(ioClrFont); }
			set { ioClrFont = SerializationHelper.ColorDeSerializado(value); }
		}

		/// <summary>
		/// The group's own setter rejects values below 1, but this property accepts any value.
		/// </summary>
		[DataMember]
		public double ivvalFontSize { get; set; }

		private string mivstrFontFamily;
		[DataMember]
		public string ivstrFontFamily {
			get { return mivstrFontFamily; }
			// Family, style and weight each clear the cached typeface, so the next ioTypeFace read
			// uses all three current values.
			set { mivstrFontFamily = value; mioTypeFace = null; }
		}

		private System.Windows.FontStyle mieFontStyle;
		public System.Windows.FontStyle ieFontStyle {
			get { return mieFontStyle; }
			set { mieFontStyle = value; mioTypeFace = null; }
		}

		/// <summary>
		/// Font style and weight serialize as their ToString text and are parsed back by
		/// SerializationHelper.
		/// </summary>
		[DataMember]
		private string ivstrFontStyle {
			get { return ieFontStyle.ToString(); }
			set { ieFontStyle = SerializationHelper.FontStyleDeserializado(value); }
		}

		private System.Windows.FontWeight mieFontWeight;
		public System.Windows.FontWeight ieFontWeight {
			get { return mieFontWeight; }
			set { mieFontWeight = value; mioTypeFace = null; }
		}

		[DataMember]
		private string ivstrFontWeight {
			get { return ieFontWeight.ToString(); }
			set { ieFontWeight = SerializationHelper.FontWeightDeserializado(value); }
		}

		/// <summary>
		/// The Typeface is built with the family, style and weight taken from the settings
		/// (ivstrFontFamily, ieFontStyle and ieFontWeight).
		/// </summary>
		private System.Windows.Media.Typeface mioTypeFace = null;
		public System.Windows.Media.Typeface ioTypeFace {
			get {
				if (mioTypeFace == null) {
					// The family string is resolved through ColorSchema.ioFontFamilyDeStrFont; the
					// stretch is always Normal.
					mioTypeFace = new System.Windows.Media.Typeface(
						ColorSchema.ioFontFamilyDeStrFont(ivstrFontFamily), ieFontStyle, ieFontWeight, System.Windows.FontStretches.Normal);
				}
				return mioTypeFace;
			}
		}

		private System.Windows.Media.Brush mioBrush = null;
		public System.Windows.Media.Brush ioBrush {
			get {
				if (mioBrush == null) {
					mioBrush = new SolidColorBrush(ioClrFont); mioBrush.Freeze();
				}
				return mioBrush;
			}
		}

		private System.Windows.Media.Pen mioPen = null;
		public System.Windows.Media.Pen ioPen {
			get {
				if (mioPen == null) {
					mioPen = new System.Windows.Media.Pen(ioBrush, 1);
					mioPen.Freeze();
				}
				return mioPen;
			}
			// An assigned pen replaces the cached one and stays until a text color change or
			// AsignarSchema clears it.
			set { mioPen = value; }
		}


		/// <summary>
		/// Leaves every color and font setting at its type default and the schema code null.
		/// </summary>
		public GrafContGrupStyle() { }
		/// <summary>
		/// Loads the defaults whatever the flag's value: default schema colors, Garamond, size 10,
		/// normal style and bold weight.
		/// </summary>
		public GrafContGrupStyle(bool CargarDefaults) {
			AsignarSchema(null);
			ivstrFontFamily = "Garamond";
			ivvalFontSize = 10;
			ieFontStyle = System.Windows.FontStyles.Normal;
			ieFontWeight = System.Windows.FontWeights.Bold;
		}

		/// <summary>
		/// Copies three colors from the schema, or from ColorSchema.Instancia when null, straight
		/// into the fields, then clears every cached brush and the pen. The typeface is kept
		/// because the fonts are unchanged.
		/// </summary>
		public void AsignarSchema(ColorSchema vioColorSchema) {
			ColorSchema loioColorSchema = vioColorSchema ??ColorSchema.Instancia;
			mioClrFondo = loioColorSchema.ioClr01BkPpalYTextBox.ioClr;
			mioClrFondoDataGrup = loioColorSchema.ioClr03BkPnl.ioClr;
			mioClrFont = loioColorSchema.ioClr05FgPnl.ioClr;
			mioBrush = null;
			mioBrushFondo = null;
			mioBrushFondoDataGrup = null;
			mioBrushFondoDataGrupFadeDer = null;
			mioBrushFondoDataGrupFadeDerIzq = null;
			mioBrushFondoDataGrupFadeIzq = null;
			mioPen = null;
			// A null schema leaves an empty code, which the ivcodSchema setter maps back to the
			// default schema.
			if (vioColorSchema == null) mivcodSchema = "";
			else mivcodSchema = vioColorSchema.ivcodSchema;
		}


#region serializacion con compatibilidad de versiones
		/// <summary>
		/// Writes every setting by name, colors in their serialized string form; the cached
		/// brushes, pen and typeface are not stored.
		/// </summary>
		public void GetObjectData(System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext context) {
			info.AddValue("ivstrFontFamily", this.ivstrFontFamily);
			info.AddValue("ivvalFontSize", this.ivvalFontSize);
			info.AddValue("ieFontStyle", this.ieFontStyle.ToString());
			info.AddValue("ieFontWeight", this.ieFontWeight.ToString());
			info.AddValue("ioClrFondo", SerializationHelper.ColorSerializado(ioClrFondo));
			info.AddValue("ioClrFondoDataGrup", SerializationHelper.ColorSerializado(ioClrFondoDataGrup));
			info.AddValue("ioClrFont", SerializationHelper.ColorSerializado(ioClrFont));
			info.AddValue("ivcodSchema", this.mivcodSchema);
		}

		public GrafContGrupStyle(System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext context) {
			mivstrFontFamily = info.GetString("ivstrFontFamily");
			ivvalFontSize = info.GetDouble("ivvalFontSize");
			ieFontStyle = SerializationHelper.FontStyleDeserializado(info.GetString("ieFontStyle"));
			ieFontWeight = SerializationHelper.FontWeightDeserializado(info.GetString("ieFontWeight"));
			// The schema code goes into the field directly, not through AsignarSchema, so the
			// stored colors read next are not replaced by schema colors.
			mivcodSchema = info.GetString("ivcodSchema");
			ioClrFondo = SerializationHelper.ColorDeSerializado(info.GetString("ioClrFondo"));
			ioClrFondoDataGrup = SerializationHelper.ColorDeSerializado(info.GetString("ioClrFondoDataGrup"));
			ioClrFont = SerializationHelper.ColorDeSerializado(info.GetString("ioClrFont"));
		}
#endregion

	}
}
