using System.Collections.Generic;
using System.Collections.ObjectModel;
using Selriro.MileVex.UiBr;

namespace Selriro.ZalsaVik
{
    /// <summary>
    /// Accion posible para el evento de exhibción de la tabla de transferir autorias.
    /// </summary>
    public class VeAccionTransferirAutorias
    : KeyedCollection<eAccionTransferirAutoria, VeAccionTransferirAutoria>, IVSelEnum
    {
        #region propiedades static readonly.

        /// <summary>
        /// Clase que contiene enum de "Accion posible" para el evento de exhibción de la tabla de transferir autorias. 
        /// </summary>
        public static VeAccionTransferirAutorias coVeAccionTransferirAutorias
        {
            // Every read builds a new collection, so callers never share items or the cached
            // dictionaries.
            get { return new VeAccionTransferirAutorias(); }
        }
        #endregion propiedades static readonly
               
        #region crear coVeAccionTransferirAutorias
        /// <summary>
        /// Clase que contiene enum de "Accion posible" para el evento de exhibción de la tabla de transferir autorias. 
        /// </summary>
        internal VeAccionTransferirAutorias()
        {
            // Adding order sets the index order used by both dictionaries below. Adding a second
            // item with the same enum value throws ArgumentException.
            Add(new VeAccionTransferirAutoria(Properties.Resources.eAccionTransferirAutoria_TransferirAutoria,
                eAccionTransferirAutoria.ieTransferirAutoria));
            Add(new VeAccionTransferirAutoria(Properties.Resources.eAccionTransferirAutoria_VolverABorrador,
                eAccionTransferirAutoria.ieVolverABorrador));
        }

        /// <summary>
        /// Get de la key para cada elemento.
        /// </summary>
        protected override eAccionTransferirAutoria GetKeyForItem(VeAccionTransferirAutoria item)
        {
            // The enum value is the key, so this[eAccionTransferirAutoria] finds an action
            // directly.
            return item.ie;
        }
        #endregion crear coVeAccionTransferirAutorias

        #region implementación de IVSelEnum y IVSelEnumString
        private Dictionary<short, string> mcoEnumItems = null;
        private Dictionary<string, string> mcoEnumNomDeEnumStrings = null;

        /// <summary>
        /// Implementación de IVSelEnum. Cada KeyValuePair tiene
        /// <value>Key = ie, Value = ivnom</value>.
        /// </summary>
        public Dictionary<short, string> coEnumItems
        {
            get
            {
                // Built once on first read and then reused, so items added to the collection
                // afterwards are not reflected here.
                if (mcoEnumItems == null)
                {
                    mcoEnumItems = new Dictionary<short, string>();
                    // The cast to short requires every enum value to fit in a short.
                    for (int i = 0; i < Count; i++)
                        mcoEnumItems.Add((short)this[i].ie, this[i].ivnom);
                }
                return mcoEnumItems;
            }
        }

        /// <summary>
        /// Implementación de IVSelEnumString. Cada KeyValuePair tiene
        /// <value>Key = ie.ToString(), Value = ivnom</value>.
        /// </summary>
        public Dictionary<string, string> coEnumNomDeEnumStrings
        {
            get
            {
                if (mcoEnumNomDeEnumStrings == null)
                {
                    mcoEnumNomDeEnumStrings = new Dictionary<string, string>();
                    // The key is the enum member name, for example "ieVolverABorrador", not its
                    // number.
                    for (int i = 0; i < Count; i++)
                        mcoEnumNomDeEnumStrings.Add(this[i].ie.ToString(), this[i].ivnom);
                }
                return mcoEnumNomDeEnumStrings;
            }
        }
        #endregion implementación de IVSelEnum
    }
}
