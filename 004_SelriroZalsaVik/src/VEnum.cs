/*
 * Builds fixed lists that pair an enum value from UiBrDc with a display text from the
 * GlosarioToolsUi resources, for four enums. Each collection class fills itself in its internal
 * constructor and is keyed by the enum value, so an entry can be fetched either by index or by
 * enum value. A static property on each collection returns a newly built instance on every read.
 * Two properties per collection lazily build and cache dictionaries for the UiBr.IVSelEnum
 * contract: one keyed by the numeric enum value cast to short, one keyed by the enum member name,
 * both mapping to the display text.
 */
using System.Windows.Forms;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using Selriro.MileVex.UiBr;
using Selriro.ZalsaVik.Resources;

namespace Selriro.ZalsaVik {
    /// <summary>
    /// KeyedCollection indexes entries through GetKeyForItem, so the enum value is the lookup key,
    /// and the order of the Add calls in the constructor fixes the index order.
    /// </summary>
    public class VeTipoDatoEmbebidos : KeyedCollection<UiBrDc.eTipoDatoEmbebido, VeTipoDatoEmbebido>, UiBr.IVSelEnum {
        /// <summary>
        /// Every read constructs a new collection and runs the constructor again, so the
        /// dictionaries cached on one instance are not shared with the next; hold on to the
        /// returned instance to reuse its caches.
        /// </summary>
        public static VeTipoDatoEmbebidos coVeTipoDatoEmbebidos { get {
                return new VeTipoDatoEmbebidos();
            } }
        /// <summary>
        /// Stays null until coEnumItems is first read, then holds the built dictionary for the life
        /// of this instance.
        /// </summary>
        private Dictionary<short, string> mcoEnumItems = null;
        private Dictionary<string, string> mcoEnumNomDeEnumStrings = null;
        internal VeTipoDatoEmbebidos() {
            // Adding the same enum value twice would make Add throw, because KeyedCollection
            // rejects duplicate keys; a new enum member shows up in selection lists only if it is
            // added here.
            Add(new VeTipoDatoEmbebido(GlosarioToolsUi.eTipoDatoEmbebido_Texto, UiBrDc.eTipoDatoEmbebido.Texto));
            Add(new VeTipoDatoEmbebido(GlosarioToolsUi.eTipoDatoEmbebido_TextoRico, UiBrDc.eTipoDatoEmbebido.TextoRico));
            Add(new VeTipoDatoEmbebido(GlosarioToolsUi.eTipoDatoEmbebido_NumeroEntero, UiBrDc.eTipoDatoEmbebido.NumeroEntero));
            Add(new VeTipoDatoEmbebido(GlosarioToolsUi.eTipoDatoEmbebido_NumeroPuntoFlotante, UiBrDc.eTipoDatoEmbebido.NumeroPuntoFlotante));
            Add(new VeTipoDatoEmbebido(GlosarioToolsUi.eTipoDatoEmbebido_SiNo, UiBrDc.eTipoDatoEmbebido.SiNo));
            Add(new VeTipoDatoEmbebido(GlosarioToolsUi.eTipoDatoEmbebido_Grafico, UiBrDc.eTipoDatoEmbebido.Grafico));
            Add(new VeTipoDatoEmbebido(GlosarioToolsUi.eTipoDatoEmbebido_Fecha, UiBrDc.eTipoDatoEmbebido.Fecha));
            Add(new VeTipoDatoEmbebido(GlosarioToolsUi.eTipoDatoEmbebido_FechaHora, UiBrDc.eTipoDatoEmbebido.FechaHora));
            Add(new VeTipoDatoEmbebido(GlosarioToolsUi.eTipoDatoEmbebido_Excel, UiBrDc.eTipoDatoEmbebido.Excel));
            Add(new VeTipoDatoEmbebido(GlosarioToolsUi.eTipoDatoEmbebido_Tabla, UiBrDc.eTipoDatoEmbebido.Tabla));
        }
        /// <summary>
        /// The key comes from the item's read-only ie, so an entry's key cannot change after it is
        /// added.
        /// </summary>
        protected override UiBrDc.eTipoDatoEmbebido GetKeyForItem(VeTipoDatoEmbebido item) {
            return item.ie;
        }
        /// <summary>
        /// Built on first read by walking the items in index order, then returned from the cache;
        /// items added or removed after that first read do not appear in the cached dictionary.
        /// </summary>
        public Dictionary<short, string> coEnumItems { get {
                if (this.mcoEnumItems == null) {
                    mcoEnumItems = new Dictionary<short, string>();
                    for (int vi = 0; vi < Count; vi++)
                        mcoEnumItems.Add((short)this[vi].ie, this[vi].ivnom);
                } return mcoEnumItems;
            } }
        /// <summary>
        /// Keyed by the enum member name from ToString, so the Texto entry is stored under the
        /// string "Texto" with its resource text as the value; the same caching rule as coEnumItems
        /// applies.
        /// </summary>
        public Dictionary<string, string> coEnumNomDeEnumStrings {
            get {
                if (this.mcoEnumNomDeEnumStrings == null) {
                    mcoEnumNomDeEnumStrings = new Dictionary<string, string>();
                    for (int vi = 0; vi < Count; vi++)
                        mcoEnumNomDeEnumStrings.Add(this[vi].ie.ToString(), this[vi].ivnom);
                } return mcoEnumNomDeEnumStrings;
            }
        }
    }
    /// <summary>
    /// Immutable pair of display text and enum value, created only from inside this assembly.
    /// </summary>
    public class VeTipoDatoEmbebido {
        private string mivnom;
        private UiBrDc.eTipoDatoEmbebido mie;
        internal VeTipoDatoEmbebido(string vivnom, UiBrDc.eTipoDatoEmbebido vie) {
            this.mivnom = vivnom; this.mie = vie;
        }
        public string ivnom { get { return mivnom; } }
        /// <summary>
        /// Returns the same text as ivnom; no separate title text is stored.
        /// </summary>
        public string ivnomTitulo { get { return mivnom; } }
        public UiBrDc.eTipoDatoEmbebido ie { get { return mie; } }
    }
    /// <summary>
    /// Same structure and caching as VeTipoDatoEmbebidos, over the short-form enum: nine entries
    /// that add password, e-mail and code text, and leave out rich text, graphic, Excel and table.
    /// </summary>
    public class VeTipoDatoEmbebidoCortos : KeyedCollection<UiBrDc.eTipoDatoEmbebidoCorto, VeTipoDatoEmbebidoCorto>, UiBr.IVSelEnum {
        public static VeTipoDatoEmbebidoCortos coVeTipoDatoEmbebidoCortos { get {
                return new VeTipoDatoEmbebidoCortos();
            } }
        private Dictionary<short, string> mcoEnumItems = null;
        private Dictionary<string, string> mcoEnumNomDeEnumStrings = null;
        internal VeTipoDatoEmbebidoCortos() {
            // The texts reuse the GlosarioToolsUi eTipoDatoEmbebido_ resources, so the types
            // shared with the long list show identical wording in both.
            Add(new VeTipoDatoEmbebidoCorto(GlosarioToolsUi.eTipoDatoEmbebido_Texto, UiBrDc.eTipoDatoEmbebidoCorto.Texto));
            Add(new VeTipoDatoEmbebidoCorto(GlosarioToolsUi.eTipoDatoEmbebido_TextoPassword, UiBrDc.eTipoDatoEmbebidoCorto.TextoPassword));
            Add(new VeTipoDatoEmbebidoCorto(GlosarioToolsUi.eTipoDatoEmbebido_TextoEMail, UiBrDc.eTipoDatoEmbebidoCorto.TextoEMail));
            Add(new VeTipoDatoEmbebidoCorto(GlosarioToolsUi.eTipoDatoEmbebido_TextoCodigo, UiBrDc.eTipoDatoEmbebidoCorto.TextoCodigo));
            Add(new VeTipoDatoEmbebidoCorto(GlosarioToolsUi.eTipoDatoEmbebido_NumeroEntero, UiBrDc.eTipoDatoEmbebidoCorto.NumeroEntero));
            Add(new VeTipoDatoEmbebidoCorto(GlosarioToolsUi.eTipoDatoEmbebido_NumeroPuntoFlotante, UiBrDc.eTipoDatoEmbebidoCorto.NumeroPuntoFlotante));
            Add(new VeTipoDatoEmbebidoCorto(GlosarioToolsUi.eTipoDatoEmbebido_SiNo, UiBrDc.eTipoDatoEmbebidoCorto.SiNo));
            Add(new VeTipoDatoEmbebidoCorto(GlosarioToolsUi.eTipoDatoEmbebido_Fecha, UiBrDc.eTipoDatoEmbebidoCorto.Fecha));
            Add(new VeTipoDatoEmbebidoCorto(GlosarioToolsUi.eTipoDatoEmbebido_FechaHora, UiBrDc.eTipoDatoEmbebidoCorto.FechaHora));
        }
        protected override UiBrDc.eTipoDatoEmbebidoCorto GetKeyForItem(VeTipoDatoEmbebidoCorto item) {
            return item.ie;
        }
        /// <summary>
        /// Lazily built on first read from the numeric value cast to short. Later changes to the
        /// collection are not reflected, and colliding short keys make Add throw.
        /// </summary>
        public Dictionary<short, string> coEnumItems { get {
                if (this.mcoEnumItems == null) {
                    mcoEnumItems = new Dictionary<short, string>();
                    for (int vi = 0; vi < Count; vi++)
                        mcoEnumItems.Add((short)this[vi].ie, this[vi].ivnom);
                } return mcoEnumItems;
            } }
        /// <summary>
        /// Maps enum member names such as "TextoPassword" to their texts, cached after the first
        /// read.
        /// </summary>
        public Dictionary<string, string> coEnumNomDeEnumStrings {
            get {
                if (this.mcoEnumNomDeEnumStrings == null) {
                    mcoEnumNomDeEnumStrings = new Dictionary<string, string>();
                    for (int vi = 0; vi < Count; vi++)
                        mcoEnumNomDeEnumStrings.Add(this[vi].ie.ToString(), this[vi].ivnom);
                } return mcoEnumNomDeEnumStrings;
            }
        }
    }
    /// <summary>
    /// Immutable text and value pair for the short-form enum; ivnomTitulo repeats ivnom.
    /// </summary>
    public class VeTipoDatoEmbebidoCorto {
        private string mivnom;
        private UiBrDc.eTipoDatoEmbebidoCorto mie;
        internal VeTipoDatoEmbebidoCorto(string vivnom, UiBrDc.eTipoDatoEmbebidoCorto vie) {
            this.mivnom = vivnom; this.mie = vie;
        }
        public string ivnom { get { return mivnom; } }
        public string ivnomTitulo { get { return mivnom; } }
        public UiBrDc.eTipoDatoEmbebidoCorto ie { get { return mie; } }
    }
    /// <summary>
    /// Same structure and caching, over the four progress states.
    /// </summary>
    public class VeEstadoAvances : KeyedCollection<UiBrDc.eEstadoAvance, VeEstadoAvance>, UiBr.IVSelEnum {
        public static VeEstadoAvances coVeEstadoAvances { get {
                return new VeEstadoAvances();
            } }
        private Dictionary<short, string> mcoEnumItems = null;
        private Dictionary<string, string> mcoEnumNomDeEnumStrings = null;
        internal VeEstadoAvances() {
            // Added from NoIniciado to Finalizado, so index 0 through 3 follows the progress
            // order, and the UiBr_Avance0_3 through UiBr_Avance3_3 texts line up with those
            // indexes.
            Add(new VeEstadoAvance(GlosarioToolsUi.UiBr_Avance0_3, UiBrDc.eEstadoAvance.NoIniciado));
            Add(new VeEstadoAvance(GlosarioToolsUi.UiBr_Avance1_3, UiBrDc.eEstadoAvance.Iniciado));
            Add(new VeEstadoAvance(GlosarioToolsUi.UiBr_Avance2_3, UiBrDc.eEstadoAvance.Avanzado));
            Add(new VeEstadoAvance(GlosarioToolsUi.UiBr_Avance3_3, UiBrDc.eEstadoAvance.Finalizado));
        }
        protected override UiBrDc.eEstadoAvance GetKeyForItem(VeEstadoAvance item) {
            return item.ie;
        }
        /// <summary>
        /// Cached dictionary from the progress value cast to short to its text, built once per
        /// instance in index order.
        /// </summary>
        public Dictionary<short, string> coEnumItems { get {
                if (this.mcoEnumItems == null) {
                    mcoEnumItems = new Dictionary<short, string>();
                    for (int vi = 0; vi < Count; vi++)
                        mcoEnumItems.Add((short)this[vi].ie, this[vi].ivnom);
                } return mcoEnumItems;
            } }
        /// <summary>
        /// Cached dictionary from the progress member name, such as "Avanzado", to its text.
        /// </summary>
        public Dictionary<string, string> coEnumNomDeEnumStrings {
            get {
                if (this.mcoEnumNomDeEnumStrings == null) {
                    mcoEnumNomDeEnumStrings = new Dictionary<string, string>();
                    for (int vi = 0; vi < Count; vi++)
                        mcoEnumNomDeEnumStrings.Add(this[vi].ie.ToString(), this[vi].ivnom);
                } return mcoEnumNomDeEnumStrings;
            }
        }
    }
    /// <summary>
    /// Immutable text and progress value pair; both text properties return the same string.
    /// </summary>
    public class VeEstadoAvance {
        private string mivnom;
        private UiBrDc.eEstadoAvance mie;
        internal VeEstadoAvance(string vivnom, UiBrDc.eEstadoAvance vie) {
            this.mivnom = vivnom; this.mie = vie;
        }
        public string ivnom { get { return mivnom; } }
        public string ivnomTitulo { get { return mivnom; } }
        public UiBrDc.eEstadoAvance ie { get { return mie; } }
    }
    /// <summary>
    /// Same structure and caching, over the seven version states.
    /// </summary>
    public class VeEstadoVersions : KeyedCollection<UiBrDc.eEstadoVersion, VeEstadoVersion>, UiBr.IVSelEnum {
        public static VeEstadoVersions coVeEstadoVersions { get {
                return new VeEstadoVersions();
            } }
        private Dictionary<short, string> mcoEnumItems = null;
        private Dictionary<string, string> mcoEnumNomDeEnumStrings = null;
        internal VeEstadoVersions() {
            // Inexistente is added like any other state, so it appears in both dictionaries and in
            // any list built from them.
            Add(new VeEstadoVersion(GlosarioToolsUi.eEstadoVersion_Inexistente, UiBrDc.eEstadoVersion.Inexistente));
            Add(new VeEstadoVersion(GlosarioToolsUi.eEstadoVersion_Borrador, UiBrDc.eEstadoVersion.Borrador));
            Add(new VeEstadoVersion(GlosarioToolsUi.eEstadoVersion_BorradorEsperandoAprobacion, UiBrDc.eEstadoVersion.BorradorEsperandoAprobacion));
            Add(new VeEstadoVersion(GlosarioToolsUi.eEstadoVersion_BorradorEsperandoRevision, UiBrDc.eEstadoVersion.BorradorEsperandoRevision));
            Add(new VeEstadoVersion(GlosarioToolsUi.eEstadoVersion_BorradorRechazado, UiBrDc.eEstadoVersion.BorradorRechazado));
            Add(new VeEstadoVersion(GlosarioToolsUi.eEstadoVersion_Historica, UiBrDc.eEstadoVersion.Historica));
            Add(new VeEstadoVersion(GlosarioToolsUi.eEstadoVersion_Vigente, UiBrDc.eEstadoVersion.Vigente));
        }
        protected override UiBrDc.eEstadoVersion GetKeyForItem(VeEstadoVersion item) {
            return item.ie;
        }
        /// <summary>
        /// Cached dictionary from the version value cast to short to its text, built on first read
        /// from the items in constructor order.
        /// </summary>
        public Dictionary<short, string> coEnumItems { get {
                if (this.mcoEnumItems == null) {
                    mcoEnumItems = new Dictionary<short, string>();
                    for (int vi = 0; vi < Count; vi++)
                        mcoEnumItems.Add((short)this[vi].ie, this[vi].ivnom);
                } return mcoEnumItems;
            } }
        /// <summary>
        /// Cached dictionary from the version member name, such as "Vigente", to its text.
        /// </summary>
        public Dictionary<string, string> coEnumNomDeEnumStrings {
            get {
                if (this.mcoEnumNomDeEnumStrings == null) {
                    mcoEnumNomDeEnumStrings = new Dictionary<string, string>();
                    for (int vi = 0; vi < Count; vi++)
                        mcoEnumNomDeEnumStrings.Add(this[vi].ie.ToString(), this[vi].ivnom);
                } return mcoEnumNomDeEnumStrings;
            }
        }
    }
    /// <summary>
    /// Immutable text and version value pair, constructed only inside this assembly; ivnomTitulo
    /// repeats ivnom.
    /// </summary>
    public class VeEstadoVersion {
        private string mivnom;
        private UiBrDc.eEstadoVersion mie;
        internal VeEstadoVersion(string vivnom, UiBrDc.eEstadoVersion vie) {
            this.mivnom = vivnom; this.mie = vie;
        }
        public string ivnom { get { return mivnom; } }
        public string ivnomTitulo { get { return mivnom; } }
        public UiBrDc.eEstadoVersion ie { get { return mie; } }
    }
}
