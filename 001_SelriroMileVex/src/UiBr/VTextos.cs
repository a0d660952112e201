/*
 * Fixed list of VTexto items filled in memory rather than from a database. Although it derives
 * from ReadOnlyCollection, its constructors and Add overloads append through the protected Items
 * list. It implements IVSelCollection so it can stand where database-backed collections are used.
 * Only its DbLeer methods are usable, and they do nothing; the other members throw
 * NotImplementedException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Selriro.MileVex.UiBr
{
    public class VTextos : ReadOnlyCollection<VTexto>, IVSelCollection, IList, ICollection, IEnumerable
    {
        public VTextos() : base(new List<VTexto>()) { }

        /// <summary>
        /// Each string becomes a text with a null code, in array order.
        /// </summary>
        public VTextos(string[] vavstr) : base(new List<VTexto>())
        {
            foreach (string lvstr in vavstr)
            {
                VTexto loVTexto = new VTexto(lvstr);
                Items.Add(loVTexto);
            }

        }

        public VTextos(Dictionary<string, string> vcvstr) : base(new List<VTexto>())
        {
            Add(vcvstr);

        }

        /// <summary>
        /// Each key becomes the code and each value the text, in the dictionary's enumeration
        /// order; codes already in the list are not checked for duplicates.
        /// </summary>
        public void Add(Dictionary<string, string> vcvstr)
        {
            foreach (KeyValuePair<string, string> lkpstr in vcvstr)
            {
                VTexto loVTexto = new VTexto(lkpstr.Key, lkpstr.Value);
                Items.Add(loVTexto);
            }

        }
        public VTextos(Dictionary<object, string> vcvstr) : base(new List<VTexto>())
        {
            Add(vcvstr);

        }

        public void Add(Dictionary<object, string> vcvstr)
        {
            foreach (KeyValuePair<object, string> lkpstr in vcvstr)
            {
                VTexto loVTexto = new VTexto(lkpstr.Key, lkpstr.Value);
                Items.Add(loVTexto);
            }

        }

        public void Add(object viocod, string vivstr)
        {
            VTexto loVTexto = new VTexto(viocod, vivstr);
            Items.Add(loVTexto);

        }

        public void Add(VTexto vioVTexto)
        {
            Items.Add(vioVTexto);

        }

        #region Implementación de interfase IVSelCollection
        /// <summary>
        /// Reading does nothing, so the items added in memory stay as they are.
        /// </summary>
        public void DbLeer(int vivnumNivelDetalle)
        {
        }

        public void DbLeer(int vivnumNivelDetalle, bool vivblnAgregarASetExistente)
        {
        }

        public void DbLeer(int vivnumNivelDetalle, string vivcodLng, bool vivblnAgregarASetExistente)
        {
        }

        public void DbLeer()
        {
        }

        /// <summary>
        /// Sorting, filters, grid columns, language and object code are not available on this list,
        /// so callers must not ask for them.
        /// </summary>
        public void Ordenar(string vivcod, ListSortDirection vieListSortDirection)
        {
            throw new NotImplementedException();
        }

        public List<FldGrd> coFldGrds
        {
            get { throw new NotImplementedException(); }
        }

        public Flts coFlts
        {
            get { throw new NotImplementedException(); }
        }

        public ListSortDirection ieListSortDirection
        {
            get { throw new NotImplementedException(); }
        }

        public string ivcodLng
        {
            get { throw new NotImplementedException(); }
        }

        public string ivcodObj
        {
            get { throw new NotImplementedException(); }
        }

        public int ivnumNivelSolicitado
        {
            get { throw new NotImplementedException(); }
        }

        public string ivstrLng(string vivcod)
        {
            throw new NotImplementedException();
        }


        #endregion
    }
}
