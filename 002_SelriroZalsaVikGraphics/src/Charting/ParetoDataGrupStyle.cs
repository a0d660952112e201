/*
 * Serializable drawing style for one Pareto data group: interior, border and text colours, border
 * width, and WPF brushes and a pen built lazily from them and cached. Colours are serialized as
 * strings through private DataMember properties that route back through the public colour setters.
 * Each colour setter clears the cached objects that depend on it so the next read rebuilds them.
 * Colours can be filled from a colour schema according to the group id, and setting a schema code
 * recolours the style with the id stored by the constructor or by AsignarClrDeIdDataGrup.
 */
using System.Runtime.Serialization;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Selriro.ZalsaVik.Graphics.Charting {
  [DataContract]
  public class ParetoDataGrupStyle : IParetoDataGrupStyle {

    /***************** Esquema de Color ***************/
    private string mivcodSchema;
    [DataMember]
    public string ivcodSchema {
      get {
        return mivcodSchema;
      }
      // Recolours immediately using the stored group id; that field is not serialized, so on a
      // deserialized instance it is 0.
      set {
        mivcodSchema = value;
        AsignarClrDeIdDataGrup(mivnumIdDataGrup, new Wpf.ColorSchema(ivcodSchema));
      }
    }

    private int mivnumIdDataGrup=0;



    /**********************  campos ******************/
    private Color mioClrInteriorClase;

    public Color ioClrInteriorClase {
      get {
        return mioClrInteriorClase;
      }
      // Clears both the plain and the selected interior brushes, since both start from this
      // colour.
      set {
        mioClrInteriorClase = value;
        mioBrushInteriorClase = null;
        mioBrushInteriorClaseSel = null;
      }
    }
    /// <summary>
    /// Goes through the public setter, so a deserialized colour also clears the brush caches.
    /// </summary>
    [DataMember]
    private string ivstrClrInteriorClase {
      get {
        return Wpf.SerializationHelper.ColorSerializado(ioClrInteriorClase);
      }
      set {
        ioClrInteriorClase = Wpf.SerializationHelper.ColorDeSerializado(value);
      }
    }

    private Color mioClrBordeClase;

    public Color ioClrBordeClase {
      get {
        return mioClrBordeClase;
      }
      set {
        mioClrBordeClase = value;
        mioPenBordeClase = null;
      }
    }
    [DataMember]
    private string ivstrClrBordeClase {
      get {
        return Wpf.SerializationHelper.ColorSerializado(ioClrBordeClase);
      }
      set {
        ioClrBordeClase = Wpf.SerializationHelper.ColorDeSerializado(value);
      }
    }

    private Color mioClrTextoInteriorClase;
    public Color ioClrTextoInteriorClase {
      get {
        return mioClrTextoInteriorClase;
      }
      set {
        mioClrTextoInteriorClase = value;
        mioBrushTextoInteriorClase = null;
      }
    }
    [DataMember]
    private string ivstrClrTextoInteriorClase {
      get {
        return Wpf.SerializationHelper.ColorSerializado(ioClrTextoInteriorClase);
      }
      set {
        ioClrTextoInteriorClase = Wpf.SerializationHelper.ColorDeSerializado(value);
      }
    }

    [DataMember]
    public double ivvalAnchoBordeClase { get; set; }

    /********* Derivados ya convertidos ***********/

    private Brush mioBrushInteriorClase = null;
    public Brush ioBrushInteriorClase {
      get {
        if (mioBrushInteriorClase == null) {
          // The high word of RenderCapability.Tier is the WPF rendering tier (0, 1 or 2).
          int vivnumTier = RenderCapability.Tier >> 16;
          if (vivnumTier == 1 || vivnumTier == 2) {
            // With hardware tiers 1 or 2 the fill is a gradient from the border colour to the
            // interior colour at 90 degrees; tier 0 gets a plain solid brush.
            mioBrushInteriorClase = new LinearGradientBrush(ioClrBordeClase, ioClrInteriorClase, 90);
          } else {
            mioBrushInteriorClase = new SolidColorBrush(ioClrInteriorClase);
          }
          // Frozen so the cached brush is read-only and can be shared across elements.
          mioBrushInteriorClase.Freeze();
        }
        return mioBrushInteriorClase;
      }
      set {
        mioBrushInteriorClase = value;
      }
    }

    private Brush mioBrushTextoInteriorClase = null;
    public Brush ioBrushTextoInteriorClase {
      get {
        if (mioBrushTextoInteriorClase == null) {
          mioBrushTextoInteriorClase = new SolidColorBrush(ioClrTextoInteriorClase);
          mioBrushTextoInteriorClase.Freeze();
        }
        return mioBrushTextoInteriorClase;
      }
      set {
        mioBrushTextoInteriorClase = value;
      }
    }


    private Brush mioBrushInteriorClaseSel = null;
    public Brush ioBrushInteriorClaseSel {
      get {
        // Builds a brush whose colour pulses from the interior colour to the schema's main
        // background colour over one second, reverses, and repeats forever. The animation starts
        // at creation, and the brush is left unfrozen because an animated Freezable cannot be
        // frozen.
        if (mioBrushInteriorClaseSel == null) {
          var oColorSchema = Wpf.ColorSchema.Instancia;
          mioBrushInteriorClaseSel = new SolidColorBrush();
          ColorAnimation oColorAnimation = new System.Windows.Media.Animation.ColorAnimation();
          var oClr = Wpf.ColorSchema.Instancia.ioClr01BkPpalYTextBox.ioClr;
          oColorAnimation.From = ioClrInteriorClase;
          oColorAnimation.To = oClr;
          oColorAnimation.RepeatBehavior = RepeatBehavior.Forever;
          oColorAnimation.AutoReverse = true;
          oColorAnimation.Duration = new Duration(new System.TimeSpan(0, 0, 1));
          // Apply the animation to the brush's Color property.
          mioBrushInteriorClaseSel.BeginAnimation(SolidColorBrush.ColorProperty, oColorAnimation);
        }
        return mioBrushInteriorClaseSel;
      }
      set {
        mioBrushInteriorClaseSel = value;
      }
    }

    private Pen mioPenBordeClase = null;
    public Pen ioPenBordeClase {
      get {
        if (mioPenBordeClase == null) {
          // The width is read only when the pen is built; a later change to ivvalAnchoBordeClase
          // takes effect only after the pen is cleared by a border-colour change or by assigning
          // null.
          mioPenBordeClase = new Pen(new SolidColorBrush(ioClrBordeClase), ivvalAnchoBordeClase);
        }
        // Runs on every read, so a pen supplied through the setter is frozen too.
        mioPenBordeClase.Freeze();
        return mioPenBordeClase;
      }
      set {
        mioPenBordeClase = value;
      }
    }

    /*********** constructores **********/

    public ParetoDataGrupStyle() {

    }

    public ParetoDataGrupStyle(bool vivblnCargarDefaults, int vivnumIdDataGrup) {
      // Ids from 0 upward take per-group colours from the shared schema; any negative id gives
      // border and interior the panel background and text the panel foreground.
      if (vivnumIdDataGrup > -1) {
        AsignarClrDeIdDataGrup(vivnumIdDataGrup, Wpf.ColorSchema.Instancia);

      } else {
        ioClrBordeClase = Wpf.ColorSchema.Instancia.ioClr03BkPnl.ioClr;
        ioClrInteriorClase = Wpf.ColorSchema.Instancia.ioClr03BkPnl.ioClr;
        ioClrTextoInteriorClase = Wpf.ColorSchema.Instancia.ioClr05FgPnl.ioClr;
      }
      mivnumIdDataGrup = vivnumIdDataGrup;
      // Default border width of 2 whichever branch ran.
      ivvalAnchoBordeClase = 2;
    }

    /// <summary>
    /// The border always gets the panel background. Ids 0 and 1 fill with the panel foreground; ids
    /// 2 to 7 map to aoClrAdicionals[0] to [5], e.g. id 4 uses aoClrAdicionals[2], so that array
    /// needs at least six entries. Any other id, negative or 8 and up, gets a random schema colour.
    /// The text colour is not assigned here.
    /// </summary>
    internal void AsignarClrDeIdDataGrup(int vivnumIdDataGrup, Wpf.ColorSchema vioColorSchema) {
      ioClrBordeClase = vioColorSchema.ioClr03BkPnl.ioClr;
      switch (vivnumIdDataGrup) {
        case 0:
          ioClrInteriorClase = vioColorSchema.ioClr05FgPnl.ioClr;
          break;
        case 1:
          ioClrInteriorClase = vioColorSchema.ioClr05FgPnl.ioClr;
          break;
        case 2:
        case 3:
        case 4:
        case 5:
        case 6:
        case 7:
          ioClrInteriorClase = vioColorSchema.aoClrAdicionals[vivnumIdDataGrup - 2].ioClr;
          break;
        default:
          ioClrInteriorClase = vioColorSchema.ioClrRandom();
          break;
      }
      // All three brushes are cleared, including the gradient interior brush that also uses the
      // border colour, whose setter clears only the pen.
      ioBrushTextoInteriorClase = null;
      ioBrushInteriorClaseSel = null;
      ioBrushInteriorClase = null;
    }

    internal void AsignarClrDeIdDataGrup(int vivnumIdDataGrup) {
      // Prefers the schema named by the stored code and otherwise uses the shared schema instance.
      if (string.IsNullOrEmpty(mivcodSchema)) {
        AsignarClrDeIdDataGrup(vivnumIdDataGrup, Wpf.ColorSchema.Instancia);
      } else {
        AsignarClrDeIdDataGrup(vivnumIdDataGrup, new Wpf.ColorSchema(ivcodSchema));
      }
      // Stored after recolouring so a later ivcodSchema change recolours with this id.
      mivnumIdDataGrup = vivnumIdDataGrup;
    }

  }
}
