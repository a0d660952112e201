/*
 * Shows the selected dash style as an image and opens a drop-down context menu of the available
 * styles when the button is clicked with the left mouse button. The five style images are loaded
 * once into a static dictionary that every picker and selector instance shares. When the menu
 * opens, the current selection is copied into the hosted selector. When the menu closes, the
 * control compares the selector's choice with SelectedDashStyle. If they differ, it raises
 * SelectedDashStyleChanged with the control's Tag, shows the new image and then updates the
 * dependency property.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Imaging;
using System.Windows.Input;


namespace Selriro.ZalsaVik.Graphics.Shapes
{
    /// <summary>
    /// Interaction logic for DashStylePicker.xaml
    /// </summary>
    public partial class DashStylePicker : UserControl
    {
        #region Private Members
        /// <summary>
        /// Stays null until coImageDeDashStyle is first read; from then on it is the single map
        /// shared by all instances.
        /// </summary>
        static Dictionary<eDashStyle, BitmapImage> scoImageDeDashStyle = null;
        #endregion

        #region public events
        /// <summary>
        /// Payload of SelectedDashStyleChanged: ieDashStyle is the newly chosen style, and ioTag
        /// carries the picker's Tag so one handler can tell several pickers apart.
        /// </summary>
        public class DashStylePickerSelectedDashStyle
        {
            public object ioTag
            {
                get;
                set;
            }

            public eDashStyle ieDashStyle
            {
                get;
                set;
            }
        }
        #endregion

        #region Exposed Properties
        /// <summary>
        /// Builds the map on first access and returns the same instance on every later call. If any
        /// load throws, the catch starts a fresh dictionary and repeats the five adds; an exception
        /// raised there propagates to the caller.
        /// </summary>
        internal static Dictionary<eDashStyle, BitmapImage> coImageDeDashStyle
        {
            get
            {
                if (DashStylePicker.scoImageDeDashStyle == null)
                {
                    DashStylePicker.scoImageDeDashStyle = new Dictionary<eDashStyle, BitmapImage>();

                    try
                    {
                        DashStylePicker.scoImageDeDashStyle.Add(eDashStyle.Solid, new System.Windows.Media.Imaging.BitmapImage(new System.Uri("pack://application:,,,/FenteTro;component/Resources/DashStyle_Solid.png")));
                        DashStylePicker.scoImageDeDashStyle.Add(eDashStyle.Dash, new System.Windows.Media.Imaging.BitmapImage(new System.Uri("pack://application:,,,/FenteTro;component/Resources/DashStyle_Dash.png")));
                        DashStylePicker.scoImageDeDashStyle.Add(eDashStyle.Dot, new System.Windows.Media.Imaging.BitmapImage(new System.Uri("pack://application:,,,/FenteTro;component/Resources/DashStyle_Dot.png")));
                        DashStylePicker.scoImageDeDashStyle.Add(eDashStyle.DashDot, new System.Windows.Media.Imaging.BitmapImage(new System.Uri("pack://application:,,,/FenteTro;component/Resources/DashStyle_DashDot.png")));
                        DashStylePicker.scoImageDeDashStyle.Add(eDashStyle.DashDotDot, new System.Windows.Media.Imaging.BitmapImage(new System.Uri("pack://application:,,,/FenteTro;component/Resources/DashStyle_DashDotDot.png")));
                    }
                    catch (Exception)
                    {
                        DashStylePicker.scoImageDeDashStyle = new Dictionary<eDashStyle, BitmapImage>();

                        DashStylePicker.scoImageDeDashStyle.Add(eDashStyle.Solid, new System.Windows.Media.Imaging.BitmapImage(new System.Uri("pack://application:,,,/FenteTro;component/Resources/DashStyle_Solid.png")));
                        DashStylePicker.scoImageDeDashStyle.Add(eDashStyle.Dash, new System.Windows.Media.Imaging.BitmapImage(new System.Uri("pack://application:,,,/FenteTro;component/Resources/DashStyle_Dash.png")));
                        DashStylePicker.scoImageDeDashStyle.Add(eDashStyle.Dot, new System.Windows.Media.Imaging.BitmapImage(new System.Uri("pack://application:,,,/FenteTro;component/Resources/DashStyle_Dot.png")));
                        DashStylePicker.scoImageDeDashStyle.Add(eDashStyle.DashDot, new System.Windows.Media.Imaging.BitmapImage(new System.Uri("pack://application:,,,/FenteTro;component/Resources/DashStyle_DashDot.png")));
                        DashStylePicker.scoImageDeDashStyle.Add(eDashStyle.DashDotDot, new System.Windows.Media.Imaging.BitmapImage(new System.Uri("pack://application:,,,/FenteTro;component/Resources/DashStyle_DashDotDot.png")));
                    }
                }

                return DashStylePicker.scoImageDeDashStyle;
            }
        }
        /// <summary>
        /// Raised only from ContextMenu_Closed, before SelectedDashStyle is updated, so a handler
        /// that reads SelectedDashStyle still sees the previous style.
        /// </summary>
        public event Action<DashStylePickerSelectedDashStyle> SelectedDashStyleChanged;
        /// <summary>
        /// No default value is given, so the default is default(eDashStyle); ChangeDashStyle runs
        /// only when the value actually changes, not for that initial default.
        /// </summary>
        public static readonly DependencyProperty SelectedDashStyleProperty =
            DependencyProperty.Register("SelectedDashStyle", typeof(eDashStyle), typeof(DashStylePicker),
            new FrameworkPropertyMetadata(ChangeDashStyle));

        private static void ChangeDashStyle(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            (source as DashStylePicker).UpdateDashStyle((eDashStyle)e.NewValue);
        }
        public eDashStyle SelectedDashStyle
        {
            get { return (eDashStyle)GetValue(SelectedDashStyleProperty); }
            set { SetValue(SelectedDashStyleProperty, value); }
        }
        #endregion

        #region private methods
        /// <summary>
        /// A style that has no entry in the map makes the indexer throw KeyNotFoundException.
        /// </summary>
        private void UpdateDashStyle(eDashStyle vie)
        {
            // Reads through coImageDeDashStyle, which fills the shared dictionary on first use.
            this.micimg.Source = coImageDeDashStyle[vie];
        }
        #endregion

        /// <summary>
        /// True from Opened until Closed; while it is set, a left mouse-up on the button does not
        /// try to open the menu again.
        /// </summary>
        bool _isContexMenuOpened = false;

        #region constructor
        public DashStylePicker()
        {
            InitializeComponent();

            // The menu must already exist after InitializeComponent, because these subscriptions
            // dereference b.ContextMenu without a null check.
            this.b.ContextMenu.Closed += ContextMenu_Closed;
            this.b.ContextMenu.Opened += ContextMenu_Opened;
            this.b.PreviewMouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(b_PreviewMouseLeftButtonUp);
        }

        private void ContextMenu_Opened(object sender, RoutedEventArgs e)
        {
            _isContexMenuOpened = true;
            // Seeds the selector with the current style, so the comparison in ContextMenu_Closed
            // only sees a difference if the user picks another entry.
            this.cp.CustomDashStyle = this.SelectedDashStyle;
        }

        private void ContextMenu_Closed(object sender, RoutedEventArgs e)
        {
            if (!this.b.ContextMenu.IsOpen && this.cp.CustomDashStyle != this.SelectedDashStyle) // Only invoke SelectedDashStyleChanged if it is closed after clicking into one item of the picker
            {
                if (SelectedDashStyleChanged != null)
                {
                    this.SelectedDashStyleChanged.Invoke(new DashStylePickerSelectedDashStyle() { ieDashStyle = this.cp.CustomDashStyle, ioTag = this.Tag });
                }

                // Sets the image directly; the following assignment changes SelectedDashStyle, so
                // ChangeDashStyle then assigns the same image again.
                this.micimg.Source = scoImageDeDashStyle[this.cp.CustomDashStyle];
                this.SelectedDashStyle = this.cp.CustomDashStyle;
            }

            // Cleared whether or not a new style was chosen, so the next left click can open the
            // menu.
            _isContexMenuOpened = false; // Reset flag
        }

        /// <summary>
        /// Lets a left click open the context menu, placed below the button; without this handler,
        /// the menu would open only through the normal context-menu gesture.
        /// </summary>
        void b_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (!_isContexMenuOpened)
            {
                if (this.b.ContextMenu != null && !this.b.ContextMenu.IsOpen)
                {
                    this.b.ContextMenu.PlacementTarget = (UIElement)this.b;
                    this.b.ContextMenu.Placement = PlacementMode.Bottom;
                    System.Windows.Controls.ContextMenuService.SetPlacement(this.b, System.Windows.Controls.Primitives.PlacementMode.Bottom);

                    this.b.ContextMenu.IsOpen = true;
                }
            }
        }
        #endregion
    }
}
