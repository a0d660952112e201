/*
 * Hosts an XY chart in a window whose side panes can be pinned into the layout or shown as hover
 * overlays, and exports the chart to PDF, PowerPoint or Excel. The constructor wraps the XY model
 * in a WpfXY view, makes the model the DataContext and builds one ColumnDefinition per pair of
 * panes. The pin, tab and mouse-enter handlers move those definitions between grids and switch
 * overlay visibility. A pane counts as docked when its tab button in micpnlTabD is collapsed, and
 * every handler reads that state from the tab strip. The output button asks for a format and the
 * parts to include, then one of three emitters builds output from the model's title, subtitle,
 * filters, chart image and point groups; group add, remove and refresh edit the model's group list
 * and call Preparar.
 */
#region "using"
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.IO;
using System.Diagnostics;
using DR = Siberix.Report;
using RG = System.Globalization;


using Selriro.MileVex;
using Selriro.ZalsaVik;
using Selriro.MileVex.UiBr;
using Selriro.MileVex.UiBrDc;
using Selriro.ZalsaVik.Graphics.Shapes;
using Selriro.ZalsaVik.Rpt;
using Selriro.ZalsaVik.Resources;
using Selriro.ZalsaVik.Wpf.Forms;
using Selriro.ZalsaVik.Graphics.Charting;

using PPoint = Microsoft.Office.Interop.PowerPoint;
using oExcel = OfficeOpenXml;
using oStyle = OfficeOpenXml.Style;
using oDrawing = OfficeOpenXml.Drawing;

using System.Windows.Ink;
using System.Windows.Media;

#endregion

namespace Selriro.ZalsaVik.Graphics.Charting
{
    public partial class gifXY : Window
    {
        /// <summary>
        /// Chart model shown and exported by this window; it is set once in the constructor and is
        /// also the window's DataContext.
        /// </summary>
        private XY mioXY = null;

        /// <summary>
        /// Column definitions keyed "NN_MM" (pane number, then host number, two digits each), where
        /// host 00 is micgrdLayer00 and any other host MM is pane MM's grid. Each pairing has its
        /// own instance because a WPF ColumnDefinition can belong to only one grid at a time.
        /// </summary>
        Dictionary<String, ColumnDefinition> mcoColDefs = new Dictionary<string, ColumnDefinition>();

        public gifXY(XY vioP)
        {
            InitializeComponent();
            mioXY = vioP;
            // The rendered chart sits in row 0, column 0 of the base layer. Docking later appends
            // columns to that grid, so the chart keeps the first column.
            WpfXY lioWpfXY = new WpfXY(mioXY);
            micgrdLayer00.Children.Add(lioWpfXY);
            lioWpfXY.SetValue(Grid.RowProperty, 0);
            lioWpfXY.SetValue(Grid.ColumnProperty, 0);
            // Bindings and the group add and remove handlers reach the model through this
            // DataContext.
            this.DataContext = mioXY;

            // Builds N(N+1)/2 definitions for N tab buttons, since pane lic gets one for each
            // lower number from 0 to lic-1. With 3 panes the keys are 01_00, 02_00, 02_01, 03_00,
            // 03_01 and 03_02.
            for (int lic = 1; lic <= micpnlTabD.Children.Count; lic++) {
                for (int lic1 = 0; lic1 < lic; lic1++) {
                    ColumnDefinition lioC = new ColumnDefinition();
                    // All definitions of one pane share the size group "columnNN", so inside a
                    // shared-size scope that pane's column has the same width in every grid it is
                    // docked into.
                    lioC.SharedSizeGroup = "column" + lic.ToString("00");
                    mcoColDefs.Add(lic.ToString("00") + "_" + lic1.ToString("00"), lioC);
                }
            }
        }

