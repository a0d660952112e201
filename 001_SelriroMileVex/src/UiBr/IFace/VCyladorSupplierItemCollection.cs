/*
 * Read-only list of supplier items that fills itself from an ICyladorSupplierDc. The constructor
 * turns the property descriptors into a code-to-column index map, picks the key and description
 * columns and builds a filter set: a text filter for each headed property plus a hidden boolean
 * "ivblnDistinct" filter. DbLeer sends the loaded filters, language, user, object name and current
 * order code to the data component. It wraps each returned record in an item that points back to
 * this collection for its language and column lookups. Ordenar stores the order code and direction
 * that later reads reuse.
 */
using Selriro.MileVex.BrDc;
using Selriro.MileVex.BrDc.IFace;
using Selriro.MileVex.UiBrDc;
using Selriro.MileVex.UiBrDc.IFace;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows.Forms;


namespace Selriro.MileVex.UiBr.IFace
{
    public sealed class VCyladorSupplierItemCollection : ReadOnlyCollection<VCyladorSupplierItem>, IVSelCollection, IList, ICollection, IEnumerable
    {
        private string mivcodObj;
        private CyladorSupplierItemPropDescriptor[] maoPropDescriptors;
        private ICyladorSupplierDc mioDc;
        private string mivcodUsua;
        private string mivcodLng;
        private Flts mcoFlts;
        private int mivnroIdxClave;
        private int mivnroIdxDescripcion;
        private Dictionary<string, int> mcoIdxDeProps = null;
        private int mivnumCnn = 0;
        private int mivnumNivelSolicitado = 0;
        private string mivcodOrd = "";
        /// <summary>
        /// Orders items by the string value in one column; descending swaps the operands rather
        /// than negating the result.
        /// </summary>
        private class Comparador : IComparer<VCyladorSupplierItem>
        {
            private ListSortDirection mieSortDirection;
            private int mivnroIdxOrd = 0;
            public Comparador(int vivnroIdxOrd, ListSortDirection vieSortDirection)
            {
                mivnroIdxOrd = vivnroIdxOrd;
                mieSortDirection = vieSortDirection;
            }
            public int Compare(VCyladorSupplierItem vioX, VCyladorSupplierItem vioY)
            {
                if (mieSortDirection == ListSortDirection.Ascending)
                    return ((IComparable)vioX[mivnroIdxOrd]).CompareTo(vioY[mivnroIdxOrd]);
                else
                    return ((IComparable)vioY[mivnroIdxOrd]).CompareTo(vioX[mivnroIdxOrd]);
            }
        }
        /// <summary>
        /// The base list is a List, which Ordenar later casts Items back to so it can sort in
        /// place.
        /// </summary>
        public VCyladorSupplierItemCollection(ICyladorSupplierDc vioDc, int vivnumCnn, string vivcodUsua, string vivcodLng, CyladorSupplierItemPropDescriptor[] vaoPropDescriptors, string vivnomObjCylador) : base(new List<VCyladorSupplierItem>())
        {
            mioDc = vioDc;
            maoPropDescriptors = vaoPropDescriptors;
            mivnumCnn = vivnumCnn;
            mivcodUsua = vivcodUsua;
            mivcodLng = vivcodLng;
            mivcodObj = vivnomObjCylador;
            mcoFlts = new Flts();
            mcoIdxDeProps = new Dictionary<string, int>();
            CyladorSupplierItemPropDescriptor lPd = null;
            // When several descriptors are flagged as key or description the last one wins; with
            // none flagged the index stays 0. A repeated property code makes the dictionary Add
            // throw ArgumentException.
            for (int lidxDc = 0; lidxDc < maoPropDescriptors.Length; lidxDc++)
            {
                lPd = maoPropDescriptors[lidxDc];
                if (lPd.ivblnEsClave)
                    mivnroIdxClave = lidxDc;
                if (lPd.ivblnEsDescripcion)
                    mivnroIdxDescripcion = lidxDc;
                if (!string.IsNullOrEmpty(lPd.ivstrHeader))
                    mcoFlts.Add(new FltTexto(lPd.ivcodProp, lPd.ivstrHeader, ePopularidadFlt.Alta));
                mcoIdxDeProps.Add(lPd.ivcodProp, lidxDc);
            }
            // Hidden distinct filter with an empty name; it is sent only after a caller sets its
            // value.
            mcoFlts.Add(new FltBln("ivblnDistinct", "", ePopularidadFlt.NoMostrar));
        }


        /// <summary>
        /// Uses the language kept from the previous read; after a read in the database's default
        /// language that value is null, and null is passed on again and kept.
        /// </summary>
        public void DbLeer(int vivnumNivelDetalle)
        {
            DbLeer(vivnumNivelDetalle, mivcodLng, false);
        }

        public void DbLeer(int vivnumNivelDetalle, bool vivblnAgregarASetExistente)
        {
            DbLeer(vivnumNivelDetalle, mivcodLng, vivblnAgregarASetExistente);
        }

