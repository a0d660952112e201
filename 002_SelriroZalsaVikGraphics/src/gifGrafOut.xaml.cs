/*
 * A WPF dialog in which the user picks an output format and the charts and texts to include in it.
 * The constructors chain in order: the three-argument one copies the candidate collections into
 * visible lists, collapses or widens panels and hides the formats not offered. The five-argument
 * one applies default selections, and the seven-argument one stores per-format lists. Checking a
 * format option swaps the visible lists and raises PropertyChanged for them. After the dialog
 * closes, callers read ieTipoSalidaRpt and the selected items or their codes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using Selriro.MileVex.UiBr;
using Selriro.MileVex.UiBrDc;

namespace Selriro.ZalsaVik.Graphics
{
    /// <summary>
    /// Ventana de selección de gráficas y textos a incluir en la salida
    /// </summary>
    public partial class gifGrafOut : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Full candidate collections, kept so a visible list can be rebuilt when a format has no
        /// list of its own.
        /// </summary>
        IVSelCollection mcoVGrafs = null;
        IVSelCollection mcoVTexts = null;
        /// <summary>
        /// Lists exposed through coVGrafVisibles and coVTextVisibles; each stays null when its
        /// collection was null.
        /// </summary>
        List<IVSelItem> mcoVGrafVisibles = null;
        List<IVSelItem> mcoVTextVisibles = null;
        /// <summary>
        /// Per-format lists, set only by the seven-argument constructor; while both are null,
        /// micchk_Checked does nothing.
        /// </summary>
        Dictionary<eTipoSalidaRpt, List<IVSelItem>> mcoVGrafEspecificos = null;
        Dictionary<eTipoSalidaRpt, List<IVSelItem>> mcoVTextEspecificos = null;

        public gifGrafOut(eTipoSalidaRpt[] vaeTipoSalidaRpts, IVSelCollection vcoVGrafs, IVSelCollection vcoVTexts)
        {
            mcoVGrafs = vcoVGrafs;
            mcoVTexts = vcoVTexts;
            // Any Checked event raised here finds both per-format dictionaries still null, so
            // micchk_Checked returns at once.
            InitializeComponent();
            
            // Start with empty selections so coVSeleccionados and cvcodSeleccionados can enumerate
            // both lists even when a panel is hidden or nothing is chosen.
            miclstGrafs.SelectedItems = new List<IVSelItem>();
            miclstTexts.SelectedItems = new List<IVSelItem>();
            // With no collections at all, only the format choice is left in the window.
            if (vcoVGrafs == null && vcoVTexts == null)
            {
                this.micborGrafs.Visibility = Visibility.Collapsed;
                this.micborTexts.Visibility = Visibility.Collapsed;
            }
            else
            {
                if (vcoVGrafs != null)
                {
                    mcoVGrafVisibles = new List<IVSelItem>();
                    // A separate list is filled, so a later swap in micchk_Checked replaces this
                    // list and leaves vcoVGrafs untouched.
                    foreach (IVSelItem vo in vcoVGrafs) mcoVGrafVisibles.Add(vo);
                }

                if (vcoVTexts != null)
                {
                    mcoVTextVisibles = new List<IVSelItem>();
                    foreach (IVSelItem vo in vcoVTexts) mcoVTextVisibles.Add(vo);
                }
                // Only texts: the charts panel is hidden and the texts panel moves to column 0 and
                // spans two columns, filling the space.
                if (vcoVGrafs == null && vcoVTexts != null) {this.micborGrafs.Visibility = Visibility.Collapsed; this.micborTexts.SetValue(Grid.ColumnProperty, 0); this.micborTexts.SetValue(Grid.ColumnSpanProperty, 2);}
                // Only charts: the charts panel keeps its column and spans two.
                if(vcoVGrafs != null && vcoVTexts == null) {this.micborTexts.Visibility = Visibility.Collapsed; this.micborGrafs.SetValue(Grid.ColumnSpanProperty, 2);}
            }
            
            // The printer option stands for Printer, here and in micchk_Checked and
            // ieTipoSalidaRpt. These three places must stay in step. A null array throws on
            // Contains.
            if (!vaeTipoSalidaRpts.Contains(eTipoSalidaRpt.Printer)) micoptPrinter.Visibility = Visibility.Collapsed;
            if (!vaeTipoSalidaRpts.Contains(eTipoSalidaRpt.Excel)) micoptXls.Visibility = Visibility.Collapsed;
            if (!vaeTipoSalidaRpts.Contains(eTipoSalidaRpt.PowerPoint)) micoptPpt.Visibility = Visibility.Collapsed;
            if (!vaeTipoSalidaRpts.Contains(eTipoSalidaRpt.Word)) micoptDoc.Visibility = Visibility.Collapsed;
            if (!vaeTipoSalidaRpts.Contains(eTipoSalidaRpt.PDF)) micoptPdf.Visibility = Visibility.Collapsed;
            if (!vaeTipoSalidaRpts.Contains(eTipoSalidaRpt.Html5)) micoptHtml5.Visibility = Visibility.Collapsed;

            // The window is its own DataContext, so bindings resolve against its properties and
            // the PropertyChanged events below.
            this.DataContext = this;
        }

        /// <summary>
        /// Unica ventana para todas las salidas
        /// </summary>
        /// <param name="vaeTipoSalidaRpts">Salidas a las que se aplica la ventana</param>
        /// <param name="vcoVGrafs">Gráficas posibles</param>
        /// <param name="vcoVTexts">Textos posibles</param>
        /// <param name="vcoVGrafPredeterminados">Gráficas predeterminadas</param>
        /// <param name="vcoVTextPredeterminados">Textos predeterminados</param>
        public gifGrafOut(eTipoSalidaRpt[] vaeTipoSalidaRpts, IVSelCollection vcoVGrafs, IVSelCollection vcoVTexts, List<IVSelItem> vcoVGrafPredeterminados, List<IVSelItem> vcoVTextPredeterminados)
            :this(vaeTipoSalidaRpts, vcoVGrafs, vcoVTexts)
        {
            // Defaults replace the empty selections only when the matching collection exists, so a
            // hidden panel never starts with selected items.
            if (vcoVGrafs != null && vcoVGrafPredeterminados != null)
                miclstGrafs.SelectedItems = vcoVGrafPredeterminados;
            if (vcoVTexts != null && vcoVTextPredeterminados != null)
                miclstTexts.SelectedItems = vcoVTextPredeterminados;
           
        }
        /// <summary>
        /// Ventanas adaptables a cada salida
        /// </summary>
        /// <param name="vaeTipoSalidaRpts">Salidas a las que se aplica la ventana</param>
        /// <param name="vcoVGrafs">Gráficas posibles</param>
        /// <param name="vcoVTexts">Textos posibles</param>
        /// <param name="vcoVGrafPredeterminados">Gráficas predeterminadas</param>
        /// <param name="vcoVTextPredeterminados">Textos predeterminados</param>
        /// <param name="vcoVGrafEspecificos">Gráficas por salida de rpt</param>
        /// <param name="vcoVTextEspecificos">Textos por salida de rpt</param>
        public gifGrafOut(eTipoSalidaRpt[] vaeTipoSalidaRpts, IVSelCollection vcoVGrafs, IVSelCollection vcoVTexts, List<IVSelItem> vcoVGrafPredeterminados, List<IVSelItem> vcoVTextPredeterminados, Dictionary<eTipoSalidaRpt, List<IVSelItem>> vcoVGrafEspecificos, Dictionary<eTipoSalidaRpt, List<IVSelItem>> vcoVTextEspecificos)
            :this(vaeTipoSalidaRpts, vcoVGrafs, vcoVTexts, vcoVGrafPredeterminados, vcoVTextPredeterminados)
        {
            // Set after both chained constructors have run, which is why per-format switching
            // cannot happen during construction.
            mcoVGrafEspecificos = vcoVGrafEspecificos;
            mcoVTextEspecificos = vcoVTextEspecificos;
        }

        /// <summary>
        /// All six radio buttons share this handler. It maps the control's Name to a format, so
        /// renaming one in XAML silently falls back to PowerPoint.
        /// </summary>
        private void micchk_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            if (mcoVGrafEspecificos == null && mcoVTextEspecificos == null) return;
            eTipoSalidaRpt lieTipoSalidaRpt = eTipoSalidaRpt.PowerPoint;
            switch ((sender as Control).Name)
            {
                case "micoptDoc":
                    lieTipoSalidaRpt = eTipoSalidaRpt.Word;
                    break;
                case "micoptPrinter":
                    lieTipoSalidaRpt = eTipoSalidaRpt.Printer;
                    break;
                case "micoptPpt":
                    lieTipoSalidaRpt = eTipoSalidaRpt.PowerPoint;
                    break;
                case "micoptPdf":
                    lieTipoSalidaRpt = eTipoSalidaRpt.PDF;
                    break;
                case "micoptXls":
                    lieTipoSalidaRpt = eTipoSalidaRpt.Excel;
                    break;
                case "micoptHtml5":
                    lieTipoSalidaRpt = eTipoSalidaRpt.Html5;
                    break;
            }
            if (mcoVTextEspecificos != null)
            {
                // Example: if the dictionary has only a Word entry, checking micoptDoc shows that
                // Word list, while checking micoptPdf falls to the else branch and shows a fresh
                // copy of all of mcoVTexts.
                if (mcoVTextEspecificos.ContainsKey(lieTipoSalidaRpt))
                {
                    // The dictionary's own list becomes the visible list; it is not copied.
                    mcoVTextVisibles = mcoVTextEspecificos[lieTipoSalidaRpt];
                }
                else
                {
                    mcoVTextVisibles = new List<IVSelItem>(from IVSelItem vo in mcoVTexts select vo);
                }
                // The name passed must match the property name exactly, or the views bound to it
                // won't refresh.
                OnPropertyChanged("coVTextVisibles");
            }
            // The two dictionaries work independently: one can be null while the other still
            // switches its list.
            if (mcoVGrafEspecificos != null)
            {
                if (mcoVGrafEspecificos.ContainsKey(lieTipoSalidaRpt))
                {
                    mcoVGrafVisibles = mcoVGrafEspecificos[lieTipoSalidaRpt];
                }
                else
                {
                    mcoVGrafVisibles = new List<IVSelItem>(from IVSelItem vo in mcoVGrafs select vo);
                }
                OnPropertyChanged("coVGrafVisibles");
            }
        }

        public eTipoSalidaRpt ieTipoSalidaRpt
        {
            get{
                // The shared GroupName allows at most one checked option. If none is checked, the
                // result is PDF.
                if (micoptPdf.IsChecked.Value) return eTipoSalidaRpt.PDF;
                else if (micoptPrinter.IsChecked.Value) return eTipoSalidaRpt.Printer;
                else if (micoptXls.IsChecked.Value) return eTipoSalidaRpt.Excel;
                else if (micoptPpt.IsChecked.Value) return eTipoSalidaRpt.PowerPoint;
                else if (micoptDoc.IsChecked.Value) return eTipoSalidaRpt.Word;
                else if (micoptHtml5.IsChecked.Value) return eTipoSalidaRpt.Html5;
                else return eTipoSalidaRpt.PDF;
            }
        }
        /// <summary>
        /// A new list is built on each read: chart selections first, then text selections. Within
        /// each group, the order follows SelectedItems.
        /// </summary>
        public List<IVSelItem> coVSeleccionados
        {
            get {
                List<IVSelItem> lviRes = new List<IVSelItem>();
                lviRes.AddRange(from IVSelItem vo in miclstGrafs.SelectedItems select vo);
                lviRes.AddRange(from IVSelItem vo in miclstTexts.SelectedItems select vo);
                return lviRes; 
            }
        }
        /// <summary>
        /// Codes come out in the same order as coVSeleccionados. A VTexto contributes iocod as a
        /// string. Any other item must have an object array in aoKeys whose first element is a
        /// string, or the casts throw.
        /// </summary>
        public List<string> cvcodSeleccionados
        {
            get {
                List<string> lviCods = new List<string>();
                foreach (IVSelItem vo in miclstGrafs.SelectedItems)
                {
                    if(vo is VTexto) lviCods.Add((vo as VTexto).iocod.ToString());
                    else
                    {
                        lviCods.Add((string)((object[])vo.aoKeys)[0]);
                    }
                }
                foreach (IVSelItem vo in miclstTexts.SelectedItems)
                {
                    if (vo is VTexto) lviCods.Add((vo as VTexto).iocod.ToString());
                    else
                    {
                        lviCods.Add((string)((object[])vo.aoKeys)[0]);
                    }
                }
                return lviCods;
            }
        }
        /// <summary>
        /// Returns the field itself, which may be null when no chart collection was given.
        /// </summary>
        public List<IVSelItem> coVGrafVisibles
        {
            get { return mcoVGrafVisibles; }
        }
        public List<IVSelItem> coVTextVisibles
        {
            get { return mcoVTextVisibles; }
        }
        #region Botonera
        /// <summary>
        /// Setting DialogResult on a window shown with ShowDialog closes it, and ShowDialog then
        /// returns this value.
        /// </summary>
        private void miccmdOK_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.DialogResult = true;
        }

        private void miccmdCancel_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.DialogResult = false;
        }
        #endregion
        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises nothing while no handler is attached; the window's own DataContext binding is
        /// what normally subscribes.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }

        }
        #endregion
    }
}
