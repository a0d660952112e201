/*
 * Hosts a WebBrowser in design mode as an editable HTML body for an EMailHtml, with toolbar
 * buttons that apply MSHTML editing commands to the current selection. The constructor builds the
 * browser; Navigate loads the message file or an empty template; and the LoadCompleted handler
 * captures the document into mioHTMLDoc and turns on editing. The toolbar handlers, ivstrHtml and
 * coImgs all read mioHTMLDoc and so need that load to have finished. Attachments live in the
 * EMailHtml's name-to-path dictionary, shown through avstrAdjs and refreshed by PropertyChanged.
 * Results are read back as raw HTML plus a map of image sources to resolved addresses.
 */
using MSHTML;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Navigation;
using Microsoft.Win32;
using Selriro.MileVex.UiBr;
using Selriro.ZalsaVik.Resources;
using System.ComponentModel;
using System.Text.RegularExpressions;

namespace Selriro.ZalsaVik.Wpf.Controls
{
    /// <summary>
    /// Interaction logic for gicHtmlEmailEditor.xaml
    /// </summary>
    public partial class gicHtmlEmailEditor : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Empty template whose paragraphs have zero top and bottom margins. Its body is empty,
        /// which ivblnSinDatos treats as no content.
        /// </summary>
        private static string sivstrHtmlVacio = "<html><head><meta content=\"text/html; charset=ISO-8859-1\" http-equiv=\"content-type\">" +
                                                "<title>new</title><style type=\"text/css\">p {margin-bottom: 0; margin-top: 0; }" +
                                                "</style></head><body></body></html>";

        /// <summary>
        /// Stays null until the first LoadCompleted, or until ivblnSinDatos fetches the document
        /// itself.
        /// </summary>
        public HTMLDocument mioHTMLDoc;
        public WebBrowser micwebBrowser;
        private string mivstrDirHtml = null;
        private EMailHtml mioEMailHtml = null;
        /// <summary>
        /// Codes offered by the insert-placeholder button; when null or empty, the button does
        /// nothing.
        /// </summary>
        private Dictionary<string, string> mcvcodReemplazables = null;

