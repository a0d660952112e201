/*
 * Hosts a Pareto chart in a window with side panes that can be pinned open or shown over the
 * chart, and exports the chart and its frequency table to PDF, PowerPoint or Excel. The
 * constructor places a WpfPareto control in layer grid 00 and builds a pool of ColumnDefinitions
 * keyed by pane pair; DockPane and UnDockPane move those definitions in and out of the layer
 * grids. The mouse handlers show or collapse the unpinned layers, while pinned ones stay visible.
 * miccmdOut_Click asks gifGrafOut for the format and content codes, then calls EmitirPdf,
 * EmitirPPT or EmitirExcel, each of which reads titles, classes, segments and totals from the same
 * Pareto object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Selriro.ZalsaVik.Rpt;
using Selriro.ZalsaVik.Resources;
using Selriro.MileVex.UiBr;
using Selriro.MileVex.UiBrDc;
using Siberix.Report.Table;
using Selriro.ZalsaVik;
using Siberix.Report.List;
using TextAlignment = Siberix.Report.TextAlignment;
using FixedHeight = Siberix.Report.FixedHeight;
using RelativeWidth = Siberix.Report.RelativeWidth;

namespace Selriro.ZalsaVik.Graphics.Charting
{
    /// <summary>
    /// Window que envoltura a WpfPareto
    /// </summary>
    public partial class gifPareto: Window
    {
        /// <summary>
        /// Pareto model received by the constructor; it is the DataContext, handles segment
        /// selection and feeds every export.
        /// </summary>
        private Pareto mioPareto = null;
        /// <summary>
        /// Pool of ColumnDefinitions keyed "pp_gg", where pp is the pane whose width the column
        /// reserves and gg is the layer grid that hosts it (00 is the chart layer). Each key is
        /// only ever added to the grid named by its second part, so each definition has one
        /// possible owner.
        /// </summary>
        private Dictionary<string,ColumnDefinition> mcoColDefs = new Dictionary<string, ColumnDefinition>();

        /// <summary>
        /// Builds the chart control, routes its segment selection to this window, binds the model,
        /// and fills mcoColDefs with one entry per pair (i, j) with 0 &lt;= j &lt; i &lt;= number
        /// of tab buttons. For three tabs that gives 01_00, 02_00, 02_01, 03_00, 03_01 and 03_02,
        /// six entries in all, or N(N+1)/2.
        /// </summary>
        public gifPareto(Pareto vioP)
        {
            InitializeComponent();

            mioPareto = vioP;

            // The chart sits in row 0, column 0 of layer 00, so the columns added when panes are
            // pinned fall to its right.
            WpfPareto lioWpfPareto = new WpfPareto(mioPareto);
            lioWpfPareto.ParetoSegmentSelected += new ParetoSegmentSelectedEventHandler(lioWpfPareto_ParetoSegmentSelected);
            micgrdLayer00.Children.Add(lioWpfPareto);
            lioWpfPareto.SetValue(Grid.RowProperty,0);
            lioWpfPareto.SetValue(Grid.ColumnProperty,0);

            this.DataContext = mioPareto;

            //Cargo las ColumnDefinitions
            //Para un panel dado:
            //- si ningún panel está icono:
            //  - el Grid que contiene el Panel tiene 2 ColumnDefinitions:
            //    - 1ra que tiene toda la clienta menos el ActualWidth del panel
            //    - 2do que tiene el ActualWidth del panel
            //- si por ejemplo:
            //  - el Panel1 está en icono
            //  - el Panel6 se arrima a la derecha
            //  - el Panel2 ocupa todo el resto
            //  - Sucede:
            //    - el 00 tiene 4 ColumnDefinitions (00 01 02 06)
            //    - el 02 tiene 3 ColumnDefinitions (00 02 06)
            //    - el 06 tiene 2 ColumnDefinitions (00 06)
            //- esto significa
            //  - que los que están en icónico quedan anexados en una columna extra a la derecha de los que están visibles pero
            //    la sumatoria de columnas a la derecha es siempre 1
            //y por lo tanto, es inútil crear todas esas ColumnDefinitions habida cuenta de que c/u sólo coincide
            //con parte de las ColumnDefinitions del 00, entonces simplifico con el diccionario de ColumnDefinitions que
            //uso para desanclar o anclar un Panel, a saber.
            for (int i = 1; i <= micpnlTabD.Children.Count; i++)
            {
                // For pane i, j runs over layer 00 and every lower-numbered layer, which are the
                // only grids that DockPane may ask to reserve pane i's width.
                for (int j = 0; j < i; j++)
                {
                    ColumnDefinition l = new ColumnDefinition();
                    //esto facilita que los ColumnDefinition de paneles distintos con el mismo ncol coincidan exactamente
                    l.SharedSizeGroup = "column" + i.ToString("00");
                    // Every definition for pane i shares the size group "column" + i, so a column
                    // reserved for pane 3 in any layer is meant to take the same width as the
                    // others in that group.
                    mcoColDefs.Add(i.ToString("00") + "_" + j.ToString("00"), l);
                }
            }
        }

        /// <summary>
        /// Passes the selected segment to the model and applies the layout invalidation that the
        /// model returns; Prepare invalidates measure, visual and arrange, and any value not listed
        /// here leaves the window untouched.
        /// </summary>
        private void lioWpfPareto_ParetoSegmentSelected(object sender, ParetoClaseSegmento vioParetoClaseSegmento)
        {
            //Este evento es la comunicación entre el control y la aplicación y allí se devuelve cómo
            //queda el control una vez concretada la actualización.
            switch (mioPareto.ParetoSegmentSelected(vioParetoClaseSegmento))
            {
                case eTipoAccionRequeridaEnChart.Prepare:
                    InvalidateMeasure();
                    InvalidateVisual();
                    InvalidateArrange();
                    break;
                case eTipoAccionRequeridaEnChart.InvalidateMeasure:
                    InvalidateMeasure();
                    break;
                case eTipoAccionRequeridaEnChart.InvalidateVisual:
                    InvalidateVisual();
                    break;
                case eTipoAccionRequeridaEnChart.InvalidateArrange:
                    InvalidateArrange();
                    break;
            }
        }

        /// <summary>
        /// Toggles a pane between pinned and unpinned. The pane's state is read from its tab button
        /// in micpnlTabD: a collapsed tab means the pane is pinned.
        /// </summary>
        private void miccmdPanelPin_Click(object sender, RoutedEventArgs e)
        {
            Button l = sender as Button;
            // The pane number is the two characters that follow the first 14 characters of the
            // button's Name, so a name such as "miccmdPanelPin03" gives 3. Names that don't carry
            // two digits there make Convert throw.
            short nroPane = Convert.ToInt16(l.Name.Substring(14, 2));
            // Tab buttons are matched to panes by position: pane n is child n - 1.
            Button cmdEnTabD = micpnlTabD.Children[nroPane - 1] as Button;
            if (cmdEnTabD.Visibility == Visibility.Collapsed)
            {
                UnDockPane(nroPane, cmdEnTabD, l.Content as Image);
            }
            else
            {
                DockPane(nroPane, cmdEnTabD, l.Content as Image);
            }
        }

        /// <summary>
        /// Pins pane n: the tab is hidden, and a column the width of pane n is reserved in layer 00
        /// and in each lower-numbered layer that is already pinned. Pane n's own grid then reserves
        /// columns for every higher-numbered pinned pane. Example with six panes where 6 is pinned
        /// and 2 is being pinned: layer 00 gains 02_00, layer 01 gains nothing because pane 1 is
        /// not pinned, and layer 02 gains 06_02. The result is the same whichever of the two is
        /// pinned first.
        /// </summary>
        private void DockPane(short vivnroPane, Button viccmdEnTabD, Image vicimgPin)
        {
            // Collapsing the tab is what marks the pane as pinned for every other handler here, so
            // it is done before the grids are changed.
            viccmdEnTabD.Visibility = Visibility.Collapsed;
            vicimgPin.Source = new BitmapImage(new Uri("pack://application:,,,/FenteTro;component/Resources/pin.gif"));
            // ColumnDefinitions.Add appends, so the new column goes after any columns layer 00
            // already has.
            micgrdLayer00.ColumnDefinitions.Add(mcoColDefs[vivnroPane.ToString("00") + "_00"]);
            // Only layers below n are visited, because reservations for higher-numbered panes are
            // added to this pane's own grid further down.
            for (short c = 1; c < vivnroPane; c++)
            {
                if (c != vivnroPane)
                {
                    if (micpnlTabD.Children[c - 1].Visibility == Visibility.Collapsed)
                    {
                        Grid lgrd = (Grid)(FindName("micgrdLayer" + c.ToString("00")));
                        lgrd.ColumnDefinitions.Add(mcoColDefs[vivnroPane.ToString("00") + "_" + c.ToString("00")]);
                    }
                }
            }

            // Each layer grid is found by its name, "micgrdLayer" plus the two-digit number, so
            // every number from 01 up to the tab count needs a matching named Grid.
            Grid lgrdPane = (Grid)(FindName("micgrdLayer" + vivnroPane.ToString("00")));
            // Higher-numbered panes that are already pinned get a column in this pane's grid,
            // using keys whose second part is n.
            for (short c = (short)(vivnroPane + 1); c <= micpnlTabD.Children.Count; c++)
            {
                if (micpnlTabD.Children[c - 1].Visibility == Visibility.Collapsed)
                {
                    lgrdPane.ColumnDefinitions.Add(mcoColDefs[c.ToString("00") + "_" + vivnroPane.ToString("00")]);
                }
            }
        }

        /// <summary>
        /// Reverses DockPane: it shows the tab and removes pane n's reserved columns from layer 00,
        /// from the lower layers and, for higher panes, from its own grid.
        /// </summary>
        private void UnDockPane(short vivnroPane, Button viccmdEnTabD, Image vicimgPin)
        {
            // A visible tab marks the pane as unpinned, which lets miccmdTabD_MouseEnter and the
            // MouseEnter handlers on the layers collapse it.
            viccmdEnTabD.Visibility = Visibility.Visible;
            // This pin image uses a relative Uri, while DockPane and the XAML use the pack Uri of
            // the FenteTro assembly.
            vicimgPin.Source = new BitmapImage(new Uri("pack://application:,,,/FenteTro;component/Resources/pinHorizontal.gif"));
            micgrdLayer00.ColumnDefinitions.Remove(mcoColDefs[vivnroPane.ToString("00") + "_00"]);
            // The loop doesn't check whether each lower layer is pinned. Remove on a definition
            // that the collection does not hold returns false and changes nothing, so layers that
            // never received the definition are unaffected.
            for (short c = 1; c < vivnroPane; c++)
            {
                Grid lgrd = (Grid)(FindName("micgrdLayer" + c.ToString("00")));
                lgrd.ColumnDefinitions.Remove(mcoColDefs[vivnroPane.ToString("00") + "_" + c.ToString("00")]);
            }

            Grid lgrdPane = (Grid)(FindName("micgrdLayer" + vivnroPane.ToString("00")));
            for (short c = (short)(vivnroPane + 1); c <= micpnlTabD.Children.Count; c++)
            {
                lgrdPane.ColumnDefinitions.Remove(mcoColDefs[c.ToString("00") + "_" + vivnroPane.ToString("00")]);
            }
        }

        /// <summary>
        /// Hovering a tab shows that pane's layer above the others (ZIndex 1), drops every other
        /// layer to ZIndex 0, and collapses the other unpinned layers. Pinned layers keep their
        /// visibility.
        /// </summary>
        private void miccmdTabD_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            Button l = sender as Button;
            // The layer number comes from the two characters that follow the first 11 characters
            // of the tab button's Name.
            short nroTabD = Convert.ToInt16(l.Name.Substring(11, 2));
            string name = "micgrdLayer" + nroTabD.ToString("00");
            Grid lgrd = (Grid)this.FindName(name);
            lgrd.Visibility = Visibility.Visible;
            Panel.SetZIndex(lgrd, 1);
            for (short c = 1; c <= micpnlTabD.Children.Count; c++)
            {
                if (c != nroTabD)
                {
                    Grid lgrdOtroTabD = (Grid)this.FindName("micgrdLayer" + c.ToString("00"));
                    Panel.SetZIndex(lgrdOtroTabD, 0);
                    // A visible tab means that layer is unpinned, so it is collapsed; pinned
                    // layers have collapsed tabs and stay shown.
                    if (micpnlTabD.Children[c - 1].Visibility == Visibility.Visible)
                    {
                        lgrdOtroTabD.Visibility = Visibility.Collapsed;
                    }
                }
            }
        }

        /// <summary>
        /// When the mouse enters the chart layer, each unpinned layer that is showing is collapsed
        /// if the pointer lies left of its column 1. With ActualWidth 1000 and column 1 at 250, the
        /// limit is 750: X = 600 collapses the layer and X = 800 leaves it. The handler reads
        /// ColumnDefinitions[1], so every layer grid it reaches needs at least two columns.
        /// </summary>
        private void micgrdLayer00_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            for (short c = 1; c <= micpnlTabD.Children.Count; c++)
            {
                if (micpnlTabD.Children[c - 1].Visibility == Visibility.Visible)
                {
                    Grid lgrdLayer = (Grid)(FindName("micgrdLayer" + c.ToString("00")));
                    if (lgrdLayer.Visibility != Visibility.Collapsed)
                    {
                        if (System.Windows.Input.Mouse.GetPosition(lgrdLayer).X < (lgrdLayer.ActualWidth - lgrdLayer.ColumnDefinitions[1].ActualWidth))
                        {
                            lgrdLayer.Visibility = Visibility.Collapsed;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Entering a layer's grid collapses every other unpinned layer. The number parsed from the
        /// grid's Name, for example "micgrdLayer03" gives 3, picks out the layer to keep.
        /// </summary>
        private void micgrdPanel_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            Grid lgrd = sender as Grid;
            short nroLayer = Convert.ToInt16(lgrd.Name.Substring(11, 2));
            for (short c = 1; c <= micpnlTabD.Children.Count; c++)
            {
                if (c != nroLayer)
                {
                    if (micpnlTabD.Children[c - 1].Visibility == Visibility.Visible)
                    {
                        Grid l = (Grid)(FindName("micgrdLayer" + c.ToString("00")));
                        l.Visibility = Visibility.Collapsed;
                    }
                }
            }
        }

        /// <summary>
        /// Closes the window; nothing else is released here.
        /// </summary>
        private void miccmdSalir_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Runs the export flow: the format and content dialog comes first, then one emitter is
        /// chosen from the reply. Any exception an emitter throws is shown as text in a message
        /// box.
        /// </summary>
        private void miccmdOut_Click(object sender, RoutedEventArgs e)
        {
            // With no classes there is nothing to chart or tabulate, so no dialog opens.
            if (mioPareto.aoParetoClases.Length == 0)
                return;
            // Formats offered in the dialog; the switch below handles exactly these three.
            List<eTipoSalidaRpt> vioLista = new List<eTipoSalidaRpt>();
            vioLista.Add(eTipoSalidaRpt.PDF);
            vioLista.Add(eTipoSalidaRpt.PowerPoint);
            vioLista.Add(eTipoSalidaRpt.Excel);

            // Content codes come from the VTexto keys: "Graf" for the chart and "TablaFrecuencias"
            // for the table. EmitirPdf and EmitirExcel test for these exact strings in
            // cvcodSeleccionados.
            VTextos lvtxInfoAIncluir = new VTextos();
            lvtxInfoAIncluir.Add("Graf", FenteTro.gifPareto);
            VTextos lvtxInfoAIncluirExcel = new VTextos();
            lvtxInfoAIncluirExcel.Add("TablaFrecuencias", FenteTro.Graf_TablaFrecuencias);

            // Per-format item lists for the dialog; only PowerPoint gets entries, the chart item
            // as the per-row list and an empty list of defaults.
            Dictionary<eTipoSalidaRpt, List<IVSelItem>> ldicSelInfoCrearPorRenglon = new Dictionary<eTipoSalidaRpt, List<IVSelItem>>();
            Dictionary<eTipoSalidaRpt, List<IVSelItem>> ldicSelInfoSeleccionadoPorDef = new Dictionary<eTipoSalidaRpt, List<IVSelItem>>();

            List<IVSelItem> lcoInfoCrearPorRenglonPPT = new List<IVSelItem>();
            List<IVSelItem> lcoInfoSeleccionadoPorDefPPT = new List<IVSelItem>();

            // The cast to ReadOnlyCollection<VTexto> gives index access to the first item, the
            // "Graf" entry.
            lcoInfoCrearPorRenglonPPT.Add((IVSelItem)((System.Collections.ObjectModel.ReadOnlyCollection<VTexto>)lvtxInfoAIncluir)[0]);

            ldicSelInfoCrearPorRenglon.Add(eTipoSalidaRpt.PowerPoint, lcoInfoCrearPorRenglonPPT);
            ldicSelInfoSeleccionadoPorDef.Add(eTipoSalidaRpt.PowerPoint, lcoInfoSeleccionadoPorDefPPT);

            gifGrafOut lfrm = new gifGrafOut(vioLista.ToArray(),
                lvtxInfoAIncluir,
                lvtxInfoAIncluirExcel,
                new List<IVSelItem>(lvtxInfoAIncluir.Cast<IVSelItem>()),
                new List<IVSelItem>(lvtxInfoAIncluirExcel.Cast<IVSelItem>()),
                ldicSelInfoCrearPorRenglon,
                ldicSelInfoSeleccionadoPorDef
                );

            // A false result from the dialog ends the export with nothing written.
            if (!lfrm.ShowDialog().Value)
                return;

            try
            {
                // PDF and Excel receive the chosen content codes; PowerPoint ignores them and
                // always exports the chart with its titles.
                switch (lfrm.ieTipoSalidaRpt)
                {
                    case eTipoSalidaRpt.PDF:
                        this.EmitirPdf(lfrm.cvcodSeleccionados);
                        break;
                    case eTipoSalidaRpt.PowerPoint:
                        this.EmitirPPT();
                        break;
                    case eTipoSalidaRpt.Excel:
                        this.EmitirExcel(lfrm.cvcodSeleccionados);
                        break;
                }
            }
            catch (Exception ex)
            {
                // Shows the full exception text, stack trace included.
                CyladorMessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Starts a visible PowerPoint instance and builds a new presentation with one blank slide:
        /// the title, the optional subtitle and the chart as an EMF picture, centred on the slide.
        /// </summary>
        private void EmitirPPT()
        {
            Microsoft.Office.Interop.PowerPoint.Application vioPPTApp = new Microsoft.Office.Interop.PowerPoint.ApplicationClass();
            vioPPTApp.Visible = Microsoft.Office.Core.MsoTriState.msoTrue;
            Microsoft.Office.Interop.PowerPoint.Presentations vioPresentations = vioPPTApp.Presentations;
            Microsoft.Office.Interop.PowerPoint._Presentation vioPresentation = vioPresentations.Add(Microsoft.Office.Core.MsoTriState.msoTrue);
            Microsoft.Office.Interop.PowerPoint.Slides vioSlides = vioPresentation.Slides;
            Microsoft.Office.Interop.PowerPoint._Slide vioSlide1 = vioSlides.Add(1, Microsoft.Office.Interop.PowerPoint.PpSlideLayout.ppLayoutBlank);
            // The chart is drawn to the EMF at 900 x 500; the picture's final size comes from the
            // scaling below, not from these numbers.
            double ldbConstAnchoControl = 900;
            double ldbConstAltoControl = 500;
            // The model renders the chart to a metafile and returns its path, which AddPicture
            // then loads.
            string lstrPath = mioPareto.ivstrEMFDeCyladorDV(ldbConstAnchoControl, ldbConstAltoControl);

            Microsoft.Office.Interop.PowerPoint.TextRange lTextRange;

            // Title box across the full slide width at the top, 48 points high.
            lTextRange = vioSlide1.Shapes.AddTextbox(
                Microsoft.Office.Core.MsoTextOrientation.msoTextOrientationHorizontal,
                0, 0, vioPresentation.PageSetup.SlideWidth, 48).TextFrame.TextRange;
            lTextRange.Text = mioPareto.ivstrTitulo;
            lTextRange.Font.Name = "Segoe UI";
            lTextRange.Font.Size = 32;

            // The subtitle box goes 50 points down, and only when a subtitle exists.
            if (!string.IsNullOrEmpty(mioPareto.ivstrSubTitulo))
            {
                lTextRange = vioSlide1.Shapes.AddTextbox(
                    Microsoft.Office.Core.MsoTextOrientation.msoTextOrientationHorizontal,
                    0, 50, vioPresentation.PageSetup.SlideWidth, 48).TextFrame.TextRange;
                lTextRange.Text = mioPareto.ivstrSubTitulo;
                lTextRange.Font.Name = "Segoe UI";
                lTextRange.Font.Size = 16;
            }

            // The picture is embedded rather than linked (LinkToFile false, SaveWithDocument
            // true).
            Microsoft.Office.Interop.PowerPoint.Shape lShape = vioSlide1.Shapes.AddPicture(
                lstrPath,
                Microsoft.Office.Core.MsoTriState.msoFalse, Microsoft.Office.Core.MsoTriState.msoTrue,
                0, 0, ((float)ldbConstAnchoControl), ((float)ldbConstAltoControl));

            // A factor of 1 relative to the original size resets the picture to the metafile's own
            // dimensions, replacing the 900 x 500 passed to AddPicture.
            lShape.ScaleHeight(1, Microsoft.Office.Core.MsoTriState.msoTrue, Microsoft.Office.Core.MsoScaleFrom.msoScaleFromTopLeft);
            lShape.ScaleWidth(1, Microsoft.Office.Core.MsoTriState.msoTrue, Microsoft.Office.Core.MsoScaleFrom.msoScaleFromTopLeft);
            // The picture is centred from its scaled size: on a 720 x 540 slide, a 600 x 400
            // picture gets Top 70 and Left 60.
            lShape.Top = (vioPresentation.PageSetup.SlideHeight) / 2 - lShape.Height / 2;
            lShape.Left = (vioPresentation.PageSetup.SlideWidth) / 2 - lShape.Width / 2;
        }

        /// <summary>
        /// Builds a PDF report holding the title, the subtitle, the filters and the selected
        /// content, chart and/or frequency table, then publishes it to a temporary file and opens
        /// it.
        /// </summary>
        private void EmitirPdf(System.Collections.Generic.List<string> vcvcodInfoAEnviar)
        {
            Siberix.Report.Text.IText vitxt;
            Siberix.Report.Table.ITable vitab;
            Siberix.Report.Table.IRow virow;
            Siberix.Report.Table.ICell vicel;
            Siberix.Report.List.IList vilst;
            Siberix.Report.List.IItem vilcit;

            RptHelper lioRptHelper = new RptHelper("CHART.003");
            // Three bookmark levels, the first created with true and the others with false.
            lioRptHelper.irrpt.Bookmarks.AddLevel(true);
            lioRptHelper.irrpt.Bookmarks.AddLevel(false);
            lioRptHelper.irrpt.Bookmarks.AddLevel(false);

            lioRptHelper.AddTitulo(mioPareto.ivstrTitulo);
            if (!string.IsNullOrEmpty(mioPareto.ivstrSubTitulo))
                lioRptHelper.AddSubTitulo(mioPareto.ivstrSubTitulo);
            lioRptHelper.PdfAgregarFiltros(mioPareto.coFlts, mioPareto.ioFltFecha);

            // The chart is drawn into a canvas with 5 points of padding and a fixed height of 500.
            if (vcvcodInfoAEnviar.Contains("Graf"))
            {
                Siberix.Report.ICanvas vic = lioRptHelper.irsctActual.AddCanvas();
                vic.Paddings.All = 5;
                // Usable width equals the page width minus the page margins and the canvas
                // spacings. For a 595-point page with margins of 40 and no spacings it is 515, and
                // Render then gets a rectangle at (5, 5) of 505 x 490.
                float nrosho = lioRptHelper.irsctActual.PageSize.Width - lioRptHelper.irsctActual.PageSpacings.Left - lioRptHelper.irsctActual.PageSpacings.Right - vic.Spacings.Left - vic.Spacings.Right;
                float nroAlto = 500;
                vic.Width = new Siberix.Report.FixedWidth(nrosho);
                vic.Height = new Siberix.Report.FixedHeight(nroAlto);
                mioPareto.Render(vic, new System.Windows.Rect(vic.Paddings.Left,
                                                              vic.Paddings.Top,
                                                              nrosho - vic.Paddings.Left - vic.Paddings.Right,
                                                              nroAlto - vic.Paddings.Top - vic.Paddings.Bottom));
            }

            if (vcvcodInfoAEnviar.Contains("TablaFrecuencias"))
            {
                // When the chart comes first, the table starts on a new page.
                if (vcvcodInfoAEnviar.Contains("Graf"))
                {
                    lioRptHelper.irsctActual.AddPageBreak();
                }
                if (vcvcodInfoAEnviar.Contains("TablaFrecuencias"))
                {
                    lioRptHelper.irsctActual.AddGap().Height = new FixedHeight(8);
                    ICell lclParaCOltab = null;
                    // AddTabla also returns, through lclParaCOltab, the cell where the base and
                    // reference descriptions are written.
                    vitab = lioRptHelper.AddTabla(FenteTro.Graf_TablaFrecuencias, 1, 0, out lclParaCOltab);

                    if (!string.IsNullOrEmpty(mioPareto.ivstrDescripcionInfoBase))
                    {
                        vitxt = lclParaCOltab.AddText();
                        vitxt.ApplyPattern(RptHelper.irtxpNomEnTabla);
                        vitxt.Alignment = TextAlignment.Center;
                        vitxt.AddContent(mioPareto.ivstrDescripcionInfoBase);

                        // The reference line is added only when the model has both base and
                        // reference values and a reference description.
                        if (mioPareto.ivblnHayValorBaseYRef)
                        {
                            if (!string.IsNullOrEmpty(mioPareto.ivstrDescripcionInfoRef))
                            {
                                vitxt.AddLineBreak();
                                vitxt.AddContent(String.Format(FenteTro.gifPareto_BaseReferidaA, mioPareto.ivstrDescripcionInfoRef));
                            }
                        }
                    }

                    // Header row with relative widths 60/10/10/10/10: an empty label cell, Value,
                    // %, Accumulated and cumulative %. The data rows use the same widths so the
                    // columns line up.
                    virow = vitab.AddRow();
                    vicel = virow.AddCell();
                    vicel.Width = new RelativeWidth(60);
                    vitxt = vicel.AddText();
                    vitxt.ApplyPattern(RptHelper.irtxpNomEnTabla);
                    vitxt.AddContent(" ");

                    vicel = virow.AddCell();
                    vicel.Width = new RelativeWidth(10);
                    vitxt = vicel.AddText();
                    vitxt.ApplyPattern(RptHelper.irtxpNomEnTabla);
                    vitxt.Alignment = TextAlignment.Center;
                    vitxt.AddContent(GlosarioToolsUi.UiBr_Valor);

                    vicel = virow.AddCell();
                    vicel.Width = new RelativeWidth(10);
                    vitxt = vicel.AddText();
                    vitxt.ApplyPattern(RptHelper.irtxpNomEnTabla);
                    vitxt.Alignment = TextAlignment.Center;
                    vitxt.AddContent("%");

                    vicel = virow.AddCell();
                    vicel.Width = new RelativeWidth(10);
                    vitxt = vicel.AddText();
                    vitxt.ApplyPattern(RptHelper.irtxpNomEnTabla);
                    vitxt.Alignment = TextAlignment.Center;
                    vitxt.AddContent(FenteTro.Graf_Acumulado);

                    vicel = virow.AddCell();
                    vicel.Width = new RelativeWidth(10);
                    vitxt = vicel.AddText();
                    vitxt.ApplyPattern(RptHelper.irtxpNomEnTabla);
                    vitxt.Alignment = TextAlignment.Center;
                    vitxt.AddContent("%");

                    // Running totals for classes and for segments; the segment totals are declared
                    // outside the class loop, so they keep adding across every class.
                    double ldbAcuClaseEqBase = 0;
                    double ldbAcuClaseEqRef = 0;
                    double ldbAcuSegmEqBase = 0;
                    double ldbAcuSegmEqRef = 0;
                    double ldbAcuVal = 0;

                    // Classes are listed from the last array index to the first. With base values
                    // 10, 30 and 60 at indices 0 to 2 and a total of 100, the rows read 60
                    // (60.00%, cumulative 60.00%), 30 (30.00%, 90.00%) and 10 (10.00%, 100.00%).
                    for (int i = mioPareto.aoParetoClases.Length - 1; i >= 0; i--)
                    {
                        ParetoClase lcl = mioPareto.aoParetoClases[i];

                        ldbAcuClaseEqBase += lcl.ivvalDtBase;
                        ldbAcuClaseEqRef += lcl.ivvalDtRef;

                        virow = vitab.AddRow();
                        vicel = virow.AddCell();
                        vicel.Borders.Top = new Siberix.Report.Border(RptHelper.irpenBorderTabla);
                        vicel.Width = new RelativeWidth(60);
                        vitxt = vicel.AddText();
                        vitxt.ApplyPattern(RptHelper.irtxpNomEnTabla);
                        vitxt.AddContent(lcl.ivstrLabel);

                        vicel = virow.AddCell();
                        vicel.Borders.Top = new Siberix.Report.Border(RptHelper.irpenBorderTabla);
                        vicel.Width = new RelativeWidth(10);
                        vitxt = vicel.AddText();
                        vitxt.ApplyPattern(RptHelper.irtxpNomEnTabla);
                        vitxt.Alignment = TextAlignment.Center;
                        // With base and reference values the cell shows "base/ref", for example
                        // "60/75"; otherwise it shows the base value alone.
                        if (mioPareto.ivblnHayValorBaseYRef)
                        {
                            vitxt.AddContent(string.Format("{0}/{1}", lcl.ivvalDtBase, lcl.ivvalDtRef));
                        }
                        else
                        {
                            vitxt.AddContent(lcl.ivvalDtBase.ToString());
                        }

                        vicel = virow.AddCell();
                        vicel.Borders.Top = new Siberix.Report.Border(RptHelper.irpenBorderTabla);
                        vicel.Width = new RelativeWidth(10);
                        vitxt = vicel.AddText();
                        vitxt.ApplyPattern(RptHelper.irtxpNomEnTabla);
                        vitxt.Alignment = TextAlignment.Center;
                        // The "0.00%" format multiplies by 100, so 0.6 prints as 60.00%.
                        vitxt.AddContent((lcl.ivvalDtBase / mioPareto.ivvalDtSumaTotal).ToString("0.00%"));

                        vicel = virow.AddCell();
                        vicel.Borders.Top = new Siberix.Report.Border(RptHelper.irpenBorderTabla);
                        vicel.Width = new RelativeWidth(10);
                        vitxt = vicel.AddText();
                        vitxt.ApplyPattern(RptHelper.irtxpNomEnTabla);
                        vitxt.Alignment = TextAlignment.Center;
                        if (mioPareto.ivblnHayValorBaseYRef)
                        {
                            vitxt.AddContent(string.Format("{0}/{1}", ldbAcuClaseEqBase, ldbAcuClaseEqRef));
                        }
                        else
                        {
                            vitxt.AddContent(ldbAcuClaseEqBase.ToString());
                        }

                        vicel = virow.AddCell();
                        vicel.Borders.Top = new Siberix.Report.Border(RptHelper.irpenBorderTabla);
                        vicel.Width = new RelativeWidth(10);
                        vitxt = vicel.AddText();
                        vitxt.ApplyPattern(RptHelper.irtxpNomEnTabla);
                        vitxt.Alignment = TextAlignment.Center;
                        // The cumulative percentage uses only the base accumulator; the reference
                        // total appears in the count cell above but not in any percentage.
                        vitxt.AddContent((ldbAcuClaseEqBase / mioPareto.ivvalDtSumaTotal).ToString("0.00%"));

                        //muestro los segmentos de la clase si los hay
                        if (lcl.coSegmentos.Count > 1)
                        {
                            // Segment rows, in the smaller table style, appear only for classes
                            // with more than one segment.
                            foreach (ParetoClaseSegmento lseg in lcl.coSegmentos)
                            {
                                ldbAcuSegmEqBase += lseg.ivval;
                                ldbAcuSegmEqRef += lseg.ivvalRef;

                                virow = vitab.AddRow();

                                vicel = virow.AddCell();
                                vicel.Width = new RelativeWidth(60);
                                vitxt = vicel.AddText();
                                vitxt.ApplyPattern(RptHelper.irtxpNumEnTablaChico);
                                vitxt.Alignment = TextAlignment.Right;
                                // Each segment's label is made of the names of the data groups it
                                // points to, appended one after another in index order.
                                foreach (int lpaReff in lseg.cvnumIdxEnMcoParetoDataGrups)
                                {
                                    vitxt.AddContent(mioPareto.coParetoDataGrups[lpaReff].ivnomDataGrup);
                                }


                                vicel = virow.AddCell();
                                vicel.Width = new RelativeWidth(10);
                                vitxt = vicel.AddText();
                                vitxt.ApplyPattern(RptHelper.irtxpNumEnTablaChico);
                                vitxt.Alignment = TextAlignment.Center;
                                if (mioPareto.ivblnHayValorBaseYRef)
                                {
                                    vitxt.AddContent(string.Format("{0}/{1}", lseg.ivval, lseg.ivvalRef));
                                }
                                else
                                {
                                    vitxt.AddContent(lseg.ivval.ToString());
                                }

                                vicel = virow.AddCell();
                                vicel.Width = new RelativeWidth(10);
                                vitxt = vicel.AddText();
                                vitxt.ApplyPattern(RptHelper.irtxpNumEnTablaChico);
                                vitxt.Alignment = TextAlignment.Center;
                                // Segment percentages use the same Pareto-wide total as the
                                // classes, so they are shares of the grand total, not of their own
                                // class.
                                vitxt.AddContent((lseg.ivval / mioPareto.ivvalDtSumaTotal).ToString("0.00%"));


                                vicel = virow.AddCell();
                                vicel.Width = new RelativeWidth(10);
                                vitxt = vicel.AddText();
                                vitxt.ApplyPattern(RptHelper.irtxpNumEnTablaChico);
                                vitxt.Alignment = TextAlignment.Center;
                                if (mioPareto.ivblnHayValorBaseYRef)
                                {
                                    vitxt.AddContent(string.Format("{0}/{1}", ldbAcuSegmEqBase, ldbAcuSegmEqRef));
                                }
                                else
                                {
                                    vitxt.AddContent(ldbAcuSegmEqBase.ToString());
                                }

                                vicel = virow.AddCell();
                                vicel.Width = new RelativeWidth(10);
                                vitxt = vicel.AddText();
                                vitxt.ApplyPattern(RptHelper.irtxpNumEnTablaChico);
                                vitxt.Alignment = TextAlignment.Center;
                                vitxt.AddContent((ldbAcuSegmEqBase / mioPareto.ivvalDtSumaTotal).ToString("0.00%"));
                            }
                        }

                    }
                }
            } //if (vcvcodInfoAEnviar.Contains("TablaFrecuencias"))

            // The report goes to a temporary file name with ".pdf" appended, and Process.Start is
            // given that path to open it.
            string fullPath = TmpFileMgr.GetTmpFile() + ".pdf";
            lioRptHelper.irrpt.Publish(fullPath, Siberix.Report.FileFormat.Pdf);
            System.Diagnostics.Process.Start(fullPath);
        }

        /// <summary>
        /// Writes an Excel workbook with EPPlus: a "SPAC" sheet with the chart picture when "Graf"
        /// is chosen, and a "Data" sheet with the frequency table when "TablaFrecuencias" is
        /// chosen. It then saves to a temporary .xlsx and opens it. Errors are caught here and
        /// shown with MessageBox, so they don't reach the handler in miccmdOut_Click.
        /// </summary>
        private void EmitirExcel(System.Collections.Generic.List<string> vcvcodInfoAEnviar)
        {
            //numeración de filas y columnas del Excel
            int nrofil = 1;
            // EPPlus cell indexes are 1-based, so the counters start at row 1, column 1.
            int nrocol = 1;

            //variables que dependen del formateo
            OfficeOpenXml.ExcelRange excRng;
            // primeraFilaInfo and nrocolData set where the table's framed area begins; nrofilReff
            // is not read in this method.
            int primeraFilaInfo = 1;
            int nrocolData = 1;
            int nrofilReff = 1;

            try
            {
                using (OfficeOpenXml.ExcelPackage vip = new OfficeOpenXml.ExcelPackage())
                {
                    OfficeOpenXml.ExcelWorksheet vih;
                    if (vcvcodInfoAEnviar.Contains("Graf"))
                    {
                        // Chart sheet: the title at size 24 in row 1 and the subtitle at size 16
                        // in row 2, leaving nrofil at 3 for the picture.
                        vih = vip.Workbook.Worksheets.Add("SPAC");

                        excRng = vih.Cells[nrofil, nrocol];
                        excRng.Style.Font.Size = 24;
                        excRng.Value = mioPareto.ivstrTitulo;
                        nrofil++;

                        excRng = vih.Cells[nrofil, nrocol];
                        excRng.Style.Font.Size = 16;
                        excRng.Value = mioPareto.ivstrSubTitulo;
                        nrofil++;

                        double ldbConstAnchoControl = 400;
                        double ldbConstAltoControl = 500;

                        // The chart is rendered to an EMF of 400 x 500, narrower than the 900 used
                        // for PowerPoint.
                        string lstrPath = mioPareto.ivstrEMFDeCyladorDV(ldbConstAnchoControl, ldbConstAltoControl);

                        OfficeOpenXml.Drawing.ExcelPicture lep = vih.Drawings.AddPicture("Graf", new System.IO.FileInfo(lstrPath));

                        // The picture is anchored from the current row and column counters with
                        // zero pixel offsets, and SetSize(100) keeps it at 100 percent of its
                        // image size.
                        lep.SetPosition(nrofil, 0, nrocol, 0);
                        lep.SetSize(100);
                    }

                    primeraFilaInfo = nrofil;
                    // The table sheet resets all counters, so its layout doesn't depend on whether
                    // the chart sheet was written.
                    if (vcvcodInfoAEnviar.Contains("TablaFrecuencias"))
                    {
                        vih = vip.Workbook.Worksheets.Add("Data");
                        nrofil = 1;
                        nrocol = 1;
                        primeraFilaInfo = 1;
                        nrocolData = 1;
                        // Rows 1 and 2 hold the title and subtitle and row 3 stays blank, so the
                        // header lands in row 4.
                        excRng = vih.Cells[nrofil, nrocol];
                        excRng.Style.Font.Size = 24;
                        excRng.Value = mioPareto.ivstrTitulo;
                        nrofil++;

                        excRng = vih.Cells[nrofil, nrocol];
                        excRng.Style.Font.Size = 16;
                        excRng.Value = mioPareto.ivstrSubTitulo;
                        nrofil++;

                        //para la línea en blanco
                        nrofil++;

                        // Header columns: label (width 35), base, optional reference, %,
                        // cumulative, optional cumulative reference, cumulative %. With a
                        // reference that is seven columns; without one, five.
                        excRng = vih.Cells[nrofil, nrocol];
                        vih.Column(nrocol).Width = 35;
                        excRng.Value = FenteTro.Graf_TablaFrecuencias;
                        nrocol++;
                        excRng = vih.Cells[nrofil, nrocol];
                        vih.Column(nrocol).Width = 12;
                        // The base column header uses the model's base description when present
                        // and the glossary's "Valor" otherwise.
                        if (!string.IsNullOrEmpty(mioPareto.ivstrDescripcionInfoBase))
                            excRng.Value = mioPareto.ivstrDescripcionInfoBase;
                        else
                            excRng.Value = GlosarioToolsUi.UiBr_Valor;
                        nrocol++;
                        // The reference column exists only when the model has both values; its
                        // header stays empty if there is no reference description.
                        if (mioPareto.ivblnHayValorBaseYRef)
                        {
                            excRng = vih.Cells[nrofil, nrocol];
                            vih.Column(nrocol).Width = 12;
                            if (!string.IsNullOrEmpty(mioPareto.ivstrDescripcionInfoRef))
                                excRng.Value = mioPareto.ivstrDescripcionInfoRef;
                            nrocol++;
                        }

                        excRng = vih.Cells[nrofil, nrocol];
                        vih.Column(nrocol).Width = 12;
                        excRng.Value = "%";
                        nrocol++;

                        excRng = vih.Cells[nrofil, nrocol];
                        vih.Column(nrocol).Width = 12;
                        excRng.Value = FenteTro.Graf_Acumulado;
                        nrocol++;
                        if (mioPareto.ivblnHayValorBaseYRef)
                        {
                            excRng = vih.Cells[nrofil, nrocol];
                            vih.Column(nrocol).Width = 12;
                            if (!string.IsNullOrEmpty(mioPareto.ivstrDescripcionInfoRef))
                                excRng.Value = mioPareto.ivstrDescripcionInfoRef;
                            nrocol++;
                        }
                        excRng = vih.Cells[nrofil, nrocol];
                        vih.Column(nrocol).Width = 12;
                        excRng.Value = "%";
                        nrocol++;

                        // nrofil moves past the header, so the first class goes in row 5.
                        nrofil++;

                        // The styled range runs from nrocolData to nrocol - 1, the last header
                        // column written, so its width follows whether the reference columns were
                        // added.
                        excRng = vih.Cells[primeraFilaInfo, nrocolData, primeraFilaInfo, nrocol - 1];
                        excRng.Style.Font.Bold = true;

                        excRng.Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
                        excRng.Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.LightGray);
                        excRng.Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;

                        excRng.Style.Border.BorderAround(OfficeOpenXml.Style.ExcelBorderStyle.Thick, System.Drawing.Color.CadetBlue);

                        double ldbAcuClaseEqBase = 0;
                        double ldbAcuClaseEqRef = 0;
                        double ldbAcuSegmEqBase = 0;
                        double ldbAcuSegmEqRef = 0;
                        double ldbAcuVal = 0;

                        // Classes are written in the same reversed order as the PDF, and the
                        // values are stored as numbers, not as formatted text.
                        for (int i = mioPareto.aoParetoClases.Length - 1; i >= 0; i--)
                        {
                            ParetoClase lcl = mioPareto.aoParetoClases[i];

                            ldbAcuClaseEqBase += lcl.ivvalDtBase;
                            ldbAcuClaseEqRef += lcl.ivvalDtRef;
                            ldbAcuVal += lcl.ivvalDt;

                            // Each row restarts at nrocolData so its cells line up with the header
                            // regardless of the previous row's width.
                            nrocol = nrocolData;
                            excRng = vih.Cells[nrofil, nrocol];
                            excRng.Value = lcl.ivstrLabel;
                            nrocol++;
                            excRng = vih.Cells[nrofil, nrocol];
                            excRng.Value = lcl.ivvalDtBase;
                            nrocol++;
                            if (mioPareto.ivblnHayValorBaseYRef)
                            {
                                excRng = vih.Cells[nrofil, nrocol];
                                excRng.Value = lcl.ivvalDtRef;
                                nrocol++;
                            }
                            excRng = vih.Cells[nrofil, nrocol];
                            // Percentages are stored as fractions such as 0.6; the "0.00 %" format
                            // applied after the loop displays them as percentages.
                            excRng.Value = lcl.ivvalDtBase / mioPareto.ivvalDtSumaTotal;
                            nrocol++;
                            excRng = vih.Cells[nrofil, nrocol];
                            excRng.Value = ldbAcuClaseEqBase;
                            nrocol++;
                            if (mioPareto.ivblnHayValorBaseYRef)
                            {
                                excRng = vih.Cells[nrofil, nrocol];
                                excRng.Value = ldbAcuClaseEqRef;
                                nrocol++;
                            }
                            excRng = vih.Cells[nrofil, nrocol];
                            excRng.Value = ldbAcuClaseEqBase / mioPareto.ivvalDtSumaTotal;
                            nrocol++;

                            // Each class row gets a medium border and font size 9 across the
                            // columns just written.
                            excRng = vih.Cells[nrofil, nrocolData, nrofil, nrocol - 1];
                            excRng.Style.Border.BorderAround(OfficeOpenXml.Style.ExcelBorderStyle.Medium, System.Drawing.Color.CadetBlue);
                            excRng.Style.Font.Size = 9;
                            nrofil++;

                            // nrofilseg holds the first segment row so that the segment block can
                            // be restyled after its rows are written.
                            int nrofilseg = nrofil;
                            // As in the PDF, segments are listed only for classes with more than
                            // one, and their running totals carry across classes.
                            if (lcl.coSegmentos.Count > 1)
                            {
                                foreach (ParetoClaseSegmento lseg in lcl.coSegmentos)
                                {
                                    nrocol = nrocolData;
                                    ldbAcuSegmEqBase += lseg.ivval;
                                    ldbAcuSegmEqRef += lseg.ivvalRef;

                                    excRng = vih.Cells[nrofil, nrocol];
                                    System.Text.StringBuilder lsbClase = new System.Text.StringBuilder();
                                    foreach (int lpaReff in lseg.cvnumIdxEnMcoParetoDataGrups)
                                    {
                                        // Group names are joined with "; " after each one, so
                                        // groups A and B give "A; B; ".
                                        lsbClase.Append(mioPareto.coParetoDataGrups[lpaReff].ivnomDataGrup + "; ");
                                    }
                                    excRng.Value = lsbClase.ToString();
                                    excRng.Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;
                                    nrocol++;

                                    excRng = vih.Cells[nrofil, nrocol];
                                    excRng.Value = lseg.ivval;
                                    nrocol++;
                                    if (mioPareto.ivblnHayValorBaseYRef)
                                    {
                                        excRng = vih.Cells[nrofil, nrocol];
                                        excRng.Value = lseg.ivvalRef;
                                        nrocol++;
                                    }
                                    excRng = vih.Cells[nrofil, nrocol];
                                    excRng.Value = lseg.ivval / mioPareto.ivvalDtSumaTotal;
                                    nrocol++;
                                    excRng = vih.Cells[nrofil, nrocol];
                                    excRng.Value = ldbAcuSegmEqBase;
                                    nrocol++;
                                    if (mioPareto.ivblnHayValorBaseYRef)
                                    {
                                        excRng = vih.Cells[nrofil, nrocol];
                                        excRng.Value = ldbAcuSegmEqRef;
                                        nrocol++;
                                    }
                                    excRng = vih.Cells[nrofil, nrocol];
                                    excRng.Value = ldbAcuSegmEqBase / mioPareto.ivvalDtSumaTotal;
                                    nrocol++;
                                    nrofil++;
                                }
                            }
                            // Font size 7 covers the range from the first segment row to the
                            // current row counter.
                            excRng = vih.Cells[nrofilseg, nrocolData, nrofil, nrocol - 1];
                            excRng.Style.Font.Size = 7;
                        }

                        // Recomputes the % column: label and base push nrocol to 3, one more with
                        // a reference. With a reference, % is column 4 and cumulative % is column
                        // 7; without one, they are 3 and 5.
                        nrocol = nrocolData;
                        nrocol++;
                        nrocol++;
                        if (mioPareto.ivblnHayValorBaseYRef) nrocol++;
                        // The number format covers rows from primeraFilaInfo + 1 down to the
                        // current row, all data rows included.
                        excRng = vih.Cells[primeraFilaInfo + 1, nrocol, nrofil, nrocol];
                        excRng.Style.Numberformat.Format = "0.00 %";
                        nrocol++;
                        excRng = vih.Cells[primeraFilaInfo + 1, nrocol, nrofil, nrocol];
                        nrocol++;
                        if (mioPareto.ivblnHayValorBaseYRef) nrocol++;
                        excRng = vih.Cells[primeraFilaInfo + 1, nrocol, nrofil, nrocol];
                        excRng.Style.Numberformat.Format = "0.00 %";
                        nrocol++;

                        // The thick outer border and text wrapping span from primeraFilaInfo to
                        // the last written row and across every table column.
                        excRng = vih.Cells[primeraFilaInfo, nrocolData, nrofil - 1, nrocol - 1];
                        excRng.Style.Border.BorderAround(OfficeOpenXml.Style.ExcelBorderStyle.Thick, System.Drawing.Color.CadetBlue);
                        excRng.Style.WrapText = true;
                    }

                    // ".xlsx" is appended to the path from GetTempFileName, and the saved file is
                    // handed to Process.Start to open.
                    string strFile = System.IO.Path.GetTempFileName() + ".xlsx";
                    vip.SaveAs(new System.IO.FileInfo(strFile));
                    System.Diagnostics.Process.Start(strFile);
                }
            }
            catch (Exception ex)
            {
                // Shows the full exception text for any failure while building, saving or opening
                // the workbook.
                MessageBox.Show(ex.ToString());
            }

        }
    }
}
