/*
 * Wraps a WPF RichTextBox (micrtf) that reads and writes RTF through file dialogs and the ivrtf
 * property, and treats hyperlinks whose NavigateUri holds a code between two marker strings as
 * references to RTF to embed. InsertarLink creates such links at the caret, and AsignarClickEnHLs
 * hooks clicks so that OnHyperlinkClicked reports either the decoded code or the plain URI.
 * ivrtfFinal copies the content into a second, unshown control. It asks a delegate for each code's
 * RTF in a given language, caches the result in mcvrtfs and swaps each link for it, repeating
 * while the inserted RTF still contains links.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Microsoft.Win32;
using System.IO;

namespace Selriro.ZalsaVik.Wpf.Controls
{
    public partial class gicRichText : UserControl
    {
        /// <summary>
        /// Start and end markers wrapped around a link code inside NavigateUri; IsRtfEmbedded
        /// recognises a link by the start marker and takes the text between the first '&gt;' and
        /// the end marker.
        /// </summary>
        private static string mivstrIni = "<Selriro.MileVex.UiBrDc.RtfEmbed.HyperLink>";
        private static string mivstrFin = "</Selriro.MileVex.UiBrDc.RtfEmbed.HyperLink>";
        /// <summary>
        /// Escapes the RTF control characters. Backslashes go first so the ones added before braces
        /// are not doubled again: a{b\c} becomes a\{b\\c\}.
        /// </summary>
        public static string ivstrRtfFriendly(string vivstr)
        {
            StringBuilder vioStrbld = new StringBuilder(vivstr);
            vioStrbld.Replace("\\", "\\\\");
            vioStrbld.Replace("{", "\\{");
            vioStrbld.Replace("}", "\\}");
            return vioStrbld.ToString();
        }
        /// <summary>
        /// Undoes ivstrRtfFriendly with the same three substitutions, so a\{b\\c\} becomes
        /// a\{b\c\}, then a{b\c\}, then a{b\c}.
        /// </summary>
        public static string ivstrDesdeRtfFriendly(string vivstr)
        {
            StringBuilder vioStrbld = new StringBuilder(vivstr);
            vioStrbld.Replace("\\\\", "\\");
            vioStrbld.Replace("\\{", "{");
            vioStrbld.Replace("\\}", "}");
            return vioStrbld.ToString();
        }
        /// <summary>
        /// Data passed to OnHyperlinkClicked handlers; the setters are internal, so outside the
        /// assembly the values are only set through the constructor.
        /// </summary>
        public class RichTextExArgs : EventArgs
        {
            /// <summary>
            /// Hyperlink navigation value
            /// </summary>
            public string ivstrValor
            {
                get { return mivstrValor; }
                internal set { mivstrValor = value; }
            } private string mivstrValor;
            /// <summary>
            /// Hyperlink type
            /// </summary>
            public eTipoHyperlink ieTipoHyperlink
            {
                get { return mieTipoHyperlink; }
                internal set { mieTipoHyperlink = value; }
            } private eTipoHyperlink mieTipoHyperlink;

            public RichTextExArgs(eTipoHyperlink vieTipoHyperlink, string vivstrValor)
            {
                mieTipoHyperlink = vieTipoHyperlink;
                mivstrValor = vivstrValor;
            }
        }
        public delegate void RichTextHyperlinkClickedHandler(object sender, RichTextExArgs vioRichTextExArgs);
        /// <summary>
        /// Starts with a no-op handler, so raising the event with no outside subscribers does
        /// nothing.
        /// </summary>
        public event RichTextHyperlinkClickedHandler OnHyperlinkClicked = new RichTextHyperlinkClickedHandler((sender, args) => { });
        /// <summary>
        /// Standard means the raw URI is reported; CyladorDatoEmbebido means the value is a code
        /// decoded from between the markers.
        /// </summary>
        public enum eTipoHyperlink
        {
            Standard = 0,
            CyladorDatoEmbebido = 1
        }

        private string mivnomFilename;

        /// <summary>
        /// Hyperlinks that already have the click handler attached, so a rescan does not subscribe
        /// the same link twice.
        /// </summary>
        List<Hyperlink> mcoHLs = new List<Hyperlink>();
        /// <summary>
        /// Cache from key "code_language" to the RTF the delegate returned; it is created on the
        /// first ivrtfFinal call and kept across calls.
        /// </summary>
        public Dictionary<string,string> mcvrtfs = null;

        public gicRichText()
        {
            InitializeComponent();
            // Lets hyperlinks inside the editable document respond to the mouse, which the link
            // click handling relies on.
            micrtf.IsDocumentEnabled = true;
        }

        public RichTextBox icrtf
        {
            get { return micrtf; }
        }

        /// <summary>
        /// Replaces the whole document with the chosen RTF file; an ArgumentException is shown in a
        /// message box. Links loaded here get no click handler, because only ivrtf and InsertarLink
        /// run AsignarClickEnHLs.
        /// </summary>
        private void miccmdOpen_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                OpenFileDialog vioOpenFileDlg = new OpenFileDialog();
                vioOpenFileDlg.DefaultExt = ".rtf";
                vioOpenFileDlg.Filter = "RTF documents (.rtf)|*.rtf";

                if (vioOpenFileDlg.ShowDialog() == true)
                {
                    using (FileStream vioFileStream = new FileStream(vioOpenFileDlg.FileName, FileMode.Open, FileAccess.Read))
                    {
                        TextRange vioTextRange = new TextRange(micrtf.Document.ContentStart, micrtf.Document.ContentEnd);
                        vioTextRange.Load(vioFileStream, DataFormats.Rtf);
                    }
                }
            }
            catch (ArgumentException vioArgExc)
            {
                MessageBox.Show(vioArgExc.ToString());
            }
        }

        /// <summary>
        /// Writes the whole document as RTF to the chosen file; unlike opening, nothing here
        /// catches exceptions.
        /// </summary>
        private void miccmdSave_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog vioSaveFileDlg = new SaveFileDialog();
            vioSaveFileDlg.FileName = "Document";
            vioSaveFileDlg.DefaultExt = ".rtf";
            vioSaveFileDlg.Filter = "RTF documents (.rtf)|*.rtf";

            if (vioSaveFileDlg.ShowDialog() == true)
            {
                // Create truncates an existing file, so none of its old bytes remain after the
                // new content.
                using (FileStream vioFileStream = new FileStream(vioSaveFileDlg.FileName, FileMode.Create, FileAccess.Write))
                {
                    TextRange vioTextRange = new TextRange(micrtf.Document.ContentStart, micrtf.Document.ContentEnd);
                    vioTextRange.Save(vioFileStream, DataFormats.Rtf);
                }
            }
        }

        public string ivnomFilename
        {
            get { return mivnomFilename; }
            set { mivnomFilename = value; }
        }

        /// <summary>
        /// Only shows or collapses the editing toolbar buttons; miccmdSave is not in the list and
        /// stays visible.
        /// </summary>
        public bool ivblnModificable
        {
            get { return mivblnModificable; }
            set {
                mivblnModificable = value;
                // Collapsed rather than Hidden, so the hidden buttons also take no layout space.
                var vioVisibilidadCtes = mivblnModificable ? Visibility.Visible : Visibility.Collapsed;
                miccmdAlignCenter.Visibility = vioVisibilidadCtes;
                miccmdAlignJustify.Visibility = vioVisibilidadCtes;
                miccmdAlignLeft.Visibility = vioVisibilidadCtes;
                miccmdAlignRight.Visibility = vioVisibilidadCtes;
                miccmdBold.Visibility = vioVisibilidadCtes;
                miccmdCopy.Visibility = vioVisibilidadCtes;
                miccmdCut.Visibility = vioVisibilidadCtes;
                miccmdDecreaseFontSize.Visibility = vioVisibilidadCtes;
                miccmdDecreaseIndentation.Visibility = vioVisibilidadCtes;
                miccmdIncreaseFontSize.Visibility = vioVisibilidadCtes;
                miccmdIncreaseIndentation.Visibility = vioVisibilidadCtes;
                miccmdItalic.Visibility = vioVisibilidadCtes;
                miccmdOpen.Visibility = vioVisibilidadCtes;
                miccmdPaste.Visibility = vioVisibilidadCtes;
                miccmdRedo.Visibility = vioVisibilidadCtes;
                miccmdToggleBullets.Visibility = vioVisibilidadCtes;
                miccmdToggleNumbering.Visibility = vioVisibilidadCtes;
                miccmdUnderline.Visibility = vioVisibilidadCtes;
                miccmdUndo.Visibility = vioVisibilidadCtes;
            }
        } private bool mivblnModificable = true;

        /// <summary>
        /// The getter serializes the entire document to RTF in memory. The setter clears the
        /// document on null or empty input; otherwise it loads the RTF over the whole content and
        /// hooks the new links.
        /// </summary>
        public string ivrtf
        {
            get
            {

                TextRange vioTextRange = new TextRange(micrtf.Document.ContentStart, micrtf.Document.ContentEnd);
                MemoryStream vioMS = new MemoryStream();

                vioTextRange.Save(vioMS, DataFormats.Rtf);
                // Encoding.Default is also used by the setter and InsertarLink, so text and bytes
                // are converted the same way in both directions.
                return Encoding.Default.GetString(vioMS.ToArray());
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    micrtf.Document.Blocks.Clear();
                }
                else
                {
                    // "&amp;" is turned back into "&" before loading, the same unescaping
                    // IsRtfEmbedded applies to link codes.
                    MemoryStream vioMS = new MemoryStream(Encoding.Default.GetBytes(value.Replace("&amp;", "&")));

                    // Selecting everything first makes Selection.Load replace the whole content
                    // instead of inserting at the caret.
                    micrtf.SelectAll();
                    micrtf.Selection.Load(vioMS, DataFormats.Rtf);

                    // The old Hyperlink objects are gone after the load, so the list is reset
                    // before the new links are hooked.
                    mcoHLs.Clear();
                    AsignarClickEnHLs();
                }
            }
        }
        /// <summary>
        /// Walks every context position of the document. At a position where a child element
        /// starts, such as a Run inside a link, the pointer's Parent is the enclosing Hyperlink. A
        /// link with several child elements is met several times, which mcoHLs absorbs.
        /// </summary>
        void AsignarClickEnHLs()
        {
            FlowDocument document = micrtf.Document;

            // GetNextContextPosition returns null past the end of the content, so the loop checks
            // for null as well as the end position.
            for (TextPointer vioTextPointer = document.ContentStart; vioTextPointer != null && vioTextPointer.CompareTo(document.ContentEnd) <= 0; vioTextPointer = vioTextPointer.GetNextContextPosition(LogicalDirection.Forward))
            {
                if (vioTextPointer.GetPointerContext(LogicalDirection.Forward) == TextPointerContext.ElementStart)
                {
                    if (vioTextPointer.Parent is Hyperlink)
                    {
                        Hyperlink vioHyperlink = vioTextPointer.Parent as Hyperlink;
                        if (!mcoHLs.Contains(vioHyperlink))
                        {
                            vioHyperlink.PreviewMouseLeftButtonDown += lioHL_MouseLeftButtonDown;
                            mcoHLs.Add(vioHyperlink);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Reverts the &amp;amp;, &amp;gt; and &amp;lt; entity forms in the URI text. If the start
        /// marker is present, it returns true with the code unescaped by ivstrDesdeRtfFriendly:
        /// markers around X\{1\} give X{1}. Otherwise it returns false with an empty code. If the
        /// end marker is absent, IndexOf gives -1 and Remove throws.
        /// </summary>
        bool IsRtfEmbedded(string vivcodHL, out string vivcodRtf)
        {
            string vioStrRet = vivcodHL.Replace("&amp;", "&");
            vioStrRet = vioStrRet.Replace("&gt;", ">").Replace("&lt;", "<");
            if (vioStrRet.Contains(mivstrIni))
            {
                vioStrRet = vioStrRet.Substring(vioStrRet.IndexOf(">") + 1);
                vivcodRtf = ivstrDesdeRtfFriendly(vioStrRet.Remove(vioStrRet.IndexOf(mivstrFin)));
                return true;
            }
            vivcodRtf = "";
            return false;
        }

        /// <summary>
        /// Raises OnHyperlinkClicked with micrtf as sender, not the Hyperlink. A marker link
        /// reports its decoded code; any other link reports its full URI text.
        /// </summary>
        private void lioHL_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            string vioStrRtf;
            if (IsRtfEmbedded((sender as Hyperlink).NavigateUri.ToString(), out vioStrRtf))
            {
                if (OnHyperlinkClicked != null)
                {
                    OnHyperlinkClicked.Invoke(micrtf, new RichTextExArgs(eTipoHyperlink.CyladorDatoEmbebido,vioStrRtf));
                }
            }
            else
            {
                if (OnHyperlinkClicked != null)
                {
                    OnHyperlinkClicked.Invoke(micrtf, new RichTextExArgs(eTipoHyperlink.Standard , (sender as Hyperlink).NavigateUri.ToString()));
                }
            }
        }

        /// <summary>
        /// Builds a throwaway FlowDocument holding only the new link and saves it to RTF. It then
        /// loads that RTF at the caret, normally an empty range there, so the link goes in the same
        /// way loaded RTF does. Finally it hooks the link's click handler.
        /// </summary>
        public void InsertarLink(string vivnomHL, string vivcodHL)
        {
            FlowDocument doc = new FlowDocument();
            Paragraph p = new Paragraph();

            Run rDisplay = new Run(vivnomHL);
            Hyperlink hlDisplay = new Hyperlink(rDisplay);
            // The code is RTF-escaped because braces and backslashes are control characters once
            // the URI is written into RTF. Relative kind lets the marker text stand as a URI
            // without a scheme.
            Uri uri = new Uri(mivstrIni + ivstrRtfFriendly(vivcodHL) + mivstrFin, UriKind.Relative);
            hlDisplay.NavigateUri = uri;

            p.Inlines.Add(hlDisplay);
            doc.Blocks.Add(p);

            using (MemoryStream vioMS = new MemoryStream())
            {
                TextRange vioTextRange = new TextRange(doc.ContentStart, doc.ContentEnd);
                vioTextRange.Save(vioMS, DataFormats.Rtf);
                string vivrtf = Encoding.Default.GetString(vioMS.ToArray());

                using (MemoryStream vioMSLoad = new MemoryStream(Encoding.Default.GetBytes(vivrtf)))
                {
                    TextRange vioTextRange2 = new TextRange(micrtf.CaretPosition, micrtf.CaretPosition.GetInsertionPosition(LogicalDirection.Backward));
                    vioTextRange2.Load(vioMSLoad, DataFormats.Rtf);
                }
            }
            AsignarClickEnHLs();
        }
        /// <summary>
        /// Replaces every link whose decoded code equals vivcodHL with vivrtfAEmbeber. Each whole
        /// link element, from ElementStart to ElementEnd, is overwritten, so the link disappears
        /// afterwards in either branch, which lets ivrtfFinal's loop end.
        /// </summary>
        private void ReemplazarRtf(string vivcodHL, string vivrtfAEmbeber)
        {
            FlowDocument document = micrtf.Document;
            bool vblnEsNoEncontrado = false;
            // Missing RTF becomes a plain-text marker, so code A1 yields <<<<[A1] NO ENCONTRADO /
            // NOT FOUND>>>>, loaded as Text because it is not RTF.
            if (string.IsNullOrEmpty(vivrtfAEmbeber))
            {
                vblnEsNoEncontrado = true;
                vivrtfAEmbeber = $"<<<<[{vivcodHL}] NO ENCONTRADO / NOT FOUND>>>>";
            }

            string vioTagIni = mivstrIni + ivstrRtfFriendly(vivcodHL) + mivstrFin;

            for (TextPointer vioTextPointer = document.ContentStart; vioTextPointer != null && vioTextPointer.CompareTo(document.ContentEnd) <= 0; vioTextPointer = vioTextPointer.GetNextContextPosition(LogicalDirection.Forward))
            {
                //TextElement: Un TextPointer de un contexto que está  apuntando a un borde de un elemento de texto que soporta posiciones de texto secundarias
                if (vioTextPointer.GetPointerContext(LogicalDirection.Forward) == TextPointerContext.ElementStart)//cuando llega al inicio de un elemento secundario
                {
                    if (vioTextPointer.Parent is Hyperlink)
                    {
                        Hyperlink vioHyperlink = vioTextPointer.Parent as Hyperlink;
                        string vivcodHLrtf;
                        if (IsRtfEmbedded(vioHyperlink.NavigateUri.ToString(), out vivcodHLrtf))
                        {
                            if (vivcodHLrtf.CompareTo(vivcodHL) == 0)
                            {
                                // BeginChange and EndChange group the replacement into one change
                                // block of the text box.
                                micrtf.BeginChange();
                                TextRange vioInsertionPosition =
                                    new TextRange(vioHyperlink.ElementStart, vioHyperlink.ElementEnd);
                                    
                                using (var vioStream = new MemoryStream())
                                {
                                    // StreamWriter writes UTF-8 by default, unlike the
                                    // Encoding.Default conversions elsewhere. Flush pushes the
                                    // bytes into the stream and Seek rewinds it, so Load reads
                                    // from the start. Load must run inside the using, since
                                    // disposing the writer also closes the stream.
                                    using (StreamWriter vioSW = new StreamWriter(vioStream))
                                    {
                                        vioSW.Write(vivrtfAEmbeber);
                                        vioSW.Flush();
                                        vioStream.Seek(0, SeekOrigin.Begin);
                                        if (vblnEsNoEncontrado)
                                            vioInsertionPosition.Load(vioStream, DataFormats.Text);
                                        else
                                            vioInsertionPosition.Load(vioStream, DataFormats.Rtf);

                                    }
                                }

                                micrtf.EndChange();
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Appends each distinct decoded code of marker links to the given list, or to a new one
        /// when null, and returns that same list; plain links are ignored.
        /// </summary>
        public List<string> cvcodHyperLinks(List<string> vcvcodHLs)
        {
            List<string> vcodHLs = vcvcodHLs??new List<string>();
                
            FlowDocument document = micrtf.Document;

            for (TextPointer vioTextPointer = document.ContentStart; vioTextPointer != null && vioTextPointer.CompareTo(document.ContentEnd) <= 0; vioTextPointer = vioTextPointer.GetNextContextPosition(LogicalDirection.Forward))
            {
                //TextElement: Un TextPointer de un contexto que está  apuntando a un borde de un elemento de texto que soporta posiciones de texto secundarias
                if (vioTextPointer.GetPointerContext(LogicalDirection.Forward) == TextPointerContext.ElementStart)//cuando llega al inicio de un elemento secundario
                {
                    if (vioTextPointer.Parent is Hyperlink)
                    {
                        Hyperlink vioHyperlink = vioTextPointer.Parent as Hyperlink;
                        string vivcodHLrtf;
                        if (IsRtfEmbedded(vioHyperlink.NavigateUri.ToString(), out vivcodHLrtf))
                        {
                            if (!vcodHLs.Contains(vivcodHLrtf))
                                vcodHLs.Add(vivcodHLrtf);
                        }
                    }
                }
            }
            return vcodHLs;
        }

        /// <summary>
        /// Given a code and a language code, returns the RTF to embed; an empty or null result
        /// produces the not-found text.
        /// </summary>
        public delegate string ivrtfDeCodRtfDelegate(string vivcodRtf, string vivcodLng);
        /// <summary>
        /// Loads vivrtf into this control first, replacing what it showed, then resolves the links.
        /// </summary>
        public string ivrtfFinal(string vivrtf, ivrtfDeCodRtfDelegate vivrtfDeCodRtfDelegate, string vivcodLng)
        {
            ivrtf = vivrtf;
            return ivrtfFinal(vivrtfDeCodRtfDelegate, vivcodLng);
        }
        /// <summary>
        /// Works on a new, unshown gicRichText holding a copy of this content, so this control
        /// keeps its links. Because it constructs a control, it must run on a WPF UI thread. Each
        /// pass replaces every code found, then rescans the copy, because the embedded RTF can
        /// bring new links. If A's RTF links to B and B's has none, pass one replaces A, pass two
        /// replaces B, and the next scan is empty.
        /// </summary>
        public string ivrtfFinal(ivrtfDeCodRtfDelegate vivrtfDeCodRtfDelegate, string vivcodLng)
        {
            if (mcvrtfs == null)
                mcvrtfs = new Dictionary<string, string>();
            gicRichText vioHac = new gicRichText();
            vioHac.ivrtf = ivrtf;
           
            List<string> vcoWrk = cvcodHyperLinks(null);
            bool vblnExisten = vcoWrk.Count > 0;
            string vioStrRtf = null;
            int vivinaux = 0;
            while (vblnExisten)
            {
                foreach(var vivcod in vcoWrk)
                {
                    // The key pairs code and language, so code A1 in language es is cached as
                    // A1_es and the delegate is asked only once per pair.
                    if(!mcvrtfs.TryGetValue(vivcod+"_"+ vivcodLng,out vioStrRtf))
                    {
                        vioStrRtf = vivrtfDeCodRtfDelegate(vivcod, vivcodLng);
                        mcvrtfs.Add(vivcod + "_" + vivcodLng, vioStrRtf);
                    }
                    vioHac.ReemplazarRtf(vivcod, vioStrRtf);
                }
                vcoWrk = vioHac.cvcodHyperLinks(null);
                vblnExisten = vcoWrk.Count > 0;
                vivinaux++;
                // Guards against codes whose RTF keeps producing links, such as one referring to
                // itself; the exception comes after the 101st pass.
                if(vivinaux> 100)
                {
                    throw new Exception("Maximum Number of Iterations reached");
                }
            }
            return vioHac.ivrtf;
        }

        /// <summary>
        /// Each AppendText overload adds a new paragraph after the existing content, with the
        /// formatting set on that paragraph.
        /// </summary>
        public void AppendText(string vivstr)
        {
            var flowDocument = icrtf.Document;
            Paragraph paragraph = new Paragraph(new Run(vivstr));
            flowDocument.Blocks.Add(paragraph);
        }
        public void AppendText(string vivstr, FontFamily vioFontFamily, double vivvalFontSize)
        {
            var flowDocument = icrtf.Document;
            Paragraph paragraph = new Paragraph(new Run(vivstr));

            paragraph.FontFamily = vioFontFamily;
            paragraph.FontSize = vivvalFontSize;
            flowDocument.Blocks.Add(paragraph);
        }
        public void AppendText(string vivstr, FontFamily vioFontFamily, double vivvalFontSize, FontWeight vieFontWeight, FontStyle vieFontStyle)
        {
            var flowDocument = icrtf.Document;
            Paragraph paragraph = new Paragraph(new Run(vivstr));

            paragraph.FontWeight = vieFontWeight;
            paragraph.FontFamily = vioFontFamily;
            paragraph.FontStyle = vieFontStyle;
            paragraph.FontSize = vivvalFontSize;
            flowDocument.Blocks.Add(paragraph);
        }
        public void AppendText(string vivstr, FontFamily vioFontFamily, double vivvalFontSize, Brush vioBrush)
        {
            var flowDocument = icrtf.Document;
            Paragraph paragraph = new Paragraph(new Run(vivstr));

            paragraph.FontFamily = vioFontFamily;
            paragraph.FontSize = vivvalFontSize;
            paragraph.Foreground = vioBrush;
            flowDocument.Blocks.Add(paragraph);
        }
        public void AppendText(string vivstr, FontFamily vioFontFamily, double vivvalFontSize, FontWeight vieFontWeight, FontStyle vieFontStyle, Brush vioBrush)
        {
            var flowDocument = icrtf.Document;
            Paragraph paragraph = new Paragraph(new Run(vivstr));

            paragraph.FontWeight = vieFontWeight;
            paragraph.FontFamily = vioFontFamily;
            paragraph.FontStyle = vieFontStyle;
            paragraph.FontSize = vivvalFontSize;
            paragraph.Foreground = vioBrush;
            flowDocument.Blocks.Add(paragraph);
        }


        /// <summary>
        /// Maps System.Drawing's Bold and Italic flags to WPF weight and style and finds the family
        /// by name; SizeInPoints becomes FontSize unchanged. Other Font flags, such as underline,
        /// are not carried over.
        /// </summary>
        public void AppendText(string vivstr, System.Drawing.Font vioFont, Brush vioBrush)
        {
            FontWeight vieFontWeight = FontWeights.Normal;
            if (vioFont.Bold)
                    vieFontWeight = FontWeights.Bold;

            FontStyle vieFontStyle = FontStyles.Normal;
            if (vioFont.Italic)
                vieFontStyle = FontStyles.Italic;
                    
            AppendText(vivstr, new FontFamily(vioFont.FontFamily.Name), vioFont.SizeInPoints, vieFontWeight, vieFontStyle, vioBrush);
        }
        /// <summary>
        /// Same mapping as the overload above, but without a brush, so the text keeps the inherited
        /// foreground.
        /// </summary>
        public void AppendText(string vivstr, System.Drawing.Font vioFont)
        {
            FontWeight vieFontWeight = FontWeights.Normal;
            if (vioFont.Bold)
                vieFontWeight = FontWeights.Bold;

            FontStyle vieFontStyle = FontStyles.Normal;
            if (vioFont.Italic)
                vieFontStyle = FontStyles.Italic;

            AppendText(vivstr, new FontFamily(vioFont.FontFamily.Name), vioFont.SizeInPoints, vieFontWeight, vieFontStyle);
        }
    }
}
