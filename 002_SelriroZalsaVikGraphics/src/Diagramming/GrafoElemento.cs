/*
 * Models one node of a tree diagram drawn on the owning Grafo's canvas, keeping its data,
 * preferences and style in three separate objects that are also what gets saved. Every setter
 * writes into one of those objects, then rebuilds the affected WPF parts. Text changes go through
 * CrearDrText, which fits the text to the node's fixed or automatic size, sizes the TextBlock and
 * then calls SetNodePosition to place the box, icons and the Bezier link to the parent around the
 * centre point. Children live in an observable collection, and selection, removal, moving, hit
 * testing, bounds, export to CyladorShape lists and the XML and config round trips all recurse
 * through it depth first. The constructor must build the visuals before any setter runs, because
 * the setters write straight into the TextBlock and its VisualBrush.
 */
using Selriro.ZalsaVik.Graphics.Shapes;
using Selriro.ZalsaVik.Wpf;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.Xml;
using System.Xml.Serialization;
namespace Selriro.ZalsaVik.Graphics.Diagramming
{
  /// <summary>
  /// Implements the style, pref and data interfaces by forwarding to the three held objects, and
  /// IUbic so the graph's locator can walk the tree through coUbics.
  /// </summary>
  public class GrafoElemento : IGrafoElementoStyle, IGrafoElementoPref, IGrafoElementoData, INotifyPropertyChanged, IUbic
  {
    public event PropertyChangedEventHandler PropertyChanged;
    /// <summary>
    /// Every setter that reaches here also flags the owning graph as modified, whether or not
    /// anyone listens to PropertyChanged.
    /// </summary>
    private void OnPropertyChanged(string propertyName)
    {
      if (PropertyChanged != null)
      {
        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
      }
      mioGrafo.ivblnModificado = true;
    }

    /// <summary>
    /// Centre of the node in canvas coordinates; it starts at (0,0), and every visual position is
    /// derived from it plus or minus half the width and height.
    /// </summary>
    Point mioPtCentro;
    /// <summary>
    /// Null for the root node, which therefore gets no connecting line.
    /// </summary>
    GrafoElemento mioGrafoElementoParent = null;
    Grafo mioGrafo = null;
    /// <summary>
    /// Direct children; recursion through this collection gives operations their subtree scope, and
    /// its order is the order children are exported, written and hit tested.
    /// </summary>
    ObservableCollection<GrafoElemento> mcoGrafoElementos = new ObservableCollection<GrafoElemento>();

    // shape es el miembro permanente (mientras exista en el grafo)
    // los demás miembros se crean y destruyen según si es o no visible.
    ContentControl mioRectShapeContent = null;
    TextBlock     mioTB = null; //Cuando se le pregunte el alto u ancho de texto, siempre se debe recalcular mioDrText y devolver el valor calculado.
    /// <summary>
    /// Bezier path from this node to its parent, created only when a parent exists.
    /// </summary>
    Path mioLine = null;
    DrText        mioDrText = null;
    Image mioImgObs = null;
    Image mioImgLowerLeft = null;
    /// <summary>
    /// The setters below treat these three objects as the saved state and only derive the WPF
    /// visuals from them.
    /// </summary>
    GrafoElementoStyle mioGrafoElementoStyle = null;
    GrafoElementoPref mioGrafoElementoPref = null;
    GrafoElementoData mioGrafoElementoData = null;



    /// <summary>
    /// Missing data, pref or style objects are replaced with defaults. AddElements runs before
    /// CrearDrText because CrearDrText writes into the TextBlock that AddElements creates; at that
    /// moment mioDrText is still null, so an automatic width or height reads as 0 for the initial
    /// TextBlock size.
    /// </summary>
    internal GrafoElemento(Grafo vioGrafo, GrafoElemento vioGrafoElementoParent, GrafoElementoData vioGrafoElementoData, GrafoElementoPref vioGrafoElementoPref, GrafoElementoStyle vioGrafoElementoStyle)
    {
      mioGrafoElementoParent = vioGrafoElementoParent;
      mioGrafo = vioGrafo;
      mioGrafoElementoPref   = vioGrafoElementoPref  ?? new GrafoElementoPref  (vivblnCargarDefaults: true);
      mioGrafoElementoStyle  = vioGrafoElementoStyle ?? new GrafoElementoStyle (vivblnCargarDefaults: true);
      mioGrafoElementoData   = vioGrafoElementoData  ?? new GrafoElementoData  (vivblnCargarDefaults: true);

      // The template comes from the graph's resources and wraps every node's content control.
      var ioControlTemplate = mioGrafo.FindResource("DesignerItemTemplate") as ControlTemplate;
      AddElements(ioControlTemplate);
      CrearDrText();
    }

