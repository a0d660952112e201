/*
 * A WPF button that shows a language code and, when clicked, opens a menu of the current
 * principal's database language and its alternates. The constructor builds that menu from
 * Thread.CurrentPrincipal when it is an ICyladorPrincipal. Setting ioBrObjeto puts its code into
 * Content, checks the matching item and marks alternates found in avcodLngAltsCargados. Choosing
 * an item writes the code to an IBrObjeto DataContext, updates Content and raises the bubbling Lng
 * event carrying the code.
 */
using Selriro.ZalsaVik.Resources;
using Selriro.MileVex.UiBr;
using Selriro.MileVex.UiBrDc;
using System;
using System.ComponentModel;
using System.Globalization;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using winForms = System.Windows.Forms;

namespace Selriro.ZalsaVik.Wpf.Controls
{
    public class gicLngButton : Button, INotifyPropertyChanged
    {

#region RoutedEvents

        /// <summary>
        /// Registered in the static constructor as a bubbling event; LngButton_Click raises it with
        /// LngRoutedEventArgs holding the chosen code.
        /// </summary>
        public static readonly RoutedEvent LngEvent;
        public event RoutedEventHandler Lng
        {
            add { AddHandler(LngEvent, value); }
            remove { RemoveHandler(LngEvent, value); }
        }

        public static readonly RoutedEvent PreviewLngEvent;
        public event RoutedEventHandler PreviewLng
        {
            add { AddHandler(PreviewLngEvent, value); }
            remove { RemoveHandler(PreviewLngEvent, value); }
        }

#endregion // RoutedEvents

#region Properties

        /// <summary>
        /// Each new value goes through OnBrObjetoChanged; a null value returns early, leaving
        /// Content and the menu as they were.
        /// </summary>
        public static readonly DependencyProperty ioBrObjetoProperty =
            DependencyProperty.Register
            (
                "ioBrObjeto"
                , typeof(IBrObjeto)
                , typeof(gicLngButton)
                , new PropertyMetadata(OnBrObjetoChanged)
            );
        public IBrObjeto ioBrObjeto
        {
            get { return (IBrObjeto)GetValue(ioBrObjetoProperty); }
            set { SetValue(ioBrObjetoProperty, value); }
        }



        /// <summary>
        /// Loaded once for all instances; each menu item gets its own Image sharing this Source,
        /// since one WPF element can have only one parent.
        /// </summary>
        private static Image sioimgLngSel = new Image();
        static gicLngButton()
        {
            LngEvent = EventManager.RegisterRoutedEvent
            (
                name: "Lng"
                , routingStrategy: RoutingStrategy.Bubble
                , handlerType: typeof(RoutedEventHandler)
                , ownerType: typeof(gicLngButton)
            );
            PreviewLngEvent = EventManager.RegisterRoutedEvent
            (
                name: "PreviewLng"
                , routingStrategy: RoutingStrategy.Tunnel
                , handlerType: typeof(RoutedEventHandler)
                , ownerType: typeof(gicLngButton)
            );
            // The pack URI reads the icon from the ZalsaVik assembly's resources.
            sioimgLngSel.Source = new BitmapImage(
                                        new Uri("pack://application:,,,/ZalsaVik;component/Resources/PapelEscrito32x32.ico"));
        }
        private static void OnBrObjetoChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            gicLngButton lngButton = obj as gicLngButton;
            IBrObjeto ioBrObjeto = args.NewValue as IBrObjeto;
            if (lngButton == null || ioBrObjeto == null)
                return;
            lngButton.Content = ioBrObjeto.ivcodLng;

            if (lngButton.ContextMenu != null)
            {
                string[] avcodLngAltsCargados = ioBrObjeto.avcodLngAltsCargados;

                // Item 0 is the database language added first by the constructor; only the
                // alternates after it can receive the icon.
                for (int nItem = 0; nItem < lngButton.ContextMenu.Items.Count; nItem++)
                {
                    MenuItem lng = (MenuItem)lngButton.ContextMenu.Items[nItem];
                    string vcodLng = (string)lng.Tag;

                    // For example, with ivcodLng "es" only the item whose Tag is "es" is checked,
                    // and all others are unchecked.
                    lng.IsChecked = (vcodLng == ioBrObjeto.ivcodLng);   // raya al costado
                    if (nItem > 0)
                    {
                        // The icon is cleared first so an alternate no longer listed as loaded
                        // loses it; a match in the loop puts it back.
                        lng.Icon = null;    // papel escrito
                        foreach (string cod in avcodLngAltsCargados)
                        {
                            if (vcodLng == cod)
                            {
                                lng.Icon = new Image { Source = sioimgLngSel.Source };  // papel escrito
                                break;
                            }
                        }
                    }
                }
            }
        }

#endregion



