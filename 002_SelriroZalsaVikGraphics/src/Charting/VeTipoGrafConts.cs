/*
 * Lists the control-chart types as entries that pair a display name with an eTipoGrafCont value,
 * stored in a KeyedCollection so an entry can be fetched by its enum value. The static
 * coVeTipoGrafConts property returns a newly built collection on every read, so each caller gets
 * its own twenty entries and its own coEnumItems cache. A separate static switch maps a type to a
 * short abbreviation. coEnumItems turns the collection into a numeric-code-to-name dictionary for
 * enum selection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Selriro.MileVex.UiBr;

namespace Selriro.ZalsaVik.Graphics.Charting
{
    public class VeTipoGrafConts : KeyedCollection<eTipoGrafCont, VeTipoGrafCont>, IVSelEnum
    {
        /// <summary>
        /// Listed types get a fixed literal or a FenteTro string. Any other value, such as X, XInd,
        /// R, s or Rm, falls through to its enum name; for example eTipoGrafCont.Rm gives "Rm".
        /// </summary>
        public static String ivstrAbreviatura(eTipoGrafCont vie)
        {
            switch (vie)
            {
                case eTipoGrafCont.c: return "c";
                case eTipoGrafCont.CUSUM: return "CuSum";
                case eTipoGrafCont.EWMA: return "EWMA";
                case eTipoGrafCont.np: return "np";
                case eTipoGrafCont.p: return "p";
                case eTipoGrafCont.RunChart: return FenteTro.eTipoGrafCont_RunChart_Abrev;
                case eTipoGrafCont.ThreeWayR: return FenteTro.eTipoGrafCont_3wayR_Abrev;
                case eTipoGrafCont.ThreeWayS: return FenteTro.eTipoGrafCont_3wayS_Abrev;
                // The undefined type maps to an empty abbreviation rather than to its enum name.
                case eTipoGrafCont.TipoIndefinido: return "";
                case eTipoGrafCont.u: return "u";
                case eTipoGrafCont.XM: return "XM";
                case eTipoGrafCont.XR: return "XR";
                case eTipoGrafCont.XRm: return "XRm";
                case eTipoGrafCont.XRmTbE: return "XRm(T)";
                case eTipoGrafCont.Xs: return "Xs";
            }
            return vie.ToString();
        }
        Dictionary<Int16, string> mcoEnumItems = null;
        
        #region STATICS
        public static VeTipoGrafConts coVeTipoGrafConts
        {
            get
            {
                // No instance is cached: reading this twice yields two separate collections, and
                // each lookup such as coVeTipoGrafConts[key] rebuilds all entries.
                return new VeTipoGrafConts();
            }
        }
        #endregion

        #region constructores
        internal VeTipoGrafConts()
            :
            base()
        {
            // Each Add registers the entry under its ie key through GetKeyForItem; adding a second
            // entry with the same eTipoGrafCont would throw ArgumentException.
            this.Add(new VeTipoGrafCont(FenteTro.eTipoGrafCont_Indefinido, eTipoGrafCont.TipoIndefinido));
            this.Add(new VeTipoGrafCont(FenteTro.eTipoGrafCont_XR, eTipoGrafCont.XR));
            this.Add(new VeTipoGrafCont(FenteTro.eTipoGrafCont_XM, eTipoGrafCont.XM));
            this.Add(new VeTipoGrafCont(FenteTro.eTipoGrafCont_Xs, eTipoGrafCont.Xs));
            this.Add(new VeTipoGrafCont(FenteTro.eTipoGrafCont_XRm, eTipoGrafCont.XRm));
            this.Add(new VeTipoGrafCont(FenteTro.eTipoGrafCont_p, eTipoGrafCont.p));
            this.Add(new VeTipoGrafCont(FenteTro.eTipoGrafCont_u, eTipoGrafCont.u));
            this.Add(new VeTipoGrafCont(FenteTro.eTipoGrafCont_c, eTipoGrafCont.c));
            this.Add(new VeTipoGrafCont(FenteTro.eTipoGrafCont_3wayR, eTipoGrafCont.ThreeWayR));
            this.Add(new VeTipoGrafCont(FenteTro.eTipoGrafCont_3wayS, eTipoGrafCont.ThreeWayS));
            this.Add(new VeTipoGrafCont(FenteTro.eTipoGrafCont_CUSUM, eTipoGrafCont.CUSUM));
			this.Add(new VeTipoGrafCont(FenteTro.eTipoGrafCont_EWMA, eTipoGrafCont.EWMA));
            this.Add(new VeTipoGrafCont(FenteTro.eTipoGrafCont_RunChart, eTipoGrafCont.RunChart));
            this.Add(new VeTipoGrafCont(FenteTro.eTipoGrafCont_np, eTipoGrafCont.np));
            this.Add(new VeTipoGrafCont(FenteTro.eTipoGrafCont_XRmTbE, eTipoGrafCont.XRmTbE));
            this.Add(new VeTipoGrafCont(FenteTro.eTipoGrafCont_X, eTipoGrafCont.X));
            this.Add(new VeTipoGrafCont(FenteTro.eTipoGrafCont_XInd, eTipoGrafCont.XInd));
            this.Add(new VeTipoGrafCont(FenteTro.eTipoGrafCont_R, eTipoGrafCont.R));
            this.Add(new VeTipoGrafCont(FenteTro.eTipoGrafCont_s, eTipoGrafCont.s));
            this.Add(new VeTipoGrafCont(FenteTro.eTipoGrafCont_Rm, eTipoGrafCont.Rm));
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Supplies the key that KeyedCollection uses for indexing and duplicate checks.
        /// </summary>
        protected override eTipoGrafCont GetKeyForItem(VeTipoGrafCont item)
        {
            return item.ie;
        }
        #endregion


        public Dictionary<Int16, string> coEnumItems
        {
            get
            {
                // Built on first read and cached on this instance only, so entries added
                // afterwards would not appear in it.
                if (mcoEnumItems == null)
                {
                    mcoEnumItems = new Dictionary<short, string>();
                    for (int c = 0; c < this.Count; c++)
                    {
                        // this[c] indexes by position here, not by key, because an int variable
                        // does not convert to the enum key type; each entry maps its enum value
                        // cast to Int16 to its name.
                        mcoEnumItems.Add((Int16)this[c].ie, this[c].ivnom);
                    }
                }
                return mcoEnumItems;
            }
        }
    }

    /// <summary>
    /// Read-only pair of display name and chart type; the internal constructor means only this
    /// assembly can create entries.
    /// </summary>
    public class VeTipoGrafCont
    {
        private string mivnom;
        private eTipoGrafCont mie;


        internal VeTipoGrafCont(string vivnom, eTipoGrafCont vie)
        {
            mivnom = vivnom;
            mie = vie;
        }

        public string ivnom { get { return mivnom; } }
        public eTipoGrafCont ie { get { return mie; } }
    }
}
