/*
 * Holds a serializable box-plot style whose colours, sizes and font can come from a colour schema
 * or be set one by one. Colours are serialized as strings through SerializationHelper, and the
 * schema code is serialized so that reading it back reapplies that schema. The typeface, interior
 * brushes and border pen are built lazily from the current values and cached. Setting a colour or
 * the font family through its property clears the matching caches so the next read rebuilds them.
 * AsignarSchema writes the backing fields directly and then clears every cached brush and pen
 * itself.
 */
using System;
using System.Runtime.Serialization;
using System.Windows.Media;

namespace Selriro.ZalsaVik.Graphics.Charting {
    [DataContract()]
    public class BoxPlotStyle : IBoxPlotStyle {

        private string mivcodSchema;
        [DataMember()]
        public string ivcodSchema {
            get { return mivcodSchema; }
            // A null or empty code falls back to the shared default schema and stores an empty
            // code; any other code builds its ColorSchema and applies it.
            set { if (string.IsNullOrEmpty(value)) AsignarSchema(null); else AsignarSchema(new Wpf.ColorSchema(value)); }
        }

        Typeface mioTypeFace = null;

        public Color ioClrInterior {
            get { return mioClrInterior; }
            set { mioClrInterior = value; mioBrushInterior = null; mioBrushInteriorSel = null; }
        }
        Color mioClrInterior;
        [DataMember()]
        string ivstrClrInterior {
            // This private string is the serialized form of the interior colour; its setter goes
            // through ioClrInterior, so reading it back also drops the cached brushes.
            get { return Wpf.SerializationHelper.ColorSerializado(ioClrInterior); }
            set { ioClrInterior = Wpf.SerializationHelper.ColorDeSerializado(value); }
        }


        public Color ioClrBorde {
            get { return mioClrBorde; }
            set { mioClrBorde = value; mioPenBorde = null; }
        }
        Color mioClrBorde;
        [DataMember()]
        string ivstrClrBorde {
            get { return Wpf.SerializationHelper.ColorSerializado(ioClrBorde); }
            set { ioClrBorde = Wpf.SerializationHelper.ColorDeSerializado(value); }
        }

        [DataMember()]
        public double ivvalRadioRect { get; set; }
        [DataMember()]
        public double ivvalAnchoBorde { get; set; }
        [DataMember()]
        public double ivvalRadioOutliers{ get; set; }
        [DataMember()]
        public double ivvalAnchoTotal { get; set; }
        [DataMember()]
        public double ivvalFontSizeLabel { get; set; }
        [DataMember()]
        public string ivstrFontFamily { get { return mivstrFontFamily; } set { mivstrFontFamily = value; mioTypeFace = null;} }
        string mivstrFontFamily;

        public Typeface ioTypeFace {
            get {
                if (mioTypeFace == null) {
                    mioTypeFace = new Typeface(Wpf.ColorSchema.ioFontFamilyDeStrFont(ivstrFontFamily), System.Windows.FontStyles.Normal, System.Windows.FontWeights.Normal, System.Windows.FontStretches.Normal);
                }
                return mioTypeFace;
            }
        }


        public Brush ioBrushInterior {
            get {
                // With a transparent interior nothing is built, and the getter returns null unless
                // a brush was assigned.
                if(mioBrushInterior == null && ioClrInterior != Colors.Transparent) {
                    // The upper 16 bits of RenderCapability.Tier hold the WPF rendering tier. At
                    // tiers 1 and 2 the brush is a 90-degree gradient from the border colour to
                    // the interior colour, and at tier 0 it is a solid fill.
                    if(RenderCapability.Tier >> 16 == 1 || RenderCapability.Tier >> 16 == 2)
                        mioBrushInterior = new LinearGradientBrush(ioClrBorde, ioClrInterior, 90);
                    else
                        mioBrushInterior = new SolidColorBrush(ioClrInterior);
                    // Only a freshly built brush is frozen here; a brush assigned through the
                    // setter is returned unchanged.
                    mioBrushInterior.Freeze();
                }
                return mioBrushInterior; ;
            }
            set { mioBrushInterior = value; }
        }
        Brush mioBrushInterior = null;

        public Brush ioBrushInteriorSel {
            get {
                // The selection brush is left unfrozen because it carries a running animation.
                if (mioBrushInteriorSel == null) {
                    mioBrushInteriorSel = new SolidColorBrush();
                    System.Windows.Media.Animation.ColorAnimation l_Animate = new System.Windows.Media.Animation.ColorAnimation();
                    Color lioClrMostrar = ioClrBorde;
                    l_Animate.From = ioClrInterior;
                    l_Animate.To = lioClrMostrar;
                    l_Animate.RepeatBehavior = System.Windows.Media.Animation.RepeatBehavior.Forever;
                    l_Animate.AutoReverse = true;
                    // A 1-second run with AutoReverse makes a full interior-to-border-and-back
                    // cycle last 2 seconds, repeated forever.
                    l_Animate.Duration = new System.Windows.Duration(new TimeSpan(0, 0, 1));
                    mioBrushInteriorSel.BeginAnimation(SolidColorBrush.ColorProperty, l_Animate);
                }
                return mioBrushInteriorSel;
            }
            set { mioBrushInteriorSel = value; }
        }
        Brush mioBrushInteriorSel = null;


        public Pen ioPenBorde {
            get {
                if (mioPenBorde == null) {
                    mioPenBorde = new Pen(new SolidColorBrush(ioClrBorde), ivvalAnchoBorde);
                }
                // Freeze runs on every read, so a pen assigned through the setter is frozen as
                // well.
                mioPenBorde.Freeze();
                return mioPenBorde;
            }
            set {
                mioPenBorde = value;
            }
        }
        Pen mioPenBorde = null;

        public BoxPlotStyle() { }
        /// <summary>
        /// The argument is not read; any call to this constructor loads the default schema and
        /// these sizes.
        /// </summary>
        public BoxPlotStyle(bool vivblnCargarDefaults) {
            AsignarSchema(null);
            ivvalAnchoBorde = 2;
            ivvalRadioRect = 5;
            ivvalRadioOutliers = 5;
            ivvalFontSizeLabel = 10;
            ivvalAnchoTotal = 20;
        }

        public void AsignarSchema(Wpf.ColorSchema vioColorSchema) {
            Wpf.ColorSchema lioSch = vioColorSchema == null ? Wpf.ColorSchema.Instancia : vioColorSchema;
            mioClrBorde = lioSch.ioClr02FgLineGraph.ioClr;
            // The interior colour is the schema's first additional colour, so aoClrAdicionals must
            // hold at least one entry.
            mioClrInterior = lioSch.aoClrAdicionals[0].ioClr;

            // This goes through the property, so the cached typeface is cleared too.
            ivstrFontFamily = lioSch.ivstrFontChart;
            mioBrushInterior = null;
            mioBrushInteriorSel = null;
            mioPenBorde = null;
            if (vioColorSchema == null)
                mivcodSchema = "";
            else
                mivcodSchema = vioColorSchema.ivcodSchema;

        }
    }
}
