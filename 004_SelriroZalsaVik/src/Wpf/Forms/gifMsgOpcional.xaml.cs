using System.Windows;
using System.Windows.Controls;
using Selriro.MileVex.UiBrDc;
using Selriro.ZalsaVik.Wpf.Controls;

namespace Selriro.ZalsaVik.Wpf.Forms
{
    /// <summary>
    /// Mensaje informativo que el usuario puede elegir no volver a mostrar.
    /// </summary>
    public partial class gifMsgOpcional : Window
    {   // Creacion e Inicializacion de Instancias

        #region Controles UI
        #endregion
        #region Eventos * TabPressed
        #endregion
        #region Creacion e Inicializacion de Instancias
        #endregion
        #region Metodos de carga de datos
        #endregion
        #region Metodos Publicos
        #endregion
        #region Metodos Privados
        #endregion
        //! Declaracion y Creacion de Objetos loales
        private string mivcodGuidMsg;

        /// <summary>
        /// Constructor de GIF de información
        /// </summary>
        /// <param name="vivcodGuid">codigo del mensaje</param>
        /// <param name="vivstrTitulo">Título de la ventana y del mensaje</param>
        /// <param name="vivobsMsg">texto del mensaje</param>
        /// <param name="rivblnMostrar">Control si tiene que mostrar el gif o no</param>
        public gifMsgOpcional(string vivcodGuid, string vivstrTitulo, string vivobsMsg, out bool rivblnMostrar)
        {
            // Defaults to showing the message. Only a stored choice below turns it off.
            rivblnMostrar = true;

            // Se inicializan sus componentes
            this.InitializeComponent();

            mivcodGuidMsg = vivcodGuid;

            // Se cargan los datos en el mensaje
            miclblMsg.Text    = vivobsMsg;
            miclblTitulo.Text = vivstrTitulo;

            // "-" is the default returned when nothing is stored. Any other stored value, such as
            // "NoMostrar", means do not show. The caller must check rivblnMostrar before calling
            // ShowDialog, because the constructor does not prevent showing.
            if (StorageHelper.Load(mivcodGuidMsg, "-") != "-")
                rivblnMostrar = false;
        }

        #region Eventos Wpf * Click


        /// <summary>
        /// Cuando se pulsa el botón OK se cierra el mensaje devolviendo true
        /// </summary>
        /// <param name="sender">objeto que lanza el evento</param>
        /// <param name="e">argumentos del evento</param>
        private void miccmdOK_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }

        /// <summary>
        /// Evento del CheckBox de mostrar siempre o no
        /// </summary>
        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            // Handles both Checked and Unchecked and saves at once, even if the window is closed
            // without OK. Unchecking stores "-", which the constructor reads as "show again".
            StorageHelper.Save(mivcodGuidMsg, (sender as CheckBox).IsChecked.Value ? "NoMostrar" : "-");
        }
        #endregion
        #region Eventos de Cliente
        #endregion





    }
}
