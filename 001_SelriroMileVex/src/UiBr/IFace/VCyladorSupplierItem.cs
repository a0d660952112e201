using System;

using Selriro.MileVex.BrDc.IFace;


namespace Selriro.MileVex.UiBr.IFace
{
    /// <summary>
    /// One supplier row: the KO holds one string per descriptor, in descriptor order.
    /// </summary>
    [Serializable()]
    public sealed class VCyladorSupplierItem : IVSelItem
    {
        private VCyladorSupplierItemKO mioVKO;
        private VCyladorSupplierItemCollection mioPadre = null;
        private int mivnroIdxClave = 0;
        private int mivnroIdxDescripcion = 0;

        /// <summary>
        /// The key and description indexes come from the parent's descriptors, so both must lie
        /// within avstrInfo.
        /// </summary>
        internal VCyladorSupplierItem(VCyladorSupplierItemCollection vioPadre, VCyladorSupplierItemKO vioKO, int vivnroIdxClave, int vivnroIdxDescripcion)
        {
            mioPadre = vioPadre;
            mioVKO = vioKO;
            mivnroIdxClave = vivnroIdxClave;
            mivnroIdxDescripcion = vivnroIdxDescripcion;
        }


        public int ivnumNivelSolicitado
        {
            get
            {
                return 0;
            }
        }
        public string ivstrDescripcion
        {
            get
            {
                return mioVKO.avstrInfo[mivnroIdxDescripcion];
            }
        }

        public string ivcodLng
        {
            get
            {
                // Shows the parent's current language, which is null when it matches the database
                // default.
                return mioPadre.ivcodLng;
            }
        }


        #region Implementación de interfase para diccionario.

        /// <summary>
        /// Obtener todos los componentes de la key de un objeto de diccionario
        /// </summary>
        public object[] aoKeys
        {
            get
            {
                return new object[] { mioVKO.avstrInfo[mivnroIdxClave] };
            }
        }
        /// <summary>
        /// Obtener todos los nombres de los componentes de la key de un objeto de diccionario
        /// </summary>
        public string[] avstrKeyNames
        {
            get
            {
                return new string[] { "ivcod" };
            }
        }
        public short ieEstado
        {
            get { return -1; }
        }
        #endregion

        /// <summary>
        /// Obtener valor segun campo
        /// </summary>
        /// <param name="vivnroIdx">Indice del campo</param>
        public string this[int vivnroIdx]
        {
            get
            {
                // Indexes follow the parent's descriptor array, not any order chosen by the
                // server.
                return mioVKO.avstrInfo[vivnroIdx];
            }
        }
        /// <summary>
        /// Obtener valor segun campo
        /// </summary>
        /// <param name="vivcodFld">código de campo</param>
        public object this[string vivcodFld]
        {
            get
            {
                // Goes through the parent's code-to-index map. An unknown code throws instead of
                // returning null.
                return this[mioPadre.ivnroIdxDeCodProp(vivcodFld)];
            }
        }
    }
}
