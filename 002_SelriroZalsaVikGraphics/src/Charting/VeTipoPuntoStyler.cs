/*
 * Lists the point-style options as pairs of a display name and an eTipoPuntoStyler value, keyed by
 * that value. The constructor adds five entries in a fixed order. Two lazily built dictionaries
 * map each entry, either by its numeric value or by its enum name, to its display name.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

using Selriro.MileVex.UiBr;

namespace Selriro.ZalsaVik.Graphics.Charting {

    public class VeTipoPuntoStylers : KeyedCollection<eTipoPuntoStyler, VeTipoPuntoStyler>, IVSelEnum {
        /// <summary>
        /// Each read builds a new collection, so the dictionary caches belong to that one instance.
        /// </summary>
        public static VeTipoPuntoStylers coVeTipoPuntoStylers {
            get { return new VeTipoPuntoStylers(); }
        }

        /// <summary>
        /// The order of these Add calls sets the index order used by the dictionaries.
        /// KeyedCollection throws if two entries share a key.
        /// </summary>
        internal VeTipoPuntoStylers() {
            this.Add(new VeTipoPuntoStyler(FenteTro.eTipoPuntoStyler_ClrInteriorPunto, eTipoPuntoStyler.ClrInteriorPunto));
            this.Add(new VeTipoPuntoStyler(FenteTro.eTipoPuntoStyler_ClrBordePunto, eTipoPuntoStyler.ClrBordePunto));
            this.Add(new VeTipoPuntoStyler(FenteTro.eTipoPuntoStyler_GrosorBordePunto, eTipoPuntoStyler.GrosorBordePunto));
            this.Add(new VeTipoPuntoStyler(FenteTro.eTipoPuntoStyler_TipoDrPoint, eTipoPuntoStyler.TipoDrPoint));
            this.Add(new VeTipoPuntoStyler(FenteTro.eTipoPuntoStyler_AnchoTotalPunto, eTipoPuntoStyler.AnchoTotalPunto));
        }

        protected override eTipoPuntoStyler GetKeyForItem(VeTipoPuntoStyler item) {
            return item.ie;
        }

        /// <summary>
        /// Built on first read from the current entries. Later changes to the collection do not
        /// reach an already built dictionary.
        /// </summary>
        Dictionary<short, string> mcoEnumItems = null;
        public Dictionary<short, string> coEnumItems {
            get {
                if (mcoEnumItems == null) {
                    mcoEnumItems = new Dictionary<short, string>();
                    for (int x = 0; x < Count; x++) {
                        mcoEnumItems.Add((short)this[x].ie, this[x].ivnom);
                    }
                }
                return mcoEnumItems;
            }
        }

        /// <summary>
        /// Keyed by the enum member name given by ToString, for example "ClrBordePunto".
        /// </summary>
        Dictionary<string, string> mcoEnumNomDeEnumStrings = null;
        public Dictionary<string, string> coEnumNomDeEnumStrings {
            get {
                if (mcoEnumNomDeEnumStrings == null) {
                    mcoEnumNomDeEnumStrings = new Dictionary<string, string>();
                    for (int x = 0; x < Count; x++) {
                        mcoEnumNomDeEnumStrings.Add(this[x].ie.ToString(), this[x].ivnom);
                    }
                }
                return mcoEnumNomDeEnumStrings;
            }
        }
    }

    public class VeTipoPuntoStyler {
        string mivnom;
        eTipoPuntoStyler mie;

        internal VeTipoPuntoStyler(string vivnom, eTipoPuntoStyler vie) {
            mivnom = vivnom;
            mie = vie;
        }

        public string ivnom {
            get { return mivnom; }
        }

        /// <summary>
        /// Returns the same text as ivnom.
        /// </summary>
        public string ivnomTitulo {
            get { return mivnom; }
        }

        public eTipoPuntoStyler ie {
            get { return mie; }
        }
    }
}