    /// <summary>
    /// The child joins the collection before the graph's locator places it, so the locator already
    /// sees it among this node's children.
    /// </summary>
    public GrafoElemento AddGrafoElementoHijo(GrafoElementoData vioGrafoElementoData, GrafoElementoPref vioGrafoElementoPref, GrafoElementoStyle vioGrafoElementoStyle)
    {
      var ioGrafoElemento = new GrafoElemento(mioGrafo, this, vioGrafoElementoData, vioGrafoElementoPref, vioGrafoElementoStyle);
      mcoGrafoElementos.Add(ioGrafoElemento);
      mioGrafo.ioGrafoLocator.UbicarNuevaUbic(this, ioGrafoElemento);
      return ioGrafoElemento;
    }
    /// <summary>
    /// Nodes that are not direct children are ignored. The subtree is deselected and its visuals
    /// are taken off the canvas before it leaves the collection, and then the graph's selection is
    /// cleared.
    /// </summary>
    public void RemoveGrafoElementoHijo(GrafoElemento vioGrafoElementoHijo)
    {
      if (!mcoGrafoElementos.Contains(vioGrafoElementoHijo)) return;
      vioGrafoElementoHijo.DeSelect();
      vioGrafoElementoHijo.RemoveElements();
      mcoGrafoElementos.Remove(vioGrafoElementoHijo);
      mioGrafo.Select(null);
    }
    #region Styles
    /// <summary>
    /// Each font setter stores the value and re-fits the text, since any font change alters the
    /// measured size.
    /// </summary>
    public string ivstrFontFamily
    {
      get { return mioGrafoElementoStyle.ivstrFontFamily; }
      set
      {
        mioGrafoElementoStyle.ivstrFontFamily = value;
        CrearDrText();
        OnPropertyChanged("ivstrFontFamily");
      }
    }
    public FontStyle ieFontStyle
    {
      get { return mioGrafoElementoStyle.ieFontStyle; }
      set
      {
        mioGrafoElementoStyle.ieFontStyle = value;
        CrearDrText();
        OnPropertyChanged("ieFontStyle");
      }
    }
    public FontWeight ieFontWeight
    {
      get { return mioGrafoElementoStyle.ieFontWeight; }
      set
      {
        mioGrafoElementoStyle.ieFontWeight = value;
        CrearDrText();
        OnPropertyChanged("ieFontWeight");
      }
    }
    /// <summary>
    /// Values below 1 and repeats of the current size are ignored, so neither a re-fit nor a change
    /// notice happens for them.
    /// </summary>
    public double ivvalFontSize
    {
      get { return mioGrafoElementoStyle.ivvalFontSize; }
      set
      {
        if (value < 1) return;
        if (mioGrafoElementoStyle.ivvalFontSize == value) return;
        mioGrafoElementoStyle.ivvalFontSize = value;
        CrearDrText();
        OnPropertyChanged("ivvalFontSize");
      }
    }
    public string ivcodSchema
    {
      get { return mioGrafoElementoStyle.ivcodSchema; }
    }
    /// <summary>
    /// Returns early when the schema code already matches. Otherwise it applies the schema to the
    /// style and recurses into the children, each of which makes the same check.
    /// </summary>
    public void AsignarSchema(ColorSchema vioColorSchema)
    {
      if (mioGrafoElementoStyle.ivcodSchema == vioColorSchema.ivcodSchema) return;
      mioGrafoElementoStyle.AsignarSchema(vioColorSchema);
      foreach (var ioGrafoElemento in mcoGrafoElementos)
      {
        ioGrafoElemento.AsignarSchema(vioColorSchema);
      }
      // Recolours the text with the new style brush and the link with the graph's branch pen; the
      // node's shape fill is not changed here.
      if (mioRectShapeContent != null)
      {
        var ioPenRama = mioGrafo.ioGrafoStyle.ioPenRama;
        mioTB.Foreground = mioGrafoElementoStyle.ioBrush;
        if (mioLine != null)  mioLine.Stroke = ioPenRama.Brush;
      }
      OnPropertyChanged("ivcodSchema");
    }
    public Color ioClrFont
    {
      get { return mioGrafoElementoStyle.ioClrFont; }
      set
      {
        // Equal colours return early, and the TextBlock gets the new brush only once the visuals
        // exist.
        if (mioGrafoElementoStyle.ioClrFont == value) return;
        mioGrafoElementoStyle.ioClrFont = value;
        if (mioTB != null)
        {
          mioTB.Foreground = mioGrafoElementoStyle.ioBrush;
        }
        OnPropertyChanged("ioClrFont");
      }
    }
    public Color ioClrBg
    {
      get { return mioGrafoElementoStyle.ioClrBg; }
      set
      {
        if (mioGrafoElementoStyle.ioClrBg == value) return;
        mioGrafoElementoStyle.ioClrBg = value;
        if (mioTB != null)
        {
          ((Shape)(((VisualBrush)mioTB.Background).Visual)).Fill = mioGrafoElementoStyle.ioBrushBg;
        }
        OnPropertyChanged("ioClrBg");
      }
    }
		#endregion Styles
		#region Data
    /// <summary>
    /// Caller-owned payload; it is not part of ioCyladorChartConfig or the XML output, and setting
    /// it raises no change notice.
    /// </summary>
    object mioTag = null;
    public object ioTag
    {
      get { return mioTag; }
      set { mioTag = value; }
    }
    public string ivstr
    {
      get { return mioGrafoElementoData.ivstr; }
      set
      {
        // Only a real change re-fits the text. Setting null makes CrearDrText return early, so the
        // previous text stays on screen.
        if (mioGrafoElementoData.ivstr == value) return;
        mioGrafoElementoData.ivstr = value;
        CrearDrText();
        OnPropertyChanged("ivstr");
      }
    }
    public string ivobs
    {
      get { return mioGrafoElementoData.ivobs; }
      set
      {
        // The observation text controls both whether the note icon exists and what its tooltip
        // shows.
        if (mioGrafoElementoData.ivobs == value) return;
        mioGrafoElementoData.ivobs = value;
        MostrarUOcultarIconoObs();
        OnPropertyChanged("ivobs");
      }
    }
    /// <summary>
    /// A non-empty observation creates the 16-pixel note icon once and adds it to the canvas; later
    /// calls only refresh the tooltip. An empty or null observation removes the icon and drops the
    /// reference, so a later value creates it again.
    /// </summary>
    private void MostrarUOcultarIconoObs()
    {
      if (!String.IsNullOrEmpty(mioGrafoElementoData.ivobs))
      {
        if (mioImgObs == null)
        {
          mioImgObs = new Image();
          mioImgObs.Source = new BitmapImage(new Uri("pack://application:,,,/ZalsaVik;component/Resources/PapelEscrito32x32.ico"));
          mioImgObs.Width = 16;
          mioGrafo.Children.Add(mioImgObs);
          // An Image's ActualWidth and ActualHeight stay 0 until WPF lays it out, so right after
          // creation these offsets reduce to the corner of the node box itself.
          Canvas.SetLeft(mioImgObs, mioPtCentro.X - (ivvalWidth / 2) - (mioImgObs.ActualWidth / 2));
          Canvas.SetTop (mioImgObs, mioPtCentro.Y + (ivvalHeight / 2) - (mioImgObs.ActualHeight / 2));
        }
        mioImgObs.ToolTip   = mioGrafoElementoData.ivobs;
      } else{
        if (mioImgObs != null)
        {
          mioGrafo.Children.Remove(mioImgObs);
          mioImgObs = null;
        }
      }
    }
    public string ivxamlTTip
    {
      get { return mioGrafoElementoData.ivxamlTTip; }
      set
      {
        // Text that does not contain the literal "<Span>" is wrapped in a Span carrying the WPF
        // presentation namespace so XamlReader.Parse can build it; for example "Hola" becomes that
        // Span with "Hola" inside. The equality check below compares the wrapped value.
        if (!String.IsNullOrEmpty(value) && !value.Contains("<Span>")) value = "<Span xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\">"+value+"</Span>";
        if (mioGrafoElementoData.ivxamlTTip == value) return;
        mioGrafoElementoData.ivxamlTTip = value;
        if (!String.IsNullOrEmpty(mioGrafoElementoData.ivxamlTTip))
        {
          // The parsed object becomes the tooltip content; malformed XAML makes Parse throw before
          // the change notice is raised.
          mioRectShapeContent.ToolTip = XamlReader.Parse(mioGrafoElementoData.ivxamlTTip);
        } else {
          mioRectShapeContent.ToolTip = null;
        }
        OnPropertyChanged("ivxamlTTip");
      }
    }
		#endregion Data
    #region Prefs
    public eGrafoElementoForma ieGrafoElementoForma
    {
      get { return mioGrafoElementoPref.ieGrafoElementoForma; }
      set
      {
        if (mioGrafoElementoPref.ieGrafoElementoForma == value) return;
        mioGrafoElementoPref.ieGrafoElementoForma = value;
        // ioWpfShp builds a fresh Ellipse or Rectangle on each read, so the brush receives a new
        // shape of the new form instead of an altered old one.
        var ioVisualBrush  = (VisualBrush)(mioTB.Background);
        ioVisualBrush.Visual = ioWpfShp;
        CrearDrText();
        OnPropertyChanged("ieGrafoElementoForma");
      }
    }
    public double ivvalWidth
    {
      get
      {
        // With automatic width, the width is the measured text plus both borders: text 80 wide
        // with border 2 gives 84. It reads 0 until CrearDrText has produced text.
        if (ivblnAutoWidth)
        {
          if (mioDrText == null) return 0;
          return mioDrText.ioFormattedText.Width + (2 * ivvalAnchoBorder);
        } else {
          return mioGrafoElementoPref.ivvalWidth;
        }
      }
      set
      {
        // A fixed width can only be set while automatic width is off; otherwise this throws rather
        // than ignoring the value.
        if (ivblnAutoWidth)
        {
          throw new InvalidOperationException("Width cannot be set with AutoWidth in true");
        }
        if (mioGrafoElementoPref.ivvalWidth == value) return;
        // The pref width and the TextBlock width are updated together, and then the text is
        // re-fitted into the new space.
        mioGrafoElementoPref.ivvalWidth = value;
        mioTB.Width = value;
        CrearDrText();
        OnPropertyChanged("ivvalWidth");
      }
    }
    public bool ivblnAutoWidth
    {
      get { return mioGrafoElementoPref.ivblnAutoWidth; }
      set
      {
        // Toggling either auto flag changes which fitting branch CrearDrText takes, so the text is
        // re-fitted.
        if (mioGrafoElementoPref.ivblnAutoWidth == value) return;
        mioGrafoElementoPref.ivblnAutoWidth = value;
        CrearDrText();
        OnPropertyChanged("ivblnAutoWidth");
      }
    }
    public double ivvalHeight
    {
      get
      {
        // Follows the same rule as ivvalWidth: the measured text height plus two borders when
        // automatic (20 + 2 × 2 = 24), otherwise the stored height.
        if (ivblnAutoHeight)
        {
          if (mioDrText == null) return 0;
          return mioDrText.ioFormattedText.Height + (2 * ivvalAnchoBorder);
        } else {
          return mioGrafoElementoPref.ivvalHeight;
        }
      }
      set
      {
        if (ivblnAutoHeight)
        {
          // Setting a fixed height while AutoHeight is on throws, just as the width setter does.
          throw new InvalidOperationException("Height cannot be set with AutoHeight in true");
        }
        if (mioGrafoElementoPref.ivvalHeight == value) return;
        mioGrafoElementoPref.ivvalHeight = value;
        mioTB.Height = value;
        CrearDrText();
        OnPropertyChanged("ivvalHeight");
      }
    }

