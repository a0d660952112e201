/*
 * A selection dialog for IVSelItem objects that filters the list as the user types in the search
 * box. The window closes by setting DialogResult, which is true only when an item is selected; the
 * caller then reads the choice from ioVSelItemSeleccionado. TextSearchFilter attaches a
 * case-insensitive substring filter to the collection's default view and selects the first match
 * after each change of text. Return confirms, Escape clears the selection and cancels, and Down
 * moves from the search box into the list.
 */
using Selriro.MileVex.UiBr;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace Selriro.ZalsaVik.Wpf.Forms
{
    /// <summary>
    /// Interaction logic for gifSelectorLista.xaml
    /// </summary>
    public partial class gifSelectorLista : Window
    {
        public gifSelectorLista(IEnumerable<IVSelItem> vcoVs)
        {
            InitializeComponent();
            
            miclstObjetos.DataContext = vcoVs;
            // GetDefaultView returns the view WPF shares for this collection, so the filter also
            // affects any other binding that uses the default view of vcoVs.
            ICollectionView collectionView = CollectionViewSource.GetDefaultView(vcoVs);
            // The instance is not stored. It stays alive through the lambdas it attaches to the
            // view and to the text box.
            new TextSearchFilter(collectionView, txtSearch, miclstObjetos);
        }

        public IVSelItem ioVSelItemSeleccionado
        {
            get { return miclstObjetos.SelectedItem as IVSelItem; }
        }
        
        private void txtSearch_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // Each change of text selects the first match, so Return usually confirms the top
                // filtered item.
                if (miclstObjetos.SelectedItem == null)
                    DialogResult = false;
                else
                    DialogResult = true;
            }
            else if (e.Key == Key.Escape)
            {
                // The selection is cleared first so that ioVSelItemSeleccionado returns null after
                // a cancel.
                miclstObjetos.SelectedItem = null;
                DialogResult = false;
            }
        }

        /// <summary>
        /// Setting Text to a different value raises TextChanged, so the list is filtered and its
        /// first item selected just as if the text were typed.
        /// </summary>
        public void AsignarTxt(string vivstr)
        {
            txtSearch.Text = vivstr;
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
             
        }
        private void miclstObjetos_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (miclstObjetos.SelectedItem == null)
                DialogResult = false;
            else
                DialogResult = true;
        }

        private void miclstObjetos_KeyDown(object sender, KeyEventArgs e)
        {
            // With nothing selected, every key is ignored here, including Escape.
            if (miclstObjetos.SelectedItem == null)
                return;
            if (e.Key == Key.Return)
            {
                DialogResult = true;
            }
            else if (e.Key == Key.Escape)
            {
                miclstObjetos.SelectedItem = null;
                DialogResult = false;
            }
        }

        public class TextSearchFilter
        {
            ListBox miclst = null;
            public TextSearchFilter(ICollectionView filteredView, TextBox victxt, ListBox viclst)
            {
                // filterText is a captured local shared by the filter predicate and the
                // TextChanged handler, and each refresh reads its latest value.
                string filterText = "";
                miclst = viclst;
                filteredView.Filter = obj =>
                {
                    if (string.IsNullOrEmpty(filterText))
                        return true;
                    IVSelItem ioVSelItem = obj as IVSelItem;
                    if (ioVSelItem == null)
                        return false;
                    // The match ignores case and can fall anywhere in the description, so "mar"
                    // matches "Marzo" and "Primary".
                    int idxTxt = ioVSelItem.ivstrDescripcion.IndexOf(filterText,0,StringComparison.InvariantCultureIgnoreCase);
                    return idxTxt > -1;
                };
                victxt.TextChanged += (sender, args) =>
                {
                    filterText = victxt.Text;
                    filteredView.Refresh();
                    // Items holds what is left after the refresh. Selecting index 0 lets Return in
                    // the search box confirm the first match at once.
                    if (miclst.Items.Count > 0)
                    {
                        // Seleccionamos el primero  [0]
                        miclst.SelectedIndex = 0;
                    }
                };
            }
        }

        private void txtSearch_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down)
            {
                // The selection moves down one step and focus goes to the list, stopping at the
                // last item. From -1, the first Down selects index 0.
                if (miclstObjetos.SelectedIndex < miclstObjetos.Items.Count-1)
                {
                    miclstObjetos.SelectedIndex += 1;
                    miclstObjetos.Focus();
                }
            }
        }

        private void Window_Activated(object sender, EventArgs e)
        {
            // The selection is cleared each time the window is activated, so an earlier choice is
            // not confirmed by accident.
            miclstObjetos.SelectedIndex = -1;
        }
    }
}
