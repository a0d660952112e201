/*
 * Builds three fixed option lists for statistics settings: numeric subgrouping modes, time-based
 * subgrouping modes and normality tests. Each list is a KeyedCollection that fills itself in its
 * internal constructor with small read-only items pairing a display text with an enum value, and
 * indexes them by that value. Each list also exposes a dictionary from the enum value, narrowed to
 * short, to its text, built on first read. The static property builds a fresh list on each read,
 * so that cache belongs to one instance only.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Selriro.MileVex.UiBr;

namespace Selriro.MileVex.UiBrDc.Stat
{
    public class VeTipoDSDimSubAgrupNumericoNumericos : KeyedCollection<eTipoDSDimSubAgrupNumerico, VeTipoDSDimSubAgrupNumerico>, IVSelEnum
    {
        /// <summary>
        /// Each read constructs a new collection and repeats every Add, so a caller that wants
        /// coEnumItems built only once must keep the returned instance.
        /// </summary>
        public static VeTipoDSDimSubAgrupNumericoNumericos coVeTipoDSDimSubAgrupNumericoNumericos
        {
            get { return new VeTipoDSDimSubAgrupNumericoNumericos(); }
        }

        /// <summary>
        /// Stays null until coEnumItems is first read; after that the same dictionary object is
        /// returned.
        /// </summary>
        private Dictionary<short, string> mcoEnumItems = null;

        /// <summary>
        /// The order of the Add calls sets the index order that coEnumItems walks; adding a second
        /// item with an enum value already present makes KeyedCollection throw ArgumentException,
        /// since keys must be unique.
        /// </summary>
        internal VeTipoDSDimSubAgrupNumericoNumericos()
        {
            Add(new VeTipoDSDimSubAgrupNumerico(StatResources.eTipoDSDimSubAgrup_SinSubagrupar, eTipoDSDimSubAgrupNumerico.SinSubagrupar));
            Add(new VeTipoDSDimSubAgrupNumerico(StatResources.eTipoDSDimSubAgrupNumerico_DicotomizarPorPromedio, eTipoDSDimSubAgrupNumerico.DicotomizarPorPromedio));
            Add(new VeTipoDSDimSubAgrupNumerico(StatResources.eTipoDSDimSubAgrupNumerico_DicotomizarPorMediana, eTipoDSDimSubAgrupNumerico.DicotomizarPorMediana));
            Add(new VeTipoDSDimSubAgrupNumerico(StatResources.eTipoDSDimSubAgrupNumerico_NCotomizarPorIntervalosAutomaticos, eTipoDSDimSubAgrupNumerico.NCotomizarPorIntervalosAutomaticos));
            Add(new VeTipoDSDimSubAgrupNumerico(StatResources.eTipoDSDimSubAgrupNumerico_NCotomizarPorIntervalosManuales, eTipoDSDimSubAgrupNumerico.NCotomizarPorIntervalosManuales));
        }
        /// <summary>
        /// KeyedCollection calls this for each added item, so
        /// this[eTipoDSDimSubAgrupNumerico.DicotomizarPorMediana] returns the third item added in
        /// the constructor.
        /// </summary>
        protected override eTipoDSDimSubAgrupNumerico GetKeyForItem(VeTipoDSDimSubAgrupNumerico item)
        {
            return item.ie;
        }
        public Dictionary<short, string> coEnumItems
        {
            get
            {
                // Built once from whatever items the collection holds at the first read; items
                // added or removed later are not reflected in it.
                if (mcoEnumItems == null)
                {
                    mcoEnumItems = new Dictionary<short, string>();
                    for (int i = 0; i < Count; i++)
                    {
                        // The key is the enum's numeric value narrowed to short, so two enum
                        // values that end up equal after narrowing would make Dictionary.Add
                        // throw.
                        mcoEnumItems.Add((short)this[i].ie, this[i].ivnom);
                    }
                }
                return mcoEnumItems;
            }
        }
    }

    /// <summary>
    /// Read-only pair of display text and enum value; the internal constructor means only this
    /// assembly creates items.
    /// </summary>
    public class VeTipoDSDimSubAgrupNumerico
    {
        private string mivnom;
        private eTipoDSDimSubAgrupNumerico mie;
        internal VeTipoDSDimSubAgrupNumerico(string vivnom, eTipoDSDimSubAgrupNumerico vie)
        {
            mivnom = vivnom;
            mie = vie;
        }
        public string ivnom { get { return mivnom; } }
        public eTipoDSDimSubAgrupNumerico ie { get { return mie; } }
    }


    /// <summary>
    /// Same pattern as the numeric list, for time-based subgrouping; its first entry uses the same
    /// SinSubagrupar resource text as the numeric list.
    /// </summary>
    public class VeTipoDSDimSubAgrupTemporals : KeyedCollection<eTipoDSDimSubAgrupTemporal, VeTipoDSDimSubAgrupTemporal>, IVSelEnum
    {
        public static VeTipoDSDimSubAgrupTemporals coVeTipoDSDimSubAgrupTemporals
        {
            get { return new VeTipoDSDimSubAgrupTemporals(); }
        }

        private Dictionary<short, string> mcoEnumItems = null;

        internal VeTipoDSDimSubAgrupTemporals()
        {
            Add(new VeTipoDSDimSubAgrupTemporal(StatResources.eTipoDSDimSubAgrup_SinSubagrupar, eTipoDSDimSubAgrupTemporal.SinSubagrupar));
            Add(new VeTipoDSDimSubAgrupTemporal(StatResources.eTipoDSDimSubAgrupTemporal_Minuto, eTipoDSDimSubAgrupTemporal.Minuto));
            Add(new VeTipoDSDimSubAgrupTemporal(StatResources.eTipoDSDimSubAgrupTemporal_Hora, eTipoDSDimSubAgrupTemporal.Hora));
            Add(new VeTipoDSDimSubAgrupTemporal(StatResources.eTipoDSDimSubAgrupTemporal_HoraGeneral, eTipoDSDimSubAgrupTemporal.HoraGeneral));
            Add(new VeTipoDSDimSubAgrupTemporal(StatResources.eTipoDSDimSubAgrupTemporal_Turno, eTipoDSDimSubAgrupTemporal.Turno));
            Add(new VeTipoDSDimSubAgrupTemporal(StatResources.eTipoDSDimSubAgrupTemporal_TurnoGeneral, eTipoDSDimSubAgrupTemporal.TurnoGeneral));
            Add(new VeTipoDSDimSubAgrupTemporal(StatResources.eTipoDSDimSubAgrupTemporal_Dia, eTipoDSDimSubAgrupTemporal.Dia));
            Add(new VeTipoDSDimSubAgrupTemporal(StatResources.eTipoDSDimSubAgrupTemporal_DiaGeneral, eTipoDSDimSubAgrupTemporal.DiaGeneral));
            Add(new VeTipoDSDimSubAgrupTemporal(StatResources.eTipoDSDimSubAgrupTemporal_Semana, eTipoDSDimSubAgrupTemporal.Semana));
            Add(new VeTipoDSDimSubAgrupTemporal(StatResources.eTipoDSDimSubAgrupTemporal_DiaDeSemanaGeneral, eTipoDSDimSubAgrupTemporal.DiaDeSemanaGeneral));
            Add(new VeTipoDSDimSubAgrupTemporal(StatResources.eTipoDSDimSubAgrupTemporal_Mes, eTipoDSDimSubAgrupTemporal.Mes));
            Add(new VeTipoDSDimSubAgrupTemporal(StatResources.eTipoDSDimSubAgrupTemporal_MesGeneral, eTipoDSDimSubAgrupTemporal.MesGeneral));
            Add(new VeTipoDSDimSubAgrupTemporal(StatResources.eTipoDSDimSubAgrupTemporal_Anio, eTipoDSDimSubAgrupTemporal.Anio));
            // The resource is named DicotomizarFechas but the key is
            // eTipoDSDimSubAgrupTemporal.Dicotomizar, and lookups go by the key.
            Add(new VeTipoDSDimSubAgrupTemporal(StatResources.eTipoDSDimSubAgrupTemporal_DicotomizarFechas, eTipoDSDimSubAgrupTemporal.Dicotomizar));
        }
        protected override eTipoDSDimSubAgrupTemporal GetKeyForItem(VeTipoDSDimSubAgrupTemporal item)
        {
            return item.ie;
        }
        /// <summary>
        /// Built the same way as the numeric list's dictionary: filled in index order on first
        /// read, then reused by this instance.
        /// </summary>
        public Dictionary<short, string> coEnumItems
        {
            get
            {
                if (mcoEnumItems == null)
                {
                    mcoEnumItems = new Dictionary<short, string>();
                    for (int i = 0; i < Count; i++)
                    {
                        mcoEnumItems.Add((short)this[i].ie, this[i].ivnom);
                    }
                }
                return mcoEnumItems;
            }
        }
    }

    public class VeTipoDSDimSubAgrupTemporal
    {
        private string mivnom;
        private eTipoDSDimSubAgrupTemporal mie;
        internal VeTipoDSDimSubAgrupTemporal(string vivnom, eTipoDSDimSubAgrupTemporal vie)
        {
            mivnom = vivnom;
            mie = vie;
        }
        public string ivnom { get { return mivnom; } }
        public eTipoDSDimSubAgrupTemporal ie { get { return mie; } }
    }

    /// <summary>
    /// Normality test choices; unlike the other two lists, the display names here are literal
    /// strings, not read from StatResources.
    /// </summary>
    public class VeTipoTestDeNormalidads : KeyedCollection<eTipoTestDeNormalidad, VeTipoTestDeNormalidad>, IVSelEnum
    {
        public static VeTipoTestDeNormalidads coVeTipoTestDeNormalidads
        {
            get { return new VeTipoTestDeNormalidads(); }
        }

        private Dictionary<short, string> mcoEnumItems = null;

        internal VeTipoTestDeNormalidads()
        {
            Add(new VeTipoTestDeNormalidad("Anderson-Darling", eTipoTestDeNormalidad.AndersonDarling));
            Add(new VeTipoTestDeNormalidad("Shapiro-Wilk", eTipoTestDeNormalidad.ShapiroWilk));
        }
        protected override eTipoTestDeNormalidad GetKeyForItem(VeTipoTestDeNormalidad item)
        {
            return item.ie;
        }
        /// <summary>
        /// Holds two entries, one for each test added in the constructor, keyed by the test's enum
        /// value narrowed to short.
        /// </summary>
        public Dictionary<short, string> coEnumItems
        {
            get
            {
                if (mcoEnumItems == null)
                {
                    mcoEnumItems = new Dictionary<short, string>();
                    for (int i = 0; i < Count; i++)
                    {
                        mcoEnumItems.Add((short)this[i].ie, this[i].ivnom);
                    }
                }
                return mcoEnumItems;
            }
        }
    }

    /// <summary>
    /// Read-only pair of test name and enum value, built only inside this assembly.
    /// </summary>
    public class VeTipoTestDeNormalidad
    {
        private string mivnom;
        private eTipoTestDeNormalidad mie;
        internal VeTipoTestDeNormalidad(string vivnom, eTipoTestDeNormalidad vie)
        {
            mivnom = vivnom;
            mie = vie;
        }
        public string ivnom { get { return mivnom; } }
        public eTipoTestDeNormalidad ie { get { return mie; } }
    }
}