    public bool ivblnAutoHeight
    {
      get { return mioGrafoElementoPref.ivblnAutoHeight; }
      set
      {
        if (mioGrafoElementoPref.ivblnAutoHeight == value) return;
        mioGrafoElementoPref.ivblnAutoHeight = value;
        CrearDrText();
        OnPropertyChanged("ivblnAutoHeight");
      }
    }
    /// <summary>
    /// CrearDrText reads the ratio only when both width and height are automatic and automatic line
    /// breaks are on.
    /// </summary>
    public double ivvalRatioHWenTexto
    {
      get { return mioGrafoElementoPref.ivvalRatioHWenTexto; }
      set
      {
        if (mioGrafoElementoPref.ivvalRatioHWenTexto == value) return;
        mioGrafoElementoPref.ivvalRatioHWenTexto = value;
        CrearDrText();
        OnPropertyChanged("ivvalRatioHWenTexto");
      }
    }
    public bool ivblnAutoTextoLineBreak
    {
      get { return mioGrafoElementoPref.ivblnAutoTextoLineBreak; }
      set
      {
        // Passed to each DrText fitting call; in the fully automatic mode it alone decides whether
        // the text is wrapped at all.
        if (mioGrafoElementoPref.ivblnAutoTextoLineBreak == value) return;
        mioGrafoElementoPref.ivblnAutoTextoLineBreak = value;
        CrearDrText();
        OnPropertyChanged("ivblnAutoTextoLineBreak");
      }
    }
    public double ivvalAnchoBorder
    {
      get { return mioGrafoElementoPref.ivvalAnchoBorder; }
      set
      {
        if (mioGrafoElementoPref.ivvalAnchoBorder == value) return;
        mioGrafoElementoPref.ivvalAnchoBorder = value;
        // Only the shape's stroke is updated here. The TextBlock size and text padding, which
        // include the border, are recomputed only on the next CrearDrText call.
        var ioShape = (((VisualBrush)(mioTB.Background)).Visual as Shape);
        ioShape.StrokeThickness = mioGrafoElementoPref.ivvalAnchoBorder;
        OnPropertyChanged("ivvalAnchoBorder");
      }
    }
    public string ivstrUriImgLowerLeft
    {
      get { return mioGrafoElementoPref.ivstrUriImgLowerLeft; }
      set
      {
        if (mioGrafoElementoPref.ivstrUriImgLowerLeft == value) return;
        mioGrafoElementoPref.ivstrUriImgLowerLeft = value;
        MostrarUOcultarIconoLowerLeft();
        OnPropertyChanged("ivstrUriImgLowerLeft");
      }
    }
    /// <summary>
    /// A null URI, or one for which ImgAux returns no image, removes the icon. Otherwise the icon
    /// is created once and only its source is replaced on later calls.
    /// </summary>
    private void MostrarUOcultarIconoLowerLeft()
    {
      ImageSource ioImageSource = null;
      if (mioGrafoElementoPref.ivstrUriImgLowerLeft != null)
      {
        ioImageSource = Selriro.ZalsaVik.Wpf.ImgAux.ioImgFromUri(mioGrafoElementoPref.ivstrUriImgLowerLeft);
      }
      if (ioImageSource != null)
      {
        if (mioImgLowerLeft == null)
        {
          mioImgLowerLeft = new Image();
          mioImgLowerLeft.Source = ioImageSource;
          mioImgLowerLeft.Width = 16;
          mioGrafo.Children.Add(mioImgLowerLeft);
          Canvas.SetLeft(mioImgLowerLeft, mioPtCentro.X - (ivvalWidth / 2) - (mioImgLowerLeft.ActualWidth / 2));
          Canvas.SetTop(mioImgLowerLeft, mioPtCentro.Y + (ivvalHeight / 2) - (mioImgLowerLeft.ActualHeight / 2) );
        }
        mioImgLowerLeft.Source = ioImageSource;
      }
      else
      {
        if (mioImgLowerLeft != null)
        {
          mioGrafo.Children.Remove(mioImgLowerLeft);
          mioImgLowerLeft = null;
        }
      }
    }
    #endregion

