namespace Selriro.ZalsaVik
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Formulario que simula el msgbox pero utilizando un control micrtf para poder mostrar la información con un aspecto mejor.
    /// Para ello se utiliza un formato RTF válido.
    /// </summary>
    public partial class gifGRtfInfo : Form, IColorable
    {
        /// <summary>
        /// Constructor de la clase, que inicializa los componentes y guarda el título en la etiqueta.
        /// </summary>
        /// <param name="vivstrTitulo">Título para poner en la barra superior de la ventana.</param>
        public gifGRtfInfo(string vivstrTitulo)
        {
            InitializeComponent();

            this.miclbl1.Text = vivstrTitulo;
            // Runs after InitializeComponent, so this glossary text replaces the tooltip the
            // designer loaded from resources.
            this.toolTip1.SetToolTip(this.miccmdSalir, Resources.GlosarioToolsUi.UiBr_Salir);

            // Colours are applied only after InitializeComponent, once every control exists.
            Colorear(ColorPattern.GetColorPattern());
        }
        
        /// <summary>
        /// Constructor de la clase, que inicializa los componentes, guarda el título en la etiqueta y muestra los botones "Ok" y "Cancelar" si así se indica.
        /// </summary>
        /// <param name="vivstrTitulo">Título para poner en la barra superior de la ventana.</param>
        /// <param name="vivblnOkCancel">Indica si se tienen que mostrar o no los botones "Ok" y "Cancelar".</param>
        public gifGRtfInfo(string vivstrTitulo, bool vivblnOkCancel) : this(vivstrTitulo)
        {
            // The chained constructor has already set the title, tooltip and colours before the
            // buttons are switched.
            miccmdOk.Visible = vivblnOkCancel;
            miccmdCancelar.Visible = vivblnOkCancel;

            // Exit is the opposite of the OK/Cancel pair, so only one way to close the form is
            // shown.
            miccmdSalir.Visible = !vivblnOkCancel;
        }

        /// <summary>
        /// Colorea la interfaz de usuario con los colores del patrón pasado por parámetro.
        /// </summary>
        /// <param name="vioColorPattern">Patrón de colores con el que colorear la interfaz.</param>
        public void Colorear(ColorPattern vioColorPattern)
        {
            vioColorPattern.actualizarClrControles(this);
        }

        /// <summary>
        /// Devuelve el control micrtf para poder acceder a él (añadir eventos, establecer un RTF...)
        /// </summary>
        public micrtf icrtf
        {
            // Returns the control itself, so callers can set its RTF and subscribe to its events.
            get { return this.micrtfObs; }
        }

        /// <summary>
        /// Evento que salta cuando se pincha en un enlace dentro del micrtf.
        /// </summary>
        /// <param name="sender">Control que desata el evento.</param>
        /// <param name="e">Eventos adicionales de este evento.</param>
        private void micrtfObs_LinkClicked(object sender, LinkClickedEventArgs e)
        {
        }

        /// <summary>
        /// Evento que salta cuando se pulsa el botón para salir del formulario.
        /// </summary>
        /// <param name="sender">Control que desata el evento.</param>
        /// <param name="e">Eventos adicionales de este evento.</param>
        private void miccmdSalir_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Evento que salta cuando se pulsa el botón para aceptar.
        /// </summary>
        /// <param name="sender">Control que desata el evento.</param>
        /// <param name="e">Eventos adicionales de este evento.</param>
        private void miccmdOk_Click(object sender, EventArgs e)
        {
            // On a form shown with ShowDialog, setting DialogResult closes it and returns OK to
            // the caller, so no explicit Close is needed here.
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Evento que salta cuando se pulsa el botón para cancelar.
        /// </summary>
        /// <param name="sender">Control que desata el evento.</param>
        /// <param name="e">Eventos adicionales de este evento.</param>
        private void miccmdCancelar_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a modal form closes it and returns Cancel to the caller.
            this.DialogResult = DialogResult.Cancel;
        }
    }
}
