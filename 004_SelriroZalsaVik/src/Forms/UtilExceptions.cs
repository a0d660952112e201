/*
 * Presents exceptions raised by add, modify and delete commands to the user. One method builds a
 * rich-text dialog that lists the objects blocking a delete, taken from the exception's Data
 * entries. The other unwraps a plain System.Exception by one level, then picks a message by the
 * exception's full type name, showing a localized message box for known types and a rich-text
 * dialog with the whole exception text for any other.
 */
using Selriro.ZalsaVik.Resources;
using Selriro.MileVex.UiBrDc;
using System;
using System.Data.SqlClient;
using System.Text;
using System.Windows;

namespace Selriro.ZalsaVik.Forms
{
    public static class UtilExceptions
    {
        /// <summary>
        /// Expects Data to hold "ivstrLngObj", whose text becomes the 12-point heading, and "aoV",
        /// an IVSelItem array of dependent objects; if either entry is absent, the ToString call or
        /// the foreach throws.
        /// </summary>
        public static void ProcesarBrBorrarConObjDependientesException(BrBorrarConObjDependientesException vioE)
        {
            gifGRtfInfoWpf vifrm = new gifGRtfInfoWpf(GlosarioToolsUi.AbmErrorBorrarConDependientes);
            System.Windows.Documents.FlowDocument vioFlowDocument = new System.Windows.Documents.FlowDocument();
            System.Windows.Documents.Paragraph phPropietario = new System.Windows.Documents.Paragraph(new System.Windows.Documents.Run(vioE.Data["ivstrLngObj"].ToString() + Environment.NewLine));
            phPropietario.FontSize = 12; phPropietario.FontWeight = FontWeights.Bold;
            vioFlowDocument.Blocks.Add(phPropietario);
            UiBr.IVSelItem[] vaoDependencias = (UiBr.IVSelItem[])vioE.Data["aoV"];
            // Each dependency adds two 10-point bold paragraphs: first its keys, then its own
            // ToString text.
            foreach (UiBr.IVSelItem lioDep in vaoDependencias)
            {
                System.Text.StringBuilder viosbKeys = new StringBuilder();
                foreach (object objKey in (object[])lioDep.aoKeys)
                {
                    // Keys are joined as "key. ", so keys 12 and "A" give "12. A. ".
                    viosbKeys.AppendFormat("{0}. ", objKey.ToString());
                }
                phPropietario = new System.Windows.Documents.Paragraph(new System.Windows.Documents.Run(viosbKeys.ToString()));
                phPropietario.FontSize = 10; phPropietario.FontWeight = FontWeights.Bold;
                vioFlowDocument.Blocks.Add(phPropietario);
                phPropietario = new System.Windows.Documents.Paragraph(new System.Windows.Documents.Run(lioDep.ToString() + Environment.NewLine));
                phPropietario.FontSize = 10; phPropietario.FontWeight = FontWeights.Bold;
                vioFlowDocument.Blocks.Add(phPropietario);
            }
            // The dialog shows the document through its nested icrtf members, and ShowDialog
            // blocks until the user closes it.
            vifrm.icrtf.icrtf.Document = vioFlowDocument;
            vifrm.ShowDialog();
        }
        public static void ProcesarAbmCmdOKException(Exception vioE)
        {
            // Matching is by exact full type name, so a subclass of a listed exception has a
            // different name and falls through to the default dialog.
            string vistrTipoException = vioE.GetType().ToString();
            // Only an exception whose type is exactly System.Exception is unwrapped, and only
            // once: an Exception wrapping an ApplicationException shows the inner message, but an
            // Exception wrapping another Exception reaches the default branch with the middle one.
            if (vistrTipoException == "System.Exception")
            {
                if (vioE.InnerException != null)
                {
                    vioE = vioE.InnerException;
                    vistrTipoException = vioE.GetType().ToString();
                }
            }
            switch (vistrTipoException)
            {
                case "Selriro.MileVex.UiBrDc.SpacException":
                case "System.ApplicationException":
                    CyladorMessageBox.Show(vioE.Message); break;
                case "Selriro.MileVex.UiBrDc.BrObjNuevoEnLngAltException":
                    // The cast through "as" assumes the current principal implements
                    // ICyladorPrincipal; any other principal gives null and this line throws.
                    string lienomLng = System.Globalization.CultureInfo.GetCultureInfo((System.Threading.Thread.CurrentPrincipal as ICyladorPrincipal).ivcodLng).DisplayName;
                    string lienomLngDb = System.Globalization.CultureInfo.GetCultureInfo((System.Threading.Thread.CurrentPrincipal as ICyladorPrincipal).ivcodLngDb).DisplayName;
                    // The database language name fills the first placeholder and the user's
                    // language name the second.
                    CyladorMessageBox.Show(string.Format(GlosarioToolsUi.AbmBrObjNuevoEnLngAltException, lienomLngDb, lienomLng));
                    break;
                case "Selriro.MileVex.UiBrDc.BrHijoObligatorioNoCargadoException":
                    UiBrDc.BrHijoObligatorioNoCargadoException iohijoObligatorioNoCargadoException = vioE as UiBrDc.BrHijoObligatorioNoCargadoException;
                    CyladorMessageBox.Show(string.Format(GlosarioToolsUi.AbmHijoObligatorioNoCargado, iohijoObligatorioNoCargadoException.ivnomHijo));
                    break;
                case "Selriro.MileVex.UiBrDc.BrCampoObligatorioNoCargadoException":
                    UiBrDc.BrCampoObligatorioNoCargadoException iocampoObligatorioNoCargadoException = vioE as UiBrDc.BrCampoObligatorioNoCargadoException;
                    CyladorMessageBox.Show(string.Format(GlosarioToolsUi.AbmCampoObligatorioNoCargado, iocampoObligatorioNoCargadoException.ivnomCampo));
                    break;
                case "Selriro.MileVex.UiBrDc.BrObjetoExistenteException":
                    CyladorMessageBox.Show(GlosarioToolsUi.AbmObjetoYaExistente);
                    break;
                case "Selriro.MileVex.UiBrDc.BrObjetoModificadoConcurrentementeException":
                    UiBrDc.BrObjetoModificadoConcurrentementeException ioConcException = vioE as UiBrDc.BrObjetoModificadoConcurrentementeException;
                    // The message is filled with the user code and action time carried on the
                    // exception.
                    CyladorMessageBox.Show(string.Format(GlosarioToolsUi.BrObjetoModificadoConcurrentemente, ioConcException.ivcodUsua, ioConcException.ivdtmAccion));
                    break;
                default:
                    gifGRtfInfoWpf vifrm = new gifGRtfInfoWpf(GlosarioToolsUi.AbmCmdOKExceptionNotHandled);
                    System.Windows.Documents.FlowDocument vioFlowDocument = new System.Windows.Documents.FlowDocument();
                    // Exception.ToString includes the type, message, inner exceptions and stack
                    // trace, so this dialog shows the full details of any unlisted exception.
                    System.Windows.Documents.Paragraph phPropietario = new System.Windows.Documents.Paragraph(new System.Windows.Documents.Run(vioE.ToString()));
                    phPropietario.FontSize = 12; phPropietario.FontWeight = FontWeights.Bold;
                    vioFlowDocument.Blocks.Add(phPropietario);
                    vifrm.icrtf.icrtf.Document = vioFlowDocument;
                    vifrm.ShowDialog();
                    break;
            }
        }
    }
}