    /// <summary>
    /// Recomputes the text layout for the current size mode, pushes the font, size, padding and
    /// dimensions into the TextBlock, and then repositions the node. Nothing happens while the text
    /// is null.
    /// </summary>
    private void CrearDrText()
    {
      if (ivstr == null) return;
      var vstrToTest = ivstr;
      double sizeI   = mioGrafoElementoStyle.ivvalFontSize;

      double vva      = 0;
      double vvl      = 0;
      // The available inner space is the size minus both borders minus a 5-pixel margin: width 100
      // with border 2 gives 100 - 4 - 5 = 91. A fixed dimension of effectively zero stops the fit
      // and leaves the previous layout in place.
      if (!ivblnAutoHeight || !ivblnAutoWidth)
      { //Si es autosize, ivvalWidth (que es el que da datos sobre ancho disponible) vale 0
        if (!ivblnAutoWidth && ivvalWidth < 1e-06) return;
        if (!ivblnAutoHeight && ivvalHeight < 1e-06) return;
        vva = ivvalWidth - (2d * ivvalAnchoBorder) - 5d;
        vvl = ivvalHeight - (2d * ivvalAnchoBorder) - 5d;
      }

      Tuple<double, string> ret = null;
      // One of the four branches runs for every combination of the two auto flags, and each yields
      // the font size to use together with the possibly wrapped text.
      if (ivblnAutoHeight && ivblnAutoWidth)
      { //No hay restricciones de tamaño fijo, es de ancho y alto variable. (Solo tiene sentido crear line break si ambos son autos)
        if (ivblnAutoTextoLineBreak)
        {
          vstrToTest = DrText.ivstrWrapped(ivstr, mioGrafoElementoStyle.ioTypeFace, mioGrafoElementoStyle.ivvalFontSize, mioGrafoElementoPref.ivvalRatioHWenTexto);
        }
        // In the fully automatic case the font size stays as styled, and only wrapping may change
        // the text.
        ret = new Tuple<double, string>(mioGrafoElementoStyle.ivvalFontSize, vstrToTest);
      }
      else if (ivblnAutoWidth && !ivblnAutoHeight)
      { //ancho automático, pero texto debe entrar en un alto determinado (se modifica size, pero no se rompen líneas, porque eso implicaría mayor tamaño en vez de modificar z
        ret = DrText.ivstrWrappedToFixedHeight(ivstr, mioGrafoElementoStyle.ioTypeFace, mioGrafoElementoStyle.ivvalFontSize, vvl, ivblnAutoTextoLineBreak);
      }
      else if (!ivblnAutoWidth && ivblnAutoHeight )
      { //alto automático pero texto debe entrar en un ancho determinado (se modifica size, pero no se rompen líneas, porque eso implicaría mayor tamaño en vez de modificar z
        ret = DrText.ivstrWrappedToFixedWidth(ivstr, mioGrafoElementoStyle.ioTypeFace, mioGrafoElementoStyle.ivvalFontSize, vva, ivblnAutoTextoLineBreak);
      }
      else if (!ivblnAutoWidth && !ivblnAutoHeight)
      { //ancho y alto fijos
        ret = DrText.ivvalSizeToFit(ivstr, mioGrafoElementoStyle.ioTypeFace, mioGrafoElementoStyle.ivvalFontSize, vva, vvl, ivblnAutoTextoLineBreak);
      }
      var vblnFirstTime = mioDrText == null;
      // A new DrText replaces the old one on every call. ivvalWidth and ivvalHeight read from it
      // when automatic, so the lines below already see the new measurements.
      mioDrText = new DrText(ret.Item2, new Point(0, 0), mioGrafoElementoStyle.ioTypeFace, ret.Item1, mioGrafoElementoStyle.ioBrush, TextAlignment.Center);

      mioTB.FontFamily = mioDrText.ioFont.FontFamily;
      mioTB.FontSize = mioDrText.ivvalSize;
      mioTB.FontStyle = mioDrText.ioFont.Style;
      mioTB.FontWeight = mioDrText.ioFont.Weight;
      // The top padding centres the text vertically. Automatic: text 20 high with border 2 gives a
      // box of 20 + 4 + 5 = 29 and a padding of 14.5 - 10 = 4.5. A fixed height of 60 with the
      // same text gives a padding of 30 - 10 = 20.
      if (ivblnAutoHeight)
      {
        vvl = mioDrText.ioFormattedText.Height + (2d * ivvalAnchoBorder) + 5d;
        mioTB.Padding = new Thickness(0, (vvl / 2d) - (mioDrText.ioFormattedText.Height / 2d), 0, 0);
        mioTB.Height = vvl;
      }
      else
      {
        mioTB.Padding = new Thickness(0, (ivvalHeight / 2d) - (mioDrText.ioFormattedText.Height / 2d), 0, 0);
      }
      if (ivblnAutoWidth)
      {
        // For automatic width the TextBlock is 5 pixels wider than ivvalWidth reports, because
        // ivvalWidth leaves out the margin added here.
        mioTB.Width = mioDrText.ioFormattedText.Width + (2d * ivvalAnchoBorder) + 5d;
      }
      mioTB.Text = mioDrText.ioFormattedText.Text;
      SetNodePosition();
    }

