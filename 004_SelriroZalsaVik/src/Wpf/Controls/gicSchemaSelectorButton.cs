using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Effects;

namespace Selriro.ZalsaVik.Wpf.Controls
{
    /// <summary>
    /// Para ver cómo usar este control SchemaSelectorButton en un archivo XAML, siga estos pasos:
    ///
    /// Paso 1a
    /// Usar este control SchemaSelectorButton en un archivo XAML existente en el proyecto actual.
    /// Agregue este atributo XmlNamespace a la raíz del elemento del archivo de marcado en el
    /// archivo XAML donde se va a usar:
    ///
    ///     xmlns:MyNamespace="clr-namespace:Selriro.ZalsaVik.Wpf.Controls"
    ///
    ///
    /// Paso 1b
    /// Usar este control SchemaSelectorButton en un archivo XAML existente desde otro proyecto.
    /// Agregue este atributo XmlNamespace a la raíz del archivo de marcado en el
    /// archivo XAML donde se va a usar:
    ///
    ///     xmlns:MyNamespace="clr-namespace:Selriro.ZalsaVik.Wpf.Controls"
    ///
    ///
    /// Tendrá que agregar también una referencia del proyecto desde el proyecto en el
    /// que reside el archivo XAML al proyecto que contiene el control correspondiente.
    ///
    /// Igual que sucede con este caso:
    ///
    ///     xmlns:MyNamespace="clr-namespace:Selriro.ZalsaVik.Wpf.Controls;assembly=ZalsaVik"
    ///
    ///
    /// Paso 2
    /// Continúe y use el control en el archivo XAML.
    ///
    ///     <MyNamespace:gicSchemaSelectorButton />
    ///
    /// </summary>
    public class gicSchemaSelectorButton : Button 
    {
        #region Event Declaration

        // Declare a new routed event using the RegisterRoutedEvent method.
        // This registers the event with WPF using the specified strategy.
        public static readonly RoutedEvent SchemaChangedEvent =
            EventManager.RegisterRoutedEvent("SchemaChanged", RoutingStrategy.Bubble,
                typeof(RoutedEventHandler), typeof(gicSchemaSelectorButton));
        public static readonly RoutedEvent PreviewSchemaChangedEvent =
            EventManager.RegisterRoutedEvent("PreviewSchemaChanged", RoutingStrategy.Tunnel,
                typeof(RoutedEventHandler), typeof(gicSchemaSelectorButton));

        // Provide CLR accessors for the event
        public event RoutedEventHandler SchemaChanged
        {
            add { AddHandler(SchemaChangedEvent, value); }
            remove { RemoveHandler(SchemaChangedEvent, value); }
        }
        public event RoutedEventHandler PreviewSchemaChanged
        {
            add { AddHandler(PreviewSchemaChangedEvent, value); }
            remove { RemoveHandler(PreviewSchemaChangedEvent, value); }
        }

        #endregion

        #region Constructores

        static gicSchemaSelectorButton()
    {
    }

