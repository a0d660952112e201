/*
 * Shows a WPF dialog that lists images as buttons and records which one the user picks, exposing
 * it through ivstrUriOrFileNameChosen with DialogResult set to true. Every constructor goes
 * through IniciarInterno. It applies the options and builds one button per dictionary entry,
 * storing the image URI in the image's Tag and using the entry's value as the tooltip. It then
 * binds the buttons to miciml. A click reads that Tag back, and the optional open button lets the
 * user pick a file path instead.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Selriro.ZalsaVik.Wpf;

namespace Selriro.ZalsaVik
{ public partial class gifImgChooser : Window {

        public class gifImgChooserOptions {
            public string ivstrTitulo { get; set; }
            public bool ivblnPermitirAbrirArchivoExterno { get; set; }
            public bool ivblnForzarButtonSize { get; set; }
            public double ivvalButtonWidth { get; set; }
            public double ivvalButtonHeigth { get; set; }
        }

        public string ivstrUriOrFileNameChosen { get { return mivstrUriOrFileNameChosen; } }
        #region "Members"
        private ObservableCollection<Button> mcoImgs = new ObservableCollection<Button>();
        private string mivstrUriOrFileNameChosen = null;
        #endregion

        #region "Init"
        /// <summary>
        /// Each URI becomes a key with no tooltip; a repeated URI makes Dictionary.Add throw
        /// ArgumentException.
        /// </summary>
        public gifImgChooser(List<string> vcvstrUriImgs) {
            Dictionary<string, string> locolDictionary = new Dictionary<string, string>();
            foreach (var item in vcvstrUriImgs) {
                locolDictionary.Add(item, null);
            }
            IniciarInterno(locolDictionary, null);
        }
        public gifImgChooser(Dictionary<string, string> vcvstrUriImgsAndXamlTTips) {
            IniciarInterno(vcvstrUriImgsAndXamlTTips, null);
        }
        public gifImgChooser(Dictionary<string, string> vcvstrUriImgsAndXamlTTips, gifImgChooserOptions vioOptions) {
            IniciarInterno(vcvstrUriImgsAndXamlTTips, vioOptions);
        }
        private void IniciarInterno(Dictionary<string, string> vcvstrUriImgsAndXamlTTips, gifImgChooserOptions vioOptions) {
            // Runs first because the named controls and the miccmdStyle resource used below come
            // from the XAML.
            InitializeComponent();
            // Without options the defaults apply: no title, no open-file button, and images at
            // their native size.
            if (vioOptions == null) vioOptions = new gifImgChooserOptions();
            // textbox
            if (!String.IsNullOrEmpty(vioOptions.ivstrTitulo)) {
                miclblTitulo.Text = vioOptions.ivstrTitulo;
            } else miclblTitulo.Visibility = Visibility.Collapsed;
            if (!vioOptions.ivblnPermitirAbrirArchivoExterno) {
                miccmdOpen.Visibility = Visibility.Collapsed;
            }
            // items
            foreach (var item in vcvstrUriImgsAndXamlTTips) {
                Image lociImg = new Image();
                lociImg.Source = Selriro.ZalsaVik.Wpf.ImgAux.ioImgFromUri(item.Key, null);
                // Without forced sizing the image keeps its native pixel size. With forced sizing
                // the button takes the given width and height, and the image keeps its default
                // stretch.
                if (!vioOptions.ivblnForzarButtonSize) lociImg.Stretch = Stretch.None;
                lociImg.Tag = item.Key;
                Button lioCmd = new Button();
                lioCmd.Style = FindResource("miccmdStyle") as Style;
                if (vioOptions.ivblnForzarButtonSize) {
                    lioCmd.Width = vioOptions.ivvalButtonWidth;
                    lioCmd.Height = vioOptions.ivvalButtonHeigth;
                }
                lioCmd.Click += liocmd_Click;
                lioCmd.Content = lociImg;
                if (!String.IsNullOrEmpty(item.Value)) {
                    ToolTip lioTTip = new ToolTip() { Content = item.Value };
                    lioCmd.ToolTip = lioTTip;
                }
                mcoImgs.Add(lioCmd);
            }
            miciml.ItemsSource = coImgs;
        }
        #endregion

        #region "Help"
        private void liocmd_Click(object sender, RoutedEventArgs e) {
            Image lioi = ((Button)(sender)).Content as Image;
            // Setting DialogResult closes a window shown with ShowDialog; the chosen value is the
            // URI stored in the image's Tag.
            mivstrUriOrFileNameChosen = lioi.Tag.ToString();
            DialogResult = true;
        }
        #endregion

        #region "Properties"
        public ObservableCollection<Button> coImgs { get { return mcoImgs; } }
        #endregion

        #region "Events"
        private void miccmdOpen_Click(object sender, RoutedEventArgs e) {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.FileName = "";
            bool? fileserched = null;
            dlg.DefaultExt = ".jpg";
            dlg.Filter = "Image documents (.jpg,.bmp,.ico,.gif)|*.jpg;*.bmp;*.ico;*.gif|All Files|*.*";
            fileserched = dlg.ShowDialog();
            // A cancelled file dialog leaves the chooser open with no selection.
            if (fileserched == true) {
                mivstrUriOrFileNameChosen = dlg.FileName;
                DialogResult = true;
            }
        }
        #endregion

    }
}
