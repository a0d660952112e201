/*
 * Edits one filter object that is given to the control as its DataContext. A new context is cast
 * to IFlt and stored in ioFlt. Its setter runs UpdateFlt, which shows only the inputs that suit
 * the filter's type and fills the operator combo from one of three shared operator-label tables.
 * User edits go the other way: each input handler writes its value or operator straight into the
 * filter, then raises the direct routed event FltValueChanged with the filter as source. The
 * selection button either asks the filter's host to choose values and copies them into the inputs,
 * or opens a gifGSel2 picker. While values are copied in, mivblnLevantando makes the input
 * handlers ignore the changes this causes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using Selriro.MileVex.UiBr;
using Selriro.ZalsaVik.Resources;

namespace Selriro.ZalsaVik.Wpf.Controls {
  /// <summary>
  /// Interaction logic for gicFlt.xaml
  /// </summary>
  public partial class gicFlt : UserControl, INotifyPropertyChanged {
    //    DependencyProperties
    public static readonly DependencyProperty ieFltControlModoFltFechaProperty =
      DependencyProperty.Register("ieFltControlModoFltFecha", typeof(eFltControlModoFltFecha), typeof(gicFlt));
    /// <summary>
    /// Built on the first read of ceFltControlModoFltFechas and then shared by every instance. It
    /// maps each date mode to the operator text shown in the operator combo.
    /// </summary>
    private static Dictionary<eFltControlModoFltFecha, string> sceFltControlModoFltFechas = null;
    public static Dictionary<eFltControlModoFltFecha, string> ceFltControlModoFltFechas {
      get {
        if (sceFltControlModoFltFechas == null) {
          sceFltControlModoFltFechas = new Dictionary<eFltControlModoFltFecha, string>();
          sceFltControlModoFltFechas.Add(eFltControlModoFltFecha.Equal, "=");
          sceFltControlModoFltFechas.Add(eFltControlModoFltFecha.EarlierOrEqual, "<=");
          sceFltControlModoFltFechas.Add(eFltControlModoFltFecha.LaterOrEqual, ">=");
        }

        return sceFltControlModoFltFechas;
      }
    }

    public static readonly DependencyProperty ieFltControlModoFltTextoProperty =
      DependencyProperty.Register("ieFltControlModoFltTexto", typeof(eTipoFltTexto), typeof(gicFlt));
    /// <summary>
    /// Exact and no-match text modes use symbols, while partial and starts-with use localized words
    /// from GlosarioToolsUi. Code filters and name filters both use this one table.
    /// </summary>
    private static Dictionary<UiBr.eTipoFltTexto, string> sceFltControlModoFltTextos = null;
    public static Dictionary<UiBr.eTipoFltTexto, string> ceFltControlModoFltTextos {
      get {
        if (sceFltControlModoFltTextos == null) {
          sceFltControlModoFltTextos = new Dictionary<eTipoFltTexto, string>();
          sceFltControlModoFltTextos.Add(UiBr.eTipoFltTexto.ConcordanciaTotal, "=");
          sceFltControlModoFltTextos.Add(UiBr.eTipoFltTexto.ConcordanciaNula, "<>");
          sceFltControlModoFltTextos.Add(UiBr.eTipoFltTexto.ConcordanciaParcial, GlosarioToolsUi.UiBr_con);
          sceFltControlModoFltTextos.Add(UiBr.eTipoFltTexto.ConcordanciaInicio, GlosarioToolsUi.gifGSel2_FltNumTipoInicio);
        }

        return sceFltControlModoFltTextos;
      }
    }

    public static readonly DependencyProperty ieFltControlModoFltNumeroProperty =
      DependencyProperty.Register("ieFltControlModoFltNumero", typeof(eTipoFltNumero), typeof(gicFlt));
    /// <summary>
    /// Six numeric modes, each an open or closed bound or an equal or not-equal test, mapped to its
    /// comparison symbol. It is built lazily like the date table.
    /// </summary>
    private static Dictionary<UiBr.eTipoFltNumero, string> sceFltControlModoFltNumeros = null;
    public static Dictionary<UiBr.eTipoFltNumero, string> ceFltControlModoFltNumeros {
      get {
        if (sceFltControlModoFltNumeros == null) {
          sceFltControlModoFltNumeros = new Dictionary<UiBr.eTipoFltNumero, string>();
          sceFltControlModoFltNumeros.Add(UiBr.eTipoFltNumero.ValorFijo, "=");
          sceFltControlModoFltNumeros.Add(UiBr.eTipoFltNumero.LimiteSuperiorAbierto, "<");
          sceFltControlModoFltNumeros.Add(UiBr.eTipoFltNumero.LimiteInferiorAbierto, ">");
          sceFltControlModoFltNumeros.Add(UiBr.eTipoFltNumero.LimiteSuperiorCerrado, "<=");
          sceFltControlModoFltNumeros.Add(UiBr.eTipoFltNumero.LimiteInferiorCerrado, ">=");
          sceFltControlModoFltNumeros.Add(UiBr.eTipoFltNumero.ValorFijoExcluido, "<>");
        }

        return sceFltControlModoFltNumeros;
      }
    }

    /// <summary>
    /// Holds the filter being edited. DataContext changes set it through the CLR setter, so
    /// UpdateFlt runs. WPF bindings write through SetValue directly and skip that setter, so a
    /// value set that way does not rebuild the inputs.
    /// </summary>
    public static readonly DependencyProperty ioFltProperty =
      DependencyProperty.Register("ioFlt", typeof(IFlt), typeof(gicFlt));

    /// <summary>
    /// With the Direct strategy, only handlers attached to this control itself see the event. Every
    /// raise passes ioFlt as the event source.
    /// </summary>
    public static readonly RoutedEvent FltValueChangedEvent = EventManager.RegisterRoutedEvent("FltValueChanged", RoutingStrategy.Direct, typeof(RoutedEventHandler), typeof(gicFlt));
    public event RoutedEventHandler FltValueChanged {
      add { AddHandler(FltValueChangedEvent, value); }
      remove { RemoveHandler(FltValueChangedEvent, value); }
    }

    /// <summary>
    /// Keyed by the fully qualified collection type name. UpdateFlt reuses a gifGSel2 found here
    /// instead of creating one.
    /// </summary>
    private Dictionary<String, gifGSel2> mcfcodTipoAGSel2s = new Dictionary<string, gifGSel2>();
    /// <summary>
    /// True while miccmdSel_Click writes filter values into the inputs. Every input handler returns
    /// at once while it is set, so those writes are not echoed back into the filter or raised as
    /// FltValueChanged.
    /// </summary>
    private bool mivblnLevantando = false;

    public gicFlt() {
      InitializeComponent();
      DataContextChanged += new DependencyPropertyChangedEventHandler(FltControl_DataContextChanged);

      // These setters run UpdateFlt, which returns at once because ioFlt is still null here. They
      // only fix the operator preselected later for number and date filters; the text mode keeps
      // its enum's default value.
      this.ieFltControlModoFltNumero = UiBr.eTipoFltNumero.ValorFijo;
      this.ieFltControlModoFltFecha = eFltControlModoFltFecha.Equal;

    }

    private void FltControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e) {
      // A DataContext that is not an IFlt throws on this cast. A null is stored, and UpdateFlt
      // then leaves the inputs as they were.
      ioFlt = (IFlt)this.DataContext;
    }

    public IFlt ioFlt {
      get {
        return (IFlt)GetValue(ioFltProperty);
      }
      set {
        SetValue(ioFltProperty, value);
        UpdateFlt();
      }
    }

    public eFltControlModoFltFecha ieFltControlModoFltFecha {
      get {
        return (eFltControlModoFltFecha)GetValue(ieFltControlModoFltFechaProperty);
      }
      set {
        this.SetValue(ieFltControlModoFltFechaProperty, value);
        // Changing a mode rebuilds the inputs, so the operator combo preselects the new mode.
        UpdateFlt();
      }
    }

    public eTipoFltNumero ieFltControlModoFltNumero {
      get {
        return (eTipoFltNumero)GetValue(ieFltControlModoFltNumeroProperty);
      }
      set {
        this.SetValue(ieFltControlModoFltNumeroProperty, value);
        UpdateFlt();
      }
    }

    public eTipoFltTexto ieFltControlModoFltTexto {
      get {
        return (eTipoFltTexto)GetValue(ieFltControlModoFltTextoProperty);
      }
      set {
        this.SetValue(ieFltControlModoFltTextoProperty, value);
        UpdateFlt();
      }
    }

    private void UpdateFlt() {
      // Without a filter nothing is hidden or shown, so the previous layout stays.
      if (this.ioFlt == null) return;

      // Ocultar controles
      micchk.Visibility = Visibility.Collapsed;
      // Every input starts collapsed and each case below reveals only its own inputs. The open
      // button is the exception: it is visible whenever the filter has a host.
      micstkTextBox.Visibility = Visibility.Collapsed;
      miccbo.Visibility = Visibility.Collapsed;
      miccboPreFlt.Visibility = Visibility.Collapsed;
      miccmdOpen.Visibility = ioFlt.ioFltHost == null ? Visibility.Collapsed : Visibility.Visible;
      this.micdtp.Visibility = Visibility.Collapsed;

      switch (ioFlt.ieTipoFlt) {
        case UiBr.eTipoFlt.Bln:
          micchk.Visibility = Visibility.Visible;
          break;

        case UiBr.eTipoFlt.Fecha:
          micstkTextBox.Visibility = Visibility.Visible;
          miccboPreFlt.Visibility = Visibility.Visible;
          micdtp.Visibility = Visibility.Visible;
          miccboFltNumTipo_llenar(miccboPreFlt, eTipoFltNumTipo.Fecha);
          break;

        case UiBr.eTipoFlt.Numero:
          UiBr.FltNumero fltNum = (UiBr.FltNumero)ioFlt;

          // Without enum items the number is typed and given an operator. With them the user picks
          // one item in miccbo, and a loaded ivval is converted to Int16 for SelectedValue, so 3.0
          // selects 3. A value outside Int16 range throws OverflowException.
          if (fltNum.coEnumItems == null) {
            micstkTextBox.Visibility = Visibility.Visible;
            miccboPreFlt.Visibility = Visibility.Visible;
            miccboFltNumTipo_llenar(miccboPreFlt, eTipoFltNumTipo.Numerico);
          } else {
            miccbo.Visibility = Visibility.Visible;
            miccbo.DataContext = fltNum.coEnumItems;
            if (ioFlt.ivblnCargado) {
              miccbo.SelectedValue = Convert.ToInt16(fltNum.ivval);
            }
          }
          break;

        case UiBr.eTipoFlt.Texto:

          UiBr.FltTexto fltTxt = (UiBr.FltTexto)ioFlt;

          miccboPreFlt.Visibility = Visibility.Visible;
          micstkTextBox.Visibility = Visibility.Visible;

          // A named selection collection type switches typing to upper case and puts a gifGSel2
          // picker on miccmdOpen's Tag. miccmdSel_Click opens that picker when the filter has no
          // host.
          if (!String.IsNullOrEmpty(fltTxt.ivnomFullyQNameOfVSelCol)) {
            mictxt.CharacterCasing = CharacterCasing.Upper;
            gifGSel2 gsel2 = null;
            if (mcfcodTipoAGSel2s.TryGetValue(fltTxt.ivnomFullyQNameOfVSelCol, out gsel2)) {
              miccmdOpen.Tag = gsel2;
              miccmdOpen.Visibility = Visibility.Visible;
              miccboFltNumTipo_llenar(miccboPreFlt, eTipoFltNumTipo.TextoCod);
            } else {
              // Hay que instanciar el BE de iVSelCollection y crear el gsel2 + datasource
              Type tp = Type.GetType(fltTxt.ivnomFullyQNameOfVSelCol);
              // The type is resolved by name and built through its parameterless constructor. If
              // the name does not resolve, no picker is attached and the open button keeps the
              // visibility set by the host check.
              if (null != tp) {
                IVSelCollection tobjNew = (IVSelCollection)tp.GetConstructor(Type.EmptyTypes).Invoke(null);
                gsel2 = new gifGSel2(tobjNew);
                miccmdOpen.Tag = gsel2;
                miccmdOpen.Visibility = Visibility.Visible;
              }
              miccboFltNumTipo_llenar(miccboPreFlt, eTipoFltNumTipo.TextoCod);
            }
          } else {
            // Without a collection type, the field code decides the mode. A code starting with
            // "ivcod" is treated as a code field typed in upper case; anything else is a name
            // field in normal case.
            if (fltTxt.ivcod.StartsWith("ivcod")) {
              miccboFltNumTipo_llenar(miccboPreFlt, eTipoFltNumTipo.TextoCod);
              mictxt.CharacterCasing = CharacterCasing.Upper;

            } else {
              miccboFltNumTipo_llenar(miccboPreFlt, eTipoFltNumTipo.TextoNom);
              mictxt.CharacterCasing = CharacterCasing.Normal;
            }
          }
          break;
      }
    }

    private enum eTipoFltNumTipo { Numerico, TextoCod, TextoNom, Fecha }
    private void miccboFltNumTipo_llenar(ComboBox viccboFltNumTipo, eTipoFltNumTipo vieTipo) {
      // Items.Clear throws while an ItemsSource is set, so items are cleared only when they were
      // added directly.
      if (viccboFltNumTipo.ItemsSource == null) viccboFltNumTipo.Items.Clear();

      switch (vieTipo) {
        case eTipoFltNumTipo.Numerico:
          // The operator table becomes the combo's DataContext, and the control's current mode for
          // that kind is preselected.
          viccboFltNumTipo.DataContext = ceFltControlModoFltNumeros;
          viccboFltNumTipo.SelectedValue = ieFltControlModoFltNumero;
          break;

        case eTipoFltNumTipo.TextoCod:
        case eTipoFltNumTipo.TextoNom:
          viccboFltNumTipo.DataContext = ceFltControlModoFltTextos;
          viccboFltNumTipo.SelectedValue = ieFltControlModoFltTexto;
          break;

        case eTipoFltNumTipo.Fecha:
          viccboFltNumTipo.DataContext = ceFltControlModoFltFechas;
          viccboFltNumTipo.SelectedValue = ieFltControlModoFltFecha;
          break;
      }

      // Tag records which operator table is loaded.
      viccboFltNumTipo.Tag = vieTipo;
    }

    private void miccmdSel_Click(object sender, RoutedEventArgs e) {
      if (this.ioFlt.ioFltHost != null) {
        // Sel lets the host pick values for the filter and reports whether the filter changed.
        // When it did not, the inputs are left untouched and no event is raised.
        bool blnFiltroCambio = this.ioFlt.ioFltHost.Sel(this.ioFlt);
        if (blnFiltroCambio) {
          mivblnLevantando = true;
          if (this.ioFlt.ieTipoFlt == UiBr.eTipoFlt.Texto) {
            UiBr.FltTexto fltTxt = ioFlt as UiBr.FltTexto;

            // Zero or one value can be shown and edited in the text box. With several, for example
            // three selected codes, the box is hidden and the filter's loaded-value text appears
            // read-only in miclblNumLbl.
            if (fltTxt.costr.Count <= 1) {
              miclblNumLbl.Visibility = Visibility.Collapsed;
              micstkTextBox.Visibility = Visibility.Visible;
              mictxt.Text = fltTxt.ivstrValorCargado;
              miccboPreFlt.SelectedValue = fltTxt.ieTipoFltTexto;
            } else {
              micstkTextBox.Visibility = Visibility.Collapsed;
              miclblNumLbl.Visibility = Visibility.Visible;

              miclblNumLbl.Text = fltTxt.ivstrValorCargado;
            }
          } else {
            if (this.ioFlt.ieTipoFlt == UiBr.eTipoFlt.Numero) {
              miclblNumLbl.Visibility = Visibility.Collapsed;
              UiBr.FltNumero fltNum = ioFlt as UiBr.FltNumero;
              if (fltNum.coEnumItems == null) {
                miccboPreFlt.SelectedValue = fltNum.ieTipoFltNumero;
                miclblNumLbl.Visibility = Visibility.Visible;
                miclblNumLbl.Text = fltNum.ivstrValorCargado;
              } else {
                // An enum filter holding more than one value is shown in the label in place of the
                // single-choice combo. With one value the combo selects it; with none the
                // selection is cleared.
                if (fltNum.avval.Length > 1) {
                  miccbo.Visibility = Visibility.Collapsed;
                  miclblNumLbl.Visibility = Visibility.Visible;
                  miclblNumLbl.Text = fltNum.ivstrValorCargado;
                } else {
                  miccbo.Visibility = Visibility.Visible;
                  if (fltNum.ivblnCargado) {
                    miccbo.SelectedValue = Convert.ToInt16(fltNum.ivval);
                  } else {
                    miccbo.SelectedValue = null;
                  }
                }
              }
            }
          }
          // One event reports the whole host selection, in place of the per-input events
          // suppressed above.
          mivblnLevantando = false;
          RoutedEventArgs lobjArg = new RoutedEventArgs(FltValueChangedEvent, this.ioFlt);
          this.RaiseEvent(lobjArg);
        }
        // With a host, the picker dialog below is never used.
        return;
      }

      // The Tag is the gifGSel2 that UpdateFlt attached to the button. Its result is compared with
      // a Windows Forms DialogResult after it closes.
      gifGSel2 lobjGSel2 = (gifGSel2)(sender as Button).Tag;
      lobjGSel2.ShowDialog();

      if (lobjGSel2.DialogResult == System.Windows.Forms.DialogResult.OK) {
        // The chosen item's key is read from its property named by the filter's ivcod, or else
        // from the first of its aoKeys. Setting mictxt.Text then runs mictxt_TextChanged, which
        // stores the key in the filter and raises FltValueChanged.
        System.Reflection.PropertyInfo lobjKey = lobjGSel2.ioVSelItem.GetType().GetProperty(ioFlt.ivcod);
        if (null != lobjKey) {
          mictxt.Text = lobjKey.GetValue(lobjGSel2.ioVSelItem, null).ToString();
        } else {
          mictxt.Text = ((object[])lobjGSel2.ioVSelItem.aoKeys)[0].ToString();
        }
      }
    }

    private void miccbo_SelectionChanged(object sender, SelectionChangedEventArgs e) {
      if (mivblnLevantando) return;
      UiBr.FltNumero fltNum = (UiBr.FltNumero)ioFlt;
      fltNum.ivval = Convert.ToDouble((sender as ComboBox).SelectedValue);
      RoutedEventArgs lobjArg = new RoutedEventArgs(FltValueChangedEvent, this.ioFlt);
      this.RaiseEvent(lobjArg);
    }

    private void micdtp_SelectedDateChanged(object sender, SelectionChangedEventArgs e) {
      if (mivblnLevantando) return;
      UiBr.FltFecha fltFecha = (UiBr.FltFecha)ioFlt;
      // A cleared date unloads the filter.
      if (!(sender as DatePicker).SelectedDate.HasValue) {
        fltFecha.Reset();
      } else {
        // One picked date sets both ends of the range to that day. Whether it means equal, before
        // or after comes from the filter's date mode, chosen in miccboPreFlt.
        fltFecha.ivdtmDesde = ((DateTime)(sender as DatePicker).SelectedDate);
        fltFecha.ivdtmHasta = ((DateTime)(sender as DatePicker).SelectedDate);
      }
      RoutedEventArgs lobjArg = new RoutedEventArgs(FltValueChangedEvent, this.ioFlt);
      this.RaiseEvent(lobjArg);
    }

    private void mictxt_TextChanged(object sender, TextChangedEventArgs e) {
      if (mivblnLevantando) return;

      string val = ((TextBox)(sender)).Text;
      // Any filter type other than text is handled as a number filter here.
      if (ioFlt.ieTipoFlt == UiBr.eTipoFlt.Texto) {
        UiBr.FltTexto fltTxt = (UiBr.FltTexto)ioFlt;
        fltTxt.ivstr = val;
      } else {
        UiBr.FltNumero fltNum = (UiBr.FltNumero)ioFlt;
        double numVal;
        // Parsing follows the current culture's number format. Text that does not parse, such as
        // "abc" or an empty box, leaves the previous ivval in place, yet the event below is still
        // raised.
        if (Double.TryParse(val, out numVal)) {
          fltNum.ivval = numVal;
        }

      }
      RoutedEventArgs lobjArg = new RoutedEventArgs(FltValueChangedEvent, this.ioFlt);
      this.RaiseEvent(lobjArg);
    }

    private void micchk_Checked(object sender, RoutedEventArgs e) {
      if (mivblnLevantando) return;

      UiBr.FltBln fltBln = (UiBr.FltBln)ioFlt;
      // Both Checked and Unchecked run this handler, so the filter follows the box either way.
      fltBln.ivbln = ((CheckBox)(sender)).IsChecked.Value;
      RoutedEventArgs lobjArg = new RoutedEventArgs(FltValueChangedEvent, this.ioFlt);
      this.RaiseEvent(lobjArg);
    }

    public event PropertyChangedEventHandler PropertyChanged;
    private void OnPropertyChanged(string propertyName) {
      if (PropertyChanged != null) {
        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
      }
    }

    private void miccboPreFlt_SelectionChanged(object sender, SelectionChangedEventArgs e) {
      if (mivblnLevantando) return;
      ComboBox lobjCombo = sender as ComboBox;

      switch (ioFlt.ieTipoFlt) {
        case UiBr.eTipoFlt.Fecha:
          UiBr.FltFecha fltFecha = (UiBr.FltFecha)ioFlt;
          // The combo's selected value, a key from one of the operator tables, is cast to the
          // filter's own mode enum and stored on the filter.
          fltFecha.ieTipoFltFecha =
            (Selriro.MileVex.UiBrDc.eTipoFltFecha)lobjCombo.SelectedValue;
          break;

        case UiBr.eTipoFlt.Numero:
          UiBr.FltNumero fltNum = (UiBr.FltNumero)ioFlt;
          fltNum.ieTipoFltNumero =
              (Selriro.MileVex.UiBr.eTipoFltNumero)lobjCombo.SelectedValue;
          break;

        case UiBr.eTipoFlt.Texto:
          UiBr.FltTexto fltTxt = (UiBr.FltTexto)ioFlt;
          fltTxt.ieTipoFltTexto =
            (Selriro.MileVex.UiBr.eTipoFltTexto)lobjCombo.SelectedValue;
          break;

      }

      // Changing the operator of a filter with no loaded value updates the filter without raising
      // FltValueChanged.
      if (ioFlt.ivblnCargado) {
        RoutedEventArgs lobjArg = new RoutedEventArgs(FltValueChangedEvent, this.ioFlt);
        this.RaiseEvent(lobjArg);
      }
    }
  }
}
