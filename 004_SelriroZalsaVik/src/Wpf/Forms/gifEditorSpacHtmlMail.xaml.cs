/*
 * Edits one HTML e-mail per language and packs them all into a single archive. The constructor
 * unpacks the given archive, or starts an empty folder, in a temporary directory. It then loads
 * one EMailHtml per language code from that folder and gives each to its own gicHtmlEmailEditor on
 * a tab. When the window loads, every editor navigates, and a timer then selects each tab in turn
 * before returning to the first. Reading ivstrZipFile writes the editors' current subject, HTML,
 * images and attachments to a new temporary folder and zips it under the given extension; Save
 * copies that archive to a file the user picks.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Selriro.MileVex.UiBrDc;
using System.IO;
using System.Text;
using Selriro.ZalsaVik.Wpf.Controls;
using Selriro.MileVex.UiBr;
using Selriro.ZalsaVik.Resources;
using System.Windows.Threading;
using System.Globalization;

namespace Selriro.ZalsaVik.Wpf.Forms
{
    /// <summary>
    /// Editor de los e-mails HTML en varios idiomas empaquetados en un fichero comprimido.
    /// </summary>
public partial class gifEditorSpacHtmlMail : Window
    {   // Creacion e Inicializacion de Instancias

    #region Controles UI
    #endregion
    #region Eventos * TabPressed
    #endregion
    #region Creacion e Inicializacion de Instancias
    #endregion
    #region Metodos de carga de datos
    #endregion
    #region Metodos Publicos
    #endregion
    #region Metodos Privados
    #endregion
        //! Declaracion y Creacion de Objetos loales

        private List<gicHtmlEmailEditor> mccHtmlEmailEditors = new List<gicHtmlEmailEditor>();
        /// <summary>
        /// Extension given to the archive built by ivstrZipFile; for example, "zip" gives a name
        /// like tmpA1B2.zip.
        /// </summary>
        private string mivnomExtension = null;
        /// <summary>
        /// Index of the next tab the timer selects. It only grows, so the tab cycle runs once per
        /// window.
        /// </summary>
        private int mivnumTabMostrado = 0;
        private DispatcherTimer mioDispatcherTimer = null;


        // Constructor-Init()
        public gifEditorSpacHtmlMail(string  vivnomExtension,
                                       string  vivstrZipFile,
                                       List<string> vcvcodLngs, Dictionary<string,string> vcvcodReemplazables)
    {

        this.InitializeComponent();

        Loaded += GifEditorSpacHtmlMail_Loaded;

        mioDispatcherTimer = new DispatcherTimer();
        mioDispatcherTimer.Tick += DispatcherTimer_Tick;
        // Each tick selects one tab, so with three languages the cycle ends on the fourth tick,
        // about 40 ms after it starts.
        mioDispatcherTimer.Interval = TimeSpan.FromMilliseconds(10);


        mivnomExtension = vivnomExtension;

        Dictionary<string, EMailHtml> lcvoEMails = null;
        

        // Crear un temporal en el que va a alojarse el fichero:
        string lpathTempDir = System.IO.Path.GetTempFileName();


        if (!string.IsNullOrEmpty(vivstrZipFile))
        {   // Del fichero ZIP a un espacio conocido temporal
            // GetTempFileName creates an empty file with a unique name. Deleting it lets that path
            // be reused as a directory, which ExtractToDirectory then creates and fills.
            File.Delete(lpathTempDir);
            System.IO.Compression.ZipFile.ExtractToDirectory(vivstrZipFile, lpathTempDir);
        }
        else
        {   // Crear directorio aislado para alojar lo nuevo
            File.Delete(lpathTempDir);
            System.IO.Directory.CreateDirectory(lpathTempDir);
        }

        lcvoEMails = new Dictionary<string, EMailHtml>();
        // Dictionary.Add throws on a repeated language code. Every code gets an entry, even if the
        // archive holds nothing for it.
        foreach (string lvivcodLng in vcvcodLngs)
            lcvoEMails.Add(lvivcodLng, EMailHtml.ioEMailHtmlDePath(lpathTempDir, lvivcodLng));

                //si está vacio el TabPage con el primer lenguaje,se sustituira el contenido por uno vacio, pero permitiendo el uso de la clase todavía XD
                if (string.IsNullOrEmpty(lcvoEMails[vcvcodLngs[0]].ivstrHtmlFile)){
                    // If the first language has no HTML file, its entry is replaced by the e-mail
                    // loaded with an empty code and relabelled with the first language's code. An
                    // empty vcvcodLngs fails here on index 0.
                    lcvoEMails[vcvcodLngs[0]] = EMailHtml.ioEMailHtmlDePath(lpathTempDir, "");
                    lcvoEMails[vcvcodLngs[0]].ivcodLng = vcvcodLngs[0];
                }
            

        foreach (string lvcodLng in vcvcodLngs)
        {

            TabItem lotabOneDoc = new TabItem();
            lotabOneDoc.Style = FindResource("mictabItemStyle") as Style;
            // GetCultureInfo throws for a name that is not a known culture, so every language code
            // must be one.
            lotabOneDoc.Header = CultureInfo.GetCultureInfo(lvcodLng).DisplayName;

            // All editors share the same temporary directory, the one holding the extracted files.
            gicHtmlEmailEditor loHtmlEmailEditor = new gicHtmlEmailEditor(lcvoEMails[lvcodLng], vcvcodReemplazables, lpathTempDir);

            mccHtmlEmailEditors.Add(loHtmlEmailEditor);

            lotabOneDoc.Content = loHtmlEmailEditor;

            mictabLngs.Items.Add(lotabOneDoc);
        }
    }
        /// <summary>
        /// Funcion llamada por el timer
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DispatcherTimer_Tick(object sender, EventArgs e)
        {
            // With three tabs, the ticks select tabs 0, 1 and 2. The fourth tick finds the counter
            // at 3, stops the timer and selects tab 0 again.
            if (mivnumTabMostrado == mictabLngs.Items.Count)
            {
                mioDispatcherTimer.Stop();
                (mictabLngs.Items[0] as TabItem).IsSelected = true;
                (mictabLngs.Items[0] as TabItem).Focus();
                return;
            }
            (mictabLngs.Items[mivnumTabMostrado] as TabItem).IsSelected = true;
            (mictabLngs.Items[mivnumTabMostrado] as TabItem).Focus();
            mivnumTabMostrado++;
        }
        #region Eventos Wpf * Click


    private void miccmdOK_Click(object sender, RoutedEventArgs e)
    {
        this.DialogResult = true;
    }
        
        public string ivstrZipFile
        {
            // Each read builds a fresh folder and a new archive; nothing is cached between reads.
            get
            {
                string lstrFinPath = "";

                // Crear un temporal en el que va a alojarse el fichero:
                string   lpathTempDir   = System.IO.Path.GetTempFileName();
                // Uses the same unique-name step as the constructor. The img and attach folders
                // must exist before files are copied into them.
                File.Delete          (lpathTempDir);
                System.IO.Directory.CreateDirectory(lpathTempDir);
                System.IO.Directory.CreateDirectory(lpathTempDir + "\\img");
                System.IO.Directory.CreateDirectory(lpathTempDir + "\\attach");

                foreach (gicHtmlEmailEditor loEditor in mccHtmlEmailEditors)
                {
                    // Output names carry the language code. For example, for "es", attachment
                    // doc.pdf becomes attach\_es_doc.pdf, and the subject goes to _es_subject.txt.
                    EMailHtml loEMailHtml = loEditor.ioEMailHtml;

                    // Si no cubre ningún campo no lo guardamos
                    if (loEditor.ivblnSinDatos) continue;

                    // Adjuntos
                    foreach (KeyValuePair<string, string> lvivcvstrNomYPathAdj in loEMailHtml.cvstrNomYPathAdjs)
                        File.Copy(lvivcvstrNomYPathAdj.Value, System.IO.Path.Combine(lpathTempDir, "attach", string.Format("_{0}_{1}", loEMailHtml.ivcodLng, lvivcvstrNomYPathAdj.Key)));

                    // Subject
                    File.WriteAllText(string.Format("{0}\\_{1}_subject.txt"    , lpathTempDir, loEMailHtml.ivcodLng ), loEMailHtml.ivstrSubject    , Encoding.UTF8);

                    // Editar esquema Html para reemplazar hipervinculos imagenes
                    StringBuilder sbNvoHtmlFi = new StringBuilder(loEditor.ivstrHtml);
                    foreach (KeyValuePair<string, string> lvivcvstrNomYPathImg in loEditor.coImgs)
                    {
                        // A GUID name that keeps the original extension keeps images from
                        // different editors from colliding in img.
                        string nvfile = Guid.NewGuid().ToString() + System.IO.Path.GetExtension(lvivcvstrNomYPathImg.Value);
                        // Copiar imagenes
                        string lstrPath = null;
                        try
                        {
                            Uri luriPath = new Uri(lvivcvstrNomYPathImg.Value);
                            // Only file URIs are copied into img, and only their url in the HTML is
                            // changed; any other image keeps its url.
                            if (luriPath.IsFile)
                            {
                                lstrPath = luriPath.LocalPath;
                                // A missing source file, or a value that is not an absolute URI,
                                // throws. The catch below reports it, and the loop goes on with
                                // the next image while this one's url stays unchanged in the HTML.
                                File.Copy(lstrPath, Path.Combine(lpathTempDir, "img", nvfile));
                                // Cambiar url en HTML
                                sbNvoHtmlFi.Replace(lvivcvstrNomYPathImg.Key, @"img\" + nvfile);
                            }
                        }
                        catch (Exception ex)
                        {
                            System.Windows.MessageBox.Show(string.Format("Error [{0}] trying to parse image [{1}/{2}]", ex.Message, lvivcvstrNomYPathImg.Key, lvivcvstrNomYPathImg.Value));
                        }
                    }

                    // Mail
                    File.WriteAllText(string.Format("{0}\\_{1}_mail.htm", lpathTempDir, loEMailHtml.ivcodLng), sbNvoHtmlFi.ToString(), Encoding.UTF8);
                }

                // Example: a working folder C:\Temp\tmpA1B2.tmp with extension "zip" gives
                // C:\Temp\tmpA1B2.zip, placed beside the folder rather than inside it.
                lstrFinPath =  System.IO.Path.GetDirectoryName(lpathTempDir) + @"\" + System.IO.Path.GetFileNameWithoutExtension(lpathTempDir) + "." + mivnomExtension;
                System.IO.Compression.ZipFile.CreateFromDirectory(lpathTempDir, lstrFinPath);
                // Only the archive remains afterwards, still in the temporary directory.
                System.IO.Directory.Delete(lpathTempDir, true);
                return lstrFinPath;
            }
        }

        private void GifEditorSpacHtmlMail_Loaded(object sender, RoutedEventArgs e)
        {
            foreach (gicHtmlEmailEditor loEditor in mccHtmlEmailEditors)
            {
                // Every editor navigates before the timer starts cycling through the tabs.
                loEditor.Navigate();
            }

            mioDispatcherTimer.Start();
        }

        
        private void miccmdCancel_Click(object sender, RoutedEventArgs e)
    {
        this.DialogResult = false;
    }

        private void miccmdSave_Click(object sender, RoutedEventArgs e)
        {
            // Mostrar cuadro de diálogo para seleccionar un archivo
            using (System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog())
            {
                // Crear filtros para archivos
                saveFileDialog.Filter = "zip files (*.zip)|*.zip|All files (*.html)|*.html";
                // Abrir el cuadro de diálogo
                if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {   // Se ha seleccionado un archivo
                    try
                    {
                        // Reading ivstrZipFile builds the archive at this point, and the copy
                        // overwrites any existing file at the chosen path.
                        System.IO.File.Copy(this.ivstrZipFile, saveFileDialog.FileName, true);

                        MessageBox.Show(GlosarioToolsUi.UiBr_ProcesoRealizado);
                        // Opens the saved file with whatever program the shell associates with its
                        // extension.
                        System.Diagnostics.Process.Start(saveFileDialog.FileName);
                    }
                    catch (Exception ex)
                    {
                        // Any failure while building, copying or opening shows the full exception
                        // text. Nothing is retried, and no partial copy is removed.
                        MessageBox.Show(ex.ToString());
                    }

                }
                else
                {   // No se ha seleccionado ningún archivo
                    MessageBox.Show(GlosarioToolsUi.UiBr_ProcesoCancelado);
                }
            }
        }
    }


#endregion
#region Eventos de Cliente
#endregion





}