    public GrafoElemento ioGrafoElementoParent
    {
      get { return mioGrafoElementoParent; }
    }
    /// <summary>
    /// Places every visual from the centre point. The content control's top-left corner is the
    /// centre minus half the size, so centre (200,100) with size 80×40 gives (160,80).
    /// </summary>
    private void SetNodePosition()
    {
      Point ptLugarParaDibujar = new Point(mioPtCentro.X - (ivvalWidth / 2), mioPtCentro.Y - (ivvalHeight / 2));
      if (mioRectShapeContent != null)
      {
        Canvas.SetLeft(mioRectShapeContent, ptLugarParaDibujar.X);
        Canvas.SetTop (mioRectShapeContent, ptLugarParaDibujar.Y);
      }

      if (mioImgObs != null)
      {
        // The note icon is centred on the lower-right corner of the node box.
        Canvas.SetLeft(mioImgObs, mioPtCentro.X + (ivvalWidth / 2) - (mioImgObs.ActualWidth / 2));
        Canvas.SetTop (mioImgObs, mioPtCentro.Y + (ivvalHeight / 2) - (mioImgObs.ActualHeight / 2));
      }
      if (mioImgLowerLeft != null)
      {
        // This image is centred on the lower-left corner. For circles it moves a sixth of the
        // width right and up, toward the centre; width 60 moves it 10 each way.
        double vX = mioPtCentro.X - (ivvalWidth / 2) - (mioImgLowerLeft.ActualWidth / 2);
        double vY = mioPtCentro.Y + (ivvalHeight / 2) - (mioImgLowerLeft.ActualHeight / 2) ;
        switch (this.ieGrafoElementoForma)
        {
          case eGrafoElementoForma.Circulo:
            vX += ivvalWidth / 6;
            vY -= ivvalWidth / 6;
            break;
          default:
            break;
        }
        Canvas.SetLeft(mioImgLowerLeft, vX);
        Canvas.SetTop(mioImgLowerLeft, vY);
      }

      if (mioGrafoElementoParent != null && mioLine != null)
      {
        Point pt1;
        // The link starts at the edge of this node that faces the parent: its right edge when the
        // graph's origin setting is Right, otherwise its left edge. It ends at the parent's
        // ioPtConexionConHijos.
        if (mioGrafo.ieUbicacionNodoOrigen == eUbicacionNodoOrigen.Right) pt1 = new Point(mioPtCentro.X + (ivvalWidth / 2), mioPtCentro.Y);
        else pt1 = new Point(mioPtCentro.X - (ivvalWidth / 2), mioPtCentro.Y);
        Point pt2 = mioGrafoElementoParent.ioPtConexionConHijos;

         // The path built in AddElements has exactly one figure holding one BezierSegment, and
         // these casts rely on that.
         var ioSegment = (((PathGeometry)mioLine.Data).Figures[0]);
        ioSegment.StartPoint = pt1;
        ioSegment.IsClosed = false;
        var vpsp = (BezierSegment)ioSegment.Segments[0];

        // Both control points sit halfway between the two centres in X, the first at this node's Y
        // and the second at the parent's Y, so the link leaves and arrives horizontally. Centres
        // (300,50) and (100,150) give controls (200,50) and (200,150).
        vpsp.Point1 = new Point((ioPtCentro.X + mioGrafoElementoParent.ioPtCentro.X) / 2, ioPtCentro.Y);
        vpsp.Point2 = new Point((ioPtCentro.X + mioGrafoElementoParent.ioPtCentro.X) / 2, mioGrafoElementoParent.ioPtCentro.Y);
        vpsp.Point3 = pt2;
        vpsp.IsStroked = true;
      }
    }

    /// <summary>
    /// Edge of this node where the children's links end. It lies on the side opposite to where this
    /// node's own link starts, so the rule here and the one in SetNodePosition line up across
    /// parent and child.
    /// </summary>
    internal Point ioPtConexionConHijos
    {
      get
      {
        if (mioGrafo.ieUbicacionNodoOrigen == eUbicacionNodoOrigen.Right)
          return new Point(ioPtCentro.X - (ivvalWidth / 2), ioPtCentro.Y);
        else
          return new Point(ioPtCentro.X + (ivvalWidth / 2), ioPtCentro.Y);
      }
    }