        public gicLngButton()
        {
            
            // Placeholder shown until ioBrObjeto supplies a code.
            this.Content = "<lng>";

            // Without an ICyladorPrincipal the button stays visible showing "<lng>" with no menu
            // and no click handler.
            ICyladorPrincipal usuPpal = Thread.CurrentPrincipal as ICyladorPrincipal;
            if (usuPpal != null)
            {
                // A null or empty alternates list hides the button while Hidden keeps its layout
                // space.
                if (usuPpal.avcodLngDbAlts == null)
                {
                    this.Visibility = Visibility.Hidden;
                }
                else if (usuPpal.avcodLngDbAlts.Length == 0)
                {
                    this.Visibility = Visibility.Hidden;
                }
                else
                {
                    this.ContextMenu = new ContextMenu();

                    MenuItem lng;

                    lng = new MenuItem();
                    lng.Tag = usuPpal.ivcodLngDb;
                    // When the code equals the user's own language, the AbmLngUsua format string
                    // decorates the culture's display name.
                    if (usuPpal.ivcodLngDb != usuPpal.ivcodLngUsua)
                        lng.Header = (CultureInfo.GetCultureInfo(usuPpal.ivcodLngDb)).DisplayName;
                    else
                        lng.Header = string.Format(GlosarioToolsUi.AbmLngUsua,
                                                   (CultureInfo.GetCultureInfo(usuPpal.ivcodLngDb)).DisplayName);
                    lng.MaxHeight = 20d;
                    // Every item shares one handler, which reads the code back from the item's
                    // Tag.
                    lng.Click += new RoutedEventHandler(LngButton_Click);

                    this.ContextMenu.Items.Add(lng);

                    foreach (string vcodLng in usuPpal.avcodLngDbAlts)
                    {
                        lng = new MenuItem();
                        lng.Tag = vcodLng;
                        if (vcodLng != usuPpal.ivcodLngUsua)
                            lng.Header = (CultureInfo.GetCultureInfo(vcodLng)).DisplayName;
                        else
                            lng.Header = string.Format(GlosarioToolsUi.AbmLngUsua,
                                                       (CultureInfo.GetCultureInfo(vcodLng)).DisplayName);
                        lng.MaxHeight = 20d;
                        lng.Click += new RoutedEventHandler(LngButton_Click);

                        this.ContextMenu.Items.Add(lng);
                    }

                    // A left click opens the same menu that a right click would.
                    this.Click += new RoutedEventHandler(LngButton_MouseClick);

                }
            }


        }

        /// <summary>
        /// PlacementTarget is set so the menu is positioned against this button.
        /// </summary>
        private void LngButton_MouseClick(object sender, RoutedEventArgs e)
        {
            (sender as FrameworkElement).ContextMenu.PlacementTarget = sender as UIElement;
            (sender as FrameworkElement).ContextMenu.IsOpen = true;
        }


        private void LngButton_Click(object sender, RoutedEventArgs e)
        {
            // e.Source is the clicked MenuItem, whose Tag holds the culture code set in the
            // constructor.
            string vcodLng = (string)(e.Source as FrameworkElement).Tag;

            IBrObjeto data = DataContext as IBrObjeto;
            if (data != null)
                data.ivcodLng = vcodLng;
            // Changing ivcodLng on the data does not reassign ioBrObjeto, so OnBrObjetoChanged
            // does not run; Content is set here, and check marks refresh only when ioBrObjeto is
            // set again.
            this.Content = vcodLng;

            LngRoutedEventArgs rea = new LngRoutedEventArgs();

            rea.RoutedEvent = LngEvent;
            rea.Source = this;
            rea.ivcodLng = vcodLng;

            // Raised from this button, so handlers on it and its ancestors receive Lng with the
            // new code.
            this.RaiseEvent(rea);
        }

#region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged only when at least one handler is attached.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

#endregion

    }
}