        /// <summary>
        /// Toggles a pane between docked and overlay. The pane number comes from the button's name
        /// and the current state from the matching tab button.
        /// </summary>
        private void miccmdPanelPin_Click(object sender, RoutedEventArgs e)
        {
            Button licmd = sender as Button;
            // Characters 14 and 15 of the button name must be the 1-based two-digit pane number.
            // For example, 02 there selects pane 2 and tab child index 1.
            Int16 licPaneNro = Convert.ToInt16(licmd.Name.Substring(14, 2));
            Button licmdEnTabD = micpnlTabD.Children[licPaneNro - 1] as Button;

            // A collapsed tab means the pane is already docked, so this click undocks it.
            if (licmdEnTabD.Visibility == Visibility.Collapsed)
            {
                UnDockPane(licPaneNro, licmdEnTabD, licmd.Content as Image);
            }
            else
            {
                DockPane(licPaneNro, licmdEnTabD, licmd.Content as Image);
            }
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="vivnroPane"></param>
        /// <param name="viccmdEnTabD"></param>
        private void DockPane( Int16 vivnroPane, Button viccmdEnTabD, Image vicimgPin )
        {
            // Docking hides the pane's tab, which is the state the other handlers check. The base
            // grid then gets column NN_00, so the chart area makes room for the pane.
            viccmdEnTabD.Visibility = Visibility.Collapsed;
            vicimgPin.Source = new System.Windows.Media.Imaging.BitmapImage(
                new Uri(@"pack://application:,,,/FenteTro;component/Resources/pin.gif"));
            this.micgrdLayer00.ColumnDefinitions.Add(mcoColDefs[vivnroPane.ToString("00") + "_00"]);


            // Each lower-numbered pane that is already docked receives this pane's column, keyed
            // with the higher number first, so that grid widens by this pane's shared width.
            for (Int16 lii = 1; lii < vivnroPane; lii++)
            {
                if (lii == vivnroPane)
                {
                    continue;
                }
                if (micpnlTabD.Children[lii - 1].Visibility == Visibility.Collapsed)
                {
                    //el Pane->(por el numero vivnroPane), se agrega al del Nº lii
                    Grid lioGrd = (Grid)this.FindName("micgrdLayer" + lii.ToString("00"));
                    lioGrd.ColumnDefinitions.Add(mcoColDefs[vivnroPane.ToString("00") + "_" + lii.ToString("00")]);
                }
            }
            // In the other direction, this pane's grid receives one column per higher-numbered
            // docked pane. Together the two loops keep key a_b (a > b) in grid b while both panes
            // are docked. Example: with panes 1 and 3 docked, docking 2 adds 02_00 to the base
            // grid, 02_01 to grid 01 and 03_02 to grid 02.
            Grid lioGrd2 = (Grid)this.FindName("micgrdLayer" + vivnroPane.ToString("00"));
            for (Int16 lii = (Int16)(vivnroPane + 1); lii <= micpnlTabD.Children.Count; lii++)
            {
                //El pane lii se agrega el pane vivnroPane ( El del ComandButton )
                if (micpnlTabD.Children[lii - 1].Visibility == Visibility.Collapsed)
                {
                    lioGrd2.ColumnDefinitions.Add(mcoColDefs[lii.ToString("00") + "_" + vivnroPane.ToString("00")]);
                }
            }
        }//DockPane
        /// <summary>
        /// 
        /// </summary>
        /// <param name="vivnroPane"></param>
        /// <param name="viccmdEnTabD"></param>
        private void UnDockPane(Int16 vivnroPane, Button viccmdEnTabD, Image vicimgPin)
        {
            // Undocking shows the tab again and takes column NN_00 back from the base grid, so the
            // chart regains that width.
            viccmdEnTabD.Visibility = Visibility.Visible;
            vicimgPin.Source = new System.Windows.Media.Imaging.BitmapImage(
                new Uri("pack://application:,,,/FenteTro;component/Resources/pinHorizontal.gif"));
            this.micgrdLayer00.ColumnDefinitions.Remove(mcoColDefs[vivnroPane.ToString("00") + "_00"]);


            // Removes this pane's column from every lower grid, and every higher pane's column
            // from this grid, without checking docked state. ColumnDefinitionCollection.Remove
            // returns false for a definition it does not hold, so pairings that were never added
            // are passed over.
            for (Int16 lii = 1; lii < vivnroPane; lii++)
            {
                //Quita el pane vivnroPane del pane lii
                Grid lioGrd = (Grid)this.FindName("micgrdLayer" + lii.ToString("00"));
                lioGrd.ColumnDefinitions.Remove(mcoColDefs[vivnroPane.ToString("00") + "_" + lii.ToString("00")]);
            }
            Grid lioGrd2 = (Grid)this.FindName("micgrdLayer" + vivnroPane.ToString("00"));
            for (Int16 lii = (Int16)(vivnroPane + 1); lii <= micpnlTabD.Children.Count; lii++)
            {
                //El pane lii se saca el pane vivnroPane ( El del ComandButton )
                lioGrd2.ColumnDefinitions.Remove(mcoColDefs[lii.ToString("00") + "_" + vivnroPane.ToString("00")]);
            }

        }

        /// <summary>
        /// Hovering a tab opens its pane as an overlay: the pane's grid is shown with Z-index 1,
        /// above the others.
        /// </summary>
        private void miccmdTabD_MouseEnter(object sender, MouseEventArgs e)
        {
            Button licmdTabD = sender as Button;
            // Characters 11 and 12 of the tab button name give the pane number.
            Int16 licPaneNro = Convert.ToInt16(licmdTabD.Name.Substring(11, 2));
            Grid lioGrdPadre = (Grid)this.FindName("micgrdLayer" + licPaneNro.ToString("00"));
            lioGrdPadre.Visibility = Visibility.Visible;
            Panel.SetZIndex(lioGrdPadre, 1);

            // Every other pane drops to Z-index 0. Only undocked panes (tab visible) are
            // collapsed, so docked panes stay in the layout.
            for (Int16 lii = 1; lii <= this.micpnlTabD.Children.Count; lii++)
            {
                if (lii == licPaneNro)
                {
                    continue;
                }
                Grid lioGrdChild = (Grid)this.FindName("micgrdLayer" + lii.ToString("00"));
                Panel.SetZIndex(lioGrdChild, 0);
                if (micpnlTabD.Children[lii - 1].Visibility == Visibility.Visible)
                {
                    lioGrdChild.Visibility = Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Entering the chart area closes open overlays unless the pointer still lies over an
        /// overlay's right-hand part.
        /// </summary>
        private void micgrdLayer00_MouseEnter(object sender, MouseEventArgs e)
        {
            for (Int16 lii = 1; lii <= this.micpnlTabD.Children.Count; lii++)
            {
                if (micpnlTabD.Children[lii - 1].Visibility == Visibility.Visible)
                {
                    Grid lioGrdChild = (Grid)this.FindName("micgrdLayer" + lii.ToString("00"));
                    if (lioGrdChild.Visibility != Visibility.Collapsed)
                    {
                        // Pointer X is measured relative to the overlay, which collapses when X is
                        // left of ActualWidth minus its second column's width. E.g. a 300-wide
                        // overlay whose column 1 is 220 wide closes for X below 80. The grid needs
                        // at least two column definitions here.
                        if (Mouse.GetPosition(lioGrdChild).X < (lioGrdChild.ActualWidth - lioGrdChild.ColumnDefinitions[1].ActualWidth)){
                            lioGrdChild.Visibility = Visibility.Collapsed;
                        }
                    }
                }
            }
        }

        private void micgrdPanel_MouseEnter(object sender, MouseEventArgs e)
        {
            Grid lioGrd = sender as Grid;
            // Entering a pane's grid closes the other undocked overlays and leaves this one and
            // all docked panes alone. The pane number is read from characters 11–12 of the grid
            // name, as in micgrdLayerNN.
            Int16 licPaneNro = Convert.ToInt16(lioGrd.Name.Substring(11, 2));
            for (Int16 lii = 1; lii <= this.micpnlTabD.Children.Count; lii++)
            {
                if (lii == licPaneNro)
                {
                    continue;
                }
                if (micpnlTabD.Children[lii - 1].Visibility == Visibility.Visible)
                {
                    Grid lioGrdChild = (Grid)this.FindName("micgrdLayer" + lii.ToString("00"));
                    lioGrdChild.Visibility = Visibility.Collapsed;
                }
            }
        }

        private void miccmdSalir_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        private void miccmdOut_Click(object sender, RoutedEventArgs e)
        {
            // Offers PDF, PowerPoint and Excel. The one selectable part has code "Graf", which the
            // PDF and Excel emitters test to decide whether to include the chart.
            List<eTipoSalidaRpt> lioltSalidaInfo = new List<eTipoSalidaRpt>();
            lioltSalidaInfo.Add(eTipoSalidaRpt.PDF);
            lioltSalidaInfo.Add(eTipoSalidaRpt.PowerPoint);
            lioltSalidaInfo.Add(eTipoSalidaRpt.Excel);
            VTextos lioOpciones = new VTextos();
            lioOpciones.Add("Graf", FenteTro.gifXY);
            VTextos lioTextosAdicionales = new VTextos();
            Dictionary<eTipoSalidaRpt, List<IVSelItem>> lioAdicionalesPorSalida = new Dictionary<eTipoSalidaRpt, List<IVSelItem>>();
            Dictionary<eTipoSalidaRpt, List<IVSelItem>> lioOpcionesAActivarPorSalida = new Dictionary<eTipoSalidaRpt, List<IVSelItem>>(); //ternas inicialmente seleccionada
            
            List<IVSelItem> lioOpcionesAActivarPorSalidaPdf = new List<IVSelItem>(); lioOpcionesAActivarPorSalidaPdf.Add(lioOpciones[0]);
            List<IVSelItem> lioAditosPdf = new List<IVSelItem>();
            lioAdicionalesPorSalida.Add(eTipoSalidaRpt.PowerPoint, lioOpcionesAActivarPorSalidaPdf);
            lioOpcionesAActivarPorSalida.Add(eTipoSalidaRpt.PowerPoint, lioAditosPdf);


            gifGrafOut lioOpcs = new gifGrafOut(lioltSalidaInfo.ToArray(), lioOpciones, lioTextosAdicionales, lioOpciones.Cast<IVSelItem>().ToList(), lioTextosAdicionales.Cast<IVSelItem>().ToList(), lioAdicionalesPorSalida, lioOpcionesAActivarPorSalida);
            // Cancelling the dialog ends the handler with no output.
            if (lioOpcs.ShowDialog().Value == false) return;

            // Any exception from the emitters is shown in a message box as ex.ToString(), which
            // includes type, message and stack trace, and does not propagate.
            try
            {
                switch (lioOpcs.ieTipoSalidaRpt)
                {
                    case eTipoSalidaRpt.PDF: EmitirPdf(lioOpcs.cvcodSeleccionados); break;
                    // PowerPoint takes no selection and always exports the chart.
                    case eTipoSalidaRpt.PowerPoint: EmitirPPT(); break;
                    case eTipoSalidaRpt.Excel: EmitirExcel(lioOpcs.cvcodSeleccionados); break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                CyladorMessageBox.Show(ex.ToString());
            }

        }//BTN SalidaInfo

        void EmitirPPT()
        {
            // Drives a visible PowerPoint instance through COM: a new presentation with one blank
            // slide, then title, chart picture, a footer with requester and date, and a filter
            // box.
            PPoint.Application lioPptApp = new PPoint.ApplicationClass();
            lioPptApp.Visible = Microsoft.Office.Core.MsoTriState.msoTrue;

            PPoint.Presentations lioPPTs = lioPptApp.Presentations;
            PPoint._Presentation lioPPT = lioPPTs.Add(Microsoft.Office.Core.MsoTriState.msoTrue);

            PPoint.Slides lioDss = lioPPT.Slides;


            PPoint._Slide lioDs = lioDss.Add(1, PPoint.PpSlideLayout.ppLayoutBlank);

            // The chart is drawn to an EMF file at 80% of the slide size; e.g. a 720 by 540 slide
            // asks for 576 by 432.
            double licanAnchoConMargenes = lioPPT.PageSetup.SlideWidth * 0.8;
            double licanAltoConMargenes = lioPPT.PageSetup.SlideHeight * 0.8;
            String lirstrEMF = mioXY.ivstrEMFDeCyladorDV(licanAnchoConMargenes, licanAltoConMargenes);


            PPoint.TextRange lioTR;
            // The title box spans the full slide width at the top and is 48 high. A subtitle, when
            // present, goes just below at 50.
            lioTR = lioDs.Shapes.AddTextbox(Microsoft.Office.Core.MsoTextOrientation.msoTextOrientationHorizontal, 0, 0, lioPPT.PageSetup.SlideWidth, 48).TextFrame.TextRange;
            lioTR.Text = mioXY.ivstrTitulo;
            lioTR.Font.Name = "Segoe UI";
            lioTR.Font.Size = 32;
            if (string.IsNullOrEmpty(mioXY.ivstrSubTitulo) == false)
            {
                lioTR = lioDs.Shapes.AddTextbox(Microsoft.Office.Core.MsoTextOrientation.msoTextOrientationHorizontal, 0, 50, lioPPT.PageSetup.SlideWidth, 48).TextFrame.TextRange;
                lioTR.Text = mioXY.ivstrSubTitulo;
                lioTR.Font.Name = "Segoe UI";
                lioTR.Font.Size = 16;
            }

            // The picture is inserted at the 80% size. ScaleHeight and ScaleWidth with factor 1
            // relative to the original then reset it to the EMF's own size before centring.
            PPoint.Shape lioGrafShape = lioDs.Shapes.AddPicture(lirstrEMF, Microsoft.Office.Core.MsoTriState.msoFalse, Microsoft.Office.Core.MsoTriState.msoTrue, 0, 0, (float)licanAnchoConMargenes, (float)licanAltoConMargenes);
            System.Threading.Thread.Sleep(100);  //Si no espero la imagen en algunas maquinas no la ajusta
            lioGrafShape.ScaleHeight(1, Microsoft.Office.Core.MsoTriState.msoTrue, Microsoft.Office.Core.MsoScaleFrom.msoScaleFromTopLeft);
            lioGrafShape.ScaleWidth(1, Microsoft.Office.Core.MsoTriState.msoTrue, Microsoft.Office.Core.MsoScaleFrom.msoScaleFromTopLeft);
            // Centring uses that final size: Top = SlideHeight/2 − Height/2, and likewise for
            // Left.
            lioGrafShape.Top = (lioPPT.PageSetup.SlideHeight / 2) - (lioGrafShape.Height / 2);
            lioGrafShape.Left = (lioPPT.PageSetup.SlideWidth / 2) - (lioGrafShape.Width / 2);
            System.Threading.Thread.Sleep(100);
            
            // Requester and date go in a box at the bottom left, one third of the slide wide, 34
            // points above the bottom edge.
            PPoint.Shape lioTitulosDescripcion = lioDs.Shapes.AddTextbox(Microsoft.Office.Core.MsoTextOrientation.msoTextOrientationHorizontal, 0, lioPPT.PageSetup.SlideHeight - 10 - 24, lioPPT.PageSetup.SlideWidth / 3, 100);
            System.Threading.Thread.Sleep(100);

            lioTR = lioTitulosDescripcion.TextFrame.TextRange; lioTR.IndentLevel = 1;
            StringBuilder lioSbTitulosDescripcion = new StringBuilder();
            // Throws NullReferenceException if the current principal is not an ICyladorPrincipal;
            // the Excel export checks for this, but this path does not.
            lioSbTitulosDescripcion.AppendFormat("{0}: {1}{2}", GlosarioToolsUi.UiBr_xls_SolicitadoPor, (System.Threading.Thread.CurrentPrincipal as ICyladorPrincipal).ivnomUsua, Environment.NewLine);
            lioSbTitulosDescripcion.AppendFormat("{0}: {1}{2}", GlosarioToolsUi.UiBr_xls_FechaEmision, DateTime.Now.ToString(), Environment.NewLine);
            lioTR.Text = lioSbTitulosDescripcion.ToString();

            lioTR.Font.Name = "Segoe UI";
            lioTR.Font.Size = 10;
            System.Threading.Thread.Sleep(100);

            //INCLUIR INFORMACION DE FILTROS
            List<IFlt> lioFilts = new List<IFlt>();
            // Filters are copied into a list so their count can position the box.
            if (mioXY.coFlts != null)
            {
                foreach (var d in mioXY.coFlts)
                {
                    lioFilts.Add(d);
                }
            }
            if (lioFilts.Count > 0)
            {
                // The filter box takes the right two thirds, right-aligned, and its top rises 12
                // points per filter. E.g. 3 filters on a 540-high slide put it at 540 − 10 − 36 =
                // 494.
                lioTitulosDescripcion = lioDs.Shapes.AddTextbox(Microsoft.Office.Core.MsoTextOrientation.msoTextOrientationHorizontal,
                                            lioPPT.PageSetup.SlideWidth / 3, lioPPT.PageSetup.SlideHeight - 10 - (12 * lioFilts.Count),
                                            lioPPT.PageSetup.SlideWidth * 2 / 3, 100);
                System.Threading.Thread.Sleep(100);
                lioTR = lioTitulosDescripcion.TextFrame.TextRange;
                
                lioTR.ParagraphFormat.Alignment = PPoint.PpParagraphAlignment.ppAlignRight;
                lioSbTitulosDescripcion = new StringBuilder();
                // Date bounds are written only when they differ from DateTime.MinValue and
                // DateTime.MaxValue, which stand for an open end.
                if (mioXY.ioFltFecha != null)
                {
                    if (mioXY.ioFltFecha.ivdtmDesde != DateTime.MinValue)
                    {
                        lioSbTitulosDescripcion.AppendFormat(GlosarioToolsUi.UiBr_FechaDesde, mioXY.ioFltFecha.ivdtmDesde.ToString("d"), mioXY.ioFltFecha.ivdtmDesde.ToString("t"));
                        lioSbTitulosDescripcion.AppendLine();
                    }
                    if (mioXY.ioFltFecha.ivdtmHasta != DateTime.MaxValue)
                    {
                        lioSbTitulosDescripcion.AppendFormat(GlosarioToolsUi.UiBr_FechaHasta, mioXY.ioFltFecha.ivdtmHasta.ToString("d"), mioXY.ioFltFecha.ivdtmHasta.ToString("t"));
                        lioSbTitulosDescripcion.AppendLine();
                    }
                }
                foreach (IFlt d in lioFilts)
                {
                    // The date filter was already written above, so it is skipped here by
                    // reference. Every other filter is listed through its ToString.
                    if (d == mioXY.ioFltFecha) continue;
                    lioSbTitulosDescripcion.AppendFormat("{0}{1}", d.ToString(), Environment.NewLine);
                }

                lioTR.Text = lioSbTitulosDescripcion.ToString();
                lioTR.Font.Name = "Segoe UI";
                lioTR.Font.Size = 10;
                System.Threading.Thread.Sleep(100);

            }

        }//PPt


        void EmitirPdf(List<String> vcvcodInfoAEnviar)
        {
            // Builds a report with RptHelper: title, subtitle and filters, then optionally the
            // chart and a legend per point group. It publishes to a temporary PDF and opens it
            // through the shell.
            RptHelper lioPdf = new RptHelper("CHART.003");
            // Three bookmark levels are declared before any content is added.
            lioPdf.irrpt.Bookmarks.AddLevel(true);
            lioPdf.irrpt.Bookmarks.AddLevel(false);
            lioPdf.irrpt.Bookmarks.AddLevel(false);

            lioPdf.AddTitulo(mioXY.ivstrTitulo);
            if (string.IsNullOrEmpty(mioXY.ivstrSubTitulo) == false) lioPdf.AddSubTitulo(mioXY.ivstrSubTitulo);

            //Filtros
            lioPdf.PdfAgregarFiltros(mioXY.coFlts, mioXY.ioFltFecha);

            if (vcvcodInfoAEnviar.Contains("Graf"))
            {
                DR.ICanvas lioCanvas = lioPdf.irsctActual.AddCanvas();
                lioCanvas.Paddings.All = 5;
                
                // Canvas width is the page width minus the left and right page spacings and canvas
                // spacings; height is fixed at 500. The render rectangle is inset by the 5-point
                // padding on each side, so a 515-wide canvas gives a 505 by 490 area.
                var lifSiz = lioPdf.irsctActual.PageSize.Width - lioPdf.irsctActual.PageSpacings.Left - lioPdf.irsctActual.PageSpacings.Right - lioCanvas.Spacings.Left - lioCanvas.Spacings.Right;
                var lifSizHRes = 500f;

                lioCanvas.Width = new DR.FixedWidth(lifSiz);
                lioCanvas.Height = new DR.FixedHeight(lifSizHRes);

                mioXY.Render(lioCanvas, new Rect(lioCanvas.Paddings.Left, lioCanvas.Paddings.Top,
                                           lifSiz - lioCanvas.Paddings.Left - lioCanvas.Paddings.Right,
                                           lifSizHRes - lioCanvas.Paddings.Top - lioCanvas.Paddings.Bottom));
            }
            // All group legends go into one bordered flow with the table-header background.
            if (mioXY.coXYDataGrups.Count > 0)
            {
                //Grupo


                DR.Flow.IFlow lioFlwGrupoCab = lioPdf.irsctActual.AddFlow();
                lioFlwGrupoCab.Borders = new DR.Borders(RptHelper.irpenBorderTabla, 5);
                lioFlwGrupoCab.Spacings.Vertical = 5;
                lioFlwGrupoCab.Paddings.All = 5;
                lioFlwGrupoCab.Background = new DR.Background(RptHelper.irclrBgTblHeader);
                lioFlwGrupoCab.Alignment.Horizontal = DR.Alignment.Left;

                DR.Text.Style lioStyleGrupoH1 = new DR.Text.Style(
                    new Siberix.Graphics.Font("Segoe UI", 12, Siberix.Graphics.FontStyle.Bold),
                    RptHelper.irbshTxtTitulos
                    );
                DR.Text.Style lioStyleGrupoH2 = new DR.Text.Style(
                    new Siberix.Graphics.Font("Segoe UI", 10),
                    RptHelper.irbshTxtTitulos
                    );

                foreach (XYDataGrup lioGrupo in mioXY.coXYDataGrups)
                {

                    DR.Text.IText lioText_re;

                    lioText_re = lioFlwGrupoCab.AddText();
                    lioText_re.Style = lioStyleGrupoH2;
                    // Each group writes its name in the bold 12 style and its styler name on the
                    // next line, followed by one line per active condition.
                    lioText_re.AddContent(lioGrupo.ivnom, lioStyleGrupoH1); lioText_re.AddLineBreak();
                    lioText_re.AddContent(VeTipoPuntoStylers.coVeTipoPuntoStylers[lioGrupo.ieTipoPuntoStyler].ivnom); lioText_re.AddLineBreak();



                    foreach (var lioCondicion in lioGrupo.coXYDataGrupValues)
                    {
                        if (lioCondicion.ivblnActivo)
                        {
                            // The marker depends on what the group varies: a Wingdings glyph in
                            // the condition's colour for colour stylers, the numeric value in
                            // Courier for size stylers, or the point-type image. Inactive
                            // conditions are left out entirely.
                            switch (lioGrupo.ieTipoPuntoStyler)
                            {
                                case eTipoPuntoStyler.ClrInteriorPunto:
                                case eTipoPuntoStyler.ClrBordePunto:
                                    DR.Text.Style lioStyleWingDing = new DR.Text.Style(new Siberix.Graphics.Font("Wingdings", 12), new Siberix.Graphics.SolidColorBrush(new Siberix.Graphics.Color(CyladorShape.GetGDIColorDeWpfColor(lioCondicion.ioClr))));
                                    lioText_re.AddContent("S", lioStyleWingDing);
                                    break;
                                case eTipoPuntoStyler.GrosorBordePunto:
                                case eTipoPuntoStyler.AnchoTotalPunto:
                                    DR.Text.Style lioStyleCourier = new DR.Text.Style(new Siberix.Graphics.Font("Courier", 12), Siberix.Graphics.Brushes.Black);
                                    lioText_re.AddContent((lioCondicion.ivval).ToString(), lioStyleCourier);
                                    break;
                                case eTipoPuntoStyler.TipoDrPoint:
                                    Siberix.Graphics.Image lioImg = new Siberix.Graphics.Image(VeTipoDrPoints.coVeTipoDrPoints[lioCondicion.ieTipoDrPoint].ioimg);
                                    lioText_re.AddContent(lioImg);
                                    break;
                                default:
                                    break;
                            }
                            lioText_re.AddContent(" " + lioCondicion.ivnom);
                            lioText_re.AddLineBreak();
                        }
                    }

                }
            }
            // The path from TmpFileMgr gets .pdf appended. Process.Start on that path opens it in
            // the program registered for PDF.
            String livstrTmp3 = TmpFileMgr.GetTmpFile() + ".pdf";
            Siberix.Report.FileFormat lieSalida = Siberix.Report.FileFormat.Pdf;
            lioPdf.irrpt.Publish(livstrTmp3, lieSalida);
            System.Diagnostics.Process.Start(livstrTmp3);

        }

        void EmitirExcel(List<String> vcvcodInfoAEnviar)
        {
            // GetTempFileName creates an empty file. The workbook is saved under that name plus
            // .xlsx, which is a separate path.
            string lirstr = System.IO.Path.GetTempFileName() + ".xlsx";


            // lin and lic are 1-based row and column cursors. The two licPagime values record
            // where the legend block starts.
            int lin = 1;
            int lic = 1;
            int licPagimeAltaGrafico = 0;
            int licPagimeAnchoGrafico = 0;

            using (oExcel.ExcelPackage packet = new oExcel.ExcelPackage())
            {
                oExcel.ExcelWorksheet worksheet = packet.Workbook.Worksheets.Add("SPAC");
                worksheet.Cells.Style.Font.Name = "Segoe UI";
                // Column A is widened to 30 for the labels.
                oExcel.ExcelColumn lioExC = worksheet.Column(lic);
                lioExC.Width = 30;
                oExcel.ExcelRange cell = worksheet.Cells[lin, lic];
                cell.Style.Font.Size = 24;
                cell.Style.Font.Bold = true;
                cell.Value = mioXY.ivstrTitulo; lin++;
                if (string.IsNullOrEmpty(mioXY.ivstrSubTitulo) == false)
                {
                    cell = worksheet.Cells[lin, lic];
                    cell.Style.Font.Size = 16;
                    cell.Style.Font.Bold = true;
                    cell.Value = mioXY.ivstrSubTitulo; lin++;
                }
                // The requester row is written only when the current principal is an
                // ICyladorPrincipal; otherwise the date row moves up one.
                if (Thread.CurrentPrincipal as ICyladorPrincipal != null)
                {
                    cell = worksheet.Cells[lin, lic];
                    cell.Style.Font.Size = 9;
                    cell.Value = GlosarioToolsUi.UiBr_xls_SolicitadoPor;
                    cell = worksheet.Cells[lin, lic + 1];
                    cell.Style.Font.Size = 10;
                    cell.Style.Font.Bold = true;
                    cell.Value = (Thread.CurrentPrincipal as ICyladorPrincipal).ivnomUsua; lin++;
                }
                cell = worksheet.Cells[lin, lic];
                cell.Style.Font.Size = 9;
                cell.Value = GlosarioToolsUi.UiBr_xls_FechaEmision;
                cell = worksheet.Cells[lin, lic + 1];
                cell.Style.Font.Size = 10;
                cell.Style.Font.Bold = true;
                cell.Value = DateTime.Now.ToString();
                cell.Style.HorizontalAlignment = oStyle.ExcelHorizontalAlignment.Left;
                // Filter values stack in column B, one per row, starting on the same row as the
                // label in column A.
                if (mioXY.coFlts != null)
                {
                    if (mioXY.coFlts.Count > 0)
                    {
                        lin++;
                        cell = worksheet.Cells[lin, lic];
                        cell.Style.Font.Size = 9;
                        cell.Value = GlosarioToolsUi.UiBr_xls_Filtros;
                        if (mioXY.ioFltFecha != null)
                        {
                            if (mioXY.ioFltFecha.ivdtmDesde != DateTime.MinValue)
                            {
                                cell = worksheet.Cells[lin, lic + 1];
                                cell.Style.Font.Size = 9;
                                cell.Style.Font.Bold = true;
                                cell.Value = String.Format(GlosarioToolsUi.UiBr_FechaDesde, mioXY.ioFltFecha.ivdtmDesde.ToString("d"), mioXY.ioFltFecha.ivdtmDesde.ToString("t"));
                                lin++;
                            }
                            if (mioXY.ioFltFecha.ivdtmHasta != DateTime.MaxValue)
                            {
                                cell = worksheet.Cells[lin, lic + 1];
                                cell.Style.Font.Size = 9;
                                cell.Style.Font.Bold = true;
                                cell.Value = String.Format(GlosarioToolsUi.UiBr_FechaHasta, mioXY.ioFltFecha.ivdtmHasta.ToString("d"), mioXY.ioFltFecha.ivdtmHasta.ToString("t"));
                                lin++;
                            }
                        }
                        // The date filter is skipped here by matching ivcod, because its bounds
                        // were written above.
                        foreach (IFlt d in mioXY.coFlts)
                        {
                            if (mioXY.ioFltFecha != null)
                            {
                                if (mioXY.ioFltFecha.ivcod == d.ivcod) continue;
                            }
                            cell = worksheet.Cells[lin, lic + 1];
                            cell.Style.Font.Size = 9;
                            cell.Style.Font.Bold = true;
                            cell.Value = d.ToString();
                            lin++;
                        }
                    }
                }
                // Leaves a blank row between the header block and the chart.
                lin++;
                

                //
                //Grafico
                //

                if (vcvcodInfoAEnviar.Contains("Graf"))
                {
                    // In Excel the chart is always rendered at 800 by 800.
                    double licanAnchoConMargenes = 800;
                    double licanAltoConMargenes = 800;
                    String lirstrEMF = mioXY.ivstrEMFDeCyladorDV(licanAnchoConMargenes, licanAltoConMargenes);


                    // The EMF is loaded with System.Drawing.Image and placed with SetPosition,
                    // whose row and column are zero-based. Passing the 1-based cursors therefore
                    // puts its top-left one row lower and one column to the right.
                    oDrawing.ExcelPicture foto = worksheet.Drawings.AddPicture("Graf", System.Drawing.Image.FromFile(lirstrEMF));
                    foto.SetPosition(lin, 0, lic, 0);
                    // The group legends begin two columns to the right of the picture's last
                    // column. Without a chart, they begin at the current row, right of the
                    // header's label and value columns, whose widths are kept.
                    licPagimeAnchoGrafico = foto.To.Column + 2;
                    licPagimeAltaGrafico = lin;
                }
                else
                {
                    licPagimeAnchoGrafico = lic + 2;
                    licPagimeAltaGrafico = lin;
                }

                //
                //Grupos
                //
                if (mioXY.coXYDataGrups.Count > 0)
                {
                    // If the chart was not exported, the groups start at the current row in the
                    // third column. Each group uses two columns: a narrow swatch column and a
                    // 40-wide label column.
                    lic = licPagimeAnchoGrafico;
                    foreach (XYDataGrup lioGrupo in mioXY.coXYDataGrups)
                    {
                        // Every group starts on the same row, so groups sit side by side as column
                        // pairs.
                        lin = licPagimeAltaGrafico;
                        //Grupo-Column
                        worksheet.Column(lic).Width = 2 + 3;
                        worksheet.Column(lic + 1).Width = 40;

                        cell = worksheet.Cells[lin, lic];
                        cell.Style.Font.Size = 12;
                        cell.Style.Font.Bold = true;
                        cell.Value = lioGrupo.ivnom;
                        // Name and styler rows each span both columns. Both rows then get the
                        // panel background and foreground colours from ColorSchema.
                        cell = worksheet.Cells[lin, lic, lin, lic + 1];
                        cell.Merge = true;
                        cell.Style.HorizontalAlignment = oStyle.ExcelHorizontalAlignment.Center;
                        lin++;

                        cell = worksheet.Cells[lin, lic];
                        cell.Style.Font.Size = 10;
                        cell.Value = VeTipoPuntoStylers.coVeTipoPuntoStylers[lioGrupo.ieTipoPuntoStyler].ivnom;
                        cell = worksheet.Cells[lin, lic, lin, lic + 1];
                        cell.Merge = true;
                        cell.Style.HorizontalAlignment = oStyle.ExcelHorizontalAlignment.Center;
                        cell = worksheet.Cells[lin - 1, lic, lin, lic + 1];
                        cell.Style.Fill.PatternType = oStyle.ExcelFillStyle.Solid;
                        cell.Style.Fill.BackgroundColor.SetColor(
                           CyladorShape.GetGDIColorDeWpfColor(
                           Wpf.ColorSchema.Instancia.ioClr03BkPnl.ioClr));
                        cell.Style.Font.Color.SetColor(
                           CyladorShape.GetGDIColorDeWpfColor(
                           Wpf.ColorSchema.Instancia.ioClr05FgPnl.ioClr));
                        lin++;
                        foreach (var lioCondicion in lioGrupo.coXYDataGrupValues)
                        {
                            if (lioCondicion.ivblnActivo)
                            {
                                cell = worksheet.Cells[lin, lic];

                                // Column lic shows a colour fill, the numeric value, or a 20 by 20
                                // picture of the point type. The picture is anchored at zero-based
                                // lin−1, lic−1, which is the current cell.
                                switch (lioGrupo.ieTipoPuntoStyler)
                                {
                                    case eTipoPuntoStyler.ClrInteriorPunto:
                                    case eTipoPuntoStyler.ClrBordePunto:
                                        cell.Style.Fill.PatternType = oStyle.ExcelFillStyle.Solid;
                                        cell.Style.Fill.BackgroundColor.SetColor(CyladorShape.GetGDIColorDeWpfColor(lioCondicion.ioClr));
                                        break;
                                    case eTipoPuntoStyler.GrosorBordePunto:
                                    case eTipoPuntoStyler.AnchoTotalPunto:
                                        cell.Value = (lioCondicion.ivval).ToString();
                                        break;
                                    case eTipoPuntoStyler.TipoDrPoint:
                                        oDrawing.ExcelPicture iIMg = worksheet.Drawings.AddPicture(lioGrupo.ivcod + lioCondicion.ivnom, VeTipoDrPoints.coVeTipoDrPoints[lioCondicion.ieTipoDrPoint].ioimg);
                                        iIMg.SetPosition(lin - 1, 0, lic - 1, 0);
                                        iIMg.SetSize(20, 20);
                                        break;
                                    default:
                                        break;
                                }

                                cell = worksheet.Cells[lin, lic + 1];
                                cell.Value = lioCondicion.ivnom;
                                cell.Style.Font.Size = 9;
                                lin++;
                            }
                        }
                        // The next group moves two columns right; e.g. with foto.To.Column 10,
                        // groups start at columns 12, 14, 16.
                        lic = lic + 2;
                    }
                }




                FileInfo lioFile = new FileInfo(lirstr);

                // Saving happens inside the using block, so the file is opened only after the
                // package is disposed.
                packet.SaveAs(lioFile);
            }
            System.Diagnostics.Process.Start(lirstr);

        }//Excel





        private void miccmdRefrescar_Click(object sender, RoutedEventArgs e)
        {
            //Refrescar
            mioXY.Preparar();
            // Preparar rebuilds the model's chart data. The invalidations make WPF measure,
            // arrange and redraw the window.
            this.InvalidateArrange();
            this.InvalidateMeasure();
            this.InvalidateVisual();
        }
        private void miccmEditEjes_Click(object sender, RoutedEventArgs e)
        {
            // Axis editing is left entirely to the model, and this handler itself triggers no
            // redraw.
            mioXY.EditarEjes();
        }

        public Boolean ivblnHayMasGrupPosibles
        {
            get{
                // Always true; no check on remaining grouping criteria is made.
                return true;
            }
        }
        
        /// <summary>
        /// Lists the grouping criteria whose code no existing group uses, lets the user pick one
        /// and adds it as a new group.
        /// </summary>
        private void miccmdAddGrup_Click(object sender, RoutedEventArgs e)
        {
            // Reads the model back from DataContext, which the constructor set to the same XY
            // instance.
            XY mioXY = this.DataContext as XY;
            List<IVSelItem> lioclSeleccionables = new List<IVSelItem>();

            foreach (TernaInfo lioTI in mioXY.coTICriterioAgrupamientoPosibles)
            {
                if( mioXY.coXYDataGrups.Count(x=> x.ivcod == lioTI.ivcod) == 0)
                    lioclSeleccionables.Add(new VTexto(lioTI.ivcod, lioTI.ivnom));
            }
            gifSelectorLista lioSel = new gifSelectorLista(lioclSeleccionables);
            if (lioSel.ShowDialog().Value)
            {
                VTexto lioSelecT = lioSel.ioVSelItemSeleccionado as VTexto;
                XYDataGrup lioGrup = new XYDataGrup(lioSelecT.iocod.ToString(), lioSelecT.ivstrDescripcion);
                // Assigns the first styler, in this fixed order, that no other group uses. E.g.
                // with groups on ClrInteriorPunto and TipoDrPoint, the new one gets ClrBordePunto.
                // When all five are taken, the group keeps whatever styler its constructor set.
                List<eTipoPuntoStyler> lioltetpsTodos = new List<eTipoPuntoStyler>()
                {
                    eTipoPuntoStyler.ClrInteriorPunto, eTipoPuntoStyler.TipoDrPoint, eTipoPuntoStyler.ClrBordePunto,
                    eTipoPuntoStyler.AnchoTotalPunto, eTipoPuntoStyler.GrosorBordePunto
                };
                foreach (XYDataGrup lioGru in mioXY.coXYDataGrups)
                {
                    if (lioltetpsTodos.Contains(lioGru.ieTipoPuntoStyler))
                    {
                        lioltetpsTodos.Remove(lioGru.ieTipoPuntoStyler);
                    }
                }
                if (lioltetpsTodos.Count > 0)
                {
                    lioGrup.ieTipoPuntoStyler = lioltetpsTodos[0];
                }

                // Preparar after adding makes the chart reflect the new group.
                mioXY.coXYDataGrups.Add(lioGrup);
                mioXY.Preparar();
            }

        }
        private void miccmdRemoveGrup_Click(object sender, RoutedEventArgs e)
        {
            // Removes the group selected in the list; with nothing selected, nothing changes.
            XYDataGrup lioGrupo = miclstGrups.SelectedItem as XYDataGrup;
            if (lioGrupo == null) return;

            (this.DataContext as XY).coXYDataGrups.Remove(lioGrupo);
            (this.DataContext as XY).Preparar();
            // Unlike adding, removal also invalidates the window's layout and rendering.
            this.InvalidateMeasure();
            this.InvalidateVisual();
            this.InvalidateArrange();
        }
    }// Class

}