    /// <summary>
    /// Appends this subtree to a list of CyladorShape drawing objects, mapping every point p to (p
    /// + translation) × compression on each axis. For each node the order is shape, link, text,
    /// then the children.
    /// </summary>
    internal void AddDrShapes(List<CyladorShape> vcoCyladorShapes, double vivvalTraslationX, double vivvalTraslationY, double vivvalCompresionX, double vivvalCompresionY)
    {
      // The font size scales by the smaller compression so the text keeps its proportions; size 20
      // with compressions 0.5 and 0.8 becomes 10.
      var ioDrText = new DrText(mioDrText.ioFormattedText, mioPtCentro, mioDrText.ioFont, mioDrText.ivvalSize * Math.Min(vivvalCompresionX, vivvalCompresionY), mioGrafoElementoStyle.ioBrush);
      ioDrText.ioPointOrigen.Y -= (ioDrText.ivvalSize * 0.6d); //0.6 a ojo de buen cubero, porque parece que al dibujarlo, lo hace con el centro un poco arriba (y parece que siempre igual) Si cambiamos la fuente, quizás cambie la proporción. Habría que volver a observar. Es 0.6 porque llegamos mediante observación que parece que baja 0.3 con un font size de 20. Por lo tanto las mediciones del rato siguiente dan que es 0.01509 x font size.
      ioDrText.ioPointOrigen.X += vivvalTraslationX;
      // Example: centre (100,50) with size 20 lifts Y to 38; translation (10,10) and compression
      // 0.5 then give (55,24).
      ioDrText.ioPointOrigen.Y += vivvalTraslationY;
      ioDrText.ioPointOrigen.X *= vivvalCompresionX;
      ioDrText.ioPointOrigen.Y *= vivvalCompresionY;
      var ioRect = new System.Windows.Rect(new Point(mioPtCentro.X - (ivvalWidth / 2), mioPtCentro.Y - (ivvalHeight / 2)), new Size(ivvalWidth, ivvalHeight));
      ioRect.Offset(vivvalTraslationX, vivvalTraslationY);
      ioRect.Scale(vivvalCompresionX, vivvalCompresionY);
      // Only circles and rectangles produce a shape; any other form exports just its link and
      // text.
      switch (mioGrafoElementoPref.ieGrafoElementoForma)
      {
        case eGrafoElementoForma.Circulo:
          var vcoDrShapeCirculo = new DrEllipse(ioRect, new Pen(mioGrafo.ioGrafoStyle.ioBrushRama, mioGrafoElementoPref.ivvalAnchoBorder), mioGrafoElementoStyle.ioBrushBg);
          vcoCyladorShapes.Add(vcoDrShapeCirculo);
          break;
        case eGrafoElementoForma.Rectangulo:
          var vcoDrShapeRect = new DrRectangle(ioRect, new Pen(mioGrafo.ioGrafoStyle.ioBrushRama, mioGrafoElementoPref.ivvalAnchoBorder), mioGrafoElementoStyle.ioBrushBg);
          vcoCyladorShapes.Add(vcoDrShapeRect);
          break;
        default:
          break;
      }
      // The exported curve copies the on-screen Bezier's start, end and control points, then
      // applies the same translate-then-scale mapping as the text. Its last argument scales with
      // the smaller compression and is 5 at full size.
      if (mioLine != null)
      {
        var ioXSprBzr = ((((PathGeometry)mioLine.Data).Figures[0]));
        var vpsp = (BezierSegment)ioXSprBzr.Segments[0];
        var ioDrLine = new DrLine(ioXSprBzr.StartPoint, vpsp.Point3, new Pen(this.mioGrafo.ioGrafoStyle.ioBrushRama, 1), 5 * Math.Min(vivvalCompresionX, vivvalCompresionY))
        {
          ieDrLineType = DrLine.eDrLineType.BezierCubic,
          ioPointControl1 = vpsp.Point1,
          ioPointControl2 = vpsp.Point2,
        };
        ioDrLine.ioPointControl1.Offset(vivvalTraslationX, vivvalTraslationY);
        ioDrLine.ioPointControl2.Offset(vivvalTraslationX, vivvalTraslationY);
        ioDrLine.ioPoint1.Offset(vivvalTraslationX, vivvalTraslationY);
        ioDrLine.ioPoint2.Offset(vivvalTraslationX, vivvalTraslationY);
        ioDrLine.ioPoint1.X *= vivvalCompresionX;
        ioDrLine.ioPoint1.Y *= vivvalCompresionY;
        ioDrLine.ioPoint2.X *= vivvalCompresionX;
        ioDrLine.ioPoint2.Y *= vivvalCompresionY;
        ioDrLine.ioPointControl1.X *= vivvalCompresionX;
        ioDrLine.ioPointControl2.X *= vivvalCompresionX;
        ioDrLine.ioPointControl1.Y *= vivvalCompresionY;
        ioDrLine.ioPointControl2.Y *= vivvalCompresionY;
        vcoCyladorShapes.Add(ioDrLine);
      }
      vcoCyladorShapes.Add(ioDrText); //paint text late
      foreach (var ioGrafoElemento in this.mcoGrafoElementos)
      {
        ioGrafoElemento.AddDrShapes(vcoCyladorShapes, vivvalTraslationX, vivvalTraslationY, vivvalCompresionX, vivvalCompresionY);
      }
    }

    /// <summary>
    /// Widens the given corners to include this node's box and every descendant's box. The caller
    /// seeds the corners, so the result is the union of the seed and the subtree.
    /// </summary>
    internal void CorregirExtremos(ref Point vioPtTopLeft, ref Point vioPtBottomRight)
    {
      if (mioPtCentro.X - (ivvalWidth / 2) < vioPtTopLeft.X) vioPtTopLeft.X = mioPtCentro.X - (ivvalWidth / 2);
      if (mioPtCentro.Y - (ivvalHeight / 2) < vioPtTopLeft.Y) vioPtTopLeft.Y = mioPtCentro.Y - (ivvalHeight / 2);
      if (mioPtCentro.X + (ivvalWidth / 2) > vioPtBottomRight.X) vioPtBottomRight.X = mioPtCentro.X + (ivvalWidth / 2);
      if (mioPtCentro.Y + (ivvalHeight / 2) > vioPtBottomRight.Y) vioPtBottomRight.Y = mioPtCentro.Y + (ivvalHeight / 2);
      foreach (GrafoElemento ioGrafoElemento in mcoGrafoElementos)
      {
        ioGrafoElemento.CorregirExtremos(ref vioPtTopLeft, ref vioPtBottomRight);
      }
    }
    /// <summary>
    /// Builds the WPF parts for this node and its current children: a TextBlock whose VisualBrush
    /// background shows the node's shape, wrapped in a templated ContentControl on the canvas, plus
    /// the parent link and any icons. The TextBlock ignores hit testing, so mouse input is taken by
    /// the content control.
    /// </summary>
    internal void AddElements(ControlTemplate vioControlTemplate)
    {
      mioTB = new TextBlock();
      mioTB.IsHitTestVisible = false;
      mioTB.TextAlignment = TextAlignment.Center;
      mioTB.Width = ivvalWidth;
      mioTB.Height = ivvalHeight;
      mioTB.Foreground = mioGrafoElementoStyle.ioBrush;
      mioTB.Background = mioGrafoElementoStyle.ioBrushBg;
      var ioVisualBrush = new VisualBrush();
      ioVisualBrush.Visual = ioWpfShp;
      mioTB.Background = ioVisualBrush;

      mioRectShapeContent = new ContentControl();
      mioRectShapeContent.Content = mioTB;
      mioRectShapeContent.Template = vioControlTemplate;
      // The Tag points back to this node, so code that holds only the control can reach it.
      mioRectShapeContent.Tag = this;
      if (!String.IsNullOrEmpty(ivxamlTTip))
      {
        mioRectShapeContent.ToolTip = XamlReader.Parse(ivxamlTTip);
      } else {
        mioRectShapeContent.ToolTip = null;
      }
      mioRectShapeContent.MouseDown += MioRectShapeContent_MouseDown;
      mioGrafo.Children.Add(mioRectShapeContent);

      // Only non-root nodes get a link. Its single open figure with one empty BezierSegment is
      // filled in later by SetNodePosition.
      if (mioGrafoElementoParent != null)
      {
        var ioPenRama = mioGrafo.ioGrafoStyle.ioPenRama;
        mioLine = new Path();
        mioLine.Stroke          = ioPenRama.Brush;
        mioLine.StrokeThickness = ioPenRama.Thickness;
        var ioPathGeometry = new PathGeometry();
        var ioPathFigure = new PathFigure();
        ioPathFigure.IsClosed = false;
        ioPathFigure.Segments.Add(new BezierSegment());
        ioPathGeometry.Figures.Add(ioPathFigure);
        mioLine.Data = ioPathGeometry;
        mioGrafo.Children.Add(mioLine);
      }
      MostrarUOcultarIconoLowerLeft();
      MostrarUOcultarIconoObs();
      foreach (GrafoElemento ioGrafoElemento in mcoGrafoElementos)
      {
        ioGrafoElemento.AddElements(vioControlTemplate);
      }
    }

