/*
 * Main window of the diagram editor; it drives the diagram control micIshikawa from start-up
 * arguments, buttons and keys. At construction it either creates a diagram from /neweffect=,
 * optionally naming its file and, with /createandclose, saving it and exiting, or it loads the
 * file given as the first argument. Buttons and keys add, remove and edit causes through the
 * gifIshiRama dialog, save and open .SpacCE files, and export to PDF or a slide. The control's
 * ivblnModificado flag is checked before New, Open and closing. A chosen or loaded colour schema
 * is pushed to the control, the window resources and the shared ColorSchema instance.
 */
using Selriro.ZalsaVik.Wpf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace Selriro.Cylador.SpacCE
{
    public partial class gifIshikawa : Window
    {
        /// <summary>
        /// Switch prefixes are compared against lowercased arguments, so they must stay lowercase
        /// for the matching to work.
        /// </summary>
        private const string COMP_NEWEFFECT = "/neweffect=";
        private const string COMP_NEWFILENAME = "/newfilename=";
        private const string COMP_CREATEANDCLOSE = "/createandclose";

        public gifIshikawa()
        {
            this.InitializeComponent();
            //Comandos
            string[] rivcolArgumentos = System.Environment.GetCommandLineArgs();
            string ivEffect= null;
            string ivstrFileName = null;
            string nextParam = null;
            bool ivblnNextEffect = false, ivblnNextFileName = false, ivblnCreateAndClose = false;
            // Starts at 1 because index 0 of GetCommandLineArgs is the program path.
            for (int p = 1; p < rivcolArgumentos.Length; p++)
            {
                // Pending flags are checked before the switch tests, so the argument after a bare
                // switch becomes its value: "/newfilename=" followed by "a.SpacCE" gives
                // ivstrFileName "a.SpacCE". The tests below still run on that argument.
                if (ivblnNextFileName) { ivblnNextFileName = false; ivstrFileName = rivcolArgumentos[p]; }
                if (ivblnNextEffect) { ivblnNextEffect = false; ivEffect = rivcolArgumentos[p]; }

                //Nuevo efecto
                if (rivcolArgumentos[p].ToLower().StartsWith(COMP_NEWEFFECT))
                {
                    // Trim is used only for the length test, and the value comes from the
                    // untrimmed argument. "/NewEffect=Delay" gives "Delay" with its casing kept.
                    // "/neweffect=" alone, or followed only by spaces, defers the value to the
                    // next argument.
                    nextParam = rivcolArgumentos[p].Trim();
                    if (nextParam.Length > COMP_NEWEFFECT.Length) { ivEffect = rivcolArgumentos[p].Substring(COMP_NEWEFFECT.Length); }
                    else { ivblnNextEffect = true; }
                }
                //Nombre de archivo
                if (rivcolArgumentos[p].ToLower().StartsWith(COMP_NEWFILENAME))
                {
                    nextParam = rivcolArgumentos[p].Trim();
                    if (nextParam.Length > COMP_NEWFILENAME.Length) { ivstrFileName = rivcolArgumentos[p].Substring(COMP_NEWFILENAME.Length); }
                    else { ivblnNextFileName = true; }
                }

                //CreateAndClose
                if (rivcolArgumentos[p].ToLower().StartsWith(COMP_CREATEANDCLOSE))
                {
                    ivblnCreateAndClose = true;
                }
            }

            // An effect takes precedence; the file name and /createandclose are only read when an
            // effect was given.
            if (!string.IsNullOrEmpty(ivEffect))
            {
                micIshikawa.Crear(ivEffect);
                if (!string.IsNullOrEmpty(ivstrFileName))
                {
                    micIshikawa.ivstrStorageName = ivstrFileName;
                    if (ivblnCreateAndClose)
                    {
                        try
                        {
                            micIshikawa.EndEdit();
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(String.Format("[{0}] - {1}", ivstrFileName, ex.ToString()));
                        }
                        // The process ends right after the save attempt, whether the save worked
                        // or its error was shown, so the window never appears.
                        Environment.Exit(1);
                    }
                }
            }
            else
            {
                // Without an effect, only the first argument is loaded as a file. Its stored
                // schema is applied and the title shows its storage name. A load error is shown in
                // a message and the window stays open.
                if (rivcolArgumentos.Length > 1)
                {
                    try
                    {
                        micIshikawa.Load(rivcolArgumentos[1]);
                        Selriro.ZalsaVik.Wpf.ColorSchema.Instancia.ActSchema(micIshikawa.ivcodSchema);
                        this.Title = micIshikawa.ivstrStorageName;
                    }
                    catch (Exception vioException)
                    {
                        MessageBox.Show(vioException.Message);
                    }
                }
            }
        }

        private void Window_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Plus and minus on either the keypad or the main keyboard act as the Add and Remove
            // buttons. The KeyEventArgs is passed on as their RoutedEventArgs.
            if (e.Key == Key.Add || e.Key == Key.OemPlus) this.miccmdAddCause_Click(sender, e);
            if (e.Key == Key.Subtract || e.Key == Key.OemMinus) this.miccmdRemoveCause_Click(sender, e);
            // P repositions the child nodes, and C scales the selected node by 20.
            if (e.Key == Key.P) micIshikawa.ReposicionarHijos();
            if (e.Key == Key.C) //Testing de Resize de tablas
            {
                if (micIshikawa.SelectedItem == null) return;
                Selriro.ZalsaVik.Graphics.Diagramming.IshiRamaView vioIshiRamaView = micIshikawa.SelectedItem;
                vioIshiRamaView.Escalar(20);
            }
            if (e.Key == Key.M)
            {
                if (micIshikawa.SelectedItem == null) return;
                Selriro.ZalsaVik.Graphics.Diagramming.IshiRamaView vioIshiRamaView = micIshikawa.SelectedItem;
            }
            // As in the export menu, exporting needs a diagram and its errors are shown.
            if ((e.Key == Key.E || e.Key == Key.X) && micIshikawa.ioIshiRamaView != null)
            {
                try
                {
                    // E exports to PDF; X exports to a slide.
                    if (e.Key == Key.E) this.EmitirPDF();
                    else this.EmitirPPT();
                }
                catch (Exception ex)
                {
                    Selriro.ZalsaVik.CyladorMessageBox.Show(ex.ToString());
                }
            }
        }

        private void EmitirPPT()
        {
            // The COM class is found by its CLSID and created late-bound, and the result is used
            // through dynamic calls.
            Type appType = Type.GetTypeFromCLSID(new Guid("91493441-5A91-11CF-8700-00AA0060263B"));
            // Late-bound: no interop assembly for PowerPoint is served, so its members are called by name.
            dynamic appPowerPoint = Activator.CreateInstance(appType);

            // The application is made visible, a presentation is added, and then one blank slide
            // is inserted at position 1.
            appPowerPoint.Visible = Microsoft.Office.Core.MsoTriState.msoTrue;
            var presentaciones = appPowerPoint.Presentations;
            var presentacion = presentaciones.Add(Microsoft.Office.Core.MsoTriState.msoTrue);
            var diapositivas = presentacion.Slides;
            var diapositiva = diapositivas.Add(1, Microsoft.Office.Interop.PowerPoint.PpSlideLayout.ppLayoutBlank);

            double vivalAnchoReporte = 900;
            double vivalAltoReporte = 500;

            // The diagram is rendered to an EMF file at 900 by 500 and inserted unlinked and saved
            // with the document. The slide therefore keeps its own copy of the picture.
            string vemf = micIshikawa.ivstrEMFDeCyladorDV(vivalAnchoReporte, vivalAltoReporte);
            var shape = diapositiva.Shapes.AddPicture(vemf, Microsoft.Office.Core.MsoTriState.msoFalse, Microsoft.Office.Core.MsoTriState.msoTrue, 0, 0, (float)vivalAnchoReporte, (float)vivalAltoReporte);
            // Scaling by 1.0 relative to the original size resets the shape to the picture's own
            // size before centring.
            shape.ScaleHeight(1.0f, Microsoft.Office.Core.MsoTriState.msoTrue, Microsoft.Office.Core.MsoScaleFrom.msoScaleFromTopLeft);
            shape.ScaleWidth(1.0f, Microsoft.Office.Core.MsoTriState.msoTrue, Microsoft.Office.Core.MsoScaleFrom.msoScaleFromTopLeft);
            // Centres the shape on the slide: on a 540-high slide, a 500-high shape gets Top 540/2
            // - 500/2 = 20.
            shape.Top = presentacion.PageSetup.SlideHeight / 2 - (shape.Height / 2);
            shape.Left = presentacion.PageSetup.SlideWidth / 2 - (shape.Width / 2);
        }
        #region Exportaciones

        private void EmitirPDF()
        {
            // Landscape is set both in the printing preferences and on the current section.
            Selriro.ZalsaVik.Rpt.RptHelper vioRptHelper = new Selriro.ZalsaVik.Rpt.RptHelper("CHART.007");
            vioRptHelper.irrpt.Preferences.Printing.PaperOrientation = Siberix.Report.Preferences.Printing.PaperOrientation.Landscape;
            vioRptHelper.irsctActual.PageOrientation = Siberix.Report.PageOrientation.Landscape;

            vioRptHelper.AddTitulo(IshikawaResources.gifIshikawa_Titulo);
            Siberix.Report.Text.Style ivStyButton = new Siberix.Report.Text.Style(new Siberix.Graphics.Font("Arial", (float)12), Siberix.Graphics.Brushes.Black);
            Siberix.Report.Text.Style ivsty = new Siberix.Report.Text.Style(new Siberix.Graphics.Font("Arial", (float)10), Siberix.Graphics.Brushes.Red);
            // The canvas is fixed at 760 by 430 with a border and paddings, and the diagram is
            // drawn into a smaller 740 by 400 area inside it.
            Siberix.Report.ICanvas canvas = vioRptHelper.irsctActual.AddCanvas();
            canvas.Borders = new Siberix.Report.Borders(Siberix.Graphics.Pens.Black, 5);
            canvas.Spacings.Vertical = 5;
            canvas.Spacings.Left = 0;
            canvas.Paddings.All = 5;
            canvas.Width = new Siberix.Report.FixedWidth(760);
            canvas.Height = new Siberix.Report.FixedHeight(430);
            micIshikawa.Render(canvas, new System.Windows.Rect(0, 0, 740, 400));
            // The report is published to a temporary name plus ".pdf" and then opened through the
            // shell.
            string vstrFileName = Selriro.MileVex.UiBrDc.TmpFileMgr.GetTmpFile() + ".pdf";
            vioRptHelper.irrpt.Publish(vstrFileName, Siberix.Report.FileFormat.PDF);
            System.Diagnostics.Process.Start(vstrFileName);
        }

        private void miccmdNew_Click(object sender, RoutedEventArgs e)
        {
            // Asks before a modified diagram is replaced; No keeps it.
            if (micIshikawa.ivblnModificado)
            {
                if (MessageBox.Show(Selriro.ZalsaVik.Resources.GlosarioToolsUi.AbmConfirmarSalirSinGuardar, "", MessageBoxButton.YesNo) == MessageBoxResult.No) return;
            }
            Selriro.ZalsaVik.gifGInputBox vioPP = new Selriro.ZalsaVik.gifGInputBox(
                IshikawaResources.gifIshikawa_newDiagram,
                Selriro.MileVex.UiBrDc.eTipoDatoEmbebidoCorto.Texto,   //Tipo
                "-");
            // The input box proposes "-"; Cancel leaves the current diagram untouched.
            if (vioPP.ShowDialog() == System.Windows.Forms.DialogResult.Cancel) return;
            string vstrNEffect = vioPP.ioResultado.ToString(); ;
            // The typed text becomes the effect of a new diagram, and the title resets to the
            // fixed application title.
            micIshikawa.Crear(vstrNEffect);
            this.Title = "SPAC CE";
        }

        #endregion
        /// <summary>
        /// Answering No cancels the close, so the window stays open with its unsaved diagram.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (micIshikawa.ivblnModificado)
            {
                if (MessageBox.Show(Selriro.ZalsaVik.Resources.GlosarioToolsUi.AbmConfirmarSalirSinGuardar, "", MessageBoxButton.YesNo) == MessageBoxResult.No)
                {
                    e.Cancel = true;
                }
            }
        }

        private void miccmdSave_Click(object sender, RoutedEventArgs e)
        {
            // Saving needs a loaded or created diagram.
            if (micIshikawa.ioIshiRamaView == null) return;
            // With no storage name yet, a save dialog proposes a file name built from the root
            // node's text. Cancel aborts the save, and a chosen path becomes the storage name, so
            // later saves skip the dialog.
            if (String.IsNullOrEmpty(micIshikawa.ivstrStorageName))
            {
                Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
                dlg.FileName = Selriro.MileVex.UiBrDc.StorageHelper.GetFileNameFriendly(micIshikawa.ioIshiRamaView.ivstr);
                // Default file name
                dlg.DefaultExt = ".SpacCE";
                // Default file extension
                dlg.Filter = "SpacCE documents (.SpacCE)|*.SpacCE";
                // Filter files by extension
                // Show save file dialog box
                Nullable<bool> ivresult = dlg.ShowDialog();
                // Process save file dialog box results
                if (ivresult == true)
                {
                    // Save document
                    micIshikawa.ivstrStorageName = dlg.FileName;
                }
                else
                {
                    return;
                }
            }
            // EndEdit runs once a storage name is set, as in the create-and-close start-up path.
            // Its errors are shown with the file name, not rethrown.
            try
            {
                micIshikawa.EndEdit();
            }
            catch (Exception ex)
            {
                MessageBox.Show(String.Format("[{0}] - {1}", micIshikawa.ivstrStorageName, ex.ToString()));
            }

        }

        private void miccmdOpen_Click(object sender, RoutedEventArgs e)
        {
            if (micIshikawa.ivblnModificado)
            {
                if (Selriro.ZalsaVik.CyladorMessageBox.Show(Selriro.ZalsaVik.Resources.GlosarioToolsUi.AbmConfirmarSalirSinGuardar, "", System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.No) return;
            }
            // Configure open file dialog box
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
            dlg.FileName = "";
            // Default file name
            dlg.DefaultExt = ".SpacCE";
            // Default file extension
            dlg.Filter = "SpacCE documents (.SpacCE)|*.SpacCE";
            // Filter files by extension

            // Show open file dialog box
            Nullable<bool> result = dlg.ShowDialog();

            // Process open file dialog box results
            if (result == true)
            {
                // Open document; a file that can't be read is reported and the window keeps its title.
                try
                {
                    micIshikawa.Load(dlg.FileName);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(String.Format("[{0}] - {1}", dlg.FileName, ex.ToString()));
                    return;
                }
                this.Title = dlg.FileName;

                // The schema stored in the loaded file is applied to the shared instance and to
                // the window's first merged dictionary, so the XAML must declare at least one. The
                // layout is then invalidated to restyle.
                Selriro.ZalsaVik.Wpf.ColorSchema.Instancia.ActSchema(micIshikawa.ivcodSchema);
                Selriro.ZalsaVik.Wpf.ColorSchema.ActualizarWindowSchema(this, this.Resources.MergedDictionaries[0], micIshikawa.ivcodSchema);
                this.InvalidateMeasure();
                this.InvalidateArrange();
                this.InvalidateVisual();
            }
        }

        private void miccmdSalidaInfo_Click(object sender, RoutedEventArgs e)
        {
            // Export needs a diagram. ioResultado is the index of the chosen entry: 0 exports to
            // PDF and any other index to a slide, so the list order must match.
            if (micIshikawa.ioIshiRamaView == null) return;
            Selriro.ZalsaVik.gifGInputBox vioPPToQuery = new Selriro.ZalsaVik.gifGInputBox(Selriro.ZalsaVik.Resources.GlosarioToolsUi.UiBr_SeleccioneReporteAEmitir, new System.Collections.Generic.List<string>() {
                                                             "PDF document"
                                                            ,"Powerpoint presentation"}
                                                        , 0
                                                        );
            vioPPToQuery.ShowDialog();
            if (vioPPToQuery.DialogResult != System.Windows.Forms.DialogResult.OK) return;
            try
            {
                if ((int)vioPPToQuery.ioResultado == 0) this.EmitirPDF();
                else this.EmitirPPT();
            }
            catch (Exception ex)
            {
                Selriro.ZalsaVik.CyladorMessageBox.Show(ex.ToString());
            }

        }

        private void SchemaSelectorButton_SchemaChanged(object sender, RoutedEventArgs e)
        {
            // The event carries the new schema code. It is applied the same way as after Open,
            // plus a new ColorSchema object given to the control.
            global::Selriro.ZalsaVik.Wpf.Controls.SchemaChangedRoutedEventArgs args = e as Selriro.ZalsaVik.Wpf.Controls.SchemaChangedRoutedEventArgs;
            var codSchema = args.ivcodSchema;
            Selriro.ZalsaVik.Wpf.ColorSchema sh = new Selriro.ZalsaVik.Wpf.ColorSchema(codSchema);
            this.micIshikawa.AsignarSchema(sh);
            ColorSchema.ActualizarWindowSchema(this, this.Resources.MergedDictionaries[0], codSchema);
            ColorSchema.Instancia.ActSchema(codSchema);
            this.InvalidateMeasure();
            this.InvalidateArrange();
            this.InvalidateVisual();
        }

        private void miccmdAddCause_Click(object sender, RoutedEventArgs e)
        {
            if (micIshikawa.SelectedItem == null) return;
            Selriro.ZalsaVik.Graphics.Diagramming.IshiRamaView vioIshiRamaView = micIshikawa.SelectedItem;
            // The child is added before the dialog so the editor works on a real node; if the
            // dialog is cancelled, the child is removed again. A selected node at depth 2 gets the
            // new-cause title, and depth 0 or 1 gets the main-branch title.
            Selriro.ZalsaVik.Graphics.Diagramming.IshiRamaView vioIshiRamaViewNewMember = vioIshiRamaView.AddIshiRamaView("");
            gifIshiRama vioSpacCE = new gifIshiRama(vioIshiRamaViewNewMember);
            if(micIshikawa.SelectedItem.ivnumProfundidad > 1) vioSpacCE.Title = string.Format(IshikawaResources.gifIshikawa_newCause, micIshikawa.SelectedItem.ivstr);
            else vioSpacCE.Title = string.Format(IshikawaResources.gifIshikawa_newMainBranch, micIshikawa.SelectedItem.ivstr);
            if (!(vioSpacCE.ShowDialog().Value)) 
            {
                vioIshiRamaView.RemoveIshiRamaViewHijo(vioIshiRamaViewNewMember);
            }
        }

        private void miccmdRemoveCause_Click(object sender, RoutedEventArgs e)
        {
            if (micIshikawa.SelectedItem == null) return;
            Selriro.ZalsaVik.Graphics.Diagramming.IshiRamaView vioIshiRamaView = micIshikawa.SelectedItem;
            // A node without a parent is the root and cannot be removed.
            if (vioIshiRamaView.ioIshiRamaViewParent == null) return;
            if (Selriro.ZalsaVik.CyladorMessageBox.Show(String.Format(IshikawaResources.gifIshikawa_confirmRemoveCause, vioIshiRamaView.ivstr), "", System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.No) return;
            vioIshiRamaView.ioIshiRamaViewParent.RemoveIshiRamaViewHijo(vioIshiRamaView);
        }

        private void miccmdEditCause_Click(object sender, RoutedEventArgs e)
        {
            if (micIshikawa.SelectedItem == null) return;
            Selriro.ZalsaVik.Graphics.Diagramming.IshiRamaView vioIshiRamaView = micIshikawa.SelectedItem;
            // The selected node is edited in place; the dialog writes only on OK, so Cancel leaves
            // it unchanged.
            gifIshiRama vioSpacCE = new gifIshiRama(vioIshiRamaView);
            vioSpacCE.ShowDialog();
        }
    }
}
