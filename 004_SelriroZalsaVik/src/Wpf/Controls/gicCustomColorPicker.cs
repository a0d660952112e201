/*
 * Fills a combo box with one brush per public static property of the WPF Colors class and draws
 * each item as a 40 by 14 grey-outlined rectangle filled by that brush. SelectedColor converts
 * between the chosen brush and its Color.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Selriro.ZalsaVik.Wpf.Controls
{
    /// <summary>
    /// A drop-down of colour swatches (the named WPF colours); a colour set that is not among
    /// them is added.
    /// </summary>
    public class gicCustomColorPicker : ComboBox
    {
        public gicCustomColorPicker()
        {
            // Colors exposes its named colours as static properties, so GetValue(null) reads each
            // one without an instance.
            foreach (var loProp in typeof(Colors).GetProperties())
                Items.Add(new SolidColorBrush((Color)loProp.GetValue(null)));
            FrameworkElementFactory loRect = new FrameworkElementFactory(typeof(Rectangle));
            loRect.SetValue(FrameworkElement.WidthProperty, 40.0);
            loRect.SetValue(FrameworkElement.HeightProperty, 14.0);
            loRect.SetValue(Shape.StrokeProperty, Brushes.Gray);
            loRect.SetBinding(Shape.FillProperty, new Binding());
            ItemTemplate = new DataTemplate { VisualTree = loRect };
        }

        public Color SelectedColor
        {
            // With no selection, or a selected item that is not a SolidColorBrush, the getter
            // gives Transparent.
            get { return SelectedItem is SolidColorBrush ? ((SolidColorBrush)SelectedItem).Color : Colors.Transparent; }
            set
            {
                // The first brush with an equal Color is reused; a colour with no match, such as
                // one with alpha 128, is appended once, and setting it again finds that brush
                // instead of adding a duplicate.
                SolidColorBrush lo = Items.OfType<SolidColorBrush>().FirstOrDefault(b => b.Color == value);
                if (lo == null) Items.Add(lo = new SolidColorBrush(value));
                SelectedItem = lo;
            }
        }
    }
}