    /// <summary>
    /// A double click hands the node to the graph's Access method.
    /// </summary>
    private void MioRectShapeContent_MouseDown(object sender, MouseButtonEventArgs e)
    {
      if (e.ClickCount == 2)
      {
        mioGrafo.Access(this);
      }
    }

    /// <summary>
    /// Creates a new shape on every read, sized to the current width and height, with the style
    /// fill and the graph's branch pen; callers must assign it wherever it should appear.
    /// </summary>
    private Shape ioWpfShp
    {
      get
      {
        Shape ioWpfShape = null;
        switch (mioGrafoElementoPref.ieGrafoElementoForma)
        {
          case eGrafoElementoForma.Circulo:
            ioWpfShape = new Ellipse();
            break;
          case eGrafoElementoForma.Rectangulo:
            ioWpfShape = new Rectangle();
            break;
          default:
            break;
        }
        ioWpfShape.Width = ivvalWidth;
        ioWpfShape.Height = ivvalHeight;
        ioWpfShape.Fill = mioGrafoElementoStyle.ioBrushBg;
        ioWpfShape.Stroke = mioGrafo.ioGrafoStyle.ioPenRama.Brush;
        ioWpfShape.StrokeThickness = mioGrafoElementoPref.ivvalAnchoBorder;
        return ioWpfShape;
      }
    }

    /// <summary>
    /// Takes the visuals of this node and of all its descendants off the canvas, leaving the
    /// children collections unchanged.
    /// </summary>
    internal void RemoveElements()
    {
      mioGrafo.Children.Remove(mioRectShapeContent);
      mioGrafo.Children.Remove(mioLine);
      if (mioImgObs != null) mioGrafo.Children.Remove(mioImgObs);
      if (mioImgLowerLeft != null) mioGrafo.Children.Remove(mioImgLowerLeft);
      foreach (GrafoElemento ioGrafoElemento in mcoGrafoElementos)
      {
        ioGrafoElemento.RemoveElements();
      }
    }
    /// <summary>
    /// Clears the selection mark on this node and its whole subtree, whereas Select marks only this
    /// node.
    /// </summary>
    internal void DeSelect()
    {
      Selector.SetIsSelected(mioRectShapeContent, false);
      foreach (GrafoElemento elemento in mcoGrafoElementos)
      {
        elemento.DeSelect();
      }
    }

    internal void Select()
    {
      Selector.SetIsSelected(mioRectShapeContent, true);
    }

    /// <summary>
    /// A drag moves the whole subtree by the same offset.
    /// </summary>
    internal void AplicarDrag(double vivvalH, double vivvalV)
    {
      Trasladar(vivvalH, vivvalV);
    }

    /// <summary>
    /// Each node shifts its own centre and repositions its visuals before its children do the same,
    /// and the graph is flagged as modified. Unlike the ioPtCentro setter, this moves the children
    /// too.
    /// </summary>
    private void Trasladar(double vivvalH, double vivvalV)
    {
      mioPtCentro.X += vivvalH;
      mioPtCentro.Y += vivvalV;
      SetNodePosition();
      foreach (GrafoElemento elemento in mcoGrafoElementos)
      {
        elemento.Trasladar(vivvalH, vivvalV);
      }
      mioGrafo.ivblnModificado = true;
    }

		#region Locating and sizing
    /// <summary>
    /// Hit test with inclusive edges. It checks this node before its children, depth first, and
    /// returns the first match or null, so overlapping boxes resolve to the ancestor or to the
    /// earlier child.
    /// </summary>
    internal GrafoElemento GetGrafoElementoDePt(Point vioPt)
    {
      if (vioPt.X >= ioPtCentro.X - ivvalWidth / 2 && vioPt.X <= ioPtCentro.X + ivvalWidth / 2)
      {
        if (vioPt.Y >= ioPtCentro.Y - ivvalHeight / 2 && vioPt.Y <= ioPtCentro.Y + ivvalHeight / 2)
        {
          return this;
        }
      }
      foreach (var elemento in mcoGrafoElementos)
      {
        var ret = elemento.GetGrafoElementoDePt(vioPt);
        if (ret != null) return ret;
      }
      return null;
    }
    public Size ioSize
    {
      get { return new Size(ivvalWidth, ivvalHeight); }
    }
    public Point ioPtCentro
    {
      get { return mioPtCentro; }
      set
      {
        // Setting the centre repositions this node's visuals only; the children stay where they
        // are, and the graph is not flagged as modified.
        mioPtCentro = value;
        SetNodePosition();
      }
    }
		#endregion

		#region IUbic
    /// <summary>
    /// Exposes the children as IUbic so placement code can walk the tree.
    /// </summary>
    public IEnumerable<IUbic> coUbics
    {
      get { return mcoGrafoElementos; }
    }

		#endregion

