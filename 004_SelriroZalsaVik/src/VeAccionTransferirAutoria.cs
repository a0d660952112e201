/*
 * Holds a read-only pair of a display name and an eAccionTransferirAutoria value. The constructor
 * is internal, so it is filled in by VeAccionTransferirAutorias.
 */
namespace Selriro.ZalsaVik
{
    /// <summary>
    /// Acciones posibles.
    /// </summary>
    public class VeAccionTransferirAutoria
    {
        #region construccion y locales
        private string mivnom;
        private eAccionTransferirAutoria mie;
        /// <summary>
        /// para usar desde <seealso cref="VeAccionTransferirAutorias"/>
        /// </summary>
        internal VeAccionTransferirAutoria(
            string vivnom,
            eAccionTransferirAutoria vie)
        {
            mivnom = vivnom;
            mie = vie;
        }
        #endregion construccion y locales
        
        #region propiedades solo lectura.
        public string ivnom { get { return mivnom; } }
        /// <summary>
        /// Returns the same text as ivnom.
        /// </summary>
        public string ivnomTitulo { get { return mivnom; } }
        /// <summary>
        /// VeAccionTransferirAutorias uses this value as its key, so two actions with the same
        /// value cannot be added to one collection.
        /// </summary>
        public eAccionTransferirAutoria ie { get { return mie; } }
        #endregion propiedades solo lectura.
    }
}
