/*
 * Runs the window that edits a tree of project items, each with a progress state, and saves and
 * loads it as .SpacPrj files. Creating a new project adds fourteen canvas items, each tagged with
 * a Cylador tool type. AddPrjItem later reads the tag of the selected parent to decide which
 * templates and external tools it offers besides plain attachments, images and canvases. Templates
 * are culture-specific resources embedded in the entry assembly and are copied into new
 * attachments, while SpacCE, cal_GRR and cal_DOE run as separate processes. New, Open and closing
 * ask before dropping changes flagged by ivblnModificado.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using Selriro.MileVex;
using Selriro.ZalsaVik;
using Selriro.ZalsaVik.Resources;
using Selriro.ZalsaVik.Wpf;
using Selriro.ZalsaVik.Wpf.Controls;
using Selriro.ZalsaVik.Wpf.Forms;
using Selriro.MileVex.UiBrDc;
using Microsoft.Win32;

namespace Selriro.Cylador.SpacPrj
{
    /// <summary>
    /// Interaction logic for gifSpacPrj.xaml
    /// </summary>
    public partial class gifSpacPrj : Window
    {
        /// <summary>
        /// Lets the user pick a kind of item and adds it under vioPrjItemPadre, or at the project
        /// root when that is null, then returns the new item. It returns null when a dialog is
        /// cancelled, and also for SpacGRR and SpacDOE, which only start an external program. The
        /// template and SpacCE options are added only inside the non-null parent check, so their
        /// cases can use vioPrjItemPadre without testing it.
        /// </summary>
        internal static PrjItem AddPrjItem(PrjItem vioPrjItemPadre, Prj vioPrj)
        {
            // Both forms are declared outside the using block because they are shown after the
            // wait cursor ends.
            gifSelectorListaConImgYObs frm = null;
            gifGInputBox frmInputBox = null;

            // The option icons and the selector window are built under a wait cursor, and the
            // selector is shown only after the cursor is restored.
            using (new WaitCursor())
            {
                // In each TernaInfo the second argument is the code that the switch after the
                // selector matches, and the first is the icon shown in the list.
                List<Selriro.MileVex.UiBrDc.TernaInfo> vioOpciones = new List<Selriro.MileVex.UiBrDc.TernaInfo>();

                // Nuevos tipos
                vioOpciones.Add(new Selriro.MileVex.UiBrDc.TernaInfo(ImgAux.ioImgFromUri("pack://application:,,,/SpacPrj;component/Resources/PrjItemAdjunto.png"), eTipoPrjItem.Attachment.ToString(), VeTipoPrjItems.coVeTipoPrjItems[eTipoPrjItem.Attachment].ivnom, PrjResources.eTipoPrjItem_AttachmentObs));
                vioOpciones.Add(new Selriro.MileVex.UiBrDc.TernaInfo(ImgAux.ioImgFromUri("pack://application:,,,/SpacPrj;component/Resources/PrjItemImagen.png"), eTipoPrjItem.Image.ToString(), VeTipoPrjItems.coVeTipoPrjItems[eTipoPrjItem.Image].ivnom, PrjResources.eTipoPrjItem_ImageObs));
                vioOpciones.Add(new Selriro.MileVex.UiBrDc.TernaInfo(ImgAux.ioImgFromUri("pack://application:,,,/SpacPrj;component/Resources/PrjItemCanvas.png"), eTipoPrjItem.Canvas.ToString(), VeTipoPrjItems.coVeTipoPrjItems[eTipoPrjItem.Canvas].ivnom, PrjResources.eTipoPrjItem_CanvasObs));
                
                // Propuestas
                if (vioPrjItemPadre != null)
                {
                    // Each if below is tested on its own, so options pile up across branches. Each
                    // Cylador tool type appears in exactly one branch, and several branches add
                    // nothing, so a Cylador_ProjectSelection parent, for example, gets only the
                    // three base types.
                    if (vioPrjItemPadre.ieTipoToolsPrjItem == eTipoToolsPrjItem.Cylador_ProjectSelection ||
                        vioPrjItemPadre.ieTipoToolsPrjItem == eTipoToolsPrjItem.DMAIC_Define)
                    {
                    }
                    // A DMAIC phase matches every Cylador branch of its stage, so it collects the
                    // options of all of them. For example, DMAIC_Define gets GANTT, HojaInicio and
                    // Stakeholders.
                    if (vioPrjItemPadre.ieTipoToolsPrjItem == eTipoToolsPrjItem.Cylador_ProjectCharter||
                        vioPrjItemPadre.ieTipoToolsPrjItem == eTipoToolsPrjItem.DMAIC_Define)
                    {
                        // GANTT and HojaInicio are template attachments, so unlike the tool
                        // options they need no executable to be present.
                        vioOpciones.Add(new Selriro.MileVex.UiBrDc.TernaInfo(ImgAux.ioImgFromUri("pack://application:,,,/SpacPrj;component/Resources/PrjItemTemplate.png"), "GANTT", PrjResources.eTipoPrjItem_GanttProyecto, PrjResources.eTipoPrjItem_GanttProyectoObs));
                        vioOpciones.Add(new Selriro.MileVex.UiBrDc.TernaInfo(ImgAux.ioImgFromUri("pack://application:,,,/SpacPrj;component/Resources/PrjItemTemplate.png"), "HojaInicio", PrjResources.eTipoPrjItem_HojaDeInicio, PrjResources.eTipoPrjItem_HojaDeInicioObs));
                    }
                    if (vioPrjItemPadre.ieTipoToolsPrjItem == eTipoToolsPrjItem.Cylador_EconomicAnalysis||
                        vioPrjItemPadre.ieTipoToolsPrjItem == eTipoToolsPrjItem.DMAIC_Define)
                    {
                    }
                    if (vioPrjItemPadre.ieTipoToolsPrjItem == eTipoToolsPrjItem.Cylador_StakeholderAnalysis||
                        vioPrjItemPadre.ieTipoToolsPrjItem == eTipoToolsPrjItem.DMAIC_Define)
                    {
                        vioOpciones.Add(new Selriro.MileVex.UiBrDc.TernaInfo(ImgAux.ioImgFromUri("pack://application:,,,/SpacPrj;component/Resources/PrjItemTemplate.png"), "Stakeholders", PrjResources.eTipoPrjItem_Stakeholders, PrjResources.eTipoPrjItem_StakeholdersObs));
                    }
                    if (vioPrjItemPadre.ieTipoToolsPrjItem == eTipoToolsPrjItem.Cylador_IdentificationOfY||
                        vioPrjItemPadre.ieTipoToolsPrjItem == eTipoToolsPrjItem.DMAIC_Measure)
                    {
                    }
                    if (vioPrjItemPadre.ieTipoToolsPrjItem == eTipoToolsPrjItem.Cylador_MSA||
                        vioPrjItemPadre.ieTipoToolsPrjItem == eTipoToolsPrjItem.DMAIC_Measure)
                    {
                        // A tool option appears only when its executable exists, checked by a
                        // relative path that resolves against the process's current directory.
                        if (System.IO.File.Exists("cal_GRR.exe"))
                        {
                            vioOpciones.Add(new Selriro.MileVex.UiBrDc.TernaInfo(ImgAux.ioImgFromUri("pack://application:,,,/SpacPrj;component/Resources/PrjItemRyR.ico"), "SpacGRR", PrjResources.eTipoPrjItem_SpacGRR, PrjResources.eTipoPrjItem_SpacGRRObs));
                        }
                    }
                    if (vioPrjItemPadre.ieTipoToolsPrjItem == eTipoToolsPrjItem.Cylador_Capability||
                        vioPrjItemPadre.ieTipoToolsPrjItem == eTipoToolsPrjItem.DMAIC_Measure)
                    {
                    }
                    if (vioPrjItemPadre.ieTipoToolsPrjItem == eTipoToolsPrjItem.Cylador_CauseExplosion ||
                        vioPrjItemPadre.ieTipoToolsPrjItem == eTipoToolsPrjItem.DMAIC_Analyze)
                    {
                        // AMFE is always offered for this branch, while SpacCE also needs
                        // SpacCE.exe to exist.
                        vioOpciones.Add(new Selriro.MileVex.UiBrDc.TernaInfo(ImgAux.ioImgFromUri("pack://application:,,,/SpacPrj;component/Resources/PrjItemTemplate.png"), "AMFE", PrjResources.eTipoPrjItem_AMFE, PrjResources.eTipoPrjItem_AMFEObs));
                        if (System.IO.File.Exists("SpacCE.exe"))
                        {
                            vioOpciones.Add(new Selriro.MileVex.UiBrDc.TernaInfo(ImgAux.ioImgFromUri("pack://application:,,,/SpacPrj;component/Resources/PrjItemSpacCE.png"), "SpacCE", PrjResources.eTipoPrjItem_SpacCE, PrjResources.eTipoPrjItem_SpacCEObs));
                        }
                    }
                    if (vioPrjItemPadre.ieTipoToolsPrjItem == eTipoToolsPrjItem.Cylador_CausePriorization||
                        vioPrjItemPadre.ieTipoToolsPrjItem == eTipoToolsPrjItem.DMAIC_Analyze)
                    {
                        if (System.IO.File.Exists("cal_DOE.exe"))
                        {
                            vioOpciones.Add(new Selriro.MileVex.UiBrDc.TernaInfo(ImgAux.ioImgFromUri("pack://application:,,,/SpacPrj;component/Resources/PrjItemSpacDOE.png"), "SpacDOE", PrjResources.eTipoPrjItem_SpacDOE, PrjResources.eTipoPrjItem_SpacDOEObs));
                        }
                    }
                    if (vioPrjItemPadre.ieTipoToolsPrjItem == eTipoToolsPrjItem.Cylador_SolutionExplotion ||
                        vioPrjItemPadre.ieTipoToolsPrjItem == eTipoToolsPrjItem.DMAIC_Improve)
                    {
                    }
                    if (vioPrjItemPadre.ieTipoToolsPrjItem == eTipoToolsPrjItem.Cylador_SolutionPriorization||
                        vioPrjItemPadre.ieTipoToolsPrjItem == eTipoToolsPrjItem.DMAIC_Improve)
                    {
                        if (System.IO.File.Exists("cal_DOE.exe"))
                        {
                            vioOpciones.Add(new Selriro.MileVex.UiBrDc.TernaInfo(ImgAux.ioImgFromUri("pack://application:,,,/SpacPrj;component/Resources/PrjItemSpacDOE.png"), "SpacDOE", PrjResources.eTipoPrjItem_SpacDOE, PrjResources.eTipoPrjItem_SpacDOEObs));
                        }
                    }
                    if (vioPrjItemPadre.ieTipoToolsPrjItem == eTipoToolsPrjItem.Cylador_SolutionValidation||
                        vioPrjItemPadre.ieTipoToolsPrjItem == eTipoToolsPrjItem.DMAIC_Improve)
                    {
                        if (System.IO.File.Exists("cal_DOE.exe"))
                        {
                            vioOpciones.Add(new Selriro.MileVex.UiBrDc.TernaInfo(ImgAux.ioImgFromUri("pack://application:,,,/SpacPrj;component/Resources/PrjItemSpacDOE.png"), "SpacDOE", PrjResources.eTipoPrjItem_SpacDOE, PrjResources.eTipoPrjItem_SpacDOEObs));
                        }
                    }
                    if (vioPrjItemPadre.ieTipoToolsPrjItem == eTipoToolsPrjItem.Cylador_SolutionImplementation ||
                        vioPrjItemPadre.ieTipoToolsPrjItem == eTipoToolsPrjItem.DMAIC_Control)
                    {
                    }
                    if (vioPrjItemPadre.ieTipoToolsPrjItem == eTipoToolsPrjItem.Cylador_Communication||
                        vioPrjItemPadre.ieTipoToolsPrjItem == eTipoToolsPrjItem.DMAIC_Control)
                    {
                    }
                }

                // Crear selector
                frm = new gifSelectorListaConImgYObs(PrjResources.gifPrj_AddItemSel, vioOpciones);
            }

            // Selecc.
            if (frm.ShowDialog() == false) return null;

            // aca porque depende del seleccionado, no funciona con using, porque resuelve y dispone antes que cambie ese.
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.FileName = "";     
            bool? dlgResult = null;
            PrjItem vioResultado = null;
            ProcessStartInfo start = null;
            Process p = null;
            // Dispatches on the code of the chosen option, and every code offered above has a case
            // here.
            switch (frm.ioTernaInfoSeleccionado.ivcod)
            {
                case "Attachment":
                    // Dismissing the file dialog leaves vioResultado null, so the method reaches
                    // the final return with null rather than leaving early.
                    dlgResult = dlg.ShowDialog();
                    if (dlgResult == true)
                    {
                        // Root-level items are added through the project and nested ones through
                        // the parent, and the Canvas and Image cases split the same way.
                        if (vioPrjItemPadre == null) vioResultado = vioPrj.AddPrjItemAdjunto(eEstadoAvance.Finalizado, dlg.FileName);
                        else vioResultado = vioPrjItemPadre.AddPrjItemAdjunto(eEstadoAvance.Finalizado, dlg.FileName);
                    }
                    break;
                case "Canvas":
                     // The canvas takes its name from the Canvas entry of the type table and
                     // starts as Finalizado.
                     if (vioPrjItemPadre == null) vioResultado = vioPrj.AddPrjItemCanvas(VeTipoPrjItems.coVeTipoPrjItems[eTipoPrjItem.Canvas].ivnom, eEstadoAvance.Finalizado);
                     else vioResultado = vioPrjItemPadre.AddPrjItemCanvas(VeTipoPrjItems.coVeTipoPrjItems[eTipoPrjItem.Canvas].ivnom, eEstadoAvance.Finalizado);
                     break;
                case "Image":
                    // The chooser is given a fixed list of icon resources from the ZalsaVik
                    // assembly.
                    List<string> vioLstUri = new List<string>();
                    vioLstUri.Add("pack://application:,,,/ZalsaVik;component/Resources/metro.arrow.right..png");
                    vioLstUri.Add("pack://application:,,,/ZalsaVik;component/Resources/metro.arrow.left..png");
                    vioLstUri.Add("pack://application:,,,/ZalsaVik;component/Resources/metro.arrow.up..png");
                    vioLstUri.Add("pack://application:,,,/ZalsaVik;component/Resources/metro.arrow.down..png");
                    vioLstUri.Add("pack://application:,,,/ZalsaVik;component/Resources/metro.add..png");
                    vioLstUri.Add("pack://application:,,,/ZalsaVik;component/Resources/metro.avance0..png");
                    vioLstUri.Add("pack://application:,,,/ZalsaVik;component/Resources/metro.avance1..png");
                    vioLstUri.Add("pack://application:,,,/ZalsaVik;component/Resources/metro.avance2..png");
                    vioLstUri.Add("pack://application:,,,/ZalsaVik;component/Resources/metro.avance3..png");
                    vioLstUri.Add("pack://application:,,,/ZalsaVik;component/Resources/metro.cancel..png");
                    vioLstUri.Add("pack://application:,,,/ZalsaVik;component/Resources/metro.cfg..png");
                    vioLstUri.Add("pack://application:,,,/ZalsaVik;component/Resources/metro.delete..png");
                    vioLstUri.Add("pack://application:,,,/ZalsaVik;component/Resources/metro.edit..png");
                    vioLstUri.Add("pack://application:,,,/ZalsaVik;component/Resources/metro.help..png");
                    vioLstUri.Add("pack://application:,,,/ZalsaVik;component/Resources/metro.import..png");
                    vioLstUri.Add("pack://application:,,,/ZalsaVik;component/Resources/metro.new..png");
                    vioLstUri.Add("pack://application:,,,/ZalsaVik;component/Resources/metro.ok..png");
                    vioLstUri.Add("pack://application:,,,/ZalsaVik;component/Resources/metro.open..png");
                    vioLstUri.Add("pack://application:,,,/ZalsaVik;component/Resources/metro.problem..png");
                    vioLstUri.Add("pack://application:,,,/ZalsaVik;component/Resources/metro.refresh..png");
                    vioLstUri.Add("pack://application:,,,/ZalsaVik;component/Resources/metro.remove..png");
                    vioLstUri.Add("pack://application:,,,/ZalsaVik;component/Resources/metro.salidainfo..png");
                    vioLstUri.Add("pack://application:,,,/ZalsaVik;component/Resources/metro.save..png");
                    vioLstUri.Add("pack://application:,,,/ZalsaVik;component/Resources/metro.search..png");
                    vioLstUri.Add("pack://application:,,,/ZalsaVik;component/Resources/metro.stop..png");
                    vioLstUri.Add("pack://application:,,,/ZalsaVik;component/Resources/metro.zoomin..png");

                    gifImgChooser vioImgChooser = new gifImgChooser(vioLstUri);
                    // Cancelling the chooser returns null at once; otherwise the chosen URI or
                    // file name becomes the image, with an empty name.
                    if (vioImgChooser.ShowDialog() == false) return null;
                    if (vioPrjItemPadre == null) vioResultado = vioPrj.AddPrjItemImagen("", eEstadoAvance.Finalizado, vioImgChooser.ivstrUriOrFileNameChosen);
                    else vioResultado = vioPrjItemPadre.AddPrjItemImagen("", eEstadoAvance.Finalizado, vioImgChooser.ivstrUriOrFileNameChosen);
                    break;

                // The four template cases differ only in display name, resource base name and
                // extension: xlsx, or docx for HojaInicio. The extension is passed both to
                // GetResource, to build the resource name, and to the new attachment.
                case "AMFE":
                    // The template bytes are copied into a new attachment that starts as
                    // Iniciado. User-chosen files start as Finalizado.
                    vioResultado = vioPrjItemPadre.AddPrjItemAdjunto(eEstadoAvance.Iniciado, PrjResources.eTipoPrjItem_AMFE, GetResource("Selriro.Cylador.SpacPrj.Templates.AMFE", "xlsx"), "xlsx");
                    break;

                case "Stakeholders":
                    vioResultado = vioPrjItemPadre.AddPrjItemAdjunto(eEstadoAvance.Iniciado, PrjResources.eTipoPrjItem_Stakeholders, GetResource("Selriro.Cylador.SpacPrj.Templates.StakeHolders", "xlsx"), "xlsx");
                    break;

                case "HojaInicio":
                    vioResultado = vioPrjItemPadre.AddPrjItemAdjunto(eEstadoAvance.Iniciado, PrjResources.eTipoPrjItem_HojaDeInicio, GetResource("Selriro.Cylador.SpacPrj.Templates.HojaDeInicioDeProyecto", "docx"), "docx");
                    break;

                case "GANTT":
                    vioResultado = vioPrjItemPadre.AddPrjItemAdjunto(eEstadoAvance.Iniciado, PrjResources.eTipoPrjItem_GanttProyecto, GetResource("Selriro.Cylador.SpacPrj.Templates.GanttProyecto", "xlsx"), "xlsx");
                    break;

                case "SpacCE":
                    using (new WaitCursor())
                    {
                        // The effect text is asked for first, and Cancel returns null before any
                        // temp file or process is involved.
                        frmInputBox = new gifGInputBox(PrjResources.eTipoPrjItem_SpacCEEfecto, eTipoDatoEmbebidoCorto.Texto, "-");
                        if (frmInputBox.ShowDialog() == System.Windows.Forms.DialogResult.Cancel) return null;
                        string vivalEfecto = frmInputBox.ioResultado.ToString();
                        // TmpFileMgr supplies the path that SpacCE.exe is told to write with
                        // /NewFileName, and that same path is attached afterwards.
                        string strTmpFile = TmpFileMgr.GetTmpFile("SpacCE");

                        // The effect passes through EscapeArgument so that quotes survive inside
                        // the quoted argument. For the effect a"b the argument becomes
                        // /NewEffect="a\"b".
                        string strArgs = string.Format(@"/NewEffect=""{0}"" /NewFileName=""{1}"" /CreateAndClose", EscapeArgument(vivalEfecto), strTmpFile);
                        start = new ProcessStartInfo
                        {
                            Arguments = strArgs,
                            FileName = @"SpacCE.exe"
                        };
                        p = Process.Start(start);
                        // WaitForExit blocks this thread, with the wait cursor still shown, until
                        // SpacCE.exe exits, so the attachment is made only after the program has
                        // finished.
                        p.WaitForExit();
                        vioResultado = vioPrjItemPadre.AddPrjItemAdjunto(eEstadoAvance.Iniciado, strTmpFile, null);
                        // The display name is set afterwards from a resource format string that
                        // takes the effect text as its argument.
                        vioResultado.ivnom = string.Format(PrjResources.eTipoPrjItem_SpacCECausasDe, vivalEfecto);
                    }
                    break;

                case "SpacGRR":
                    start = new ProcessStartInfo
                    {
                        Arguments = "",
                        FileName = @"cal_GRR.exe"
                    };
                    // cal_GRR.exe is started without waiting and no item is added, so the method
                    // returns null just as it does on cancel.
                    p = Process.Start(start);
                    break;

                case "SpacDOE":
                    start = new ProcessStartInfo
                    {
                        Arguments = "",
                        FileName = @"cal_DOE.exe"
                    };
                    // Like SpacGRR, cal_DOE.exe is started and left running, and no project item
                    // is created.
                    p = Process.Start(start);
                    break;
            }
            return vioResultado;
        }

        /// <summary>
        /// Escapes text so it can sit inside a double-quoted argument under the usual Windows
        /// command-line parsing rules. The first pass doubles any backslashes just before a quote
        /// and escapes the quote, so a\"b becomes a\\\"b. The second pass doubles trailing
        /// backslashes, so C:\dir\ becomes C:\dir\\ and the closing quote the caller adds stays a
        /// delimiter. Null or empty input comes back unchanged.
        /// </summary>
        private static string EscapeArgument(string vivalArg)
        {
            if (string.IsNullOrEmpty(vivalArg)) return vivalArg;
            string vivalEscapado = Regex.Replace(vivalArg, @"(\\*)""", @"$1$1\""");
            return Regex.Replace(vivalEscapado, @"(\\+)$", @"$1$1");
        }

        /// <summary>
        /// Reads a whole embedded resource from the entry assembly, so templates must be embedded
        /// there. The name is ResourceName, a dash, a culture and the extension, and cultures run
        /// from most to least specific: under en-US it tries ...AMFE-en-US.xlsx, then
        /// ...AMFE-en.xlsx, and finally ...AMFE-es.xlsx. The -es resource must exist, since the
        /// stream is read with no further null check.
        /// </summary>
        private static byte[] GetResource(string ResourceName, string vivnomExtension)
        {
            Assembly assembly = Assembly.GetEntryAssembly();
            // Under the invariant culture the name is empty and Split yields one empty part, so
            // the loop tries a name ending in a bare dash before the fallback.
            string name = System.Globalization.CultureInfo.CurrentCulture.Name;
            string[] ss = name.Split('-');
            Stream vioStream = null;
            // The loop counter is how many leading parts of the culture name to join, counting
            // down to 1. For example, 2 for en-US gives en-US and 1 gives en.
            for (int vivalStringItemIndex = ss.Length; vivalStringItemIndex > 0; vivalStringItemIndex--)
            {
                string culture = "";
                for (int i = 0; i < vivalStringItemIndex; i++)
                {
                    if (i > 0) culture += "-";
                    culture += ss[i];
                }
                // The first resource found ends the search.
                vioStream = assembly.GetManifestResourceStream(ResourceName + "-" + culture + "." + vivnomExtension);
                if (vioStream != null)
                {
                    break;
                }
            }
            if (vioStream == null)
            {
                // Spanish (es) is the fallback when no culture prefix matches.
                vioStream = assembly.GetManifestResourceStream(ResourceName + "-es." + vivnomExtension);
            }

            // The buffer is sized from the stream length and filled by a single Read call.
            byte[] b = new byte[vioStream.Length];
            vioStream.Read(b, 0, (int)vioStream.Length);
            return b;
        }

        /// <summary>
        /// Asks for confirmation, then detaches the item from its parent item, or from the project
        /// when the item sits at the root. Answering No leaves the tree untouched.
        /// </summary>
        internal static void RemovePrjItem(PrjItem vioPrjItem)
        {
            if (CyladorMessageBox.Show(GlosarioToolsUi.AbmConfirmarBorrarObjeto, "", System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.No) return;
            using (new WaitCursor())
            {
                if (vioPrjItem.ioPrjItemParent == null) vioPrjItem.ioPrj.RemovePrjItemHijo(vioPrjItem);
                else vioPrjItem.ioPrjItemParent.RemovePrjItemHijo(vioPrjItem);
            }
        }

        public gifSpacPrj()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sets the progress state of the selected item from the clicked control's Name, so the
        /// button names in XAML must match these cases. The sender must be a Control, and any other
        /// name changes nothing.
        /// </summary>
        private void miccmdAvance_Click(object sender, RoutedEventArgs e)
        {
            if (micPrj.SelectedItem == null) return;
            switch ((sender as Control).Name)
            {
                case "miccmdAvance0":
                    // The four buttons map in order to NoIniciado, Iniciado,
                    // Avanzado and Finalizado.
                    micPrj.SelectedItem.ieEstadoAvance = eEstadoAvance.NoIniciado;
                    break;
                case "miccmdAvance1":
                    micPrj.SelectedItem.ieEstadoAvance = eEstadoAvance.Iniciado;
                    break;
                case "miccmdAvance2":
                    micPrj.SelectedItem.ieEstadoAvance = eEstadoAvance.Avanzado;
                    break;
                case "miccmdAvance3":
                    micPrj.SelectedItem.ieEstadoAvance = eEstadoAvance.Finalizado;
                    break;
            }
        }

        private void Window_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.P)
            {
            }

        }

        /// <summary>
        /// Hands this window to Editar for the selected item, and does nothing when no item is
        /// selected.
        /// </summary>
        private void miccmdEdit_Click(object sender, RoutedEventArgs e)
        {
            if (micPrj.SelectedItem == null) return;
            micPrj.SelectedItem.Editar(this);
        }

        /// <summary>
        /// Starts a new project once the user agrees to discard unsaved changes and gives it a
        /// name. Crear runs before the fourteen fixed canvas items are added, one per Cylador step.
        /// Each item is tagged with the tool type that AddPrjItem reads to offer templates and
        /// tools for that step's children.
        /// </summary>
        private void miccmdNew_Click(object sender, RoutedEventArgs e)
        {
            // The discard prompt appears only when the current project is flagged as modified.
            if (micPrj.ivblnModificado)
            {
                if (MessageBox.Show(GlosarioToolsUi.AbmConfirmarSalirSinGuardar, "", MessageBoxButton.YesNo) == MessageBoxResult.No) return;
            }
            gifGInputBox frmInputBox = null;
            using (new WaitCursor())
            {
                frmInputBox = new gifGInputBox(PrjResources.gifPrj_newDiagram, eTipoDatoEmbebidoCorto.Texto, "-");
            }
            // Cancelling the name prompt leaves the current project untouched, since Crear has not
            // run yet.
            if (frmInputBox.ShowDialog() == System.Windows.Forms.DialogResult.Cancel) return;
            string vivalNombre = frmInputBox.ioResultado.ToString();
            micPrj.Crear(vivalNombre);

            // Each step gets a label resource, the NoIniciado state, an image URI and, for most,
            // further numeric arguments, then an image compression factor and its tool type.
            PrjItem vioPrjItem = micPrj.AddPrjItemCanvas(PrjResources.Prj_01SeleccionProyecto, eEstadoAvance.NoIniciado, @"pack://application:,,,/SpacPrj;component/Resources/05-TolvaProyectos..png");
            vioPrjItem.ieTipoToolsPrjItem = eTipoToolsPrjItem.Cylador_ProjectSelection;

            vioPrjItem = micPrj.AddPrjItemCanvas(PrjResources.Prj_02Cuaderno, eEstadoAvance.NoIniciado, @"pack://application:,,,/SpacPrj;component/Resources/10-CuadernoProyecto..png", 70);
            vioPrjItem.ivvalCompresionImagen = 0.5;
            vioPrjItem.ieTipoToolsPrjItem = eTipoToolsPrjItem.Cylador_ProjectCharter;

            vioPrjItem = micPrj.AddPrjItemCanvas(PrjResources.Prj_03Dinero, eEstadoAvance.NoIniciado, @"pack://application:,,,/SpacPrj;component/Resources/15-MoneyProject..png", 90, 80);
            vioPrjItem.ivvalCompresionImagen = 0.38;
            vioPrjItem.ieTipoToolsPrjItem = eTipoToolsPrjItem.Cylador_EconomicAnalysis;

            vioPrjItem = micPrj.AddPrjItemCanvas(PrjResources.Prj_04Stakeholders, eEstadoAvance.NoIniciado, @"pack://application:,,,/SpacPrj;component/Resources/20-StakeholderAnalysis..png", 90, 135);
            vioPrjItem.ivvalCompresionImagen = 0.32;
            vioPrjItem.ieTipoToolsPrjItem = eTipoToolsPrjItem.Cylador_StakeholderAnalysis;

            vioPrjItem = micPrj.AddPrjItemCanvas(PrjResources.Prj_05DefinicionY, eEstadoAvance.NoIniciado, @"pack://application:,,,/SpacPrj;component/Resources/25-YequalFX..png", 160, 50);
            vioPrjItem.ivvalCompresionImagen = 0.80;
            vioPrjItem.ieTipoToolsPrjItem = eTipoToolsPrjItem.Cylador_IdentificationOfY;

            vioPrjItem = micPrj.AddPrjItemCanvas(PrjResources.Prj_06RyR, eEstadoAvance.NoIniciado, @"pack://application:,,,/SpacPrj;component/Resources/30-MSA..png", 160, 100);
            vioPrjItem.ivvalCompresionImagen = 0.25;
            vioPrjItem.ieTipoToolsPrjItem = eTipoToolsPrjItem.Cylador_MSA;

            vioPrjItem = micPrj.AddPrjItemCanvas(PrjResources.Prj_07Capacidad, eEstadoAvance.NoIniciado, @"pack://application:,,,/SpacPrj;component/Resources/35-ProcessCapability..png", 230, 100);
            vioPrjItem.ivvalCompresionImagen = 0.30;
            vioPrjItem.ieTipoToolsPrjItem = eTipoToolsPrjItem.Cylador_Capability;

            // This step passes no image to AddPrjItemCanvas: its compression is set to 1 first and
            // the picture is then assigned with AsignarImagen.
            vioPrjItem = micPrj.AddPrjItemCanvas(PrjResources.Prj_08Causas, eEstadoAvance.NoIniciado, null, 300);
            vioPrjItem.ivvalCompresionImagen = 1;
            vioPrjItem.AsignarImagen(@"pack://application:,,,/SpacPrj;component/Resources/40-CausesExplosion..png");
            vioPrjItem.ieTipoToolsPrjItem = eTipoToolsPrjItem.Cylador_CauseExplosion;

            vioPrjItem = micPrj.AddPrjItemCanvas(PrjResources.Prj_09PrioCausas, eEstadoAvance.NoIniciado, @"pack://application:,,,/SpacPrj;component/Resources/45-CausesPriorization..png", 360);
            vioPrjItem.ivvalCompresionImagen = 1;
            vioPrjItem.ieTipoToolsPrjItem = eTipoToolsPrjItem.Cylador_CausePriorization;

            vioPrjItem = micPrj.AddPrjItemCanvas(PrjResources.Prj_10Soluciones, eEstadoAvance.NoIniciado, @"pack://application:,,,/SpacPrj;component/Resources/50-SolutionExplotion..png", 450);
            vioPrjItem.ivvalCompresionImagen = 1;
            vioPrjItem.ieTipoToolsPrjItem = eTipoToolsPrjItem.Cylador_SolutionExplotion;

            // Solution prioritisation reuses the cause-prioritisation picture.
            vioPrjItem = micPrj.AddPrjItemCanvas(PrjResources.Prj_11PrioSolucion, eEstadoAvance.NoIniciado, @"pack://application:,,,/SpacPrj;component/Resources/45-CausesPriorization..png", 520);
            vioPrjItem.ivvalCompresionImagen = 1;
            vioPrjItem.ieTipoToolsPrjItem = eTipoToolsPrjItem.Cylador_SolutionPriorization;

            // Solution validation uses an icon from the ZalsaVik assembly instead of a SpacPrj
            // picture.
            vioPrjItem = micPrj.AddPrjItemCanvas(PrjResources.Prj_12ValidaSol, eEstadoAvance.NoIniciado, @"pack://application:,,,/ZalsaVik;component/Resources/metro.ok..png", 590, 40);
            vioPrjItem.ivvalCompresionImagen = 1;
            vioPrjItem.ieTipoToolsPrjItem = eTipoToolsPrjItem.Cylador_SolutionValidation;
            
            vioPrjItem = micPrj.AddPrjItemCanvas(PrjResources.Prj_13Control, eEstadoAvance.NoIniciado, @"pack://application:,,,/SpacPrj;component/Resources/60-UnderControl..png", 630, 60);
            vioPrjItem.ivvalCompresionImagen = 0.50;
            vioPrjItem.ieTipoToolsPrjItem = eTipoToolsPrjItem.Cylador_SolutionImplementation;

            vioPrjItem = micPrj.AddPrjItemCanvas(PrjResources.Prj_14Comunicacion, eEstadoAvance.NoIniciado, @"pack://application:,,,/SpacPrj;component/Resources/65-HorizontalExpansion..png", 720, 60);
            vioPrjItem.ivvalCompresionImagen = 0.50;
            vioPrjItem.ieTipoToolsPrjItem = eTipoToolsPrjItem.Cylador_Communication;

            micPrj.ivvalWidth = 850;
        }

        /// <summary>
        /// Cancels closing when there are unsaved changes and the user answers No, while an
        /// unmodified project closes without asking.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (micPrj.ivblnModificado)
            {
                if (MessageBox.Show(GlosarioToolsUi.AbmConfirmarSalirSinGuardar, "", MessageBoxButton.YesNo) == MessageBoxResult.No)
                {
                    e.Cancel = true;
                }
                else
                {
                }
            }
        }

        /// <summary>
        /// Saves to ivstrStorageName and asks for a path first only when the project has none, so
        /// later saves reuse that path without a dialog. Cancelling the dialog returns before the
        /// name is set, so the next save asks again.
        /// </summary>
        private void miccmdSave_Click(object sender, RoutedEventArgs e)
        {
            if (String.IsNullOrEmpty(micPrj.ivstrStorageName))
            {
                // Create SaveFileDialog 
                SaveFileDialog dlg = null;
                using (new WaitCursor())
                {
                    dlg = new SaveFileDialog();
                }
                // Set filter for file extension and default file extension 
                dlg.FileName = StorageHelper.GetFileNameFriendly(micPrj.ivnom);
                dlg.DefaultExt = ".SpacPrj";
                dlg.Filter = "SpacPrj documents (.SpacPrj)|*.SpacPrj";

                // Display SaveFileDialog by calling ShowDialog method 
                Nullable<bool> result = dlg.ShowDialog();

                // Get the selected file name 
                if (result != true) return;
                using (new WaitCursor())
                {
                    micPrj.ivstrStorageName = dlg.FileName;
                }
            }

            using (new WaitCursor())
            {
                try
                {
                    // An exception from EndEdit is shown with the storage path and its full text
                    // instead of being thrown, and the path chosen above stays in ivstrStorageName
                    // either way.
                    micPrj.EndEdit();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(string.Format("[{0}] - {1}", micPrj.ivstrStorageName, ex.ToString()));
                }
            }

        }

        /// <summary>
        /// Loads a .SpacPrj file the user picks, after confirming that unsaved changes may be
        /// dropped. Cancelling the dialog leaves the current project as it is.
        /// </summary>
        private void miccmdOpen_Click(object sender, RoutedEventArgs e)
        {

            if (micPrj.ivblnModificado)
            {
                if (CyladorMessageBox.Show(GlosarioToolsUi.AbmConfirmarSalirSinGuardar, "", System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.No) return;
            }

            // Create OpenFileDialog 
            OpenFileDialog dlg = null;
            using (new WaitCursor())
            {
                dlg = new OpenFileDialog();
            }
            // Set filter for file extension and default file extension 
            dlg.FileName = "";
            dlg.DefaultExt = ".SpacPrj";
            dlg.Filter = "SpacPrj documents (.SpacPrj)|*.SpacPrj";

            // Display OpenFileDialog by calling ShowDialog method 
            Nullable<bool> result = dlg.ShowDialog();

            // Get the selected file name 
            if (result == true)
            {
                using (new WaitCursor())
                {
                    // Open document 
                    micPrj.Load(dlg.FileName);
                }
                // After loading, the shared color schema switches to the code stored in the loaded
                // project, outside the wait cursor.
                ColorSchema.Instancia.ActSchema(this.micPrj.ivcodSchemaYVersion);
            }
        }

        /// <summary>
        /// Applies a newly chosen color schema to the project content and to the window's first
        /// merged resource dictionary, then invalidates measure, arrange and render so the new
        /// colors show. The event args must be SchemaChangedRoutedEventArgs, and the window needs
        /// at least one merged dictionary.
        /// </summary>
        private void SchemaSelectorButton_SchemaChanged(object sender, RoutedEventArgs e)
        {
            string codSchema = (e as SchemaChangedRoutedEventArgs).ivcodSchema;
            ColorSchema vioColorSchema = new ColorSchema(codSchema);
            micPrj.AsignarSchema(vioColorSchema);
            ColorSchema.ActualizarWindowSchema(this, this.Resources.MergedDictionaries[0], codSchema);
            this.InvalidateMeasure();
            this.InvalidateArrange();
            this.InvalidateVisual();
        }

        private void miccmdAdd_Click(object sender, RoutedEventArgs e)
        {
            // The selected item is the parent, so the phases offer their templates and tools; with
            // nothing selected the item goes at project level.
            AddPrjItem(micPrj.SelectedItem, micPrj);
        }

        /// <summary>
        /// Does nothing when no item is selected; otherwise RemovePrjItem asks before removing the
        /// item.
        /// </summary>
        private void miccmdRemove_Click(object sender, RoutedEventArgs e)
        {
            if (micPrj.SelectedItem == null) return;
            RemovePrjItem(micPrj.SelectedItem);
        }
    }
}
