/*
 * Hosts a chart window around a Pir object. The constructor wraps that object in a WpfPir control
 * on the base grid micgrdLayer00, makes it the DataContext and prebuilds shared-size column
 * definitions for the side panes. Each side pane is a numbered grid "micgrdLayerNN" paired with
 * the NN-th button in micpnlTabD, and a pane counts as docked while that button is collapsed.
 * Docking a pane adds shared columns to the other grids, while undocked panes are shown on
 * mouse-over and hidden again when the pointer moves away. Filter, level and indicator edits
 * change mioPir and then invalidate layout, calling Preparar first in some handlers. The output
 * button exports title, subtitle, requester, issue date, filters and the chart image to
 * PowerPoint, PDF or an Excel workbook.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

using System.IO;

using Microsoft.Office.Interop.PowerPoint;
using Microsoft.Office.Core;

using Selriro.MileVex.UiBr;
using Selriro.ZalsaVik.Wpf.Controls;
using Selriro.MileVex.UiBrDc;
using Selriro.ZalsaVik.Wpf.Forms;
using Selriro.ZalsaVik.Resources;

namespace Selriro.ZalsaVik.Graphics.Charting
{
    /// <summary>
    /// Interaction logic for gifPir.xaml
    /// </summary>
    public partial class gifPir : Window
    {
        /// <summary>
        /// The chart model every handler and exporter reads; it is set once in the constructor and
        /// is the same object as the DataContext.
        /// </summary>
        private Pir mioPir = null;
        /// <summary>
        /// Column definitions keyed "II_JJ", where II is a pane number and JJ is 00 for the base
        /// grid or the number of a lower pane. All definitions for pane II share the size group
        /// "columnII", so every grid that holds one sizes it alike.
        /// </summary>
        private Dictionary<string, ColumnDefinition> mcoColDefs = new Dictionary<string, ColumnDefinition>();

        /// <summary>
        /// InitializeComponent must run first because the body uses micgrdLayer00 and micpnlTabD
        /// from the markup.
        /// </summary>
        public gifPir(Pir vioP)
        {
            InitializeComponent();
            mioPir = vioP;

            WpfPir loioWpfPir = new WpfPir(mioPir);
            // Segment clicks in the chart control are passed to mioPir, which decides how much of
            // the layout must be redone.
            loioWpfPir.PirSegmentSelected += new PirSegmentSelectedEventHandler(LioWpfPir_PirSegmentSelected);
            micgrdLayer00.Children.Add(loioWpfPir);

            loioWpfPir.SetValue(Grid.RowProperty, 0);
            loioWpfPir.SetValue(Grid.ColumnProperty, 0);
            // Bindings in the markup, and the filter and level handlers that cast DataContext back
            // to Pir, depend on this assignment.
            this.DataContext = mioPir;

            // For N tab buttons this builds N(N+1)/2 definitions. With N = 3 it creates 01_00;
            // 02_00 and 02_01; then 03_00, 03_01 and 03_02. Pane i gets one definition for the
            // base grid and one for each lower-numbered pane grid.
            for (int i = 1; i <= micpnlTabD.Children.Count; i++)
            {
                for (int j = 0; j < i; j++)
                {
                    ColumnDefinition loColDef = new ColumnDefinition();
                    loColDef.SharedSizeGroup = "column" + i.ToString("00");
                    mcoColDefs.Add(i.ToString("00") + "_" + j.ToString("00"), loColDef);
                }
            }
        }

        /// <summary>
        /// Maps the refresh kind returned by mioPir to WPF invalidation calls. Prepare triggers all
        /// three, and any value not listed triggers none.
        /// </summary>
        private void LioWpfPir_PirSegmentSelected(object sender, PirSegmentInfo vioPirSegmentInfo, MouseButton vie)
        {
            eTipoAccionRequeridaEnChart lieTipoEvento = mioPir.PirSegmentSelected(vioPirSegmentInfo);
            switch (lieTipoEvento)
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
        /// A filter value change re-prepares the chart model before the layout is redone, so the
        /// chart shows the newly filtered data.
        /// </summary>
        private void FltControl_FltValueChanged(object sender, RoutedEventArgs e)
        {
            mioPir.Preparar();
            InvalidateMeasure();
            InvalidateVisual();
            InvalidateArrange();
        }

        #region Botones de Tab Derechos

        /// <summary>
        /// Toggles a pane between docked and undocked. The pane number is the two characters at
        /// index 14 of the pin button's name, so a name such as "miccmdPanelPin02" gives 2, which
        /// also selects the second tab button.
        /// </summary>
        private void miccmdPanelPin_Click(object sender, RoutedEventArgs e)
        {
            Button loiccmdPin = sender as Button;
            Int16 loivnroPane = Convert.ToInt16(loiccmdPin.Name.Substring(14, 2));
            Button loiccmdEnTabD = micpnlTabD.Children[loivnroPane - 1] as Button;
            // A collapsed tab button means the pane is docked now, so clicking the pin undocks it.
            if (loiccmdEnTabD.Visibility == Visibility.Collapsed)
            {
                UnDockPane(loivnroPane, loiccmdEnTabD, loiccmdPin.Content as Image);
            }
            else
            {
                DockPane(loivnroPane, loiccmdEnTabD, loiccmdPin.Content as Image);

            }

        }

        /// <summary>
        /// Docks a pane by hiding its tab button, switching the pin image, and adding the pane's
        /// shared columns to the grids that must make room for it. Example with three panes,
        /// docking pane 2 while pane 3 is already docked: the base grid gets 02_00, layer 01 gets
        /// 02_01 only if pane 1 is docked, and layer 02 gets 03_02 because pane 3 is docked.
        /// </summary>
        private void DockPane(Int16 vivnroPane, Button viccmdEnTabD, Image vicimgPin)
        {
            viccmdEnTabD.Visibility = Visibility.Collapsed;
            vicimgPin.Source = new BitmapImage(new Uri("pack://application:,,,/FenteTro;component/Resources/pin.gif"));

            // Each pane number has one key here, so the same definition is added to the base grid
            // each time the pane is docked and removed again on undock.
            micgrdLayer00.ColumnDefinitions.Add(mcoColDefs[vivnroPane.ToString("00") + "_00"]);

            Grid loMicGrdLayer;
            // Lower-numbered grids get this pane's column only when they are docked themselves.
            for (Int16 i = 1; i < vivnroPane; i++)
            {
                if (i != vivnroPane)
                {
                    if (micpnlTabD.Children[i - 1].Visibility == Visibility.Collapsed)
                    {
                        Grid loicMicGrdLayer = (Grid)this.FindName("micgrdLayer" + i.ToString("00"));
                        loicMicGrdLayer.ColumnDefinitions.Add(mcoColDefs[vivnroPane.ToString("00") + "_" + i.ToString("00")]);
                    }
                }
            }

            // This pane's own grid then gets a column for every higher-numbered pane that is
            // already docked, keyed by that pane's number first.
            loMicGrdLayer = (Grid)this.FindName("micgrdLayer" + vivnroPane.ToString("00"));
            for (Int16 i = (Int16)(vivnroPane + 1); i <= micpnlTabD.Children.Count; i++)
            {
                if (micpnlTabD.Children[i - 1].Visibility == Visibility.Collapsed)
                {
                    loMicGrdLayer.ColumnDefinitions.Add(mcoColDefs[i.ToString("00") + "_" + vivnroPane.ToString("00")]);
                }
            }
        }

        /// <summary>
        /// Reverses DockPane: shows the tab button again and removes the same shared columns. It
        /// does not check docked state as DockPane does, because removing a definition a grid does
        /// not hold leaves that grid unchanged.
        /// </summary>
        private void UnDockPane(Int16 vivnroPane, Button viccmdEnTabD, Image vicimgPin)
        {
            viccmdEnTabD.Visibility = Visibility.Visible;
            vicimgPin.Source = new BitmapImage(new Uri("pack://application:,,,/FenteTro;component/Resources/pinHorizontal.gif"));

            micgrdLayer00.ColumnDefinitions.Remove(mcoColDefs[vivnroPane.ToString("00") + "_00"]);

            Grid loMicGrdLayer;
            for (Int16 i = 1; i < vivnroPane; i++)
            {
                Grid loicMicGrdLayer = (Grid)this.FindName("micgrdLayer" + i.ToString("00"));
                ColumnDefinition loicCol = mcoColDefs[vivnroPane.ToString("00") + "_" + i.ToString("00")];
                loicMicGrdLayer.ColumnDefinitions.Remove(loicCol);
            }

            loMicGrdLayer = (Grid)this.FindName("micgrdLayer" + vivnroPane.ToString("00"));
            for (Int16 i = (Int16)(vivnroPane + 1); i <= micpnlTabD.Children.Count; i++)
            {
                ColumnDefinition loicCol = mcoColDefs[i.ToString("00") + "_" + vivnroPane.ToString("00")];
                loMicGrdLayer.ColumnDefinitions.Remove(loicCol);
            }

        }

        /// <summary>
        /// Hovering a tab button shows its pane's grid in front (ZIndex 1) and pushes all other
        /// pane grids back. The pane number comes from the two characters at index 11 of the
        /// button's name.
        /// </summary>
        private void miccmdTabD_MouseEnter(object sender, MouseEventArgs e)
        {
            Button loiccmdTabD = sender as Button;
            Int16 loivnroPane = Convert.ToInt16(loiccmdTabD.Name.Substring(11, 2));
            Grid loicgrdLayer = (Grid)this.FindName("micgrdLayer" + loivnroPane.ToString("00"));
            loicgrdLayer.Visibility = Visibility.Visible;
            Panel.SetZIndex(loicgrdLayer, 1);
            for (Int16 i = 1; i <= micpnlTabD.Children.Count; i++)
            {
                if (i != loivnroPane)
                {
                    Grid loicgrdLayer2 = (Grid)this.FindName("micgrdLayer" + i.ToString("00"));
                    Panel.SetZIndex(loicgrdLayer2, 0);
                    // Only other undocked panes (visible tab buttons) are hidden; docked panes
                    // keep their place in the layout.
                    if (micpnlTabD.Children[i - 1].Visibility == Visibility.Visible)
                    {
                        loicgrdLayer2.Visibility = Visibility.Collapsed;
                    }
                }
            }
        }

        /// <summary>
        /// When the pointer enters the base chart grid, each undocked pane that is still showing is
        /// hidden, unless the pointer lies over that pane's second column.
        /// </summary>
        private void micgrdLayer00_MouseEnter(object sender, MouseEventArgs e)
        {
            for (Int16 i = 1; i <= micpnlTabD.Children.Count; i++)
            {
                if (micpnlTabD.Children[i - 1].Visibility == Visibility.Visible)
                {
                    Grid loicgrdPanelTabD = (Grid)this.FindName("micgrdLayer" + i.ToString("00"));
                    if (loicgrdPanelTabD.Visibility != Visibility.Collapsed)
                    {
                        // The test uses column index 1, so each pane grid needs at least two
                        // column definitions. Example: a grid 300 wide whose column 1 is 200 wide
                        // is hidden only when the pointer's X is below 100 relative to that grid.
                        if (Mouse.GetPosition(loicgrdPanelTabD).X < loicgrdPanelTabD.ActualWidth - loicgrdPanelTabD.ColumnDefinitions[1].ActualWidth)
                        {
                            loicgrdPanelTabD.Visibility = Visibility.Collapsed;
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Entering one pane grid hides every other undocked pane. The pane number is read from the
        /// grid's own name at index 11, as in "micgrdLayer03".
        /// </summary>
        private void micgrdPanel_MouseEnter(object sender, MouseEventArgs e)
        {
            Grid loiccmdTabD = sender as Grid;
            Int16 loivnroPane = Convert.ToInt16(loiccmdTabD.Name.Substring(11, 2));
            for (Int16 i = 1; i <= micpnlTabD.Children.Count; i++)
            {
                if (i != loivnroPane)
                {
                    if (micpnlTabD.Children[i - 1].Visibility == Visibility.Visible)
                    {
                        Grid loicgrdLayer2 = (Grid)this.FindName("micgrdLayer" + i.ToString("00"));
                        loicgrdLayer2.Visibility = Visibility.Collapsed;
                    }
                }
            }
        }
        #endregion

        private void miccmdSalir_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Builds the options for the output dialog and runs the chosen exporter. Nothing happens
        /// while the model has no segment set.
        /// </summary>
        private void miccmdOut_Click(object sender, RoutedEventArgs e)
        {
            if (mioPir.ioPirSegmentSet == null) return;

            List<eTipoSalidaRpt> loeTipoSalidaRpt = new List<eTipoSalidaRpt>();
            loeTipoSalidaRpt.Add(eTipoSalidaRpt.PDF);
            loeTipoSalidaRpt.Add(eTipoSalidaRpt.PowerPoint);
            loeTipoSalidaRpt.Add(eTipoSalidaRpt.Excel);

            VTextos loivtxCaptionensEnviables = new VTextos();
            // The single sendable item uses the code "Graf", the same code EmitirPdf and
            // EmitirExcel look for before adding the chart image.
            loivtxCaptionensEnviables.Add("Graf", FenteTro.gifPir);

            VTextos loivtxCaptionensMostrables = new VTextos();


            Dictionary<eTipoSalidaRpt, List<IVSelItem>> loCoCodAEnviarPredeterminadosPorTipoSalidaRpt = new Dictionary<eTipoSalidaRpt, List<IVSelItem>>();
            Dictionary<eTipoSalidaRpt, List<IVSelItem>> loCoCaptionceabledAEnviarPredeterminadosPorTipoSalidaRpt = new Dictionary<eTipoSalidaRpt, List<IVSelItem>>();

            List<IVSelItem> loinTernaNivelesAenviar = new List<IVSelItem>();
            List<IVSelItem> loinCaptionAenviar = new List<IVSelItem>();

            // Only PowerPoint gets a preselected item, the chart. The captions list for it stays
            // empty.
            loinTernaNivelesAenviar.Add(loivtxCaptionensEnviables[0]);
            loCoCodAEnviarPredeterminadosPorTipoSalidaRpt.Add(eTipoSalidaRpt.PowerPoint, loinTernaNivelesAenviar);
            loCoCaptionceabledAEnviarPredeterminadosPorTipoSalidaRpt.Add(eTipoSalidaRpt.PowerPoint, loinCaptionAenviar);


            gifGrafOut fgotargo = new gifGrafOut(loeTipoSalidaRpt.ToArray(),
                                                      loivtxCaptionensEnviables,
                                                      loivtxCaptionensMostrables,
                                                      new List<IVSelItem>(from IVSelItem f in loivtxCaptionensEnviables select f),
                                                      new List<IVSelItem>(from IVSelItem f in loivtxCaptionensMostrables select f),
                                                      loCoCodAEnviarPredeterminadosPorTipoSalidaRpt,
                                                      loCoCaptionceabledAEnviarPredeterminadosPorTipoSalidaRpt);
            // ShowDialog returns a nullable bool, and the export runs only when it is true.
            if (!fgotargo.ShowDialog().Value) return;


            try
            {
                switch (fgotargo.ieTipoSalidaRpt)
                {
                    case eTipoSalidaRpt.PDF:
                        EmitirPdf(fgotargo.cvcodSeleccionados);
                        break;
                    case eTipoSalidaRpt.PowerPoint:
                        EmitirPPT();
                        break;
                    case eTipoSalidaRpt.Excel:
                        EmitirExcel(fgotargo.cvcodSeleccionados);
                        break;
                }
            }
            catch (Exception ex)
            {
                CyladorMessageBox.Show(ex.ToString());
            }

        }

        /// <summary>
        /// Opens a visible PowerPoint instance with a new presentation holding one blank slide. It
        /// then adds a title, an optional subtitle, the chart image, a requester and date box, and
        /// a filter box when there are filters.
        /// </summary>
        private void EmitirPPT()
        {
            Microsoft.Office.Interop.PowerPoint.Application loApp;
            loApp = new Microsoft.Office.Interop.PowerPoint.ApplicationClass();
            loApp.Visible = MsoTriState.msoTrue;
            Microsoft.Office.Interop.PowerPoint.Presentations loPresentations = loApp.Presentations;
            Microsoft.Office.Interop.PowerPoint._Presentation loPresentation = loPresentations.Add(MsoTriState.msoTrue);
            Slides loSlides = loPresentation.Slides;

            Microsoft.Office.Interop.PowerPoint._Slide loSlide = loSlides.Add(1, PpSlideLayout.ppLayoutBlank);

            // The image is requested at 90% of the slide size. For a 720 by 540 slide that is 648
            // by 486.
            double lgiAncho = loApp.ActivePresentation.PageSetup.SlideWidth * 0.9;
            double lgiAlto = loApp.ActivePresentation.PageSetup.SlideHeight * 0.9;

            // The model renders the chart to a file at the requested size and returns its path,
            // which AddPicture then reads.
            string lpath = mioPir.ivstrEMFDeCyladorDV(lgiAncho, lgiAlto);

            Microsoft.Office.Interop.PowerPoint.TextRange loTextRange2 = loSlide.Shapes.AddTextbox(MsoTextOrientation.msoTextOrientationHorizontal, 0, 0, loPresentation.PageSetup.SlideWidth, 48).TextFrame.TextRange;
            loTextRange2.Text = mioPir.ivstrTitulo;
            loTextRange2.Font.Name = "Segoe UI";
            loTextRange2.Font.Size = 32;

            if (!string.IsNullOrEmpty(mioPir.ivstrSubTitulo))
            {
                loTextRange2 = loSlide.Shapes.AddTextbox(MsoTextOrientation.msoTextOrientationHorizontal, 0, 50, loPresentation.PageSetup.SlideWidth, 48).TextFrame.TextRange;
                loTextRange2.Text = mioPir.ivstrSubTitulo;
                loTextRange2.Font.Name = "Segoe UI";
                loTextRange2.Font.Size = 16;
            }


            // The picture is embedded instead of linked (LinkToFile false, SaveWithDocument true).
            Shape LoPictureFalseTrueShape = loSlide.Shapes.AddPicture(lpath, MsoTriState.msoFalse, MsoTriState.msoTrue, 0, 0, (float)lgiAncho, (float)lgiAlto);

            System.Threading.Thread.Sleep(100);
            // Scaling by 1 relative to the original size resets the shape to the picture's native
            // dimensions before it is centred.
            LoPictureFalseTrueShape.ScaleHeight(1, MsoTriState.msoTrue, MsoScaleFrom.msoScaleFromTopLeft);
            LoPictureFalseTrueShape.ScaleWidth(1, MsoTriState.msoTrue, MsoScaleFrom.msoScaleFromTopLeft);
            System.Threading.Thread.Sleep(100);
            // Centres the picture. Example: on a 540 high slide, a 486 high picture gets Top = 270
            // - 243 = 27.
            LoPictureFalseTrueShape.Top = loPresentation.PageSetup.SlideHeight / 2 - LoPictureFalseTrueShape.Height / 2;
            System.Threading.Thread.Sleep(100);
            LoPictureFalseTrueShape.Left = loPresentation.PageSetup.SlideWidth / 2 - LoPictureFalseTrueShape.Width / 2;


            Shape lTextBox;
            // For Radar and Torta charts the info box sits near the bottom of the slide, at
            // SlideHeight - 34. Other types place it at 70 points, under the title and subtitle.
            if (mioPir.iePirTipo == ePirTipo.Radar || mioPir.iePirTipo == ePirTipo.Torta)
            {
                lTextBox = loSlide.Shapes.AddTextbox(MsoTextOrientation.msoTextOrientationHorizontal, 0, (loPresentation.PageSetup.SlideHeight - 10) - 24, loPresentation.PageSetup.SlideWidth / 3, 100);
            }
            else
            {
                lTextBox = loSlide.Shapes.AddTextbox(MsoTextOrientation.msoTextOrientationHorizontal, 0, 70, loPresentation.PageSetup.SlideWidth / 3, 100);
            }
            loTextRange2 = lTextBox.TextFrame.TextRange;

            loTextRange2.IndentLevel = 1;
            StringBuilder lsocaption = new StringBuilder();
            // The current principal is expected to be an ICyladorPrincipal here, because its user
            // name is read directly.
            lsocaption.AppendFormat("{0}: {1}{2}", GlosarioToolsUi.UiBr_xls_SolicitadoPor, (Thread.CurrentPrincipal as ICyladorPrincipal).ivnomUsua, Environment.NewLine);
            lsocaption.AppendFormat("{0}: {1}{2}", GlosarioToolsUi.UiBr_xls_FechaEmision, DateTime.Now.ToString(), Environment.NewLine);
            loTextRange2.Text = lsocaption.ToString();
            loTextRange2.Font.Name = "Segoe UI";
            loTextRange2.Font.Size = 10;

            // Regular and additional filters are merged into one list, and either collection may
            // be null.
            List<IFlt> liocoFlts = new List<IFlt>();
            if (mioPir.coFlts != null)
            {
                foreach (IFlt lioIFlt in mioPir.coFlts)
                {
                    liocoFlts.Add(lioIFlt);
                }
            }
            if (mioPir.coFltsAdicionales != null)
            {
                foreach (IFlt lioIFlt in mioPir.coFltsAdicionales)
                {
                    liocoFlts.Add(lioIFlt);
                }
            }
            if (liocoFlts.Count > 0)
            {
                if (mioPir.iePirTipo == ePirTipo.Radar || mioPir.iePirTipo == ePirTipo.Torta)
                {
                    // The top edge rises 12 points per filter so the text ends near the bottom.
                    // Example: a 540 high slide with 3 filters gives 530 - 36 = 494.
                    lTextBox = loSlide.Shapes.AddTextbox(MsoTextOrientation.msoTextOrientationHorizontal, loPresentation.PageSetup.SlideWidth / 3, (loPresentation.PageSetup.SlideHeight - 10) - (12 * liocoFlts.Count), loPresentation.PageSetup.SlideWidth * 2 / 3, 100);
                }
                else
                {
                    lTextBox = loSlide.Shapes.AddTextbox(MsoTextOrientation.msoTextOrientationHorizontal, loPresentation.PageSetup.SlideWidth / 3, 70, loPresentation.PageSetup.SlideWidth * 2 / 3, 100);
                }
                loTextRange2 = lTextBox.TextFrame.TextRange;

                // The filter box covers the right two thirds of the slide and is right-aligned,
                // next to the info box in the left third.
                loTextRange2.ParagraphFormat.Alignment = PpParagraphAlignment.ppAlignRight;
                lsocaption = new StringBuilder();

                if (mioPir.ioFltFecha != null)
                {
                    // MinValue and MaxValue mean that side of the date range is open, so no line
                    // is written for it.
                    if (mioPir.ioFltFecha.ivdtmDesde != DateTime.MinValue)
                    {
                        lsocaption.AppendFormat(GlosarioToolsUi.UiBr_FechaDesde, mioPir.ioFltFecha.ivdtmDesde.ToString("d"), mioPir.ioFltFecha.ivdtmDesde.ToString("t"));
                        lsocaption.AppendLine();
                    }
                    if (mioPir.ioFltFecha.ivdtmHasta != DateTime.MaxValue)
                    {
                        lsocaption.AppendFormat(GlosarioToolsUi.UiBr_FechaHasta, mioPir.ioFltFecha.ivdtmHasta.ToString("d"), mioPir.ioFltFecha.ivdtmHasta.ToString("t"));
                        lsocaption.AppendLine();
                    }
                }
                foreach (IFlt lioFlt in liocoFlts)
                {
                    // The date filter was already written as its from and to lines, so it is
                    // skipped here by reference.
                    if (lioFlt == mioPir.ioFltFecha) continue;
                    lsocaption.AppendFormat("{0}{1}", lioFlt.ToString(), Environment.NewLine);
                }
                loTextRange2.Text = lsocaption.ToString();
                loTextRange2.Font.Name = "Segoe UI";
                loTextRange2.Font.Size = 10;

            }
        }

        /// <summary>
        /// Builds a PDF report with a title, an optional subtitle and the merged filters. When
        /// "Graf" is selected it adds the chart on a canvas, then publishes to a temporary file and
        /// opens it with the default viewer.
        /// </summary>
        private void EmitirPdf(List<string> vcvcodInfoAEnviar)
        {
            Selriro.ZalsaVik.Rpt.RptHelper loRptHelper = new Selriro.ZalsaVik.Rpt.RptHelper("CHART.003");
            // Three bookmark levels are added, and only the first gets true.
            loRptHelper.irrpt.Bookmarks.AddLevel(true);
            loRptHelper.irrpt.Bookmarks.AddLevel(false);
            loRptHelper.irrpt.Bookmarks.AddLevel(false);

            loRptHelper.AddTitulo(mioPir.ivstrTitulo);
            if (!string.IsNullOrEmpty(mioPir.ivstrSubTitulo)) loRptHelper.AddSubTitulo(mioPir.ivstrSubTitulo);


            List<IFlt> liocoFlts = new List<IFlt>();
            if (mioPir.coFlts != null)
            {
                foreach (IFlt lioIFlt in mioPir.coFlts)
                {
                    liocoFlts.Add(lioIFlt);
                }
            }
            if (mioPir.coFltsAdicionales != null)
            {
                foreach (IFlt lioIFlt in mioPir.coFltsAdicionales)
                {
                    liocoFlts.Add(lioIFlt);
                }
            }
            loRptHelper.PdfAgregarFiltros(liocoFlts, mioPir.ioFltFecha);


            if (vcvcodInfoAEnviar.Contains("Graf"))
            {
                Siberix.Report.ICanvas loirrptCanvasInfo = loRptHelper.irsctActual.AddCanvas();
                loirrptCanvasInfo.Paddings.All = 5;
                // The canvas fills the printable width: page width minus page and canvas spacings.
                // Its height is fixed at 500.
                float lfAncho = loRptHelper.irsctActual.PageSize.Width
                                - loRptHelper.irsctActual.PageSpacings.Left
                                - loRptHelper.irsctActual.PageSpacings.Right
                                - loirrptCanvasInfo.Spacings.Left
                                - loirrptCanvasInfo.Spacings.Right;
                float lfAlto = 500;
                loirrptCanvasInfo.Width = new Siberix.Report.FixedWidth(lfAncho);

                loirrptCanvasInfo.Height = new Siberix.Report.FixedHeight(lfAlto);

                // The chart is drawn inside the canvas paddings. With 5 on every side and a width
                // of 500, the drawing area is (5, 5, 490, 490).
                mioPir.Render(loirrptCanvasInfo, new System.Windows.Rect(loirrptCanvasInfo.Paddings.Left,
                                                loirrptCanvasInfo.Paddings.Top,
                                                  lfAncho - loirrptCanvasInfo.Paddings.Left - loirrptCanvasInfo.Paddings.Right,
                                                  lfAlto - loirrptCanvasInfo.Paddings.Top - loirrptCanvasInfo.Paddings.Bottom));


            }
            // The ".pdf" extension is appended so the shell can pick a viewer when Process.Start
            // opens the file.
            string filePath = Selriro.MileVex.UiBrDc.TmpFileMgr.GetTmpFile() + ".pdf";
            loRptHelper.irrpt.Publish(filePath, Siberix.Report.FileFormat.Pdf);
            System.Diagnostics.Process.Start(filePath);
        }

        /// <summary>
        /// Writes a one-sheet workbook with EPPlus. Column A holds labels at width 30 and column B
        /// holds values. Rows advance through title, subtitle, requester, issue date and filters,
        /// and the chart picture comes last when "Graf" is selected.
        /// </summary>
        private void EmitirExcel(List<string> vcvcodInfoAEnviar)
        {


            // Path.GetTempFileName creates a file, and the workbook is saved under that name plus
            // ".xlsx", which is a different path.
            string excelFilePath = System.IO.Path.GetTempFileName() + ".xlsx";
            Int32 rowData = 1;
            Int32 colData = 1;

            using (var oExcel = new OfficeOpenXml.ExcelPackage())
            {
                var oWsSheet = oExcel.Workbook.Worksheets.Add("SPAC");
                oWsSheet.Cells.Style.Font.Name = "Segoe UI";
                var loWidth = oWsSheet.Column(colData);
                loWidth.Width = 30;
                var loCell = oWsSheet.Cells[rowData, colData];
                loCell.Style.Font.Size = 24;
                loCell.Style.Font.Bold = true;
                loCell.Value = mioPir.ivstrTitulo;
                rowData++;
                if (!string.IsNullOrEmpty(mioPir.ivstrSubTitulo))
                {
                    loCell = oWsSheet.Cells[rowData, colData];
                    loCell.Style.Font.Size = 16;

                    loCell.Style.Font.Bold = true;
                    loCell.Value = mioPir.ivstrSubTitulo;
                    rowData++;
                }

                // Unlike the PowerPoint export, the requester row is written only when the current
                // principal is an ICyladorPrincipal.
                if (Thread.CurrentPrincipal is ICyladorPrincipal)
                {
                    loCell = oWsSheet.Cells[rowData, colData];
                    loCell.Style.Font.Size = 9;
                    loCell.Value = GlosarioToolsUi.UiBr_xls_SolicitadoPor;
                    loCell = oWsSheet.Cells[rowData, colData + 1];
                    loCell.Style.Font.Size = 10;
                    loCell.Style.Font.Bold = true;
                    loCell.Value = (Thread.CurrentPrincipal as ICyladorPrincipal).ivnomUsua;
                    rowData++;
                }

                // After the issue date, rowData still points at the date row. Each filter block
                // below first moves down one row before writing its label.
                loCell = oWsSheet.Cells[rowData, colData];
                loCell.Style.Font.Size = 9;
                loCell.Value = GlosarioToolsUi.UiBr_xls_FechaEmision;
                loCell = oWsSheet.Cells[rowData, colData + 1];
                loCell.Style.Font.Size = 10;

                loCell.Style.Font.Bold = true;
                loCell.Value = DateTime.Now.ToString();
                loCell.Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Left;

                if (mioPir.coFlts != null)
                {
                    if (mioPir.coFlts.Count > 0)
                    {
                        // The "filters" label and the first filter value share a row: the label
                        // goes in column A, values in column B, one per row.
                        rowData++;
                        loCell = oWsSheet.Cells[rowData, colData];
                        loCell.Style.Font.Size = 9;
                        loCell.Value = GlosarioToolsUi.UiBr_xls_Filtros;
                        if (mioPir.ioFltFecha != null)
                        {
                            if (mioPir.ioFltFecha.ivdtmDesde != DateTime.MinValue)
                            {
                                loCell = oWsSheet.Cells[rowData, colData + 1];
                                loCell.Style.Font.Size = 9;
                                loCell.Style.Font.Bold = true;
                                loCell.Value = string.Format(GlosarioToolsUi.UiBr_FechaDesde, mioPir.ioFltFecha.ivdtmDesde.ToString("d"), mioPir.ioFltFecha.ivdtmDesde.ToString("t"));
                                rowData++;
                            }
                            if (mioPir.ioFltFecha.ivdtmHasta != DateTime.MaxValue)
                            {
                                loCell = oWsSheet.Cells[rowData, colData + 1];
                                loCell.Style.Font.Size = 9;
                                loCell.Style.Font.Bold = true;
                                loCell.Value = string.Format(GlosarioToolsUi.UiBr_FechaHasta, mioPir.ioFltFecha.ivdtmHasta.ToString("d"), mioPir.ioFltFecha.ivdtmHasta.ToString("t"));
                                rowData++;
                            }
                        }
                        foreach (IFlt lioFlt in mioPir.coFlts)
                        {
                            if (mioPir.ioFltFecha != null)
                            {
                                // The date filter is skipped by matching ivcod, whereas the
                                // PowerPoint export compares references.
                                if (mioPir.ioFltFecha.ivcod == lioFlt.ivcod)
                                {
                                    continue;
                                }
                            }
                            loCell = oWsSheet.Cells[rowData, colData + 1];
                            loCell.Style.Font.Size = 9;
                            loCell.Style.Font.Bold = true;
                            loCell.Value = lioFlt.ToString();
                            rowData++;
                        }
                    }
                }

                if (mioPir.coFltsAdicionales != null)
                {
                    if (mioPir.coFltsAdicionales.Count > 0)
                    {
                        rowData++;
                        loCell = oWsSheet.Cells[rowData, colData];
                        loCell.Style.Font.Size = 9;
                        loCell.Value = GlosarioToolsUi.UiBr_FiltrosAdicionales;
                        foreach (IFlt lioFlt in mioPir.coFltsAdicionales)
                        {
                            // Additional filters that are not loaded still take a row, left blank
                            // in column B, so the rows stay aligned with the list.
                            if (lioFlt.ivblnCargado)
                            {
                                loCell = oWsSheet.Cells[rowData, colData + 1];
                                loCell.Style.Font.Size = 9;
                                loCell.Style.Font.Bold = true;
                                loCell.Value = lioFlt.ToString();
                            }
                            rowData++;
                        }
                    }

                }
                // Leaves one empty row before the picture.
                rowData++;

                if (vcvcodInfoAEnviar.Contains("Graf"))
                {
                    // The chart file is produced at 800 by 800 and placed starting at the current
                    // row.
                    double loiPicHsize = 800;
                    double loiPicVsize = 800;

                    string lpathpic = mioPir.ivstrEMFDeCyladorDV(loiPicHsize, loiPicVsize);


                    OfficeOpenXml.Drawing.ExcelPicture loicPic = oWsSheet.Drawings.AddPicture("Graf", System.Drawing.Image.FromFile(lpathpic));
                    loicPic.SetPosition(rowData, 0, colData, 0);
                }


                FileInfo excelFile = new FileInfo(excelFilePath);
                oExcel.SaveAs(excelFile);
            }
            System.Diagnostics.Process.Start(excelFilePath);
        }


        /// <summary>
        /// Offers every available additional filter whose ivcod is not already in
        /// coFltsAdicionales, so the same filter cannot be added twice. The chosen code string is
        /// then used as the key into coFltsAdicionalesDisponibles.
        /// </summary>
        private void miccmdAddFlt_Click(object sender, RoutedEventArgs e)
        {
            Pir loiPir = this.DataContext as Pir;
            List<IVSelItem> loFltsDisponibles = new List<IVSelItem>();
            foreach (IFlt loioFlt in loiPir.coFltsAdicionalesDisponibles)
            {
                if (loiPir.coFltsAdicionales.Count(x => x.ivcod == loioFlt.ivcod) == 0)
                {
                    loFltsDisponibles.Add(new VTexto(loioFlt.ivcod, loioFlt.ivnom));
                }
            }
            gifSelectorLista fgotargo = new gifSelectorLista(loFltsDisponibles);
            if (fgotargo.ShowDialog().Value)
            {
                loiPir.coFltsAdicionales.Add(loiPir.coFltsAdicionalesDisponibles[(fgotargo.ioVSelItemSeleccionado as VTexto).iocod.ToString()]);
            }
        }

        /// <summary>
        /// With no filter selected in the list nothing changes. Otherwise the filter is removed
        /// from the DataContext model and the chart is re-prepared and laid out again.
        /// </summary>
        private void miccmdRemoveFlt_Click(object sender, RoutedEventArgs e)
        {
            IFlt loioFlt = miclstFlts.SelectedItem as IFlt;
            if (loioFlt == null) return;

            (this.DataContext as Pir).coFltsAdicionales.Remove(loioFlt);
            mioPir.Preparar();
            InvalidateMeasure();
            InvalidateVisual();
            InvalidateArrange();
        }
        /// <summary>
        /// Lists every level in coTIAperturasPosiblesPorNivel and adds a new PirNivel built from
        /// the chosen code. It does not check whether that code is already in coPirNivels.
        /// </summary>
        private void miccmdAddNivel_Click(object sender, RoutedEventArgs e)
        {
            Pir loiPir = this.DataContext as Pir;
            List<IVSelItem> lioTernaDisponibles = new List<IVSelItem>();
            foreach (TernaInfo loTernaInfo in loiPir.coTIAperturasPosiblesPorNivel)
            {
                lioTernaDisponibles.Add(new VTexto(loTernaInfo.ivcod, loTernaInfo.ivnom));
            }
            gifSelectorLista fgotargo = new gifSelectorLista(lioTernaDisponibles);
            if (fgotargo.ShowDialog().Value)
            {
                loiPir.coPirNivels.Add(new PirNivel((fgotargo.ioVSelItemSeleccionado as VTexto).iocod.ToString()));
            }

        }
        private void miccmdRemoveNivel_Click(object sender, RoutedEventArgs e)
        {
            // At least one level always stays: the last one cannot be removed.
            if ((this.DataContext as Pir).coPirNivels.Count == 1)
            {
                return;
            }
            PirNivel loioPirNivel = miclstAperturas.SelectedItem as PirNivel;
            if (loioPirNivel == null) return;

            (this.DataContext as Pir).coPirNivels.Remove(loioPirNivel);

        }

        /// <summary>
        /// Rebuilds the chart data through Preparar and then redoes arrange, measure and render.
        /// </summary>
        private void miccmdRefrescar_Click(object sender, RoutedEventArgs e)
        {
            mioPir.Preparar();
            this.InvalidateArrange();
            this.InvalidateMeasure();
            this.InvalidateVisual();
        }

        /// <summary>
        /// Switches the computed indicator to the code of the tree item just selected. The selected
        /// item must be a TernaInfoJerarquica, and no Preparar call is made before invalidating.
        /// </summary>
        private void mictvw_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            mioPir.ivcodIndicadorCalculado = (mictvw.SelectedItem as TernaInfoJerarquica).ivcod;
            InvalidateArrange();
            InvalidateMeasure();
            InvalidateVisual();
        }
    }
}
