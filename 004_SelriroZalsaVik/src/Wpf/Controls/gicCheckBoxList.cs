using System.Collections;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace Selriro.ZalsaVik.Wpf.Controls
{
    /// <summary>
    /// A list with a check box per item; the checked items are SelectedItems. Items set as
    /// selected before the list holds them are checked once ItemsSource brings them.
    /// </summary>
    public class gicCheckBoxList : ListBox
    {
        private IList mcoSeleccionados;

        public gicCheckBoxList()
        {
            SelectionMode = SelectionMode.Multiple;
            FrameworkElementFactory loChk = new FrameworkElementFactory(typeof(CheckBox));
            loChk.SetBinding(ToggleButton.IsCheckedProperty, new Binding("IsSelected") { RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(ListBoxItem), 1) });
            loChk.SetBinding(ContentControl.ContentProperty, new Binding());
            ItemTemplate = new DataTemplate { VisualTree = loChk };
        }

        public new IList SelectedItems
        {
            get { return base.SelectedItems; }
            set
            {
                mcoSeleccionados = value;
                Seleccionar();
            }
        }

        protected override void OnItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue)
        {
            base.OnItemsSourceChanged(oldValue, newValue);
            Seleccionar();
        }

        private void Seleccionar()
        {
            if (mcoSeleccionados != null) SetSelectedItems(mcoSeleccionados.Cast<object>().Where(Items.Contains).ToList());
        }
    }
}