        /// <summary>
        /// Constructor.
        /// </summary>
        public gicSchemaSelectorButton()
        {
            System.Windows.Controls.Image imgIconSchema = new System.Windows.Controls.Image();

            // The icon is a pack resource of the ZalsaVik assembly, so that assembly must be
            // loadable when the button is constructed.
            imgIconSchema.Source = new System.Windows.Media.Imaging.BitmapImage(
                                   new System.Uri("pack://application:,,,/ZalsaVik;component/Resources/SchemaSelector48x48.ico"));


            this.Content = imgIconSchema;
            // Caps the button at 30×30, so the 48×48 icon is scaled down to fit.
            this.MaxHeight = 30;
            this.MaxWidth = 30;

            //Recuperamos los Recursos para repartir Colores y Formatos a los controles
            //este bloque de try-catch es una manera muy cutre de permitir el funcionamiento del control en entornos web (siberix actual) 
            //y win cuando no se tiene declarado el pack://application:,,,/ZalsaVik;component/, y en cambio se fijan reglas de assembly resolution
            //las siberix nuevas sí tienen el dynamic package

            System.Windows.ResourceDictionary loResourceDictionary = new System.Windows.ResourceDictionary();
            // Only an IOException triggers the fallback to a dictionary at the application root.
            // Any other exception, or a failure of the fallback itself, escapes the constructor.
            try
            { loResourceDictionary.Source = new System.Uri("pack://application:,,,/ZalsaVik;component/Wpf/ColorSchemaResourceDictionary.xaml");
            }
            catch (System.IO.IOException)
            {
                loResourceDictionary.Source = new System.Uri("pack://application:,,,/ColorSchemaResourceDictionary.xaml");
            }
            // Merged before FindResource so the menu key below can be found in this button's own
            // resources.
            this.Resources.MergedDictionaries.Add(loResourceDictionary);

            // FindResource throws if the key is missing. If the resource is not a ContextMenu the
            // result is null and the loop below fails.
            this.ContextMenu = FindResource("sicctxSchema") as System.Windows.Controls.ContextMenu;
            // Every menu item must be a Control, otherwise the loop's cast throws; separators
            // qualify.
            foreach (System.Windows.Controls.Control loContextMenuItem in this.ContextMenu.Items)
            {
                // Only MenuItems get the handler; other controls in the menu raise no schema
                // change.
                if (loContextMenuItem is System.Windows.Controls.MenuItem)
                { (loContextMenuItem as System.Windows.Controls.MenuItem).Click += new System.Windows.RoutedEventHandler(SchemaSelectorButton_Click); }
            }

            //Hemos de utilizar los eventos del ratón para poder disparar el ContextMenu al pulsar el botón
            this.Click += new System.Windows.RoutedEventHandler(Mouse_Click);
        }

        #endregion

        #region Eventos de Controles

        /// <summary>
        /// Manejador del evento Click del ratón.
        /// </summary>
        /// <param name="sender">Control sobre el que se ha pulsado el ratón</param>
        /// <param name="e">Argumentos del evento <see cref="System.Windows.RoutedEventArgs"/> </param>
        private void Mouse_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            (sender as System.Windows.FrameworkElement).ContextMenu.PlacementTarget = sender as System.Windows.UIElement;
            (sender as System.Windows.FrameworkElement).ContextMenu.IsOpen = true;
        }

        /// <summary>
        /// Evento Click de cada una de las Colores a seleccionar.
        /// </summary>
        /// <param name="sender">Control sobre el que se ha seleccionado un Item del ContextMenu</param>
        /// <param name="e">Argumentos del evento <see cref="System.Windows.RoutedEventArgs"/> </param>
        private void SchemaSelectorButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // The clicked item's Tag carries the schema code. e.Source identifies the item
            // actually clicked, and a Tag that is not a string yields a null code.
            string lcCodigoSchema = (e.Source as System.Windows.FrameworkElement).Tag as string;

            SchemaChangedRoutedEventArgs schemaChangedRoutedEventArgs = new SchemaChangedRoutedEventArgs();
            // Source is set to the button, so listeners see the button rather than the menu item.
            schemaChangedRoutedEventArgs.RoutedEvent = gicSchemaSelectorButton.SchemaChangedEvent;
            schemaChangedRoutedEventArgs.Source = this;
            schemaChangedRoutedEventArgs.ivcodSchema = lcCodigoSchema;
            // Raised on the button itself, so it bubbles through the button's ancestors rather
            // than through the menu's popup.
            this.RaiseEvent(schemaChangedRoutedEventArgs);

        }

        #endregion
    }

    /// <summary>
    /// Event data for SchemaChanged, adding the selected schema code.
    /// </summary>
    public class SchemaChangedRoutedEventArgs : RoutedEventArgs
    {
        public SchemaChangedRoutedEventArgs()
            : base()
        {
        }

        public SchemaChangedRoutedEventArgs(RoutedEvent routedEvent)
            : base(routedEvent)
        {
        }

        public SchemaChangedRoutedEventArgs(RoutedEvent routedEvent, object source)
            : base(routedEvent, source)
        {
        }

        /// <summary>
        /// Schema code from the clicked item's Tag; null when that Tag is not a string.
        /// </summary>
        public string ivcodSchema { get; set; }
    }
}
