/*
 * Shows the chosen point shape as an image and lets the user pick another from a drop-down menu. A
 * left click on b opens b's context menu, which hosts cp, a list of every shape image taken from
 * the static dictionary that coImageDeTipoDrPoint builds lazily. Opening the menu seeds cp with
 * the current shape, and picking an item stores it in cp and closes the enclosing menu. The close
 * handler then compares cp's value with SelectedTipoDrPoint and, only when they differ, raises
 * SelectedTipoDrPointChanged and updates the image and property.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Imaging;
using System.Windows.Input;

namespace Selriro.ZalsaVik.Graphics.Shapes
{
    /// <summary>
    /// Control que muestra la forma de punta seleccionada y permite escogerla desde un menú contextual
    /// </summary>
    public partial class TickPicker : UserControl
    {
        #region Fields (3) 

        /// <summary>
        /// Shared by all TickPicker and TickPickerSelector instances; it stays null until the
        /// coImageDeTipoDrPoint getter first builds it.
        /// </summary>
        private static Dictionary<eTipoDrPoint, BitmapImage> scoImageDeTipoDrPoint =
            null;

        /// <summary>
        /// Changes go through ChangeTipoDrPoint to swap the displayed image. WPF calls that
        /// callback only when the value actually changes, so assigning the current value redraws
        /// nothing.
        /// </summary>
        public static readonly DependencyProperty SelectedTipoDrPointProperty =
            DependencyProperty.Register("SelectedTipoDrPoint",
            typeof(eTipoDrPoint),
            typeof(TickPicker),
            new FrameworkPropertyMetadata(ChangeTipoDrPoint));

        /// <summary>
        /// True from the menu's Opened event to its Closed event, so the mouse-up handler does not
        /// try to open the menu again while it is showing.
        /// </summary>
        private bool _isContexMenuOpened = false;

        #endregion Fields 

        #region Constructor (1) 

        public TickPicker()
        {
            InitializeComponent();
            // Needs the markup to give b a context menu; these handlers hook its open and close
            // cycle, which carries the whole selection flow.
            b.ContextMenu.Closed += ContextMenu_Closed;
            b.ContextMenu.Opened += ContextMenu_Opened;
            b.PreviewMouseLeftButtonUp += b_PreviewMouseLeftButtonUp;
        }

        #endregion Constructor 

        #region Properties (2) 

        internal static Dictionary<eTipoDrPoint, BitmapImage> coImageDeTipoDrPoint
        {
            get
            {
                // Built once, on first read, and then reused by every caller.
                if (scoImageDeTipoDrPoint == null)
                {
                    scoImageDeTipoDrPoint = new Dictionary<eTipoDrPoint, BitmapImage>();

                    // The first set uses pack URIs qualified by the FenteTro assembly name. If
                    // building any of them throws, the catch retries with application-relative
                    // URIs.
                    try
                    {
                        scoImageDeTipoDrPoint.Add(eTipoDrPoint.Circulo, new BitmapImage(new System.Uri(@"pack://application:,,,/FenteTro;component/Resources/eTipoDrPoint_Circulo16x16.png")));
                        scoImageDeTipoDrPoint.Add(eTipoDrPoint.Cuadrado, new BitmapImage(new System.Uri(@"pack://application:,,,/FenteTro;component/Resources/eTipoDrPoint_Cuadrado16x16.png")));
                        scoImageDeTipoDrPoint.Add(eTipoDrPoint.Rombo, new BitmapImage(new System.Uri(@"pack://application:,,,/FenteTro;component/Resources/eTipoDrPoint_Rombo16x16.png")));
                        scoImageDeTipoDrPoint.Add(eTipoDrPoint.TrianguloHaciaArriba, new BitmapImage(new System.Uri(@"pack://application:,,,/FenteTro;component/Resources/eTipoDrPoint_TriangArriba16x16.png")));
                        scoImageDeTipoDrPoint.Add(eTipoDrPoint.TrianguloHaciaAbajo, new BitmapImage(new System.Uri(@"pack://application:,,,/FenteTro;component/Resources/eTipoDrPoint_TriangAbajo16x16.png")));
                        scoImageDeTipoDrPoint.Add(eTipoDrPoint.TrianguloHaciaArribaYAbajo, new BitmapImage(new System.Uri(@"pack://application:,,,/FenteTro;component/Resources/eTipoDrPoint_TriangArribaAbajo16x16.png")));
                        scoImageDeTipoDrPoint.Add(eTipoDrPoint.Cruz, new BitmapImage(new System.Uri(@"pack://application:,,,/FenteTro;component/Resources/eTipoDrPoint_Cruz16x16.png")));
                        scoImageDeTipoDrPoint.Add(eTipoDrPoint.Cruz45, new BitmapImage(new System.Uri(@"pack://application:,,,/FenteTro;component/Resources/eTipoDrPoint_Cruz4516x16.png")));
                        scoImageDeTipoDrPoint.Add(eTipoDrPoint.Tilde, new BitmapImage(new System.Uri(@"pack://application:,,,/FenteTro;component/Resources/eTipoDrPoint_Tilde16x16.png")));
                    }
                    catch (System.Exception)
                    {
                        // Starts over from an empty dictionary so that entries added before the
                        // failure are not added a second time, which would throw on a duplicate
                        // key.
                        scoImageDeTipoDrPoint = new Dictionary<eTipoDrPoint, BitmapImage>();
                        scoImageDeTipoDrPoint.Add(eTipoDrPoint.Circulo, new BitmapImage(new System.Uri(@"pack://application:,,,/FenteTro;component/Resources/eTipoDrPoint_Circulo16x16.png")));
                        scoImageDeTipoDrPoint.Add(eTipoDrPoint.Cuadrado, new BitmapImage(new System.Uri(@"pack://application:,,,/FenteTro;component/Resources/eTipoDrPoint_Cuadrado16x16.png")));
                        scoImageDeTipoDrPoint.Add(eTipoDrPoint.Rombo, new BitmapImage(new System.Uri(@"pack://application:,,,/FenteTro;component/Resources/eTipoDrPoint_Rombo16x16.png")));
                        scoImageDeTipoDrPoint.Add(eTipoDrPoint.TrianguloHaciaArriba, new BitmapImage(new System.Uri(@"pack://application:,,,/FenteTro;component/Resources/eTipoDrPoint_TriangArriba16x16.png")));
                        scoImageDeTipoDrPoint.Add(eTipoDrPoint.TrianguloHaciaAbajo, new BitmapImage(new System.Uri(@"pack://application:,,,/FenteTro;component/Resources/eTipoDrPoint_TriangAbajo16x16.png")));
                        scoImageDeTipoDrPoint.Add(eTipoDrPoint.TrianguloHaciaArribaYAbajo, new BitmapImage(new System.Uri(@"pack://application:,,,/FenteTro;component/Resources/eTipoDrPoint_TriangArribaAbajo16x16.png")));
                        scoImageDeTipoDrPoint.Add(eTipoDrPoint.Cruz, new BitmapImage(new System.Uri(@"pack://application:,,,/FenteTro;component/Resources/eTipoDrPoint_Cruz16x16.png")));
                        scoImageDeTipoDrPoint.Add(eTipoDrPoint.Cruz45, new BitmapImage(new System.Uri(@"pack://application:,,,/FenteTro;component/Resources/eTipoDrPoint_Cruz4516x16.png")));
                        scoImageDeTipoDrPoint.Add(eTipoDrPoint.Tilde, new BitmapImage(new System.Uri(@"pack://application:,,,/FenteTro;component/Resources/eTipoDrPoint_Tilde16x16.png")));
                    }
                }
                return scoImageDeTipoDrPoint;
            }
        }

        /// <summary>
        /// Gets or sets the selected arrow type.
        /// </summary>
        public eTipoDrPoint SelectedTipoDrPoint
        {
            get { return (eTipoDrPoint)GetValue(SelectedTipoDrPointProperty); }
            set { SetValue(SelectedTipoDrPointProperty, value); }
        }

        #endregion Properties 

        #region Events (1) 

        public event System.Action<TickPickerSelectedTipoDrPoint> SelectedTipoDrPointChanged;

        #endregion Events 

        #region Methods (5) 

        private static void ChangeTipoDrPoint(DependencyObject source,
            DependencyPropertyChangedEventArgs e)
        {
            (source as TickPicker).UpdateTipoDrPoint((eTipoDrPoint)e.NewValue);
        }

        private void UpdateTipoDrPoint(eTipoDrPoint vie)
        {
            // Reads the backing field, which the coImageDeTipoDrPoint getter fills on first use;
            // TickPickerSelector reads that getter while it is constructed.
            micimg.Source = scoImageDeTipoDrPoint[vie];
        }

        private void ContextMenu_Opened(object sender, RoutedEventArgs e)
        {
            _isContexMenuOpened = true;
            // Must run on every opening: cp keeps its last value between openings, and without
            // this reseed a stale earlier choice could be committed after SelectedTipoDrPoint was
            // changed from outside.
            cp.CustomTipoDrPoint = SelectedTipoDrPoint;
        }

        private void ContextMenu_Closed(object sender, RoutedEventArgs e)
        {
            // The choice is committed only when the menu is really closed. CustomTipoDrPoint
            // starts from the current shape when the menu opens, so a dismissal without a choice
            // commits nothing.
            if (!b.ContextMenu.IsOpen && cp.CustomTipoDrPoint != SelectedTipoDrPoint)
            {
                // Raised before the property is set, so handlers still read the old
                // SelectedTipoDrPoint from this control; the new shape arrives in the payload
                // together with this control's Tag.
                if (SelectedTipoDrPointChanged != null)
                {
                    SelectedTipoDrPointChanged(new TickPickerSelectedTipoDrPoint()
                    {
                        ieTipoDrPoint = cp.CustomTipoDrPoint,
                        ioTag = this.Tag
                    });
                }
                micimg.Source = scoImageDeTipoDrPoint[cp.CustomTipoDrPoint];
                // Setting the property also fires ChangeTipoDrPoint, which assigns the same image
                // once more.
                SelectedTipoDrPoint = cp.CustomTipoDrPoint;
            }
            _isContexMenuOpened = false;
        }

        private void b_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Skips the click while the menu is showing, so a click inside the open menu does not
            // reopen it.
            if (!_isContexMenuOpened)
            {
                if (b.ContextMenu != null && !b.ContextMenu.IsOpen)
                {
                    // Anchors the menu directly beneath b instead of at the mouse position.
                    b.ContextMenu.PlacementTarget = b;
                    b.ContextMenu.Placement = PlacementMode.Bottom;
                    ContextMenuService.SetPlacement(b, PlacementMode.Bottom);
                    b.ContextMenu.IsOpen = true;
                }
            }
        }

        /// <summary>
        /// Event payload: the shape that was picked, plus the picker's Tag so that one handler can
        /// tell several pickers apart.
        /// </summary>
        public class TickPickerSelectedTipoDrPoint
        {
            public object ioTag { get; set; }
            public eTipoDrPoint ieTipoDrPoint { get; set; }
        }

        #endregion Methods 
    }

    /// <summary>
    /// control que sirve para escojer la forma de las puntas
    /// </summary>
    public partial class TickPickerSelector : UserControl
    {
        public TickPickerSelector()
        {
            InitializeComponent();
            // Must follow InitializeComponent, which creates DefaultPicker.
            InitialWork();
        }

        /// <summary>
        /// Custom Arrow Type for Custom Display by the Client
        /// </summary>
        public eTipoDrPoint CustomTipoDrPoint
        {
            get
            {
                return _customTipoDrPoint;
            }
            set
            {
                if (_customTipoDrPoint != value)
                {
                    _customTipoDrPoint = value;
                }
            }
        }

        /// <summary>
        /// Circulo until TickPicker reseeds it when its menu opens or the user picks an item.
        /// </summary>
        private eTipoDrPoint _customTipoDrPoint = eTipoDrPoint.Circulo;

        /// <summary>
        /// carga los valores de las imagenes en la caja de seleccion
        /// </summary>
        private void InitialWork()
        {
            DefaultPicker.Items.Clear();
            // Each item is the KeyValuePair itself, a shape with its image;
            // DefaultPicker_SelectionChanged casts SelectedValue back to that pair and keeps its
            // Key.
            foreach (var loi in TickPicker.coImageDeTipoDrPoint)
            {
                DefaultPicker.Items.Add(loi);
            }

            DefaultPicker.SelectionChanged += DefaultPicker_SelectionChanged;
        }


        // Event handler for SelectionChanged event of Listbox / ComboBoxes
        private void DefaultPicker_SelectionChanged(object sender,
            SelectionChangedEventArgs e)
        {
            // Null when the selection is cleared; the stored shape is then kept, but the menu is
            // still closed below.
            if (this.DefaultPicker.SelectedValue != null)
            {
                _customTipoDrPoint =
                    ((KeyValuePair<eTipoDrPoint, BitmapImage>)this.DefaultPicker.SelectedValue).Key;
            }

            // Hide the context menu when the item(s) might have been drawn
            FrameworkElement loParent = this;
            // Climbs the logical Parent chain to the hosting ContextMenu and closes it, which
            // makes TickPicker's close handler commit the choice. The walk ends quietly at a null
            // parent or at one that is not a FrameworkElement, for example when the selector is
            // used outside a menu.
            while (true)
            {
                if (loParent == null)
                    return;
                if (loParent is ContextMenu)
                {
                    (loParent as ContextMenu).IsOpen = false;
                    return;
                }
                if (loParent.Parent != null)
                    loParent = loParent.Parent as FrameworkElement;
                else
                    return;
            }
        }

    }

}
