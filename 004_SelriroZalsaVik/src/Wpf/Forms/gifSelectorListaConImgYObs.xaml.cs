/*
 * A titled dialog that shows a list of TernaInfo entries and returns the one the user clicks. A
 * mouse-up on a selected row stores that entry and closes with DialogResult true; a mouse-up with
 * nothing selected closes with false. Setting ioTernaInfoSeleccionado before the dialog is shown
 * selects that entry and scrolls it into view.
 */
using Selriro.MileVex.UiBrDc;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace Selriro.ZalsaVik.Wpf.Forms
{
    /// <summary>
    /// Interaction logic for gifSelectorListaConImgYObs.xaml
    /// </summary>
    public partial class gifSelectorListaConImgYObs : Window
    {
        TernaInfo mioTernaInfoSeleccionado = null;
        public gifSelectorListaConImgYObs(string vivstrTitulo,List<TernaInfo> vcoTernaInfos)
        {
            InitializeComponent();
            mictxtTitulo.Text = vivstrTitulo;
            miclstObjetos.ItemsSource = vcoTernaInfos;
        }

        public TernaInfo ioTernaInfoSeleccionado
        {
            get
            {
                return mioTernaInfoSeleccionado;
            }
            set
            {
                mioTernaInfoSeleccionado = value;
                miclstObjetos.SelectedItem = value;
                miclstObjetos.ScrollIntoView(value);
            }
        }

        private void miclstObjetos_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (miclstObjetos.SelectedIndex == -1)
            {
                DialogResult = false;
            }
            else
            {
                // The entry is taken by index from the List given to the constructor. This matches
                // SelectedItem only while the list is shown unsorted and unfiltered.
                mioTernaInfoSeleccionado = (miclstObjetos.ItemsSource as List<TernaInfo>)[miclstObjetos.SelectedIndex];
                DialogResult = true;
            }
        }
    }
}