        public void DbLeer(int vivnumNivelDetalle, string vivcodLng, bool vivblnAgregarASetExistente)
        {
            // Only filters marked loaded become descriptors; after LimpiarFlts none are, and the
            // server receives an empty array.
            List<DcFlt> lcoDcFlt = new List<DcFlt>();
            mivnumNivelSolicitado = vivnumNivelDetalle;
            foreach (IFlt lioFlt in mcoFlts)
            {
                if (lioFlt.ivblnCargado)
                    lcoDcFlt.Add(lioFlt.ioDcFlt);
            }
            // Passing the database default language sends null, so the server uses its own texts.
            // The cast requires the thread principal to be an ICyladorPrincipal.
            if (vivcodLng == ((ICyladorPrincipal)Thread.CurrentPrincipal).ivcodLngDb)
                mivcodLng = null;
            else
                mivcodLng = vivcodLng;

            int lnumTotal;
            VCyladorSupplierItemKO[] lao = mioDc.DbLeer(mivnumCnn, mivcodLng, mivcodUsua, mivcodObj, vivnumNivelDetalle, mivcodOrd, lcoDcFlt.ToArray(), out lnumTotal);
            VCyladorSupplierItem lvds = null;
            IList<VCyladorSupplierItem> lcoItems = Items;
            // The list is cleared only after the server call has returned, so an exception from
            // the call leaves the previous items in place; when appending, new items follow the
            // existing ones.
            if (!vivblnAgregarASetExistente) lcoItems.Clear();
            if (lao != null)
            {
                foreach (VCyladorSupplierItemKO lo in lao)
                {
                    // Each item gets this collection as parent plus the key and description column
                    // indices worked out in the constructor.
                    lvds = new VCyladorSupplierItem(this, lo, mivnroIdxClave, mivnroIdxDescripcion);
                    lcoItems.Add(lvds);
                }
            }
            // The list is sorted locally when the server reports the total as -1, or when the
            // direction is descending, since the server only receives mivcodOrd, not the direction.
            if (!string.IsNullOrEmpty(mivcodOrd) && (lnumTotal == -1 || mieSortDirection == ListSortDirection.Descending)) Ordenar();
        }

        /// <summary>
        /// Stores the order code and direction for later reads and sorts the items already loaded
        /// right away.
        /// </summary>
        public void Ordenar(string vivcod, ListSortDirection vieListSortDirection)
        {
            mivcodOrd = vivcod;
            mieSortDirection = vieListSortDirection;
            Ordenar();
        }
        public string ivcodOrden
        {
            get
            {
                return mivcodOrd;
            }
        }

        /// <summary>
        /// Ascending until Ordenar is called with another direction.
        /// </summary>
        ListSortDirection mieSortDirection = ListSortDirection.Ascending;
        public ListSortDirection ieListSortDirection
        {
            get
            {
                return mieSortDirection;
            }
        }

        /// <summary>
        /// Finds the column whose property code equals the order code; an unknown code falls back
        /// to column 0. List.Sort is not stable, so rows with equal values may swap places.
        /// </summary>
        private void Ordenar()
        {
            List<VCyladorSupplierItem> lcoLb = (List<VCyladorSupplierItem>)Items;
            int lidxOrd = 0;
            for (int lidxPd = 0; lidxPd < maoPropDescriptors.Length; lidxPd++)
            {
                if (maoPropDescriptors[lidxPd].ivcodProp == mivcodOrd)
                {
                    lidxOrd = lidxPd;
                    break;
                }
            }
            lcoLb.Sort(new Comparador(lidxOrd, mieSortDirection));
        }


        public Flts coFlts
        {
            get
            {
                return mcoFlts;
            }
        }

        public void LimpiarFlts()
        {
            foreach (IFlt lio in mcoFlts) lio.Reset();
        }

        public int ivnumNivelSolicitado
        {
            get
            {
                return mivnumNivelSolicitado;
            }
        }
        public string ivcodLng
        {
            get
            {
                return mivcodLng;
            }
        }
        /// <summary>
        /// Builds a new list on every read: one grid column per descriptor, in descriptor order,
        /// width 100 and centred, taken from the property code and header.
        /// </summary>
        public List<FldGrd> coFldGrds
        {
            get
            {
                List<FldGrd> lcoFldGrds = new List<FldGrd>();
                for (int lidxDc = 0; lidxDc < maoPropDescriptors.Length; lidxDc++)
                {
                    CyladorSupplierItemPropDescriptor lPd = maoPropDescriptors[lidxDc];
                    lcoFldGrds.Add(new FldGrd(lPd.ivcodProp, lPd.ivstrHeader, lPd.ivcodProp, 100, HorizontalAlignment.Center, 0));
                }
                return lcoFldGrds;
            }
        }
        /// <summary>
        /// Fixed type name, unlike ivnomObjCylador, which returns the object name given to the
        /// constructor and sent to the server.
        /// </summary>
        public string ivcodObj
        {
            get
            {
                return "CyladorSupplierItem";
            }
        }

        /// <summary>
        /// Returns an empty string for any code.
        /// </summary>
        public string ivstrLng(string vivcod)
        {
            return "";
        }

        #region Implementación de interfase IVSelCollection

        /// <summary>
        /// Reads detail level 0 in the language kept from the last read and replaces the current
        /// items; the explicit interface version below does the same.
        /// </summary>
        public void DbLeer()
        {
            DbLeer(0);

        }

        void IVSelCollection.DbLeer()
        {
            DbLeer(0);
        }

        #endregion
        /// <summary>
        /// Snapshot copy: later reads that clear or refill the list leave the returned array as it
        /// was.
        /// </summary>
        public VCyladorSupplierItem[] ToArray()
        {
            VCyladorSupplierItem[] lao = new VCyladorSupplierItem[Items.Count];
            CopyTo(lao, 0);
            return lao;
        }

        public string ivnomObjCylador
        {
            get
            {
                return mivcodObj;
            }
        }

        public CyladorSupplierItemPropDescriptor[] aoPropDescriptors
        {
            get
            {
                return maoPropDescriptors;
            }
        }
        /// <summary>
        /// Column index for a property code, used by the item's field-name indexer; an unknown code
        /// throws KeyNotFoundException.
        /// </summary>
        internal int ivnroIdxDeCodProp(string vivcodProp)
        {
            return mcoIdxDeProps[vivcodProp];
        }
    }
}
