/*
 * Lists every entry of the shared dash-style image map in DefaultPicker and records the key of the
 * chosen entry as CustomDashStyle. After each selection change, it walks up the logical parent
 * chain and closes the first ContextMenu it finds, so picking an item also dismisses any menu that
 * hosts the control.
 */
using System.Collections.Generic;
using System.Windows.Controls;


namespace Selriro.ZalsaVik.Graphics.Shapes
{
    /// <summary>
    /// Interaction logic for DashStylePickerSelector.xaml
    /// </summary>
    public partial class DashStylePickerSelector : UserControl
    {
        #region Private Members
        private eDashStyle _customDashStyle = eDashStyle.Solid;
        #endregion

        #region Exposed Properties
        /// <summary>
        /// The setter only stores the value; it raises no change notification and does not change
        /// DefaultPicker's selection.
        /// </summary>
        public eDashStyle CustomDashStyle
        {
            get { return _customDashStyle; }
            set
            {
                if (_customDashStyle != value)
                {
                    _customDashStyle = value;
                }
            }
        }
        #endregion

        #region Constructor
        public DashStylePickerSelector()
        {
            InitializeComponent();
            InitialWork();
        }
        #endregion

        #region Private Methods
        private void InitialWork()
        {
            // Clears the items first so that the list holds only the map entries; each item is a
            // KeyValuePair whose Key the selection handler reads back.
            this.DefaultPicker.Items.Clear();

            foreach (var item in DashStylePicker.coImageDeDashStyle)
            {
                this.DefaultPicker.Items.Add(item);
            }

            this.DefaultPicker.SelectionChanged += DefaultPicker_SelectionChanged;
        }
        private void DefaultPicker_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectedValue is null when the selection is cleared; the previous style is then
            // kept, but the walk below still closes the menu.
            if (this.DefaultPicker.SelectedValue != null)
            {
                _customDashStyle = ((KeyValuePair<eDashStyle, System.Windows.Media.Imaging.BitmapImage>)this.DefaultPicker.SelectedValue).Key;
            }

            System.Windows.FrameworkElement Iterator = (System.Windows.FrameworkElement)this;
            // Stops at the first ContextMenu ancestor or at the root, where Parent is null; if
            // there is no menu ancestor, nothing is closed.
            while (true)
            {
                if (Iterator == null)
                    break;

                if (Iterator is ContextMenu)
                {
                    ((ContextMenu)Iterator).IsOpen = false;

                    break;
                }

                if (Iterator.Parent != null)
                    Iterator = (System.Windows.FrameworkElement)Iterator.Parent;
                else
                    break;
            }
        }
        #endregion
    }
}