        public gicHtmlEmailEditor(EMailHtml vioEMailHtml, Dictionary<string, string> vcvcodReemplazables, string vivstrDirHtml)
        {
            mioEMailHtml = vioEMailHtml;
            mcvcodReemplazables = vcvcodReemplazables;
            mivstrDirHtml = vivstrDirHtml;
            InitializeComponent();
            // The control is its own binding source, so bindings in its XAML resolve against this
            // instance's properties.
            DataContext = this;
            // The browser is created in code and added to the grid, and its handler is hooked
            // before any navigation so the first load is caught.
            micwebBrowser = new WebBrowser();
            micwebBrowser.LoadCompleted += MicwebBrowser_LoadCompleted;
            micgrdHtml.Children.Add(micwebBrowser);
            // Reads the non-public _axIWebBrowser2 field of the WPF WebBrowser to reach the
            // underlying ActiveX browser, then sets its Silent property to true, which suppresses
            // its dialog boxes. If the field or its value is absent, this step is skipped and the
            // browser keeps its defaults.
            var objIWebBrowser = typeof(WebBrowser).GetField(
                     "_axIWebBrowser2",
                     System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            if (objIWebBrowser != null)
            {
                var objComWebBrowser = objIWebBrowser.GetValue(micwebBrowser);
                if (objComWebBrowser != null)
                {
                    objComWebBrowser.GetType().InvokeMember(
                         "Silent",
                         System.Reflection.BindingFlags.SetProperty,
                         null,
                         objComWebBrowser,
                         new Object[] { true });
                }
            }
            micgrdHtml.InvalidateVisual();

        }

        /// <summary>
        /// Nothing is shown until this is called after construction. A stored file path is opened;
        /// otherwise the empty template is loaded from a string.
        /// </summary>
        internal void Navigate()
        {
            if (!string.IsNullOrEmpty(mioEMailHtml.ivstrHtmlFile))
            {
                micwebBrowser.Navigate(mioEMailHtml.ivstrHtmlFile);
            }
            else
            {
                micwebBrowser.NavigateToString(sivstrHtmlVacio);
            }
        }

        #region handlers

        /// <summary>
        /// Runs on every completed load, so each newly loaded document is captured and made
        /// editable.
        /// </summary>
        void MicwebBrowser_LoadCompleted(object sender, NavigationEventArgs e)
        {
            mioHTMLDoc = micwebBrowser.Document as HTMLDocument;
            mioHTMLDoc.designMode = "On";
        }

        /// <summary>
        /// Reads and writes the EMailHtml subject directly and raises no change notification.
        /// </summary>
        public string ivstrSubject { get { return mioEMailHtml.ivstrSubject; } set { mioEMailHtml.ivstrSubject = value; } }

        #endregion handlers

        #region public
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string strPropertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(strPropertyName));
        }

        private void miccmdAddAdj_Click(object sender, RoutedEventArgs e)
        {
            var openFileDialog = new OpenFileDialog();
            openFileDialog.DefaultExt = ".*";
            openFileDialog.Filter = "All Files (*.*)|*.*";
            // The result is nullable, and only an explicit true adds a file.
            bool? result = openFileDialog.ShowDialog();
            if (result == true)
            {
                string filename = openFileDialog.FileName;
                // Attachments are keyed by file name alone, with the full path as value. Two files
                // with the same name from different folders map to the same key; the later replaces
                // the earlier.
                mioEMailHtml.cvstrNomYPathAdjs[Path.GetFileName(filename)] = filename;
                // The getter builds a new array on every read, so raising this change makes
                // bindings fetch the updated list of names.
                OnPropertyChanged("avstrAdjs");
            }

        }

        public string[] avstrAdjs
        {
            get { return mioEMailHtml.cvstrNomYPathAdjs.Keys.ToArray(); }
        }

        /// <summary>
        /// Nothing happens without a selection. The selected item is the file-name key, so removing
        /// it also drops that attachment's path.
        /// </summary>
        private void miccmdRemoveAdj_Click(object sender, RoutedEventArgs e)
        {
            if (miclstAdjs.SelectedItem == null) return;
            string str = (string)miclstAdjs.SelectedItem;
            mioEMailHtml.cvstrNomYPathAdjs.Remove(str);
            OnPropertyChanged("avstrAdjs");

        }



        /// <summary>
        /// True when there is nothing to save: either the document cannot be obtained, in which
        /// case a message names the language, or the lowercased markup still contains an empty
        /// body, as the untouched template does. Any body content gives false.
        /// </summary>
        public bool ivblnSinDatos
        {
            get
            {
                string str = null;
                if (mioHTMLDoc == null)
                {
                    // Tries the browser's current document directly, for when LoadCompleted has
                    // not yet stored it.
                    mioHTMLDoc = micwebBrowser.Document as HTMLDocument;
                    if (mioHTMLDoc == null)
                    {
                        MessageBox.Show("Sin Datos para lenguaje " + ioEMailHtml.ivcodLng);
                        return true;
                    }
                }
                str = mioHTMLDoc.documentElement.innerHTML.ToLower();
                return str.Contains("<body></body>");
            }
        }

        public EMailHtml ioEMailHtml { get { return mioEMailHtml; } }

        public string ivstrHtml
        {
            get
            {
                // Sources that begin with about: lose that prefix, so src="about:a.png" becomes
                // src="a.png".
                string str = mioHTMLDoc.documentElement.innerHTML;
                //Resultado del html de la página

                str = str.Replace("src=\"about:", "src=\"");
                return str;
            }
        }

        public Dictionary<string, string> coImgs
        {
            get
            {
                var vcoRespuesta = new Dictionary<string, string>();

                foreach (IHTMLElement tag in mioHTMLDoc.images)
                {
                    // href is the address resolved by the image element, not the attribute text
                    // found below.
                    string href = (tag as IHTMLImgElement).href;
                    // Use regular expression to find the values of the src attributes of
                    // <img> tags.
                    string vivstrSrc = Regex.Match(tag.outerHTML, "<img.+?src=[\"'](.+?)[\"'].+?>", RegexOptions.IgnoreCase).Groups[1].Value;
                    // The pattern needs a quoted src and at least one character between the closing
                    // quote and '>', so <img src="a.png"> yields nothing. The fallback skips src=
                    // and cuts at the closing quote, or for an unquoted value at the next space or
                    // '>', giving a.png.
                    if (string.IsNullOrEmpty(vivstrSrc))
                    {
                        string str = tag.outerHTML;
                        str = str.Substring(str.IndexOf("src=") + 4);
                        if (str.StartsWith("\""))
                        {
                            vivstrSrc = str.Substring(1, str.IndexOf('"', 1) - 1);
                        }
                        else if (str.StartsWith("'"))
                        {
                            vivstrSrc = str.Substring(1, str.IndexOf('\'', 1) - 1);
                        }
                        else
                        {
                            vivstrSrc = str.Substring(0, str.IndexOfAny(new[] { ' ', '>' }));
                        }
                    }
                    if (vivstrSrc.StartsWith("about:"))
                    {
                        vivstrSrc = vivstrSrc.Remove(0, "about:".Length);
                        if (href.StartsWith("about:"))
                        {
                            href = "file:///" + Path.Combine(mivstrDirHtml, vivstrSrc).Replace("\\", "/");
                        }
                    }

                    vcoRespuesta[vivstrSrc] = href;
                }
                return vcoRespuesta;

            }
        }

        /// <summary>
        /// Returns a new list on every read; the chosen entry is passed as text to the FontSize
        /// command.
        /// </summary>
        public List<string> cvstrFontSizes
        {
            get
            {
                return new List<string> { "8", "9", "10", "11", "12", "14", "16", "18", "20", "22", "24", "26",
              "28", "36", "48", "72" };
            }
        }

        #endregion

        /// <summary>
        /// Applies to the current selection, so the document must already be loaded.
        /// </summary>
        private void miccboFont_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            (mioHTMLDoc as IHTMLDocument2).execCommand("FontName", false, (sender as ComboBox).SelectedItem.ToString());

        }

        private void miccboFontSize_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            bool blnOk = (mioHTMLDoc as IHTMLDocument2).execCommand("FontSize", false, (sender as ComboBox).SelectedItem.ToString());
        }

        /// <summary>
        /// One handler serves every toolbar button and picks the action by the sender's Name, so
        /// each case string must match a button name.
        /// </summary>
        private void miccmdTool_Click(object sender, RoutedEventArgs e)
        {
            switch ((sender as Control).Name)
            {
                case "miccmdImg":
                    using (var openFileDialog1 = new System.Windows.Forms.OpenFileDialog())
                    {
                        openFileDialog1.Filter = "Image files (*.jpg)|*.jpg;*.png;*.gif;*.bmp|All files (*.*)|*.*";
                        openFileDialog1.RestoreDirectory = true;

                        var result = openFileDialog1.ShowDialog();
                        if (result != System.Windows.Forms.DialogResult.OK)
                            break;

                        // Insert Image
                        dynamic rng = mioHTMLDoc.selection.createRange();
                        // Inserts, at the selection, an img whose alt is the file name and whose
                        // src is the full local path; coImgs later reports such images under that
                        // path.
                        rng.pasteHTML(string.Format("<img alt=\"{0}\" src=\"{1}\">", Path.GetFileName(openFileDialog1.FileName), openFileDialog1.FileName));
                    }
                    break;
                case "miccmdBold":
                    mioHTMLDoc.execCommand("Bold", false, null);
                    break;
                case "miccmdItalic":
                    mioHTMLDoc.execCommand("Italic", false, null);
                    break;
                case "miccmdUnderline":
                    mioHTMLDoc.execCommand("Underline", false, null);
                    break;
                case "miccmdColor":
                case "miccmdBackColor":
                    // Get the colors
                    var systemColor = new Color();
                    using (var colorGet = new System.Windows.Forms.ColorDialog())
                    {
                        colorGet.AllowFullOpen = true;
                        colorGet.FullOpen = true;
                        var wfColorDlgResult = colorGet.ShowDialog();
                        if (wfColorDlgResult == System.Windows.Forms.DialogResult.OK)
                        {
                            systemColor.A = colorGet.Color.A;
                            systemColor.B = colorGet.Color.B;
                            systemColor.G = colorGet.Color.G;
                            systemColor.R = colorGet.Color.R;
                        }
                        else
                            break;
                    }

                    // Alpha is dropped, so R 255, G 128, B 0 gives "#FF8000".
                    string cstrColorHtml = string.Format("#{0:X2}{1:X2}{2:X2}", systemColor.R, systemColor.G, systemColor.B);
                    // Text color applies to the selection, while the background color is set on
                    // the style of the whole body.
                    if ((sender as Control).Name == "miccmdColor")
                    {
                        mioHTMLDoc.execCommand("ForeColor", false, cstrColorHtml);
                    } else
                    {
                        mioHTMLDoc.body.style.background = cstrColorHtml;
                    }
                    break;
                case "miccmdLeftAlign":
                    mioHTMLDoc.execCommand("JustifyLeft", false, null);
                    break;
                case "miccmdCenterAlign":
                    mioHTMLDoc.execCommand("JustifyCenter", false, null);
                    break;
                case "miccmdRightAlign":
                    mioHTMLDoc.execCommand("JustifyRight", false, null);
                    break;
                case "miccmdJustifyAlign":
                    mioHTMLDoc.execCommand("JustifyFull", false, null);
                    break;
                case "miccmdInsertOrderedList":
                    mioHTMLDoc.execCommand("InsertOrderedList", false, null);
                    break;
                case "miccmdInsertUnOrderedList":
                    mioHTMLDoc.execCommand("InsertUnorderedList", false, null);
                    break;
                case "miccmdOutIndent":
                    mioHTMLDoc.execCommand("Outdent", false, null);
                    break;
                case "miccmdIndent":
                    mioHTMLDoc.execCommand("Indent", false, null);
                    break;
                case "miccmdAddReemplazable":
                    if (mcvcodReemplazables == null) return;
                    if (mcvcodReemplazables.Count == 0) return;
                    // The choice list is built from the codes, and the chosen index reads its
                    // entry back from that same list.
                    var cvSelReemplazables = new VTextos(mcvcodReemplazables);
                    gifGInputBox vgifReemplazable = new gifGInputBox(GlosarioToolsUi.gifGSel_SeleccioneElemento, cvSelReemplazables, -1);
                    // OK with nothing chosen gives -1, and nothing is inserted.
                    if (vgifReemplazable.ShowDialog() == System.Windows.Forms.DialogResult.OK && (int)vgifReemplazable.ioResultado > -1)
                    {
                        dynamic rng = mioHTMLDoc.selection.createRange();
                        // Setting the range text replaces the selection with the chosen code as
                        // plain text, not as markup.
                        rng.text = cvSelReemplazables[(int)vgifReemplazable.ioResultado].iocod;
                    };
                    break;
            }
        }

    }
}