		#region Xml
    /// <summary>
    /// Builds a config tree that holds the same data, pref and style objects this node uses, with
    /// one nested config per child.
    /// </summary>
    public CyladorChartConfig ioCyladorChartConfig
    {
      get
      {
        var ret = new CyladorChartConfig();
        ret.ioData  = mioGrafoElementoData;
        ret.ioPref  = mioGrafoElementoPref;
        ret.ioStyle = mioGrafoElementoStyle;
        int vvalIndexHijo = 0; //prefijo para que no quede "nulo" el nombre de tag al serializar
        foreach (GrafoElemento ioGrafoElemento in this.mcoGrafoElementos)
        {
          // Children are keyed IRV0, IRV1 and so on, in collection order.
          ret.coCyladorChartConfigs.Add("IRV"+vvalIndexHijo.ToString(), ioGrafoElemento.ioCyladorChartConfig);
          vvalIndexHijo++;
        }
        return ret;
      }
      set
      {
        // The as casts yield null for objects of another type. After the three objects are
        // replaced, the visuals are refreshed in the same order XmlRead uses: text colour, link
        // pen, a new shape, TextBlock size, text fit, tooltip and icons.
        this.mioGrafoElementoPref  = value.ioPref as GrafoElementoPref;
        this.mioGrafoElementoStyle = value.ioStyle as GrafoElementoStyle;
        this.mioGrafoElementoData  = value.ioData as GrafoElementoData;

        this.mioTB.Foreground = this.mioGrafoElementoStyle.ioBrush;
        var vioPenRama = this.mioGrafo.ioGrafoStyle.ioPenRama;
        if (mioLine != null)
        {
          this.mioLine.Stroke = vioPenRama.Brush;
          this.mioLine.StrokeThickness = vioPenRama.Thickness;
        }
        var ioVisualBrush = (VisualBrush)(this.mioTB.Background);
        ioVisualBrush.Visual = ioWpfShp;
        this.mioTB.Width = ivvalWidth;
        this.mioTB.Height = ivvalHeight;
        CrearDrText();
        mioRectShapeContent.ToolTip = String.IsNullOrEmpty(ivxamlTTip) ? null : XamlReader.Parse(ivxamlTTip);
        MostrarUOcultarIconoLowerLeft();
        MostrarUOcultarIconoObs();
        // Each child config gives rise to a new child with default objects, which loads the config
        // and is then appended; existing children are kept, not replaced.
        foreach (KeyValuePair<string, CyladorChartConfig> ioKvp in value.coCyladorChartConfigs)
        {
          GrafoElemento ioGrafoElemento = new GrafoElemento(this.mioGrafo, this, null, null, null);
          ioGrafoElemento.ioCyladorChartConfig = ioKvp.Value;
          mcoGrafoElementos.Add(ioGrafoElemento);
        }
      }
    }

    /// <summary>
    /// Writes a GrafoElemento element holding the data, pref and style elements in that order,
    /// followed by a GrafoElementos wrapper of nested nodes only when there are children.
    /// </summary>
    internal void XmlWrite(XmlSerializer vioSerPref, XmlSerializer vioSerStyle, XmlSerializer vioSerData, XmlWriter vioXmlW, XmlSerializerNamespaces vioNs)
    {
      vioXmlW.WriteStartElement("GrafoElemento");
      vioSerData.Serialize(vioXmlW, mioGrafoElementoData , vioNs);
      vioSerPref.Serialize(vioXmlW, mioGrafoElementoPref , vioNs);
      vioSerStyle.Serialize(vioXmlW, mioGrafoElementoStyle , vioNs);
      if (mcoGrafoElementos.Count > 0)
      {
        vioXmlW.WriteStartElement("GrafoElementos");
        foreach (var ioGrafoElemento in mcoGrafoElementos)
        {
          ioGrafoElemento.XmlWrite(vioSerPref, vioSerStyle, vioSerData, vioXmlW, vioNs);
        }
        vioXmlW.WriteEndElement();
      }
      vioXmlW.WriteEndElement();
    }

    /// <summary>
    /// Reads the parts in the order XmlWrite uses, finding each with ReadToFollowing, so in the
    /// input the data element must come before pref and pref before style. The visuals made by the
    /// constructor are then refreshed from the loaded objects.
    /// </summary>
    internal void XmlRead(XmlSerializer vioSerPref, XmlSerializer vioSerStyle, XmlSerializer vioSerData, XmlReader vioXmlR)
    {
      vioXmlR.ReadToFollowing("GrafoElementoData");
      this.mioGrafoElementoData = (GrafoElementoData)(vioSerData.Deserialize(vioXmlR));
      vioXmlR.ReadToFollowing("GrafoElementoPref");
      this.mioGrafoElementoPref = (GrafoElementoPref)(vioSerPref.Deserialize(vioXmlR));
      vioXmlR.ReadToFollowing("GrafoElementoStyle");
      this.mioGrafoElementoStyle = (GrafoElementoStyle)(vioSerStyle.Deserialize(vioXmlR));

      this.mioTB.Foreground = this.mioGrafoElementoStyle.ioBrush;
      if (mioLine != null)
      {
        var vioPenRama = this.mioGrafo.ioGrafoStyle.ioPenRama;
        this.mioLine.Stroke = vioPenRama.Brush;
        this.mioLine.StrokeThickness = vioPenRama.Thickness;
      }
      var ioVisualBrush = (VisualBrush)(this.mioTB.Background);
      ioVisualBrush.Visual = ioWpfShp;
      this.mioTB.Width = ivvalWidth;
      this.mioTB.Height = ivvalHeight;
      CrearDrText();
      if (!String.IsNullOrEmpty(ivxamlTTip))
      {
        mioRectShapeContent.ToolTip = XamlReader.Parse(ivxamlTTip);
      } else {
        mioRectShapeContent.ToolTip = null;
      }
      MostrarUOcultarIconoLowerLeft();
      MostrarUOcultarIconoObs();
      // Each child is read through ReadSubtree, so its own ReadToFollowing calls stay inside its
      // element. Closing that reader leaves the outer reader on the child's end tag, and the
      // search for the next sibling GrafoElemento starts from there.
      if (vioXmlR.ReadToFollowing("GrafoElementos"))
      {
        vioXmlR.ReadToFollowing("GrafoElemento");
        do
        {
          XmlReader ioXmlRSub = vioXmlR.ReadSubtree();
          GrafoElemento ioGrafoElemento = new GrafoElemento(this.mioGrafo, this, null, null, null);
          ioGrafoElemento.XmlRead(vioSerPref, vioSerStyle, vioSerData, ioXmlRSub);
          mcoGrafoElementos.Add(ioGrafoElemento);
          ioXmlRSub.Close();
        } while (vioXmlR.ReadToFollowing("GrafoElemento"));
      }
    }

		#endregion
  }
}
