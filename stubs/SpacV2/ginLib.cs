// Stand-in for the SPAC V2 business layer (Selriro.Cylador.Spac.*): the base of its read views and reports.
// Data lives in memory: the caller adds items to each collection's Cache; DbLeer reads the Cache through coFlts.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Selriro.MileVex.BrDc.R;
using Selriro.MileVex.UiBr;

namespace Selriro.Cylador.Spac.Br.G.ginLib
{
    /// <summary>Where an object is kept: the connection that owns it.</summary>
    public class InfoKO { public int ivnumCnnOwner { get; set; } }

    /// <summary>
    /// Read item: its key is the first ivcod/ivnum property and its description the first ivnom one.
    /// </summary>
    public abstract class VItem : IVSelItem
    {
        public static object Campo(object vio, string vivcod)
        {
            var loProp = vio.GetType().GetProperty(vivcod.Substring(vivcod.IndexOf('.') + 1));
            return loProp == null ? DBNull.Value : loProp.GetValue(vio, null);
        }
        string ivnomProp(string vivpre)
        {
            return GetType().GetProperties().First(p => vivpre.Split('|').Any(s => p.Name.StartsWith(s))).Name;
        }
        public object this[string vivcodFld] { get { return Campo(this, vivcodFld); } }
        public string[] avstrKeyNames { get { return new[] { ivnomProp("ivcod|ivnum") }; } }
        public object[] aoKeys { get { return new[] { this[avstrKeyNames[0]] }; } }
        public string ivstrDescripcion { get { return Convert.ToString(this[ivnomProp("ivnom|ivcod")]); } }
        public string ivcodLng { get { return null; } }
        public short ieEstado { get { return 0; } }
    }

    public static class AuxFlts
    {
        /// <summary>
        /// Filters typed by the name of their field, as DcVariableCondicion reads it.
        /// </summary>
        public static Flts Crear(params string[] vavcod)
        {
            var lco = new Flts();
            foreach (var lcod in vavcod)
            {
                switch (DcVariableCondicion.ieTipoDeCod(lcod))
                {
                    case eTipoInfoEnArray.str: lco.Add(new FltTexto(lcod, lcod, ePopularidadFlt.Default)); break;
                    case eTipoInfoEnArray.dtm: lco.Add(new FltFecha(lcod, lcod, ePopularidadFlt.Default)); break;
                    default: lco.Add(new FltNumero(lcod, lcod, ePopularidadFlt.Default)); break;
                }
            }
            return lco;
        }

        /// <summary>
        /// True when every loaded filter matches one of the objects that hold its field.
        /// </summary>
        public static bool Cumple(Flts vcoFlts, params object[] vaoFila)
        {
            foreach (IFlt loFlt in vcoFlts)
            {
                if (!loFlt.ivblnCargado) continue;
                var lcoVals = vaoFila.Select(o => VItem.Campo(o, loFlt.ivcod)).Where(v => v != DBNull.Value && v != null);
                if (!lcoVals.Any(v => Cumple(loFlt, v))) return false;
            }
            return true;
        }

        static bool Cumple(IFlt vioFlt, object vio)
        {
            var loFecha = vioFlt as FltFecha;
            if (loFecha != null) return (DateTime)vio >= loFecha.ivdtmDesde && (DateTime)vio <= loFecha.ivdtmHasta;
            var loNum = vioFlt as FltNumero;
            var loTexto = vioFlt as FltTexto;
            // A numeric range takes the text as a number, bounds included; text that is no number is outside it.
            if (loTexto != null && loTexto.ieTipoFltTexto == eTipoFltTexto.RangoNumerico)
                return double.TryParse(Convert.ToString(vio), NumberStyles.Float, CultureInfo.InvariantCulture, out double lval2)
                    && lval2 >= double.Parse(loTexto.costr[0], CultureInfo.InvariantCulture) && lval2 <= double.Parse(loTexto.costr[1], CultureInfo.InvariantCulture);
            if (loNum == null) return ((FltTexto)vioFlt).IsMatch(Convert.ToString(vio));
            double lval = Convert.ToDouble(vio);
            if (loNum.ieTipoFltNumero == eTipoFltNumero.Intervalo) return lval >= loNum.ivvalDesde && lval <= loNum.ivvalHasta;
            return loNum.avval.Contains(lval);
        }
    }

    /// <summary>
    /// Read collection. Cache holds every item the caller gave; a new instance reads from it.
    /// </summary>
    public abstract class VCol<T, TC> : List<T>, IVSelCollection where T : VItem where TC : VCol<T, TC>, new()
    {
        public static readonly TC Cache = new TC();
        readonly Flts mcoFlts;
        ListSortDirection mieListSortDirection;

        protected VCol(params string[] vavcodFlts) { mcoFlts = AuxFlts.Crear(vavcodFlts); }

        public Flts coFlts { get { return mcoFlts; } }

        protected T Get(Func<T, bool> vioCond) { return Cache.FirstOrDefault(vioCond); }
        protected TC Sel(Func<T, bool> vioCond)
        {
            var lco = new TC();
            lco.AddRange(Cache.Where(vioCond));
            return lco;
        }

        public void DbLeer() { DbLeer(0); }
        public void DbLeer(int vivnumNivelDetalle) { DbLeer(vivnumNivelDetalle, false); }
        public void DbLeer(int vivnumNivelDetalle, bool vivblnAgregarASetExistente) { DbLeer(vivnumNivelDetalle, null, vivblnAgregarASetExistente); }
        public void DbLeer(int vivnumNivelDetalle, string vivcodLng, bool vivblnAgregarASetExistente)
        {
            if (ReferenceEquals(this, Cache)) return;
            if (!vivblnAgregarASetExistente) Clear();
            AddRange(Leer().Where(o => AuxFlts.Cumple(mcoFlts, o)));
        }
        protected virtual IEnumerable<T> Leer() { return Cache; }

        public void Ordenar(string vivcod, ListSortDirection vieListSortDirection)
        {
            mieListSortDirection = vieListSortDirection;
            var lco = this.OrderBy(o => o[vivcod]).ToList();
            if (vieListSortDirection == ListSortDirection.Descending) lco.Reverse();
            Clear();
            AddRange(lco);
        }
        public ListSortDirection ieListSortDirection { get { return mieListSortDirection; } }
        public string ivcodObj { get { return typeof(T).Name.Substring(1); } }
        public string ivcodLng { get { return null; } }
        public string ivstrLng(string vivcod) { return vivcod; }
        public int ivnumNivelSolicitado { get { return 0; } }
        public List<FldGrd> coFldGrds { get { return new List<FldGrd>(); } }
    }

    /// <summary>
    /// Report: rows that pass coFlts, grouped by coDcNiveles (one NivelKO tree level each) and
    /// sorted by them; each DcVariable becomes one column of avstr, avdtm, avbln or avval, in order.
    /// </summary>
    public abstract class RBase
    {
        readonly Flts mcoFlts;
        protected RBase(params string[] vavcodFlts) { mcoFlts = AuxFlts.Crear(vavcodFlts); }
        public Flts coFlts { get { return mcoFlts; } }
        public List<DcNivel> coDcNiveles { get; } = new List<DcNivel>();
        public List<DcVariable> coDcVariables { get; } = new List<DcVariable>();
        public RInfoKO ioRInfoKO { get; private set; }

        /// <summary>Each row is the objects that hold its fields, the most specific first.</summary>
        protected abstract IEnumerable<object[]> Filas();

        static object Valor(object[] vaoFila, string vivcod)
        {
            foreach (var lo in vaoFila)
            {
                var lv = VItem.Campo(lo, vivcod);
                if (lv != DBNull.Value) return lv;
            }
            return null;
        }
        static string ivcodNivel(object[] vaoFila, string vivcod)
        {
            var lv = Valor(vaoFila, vivcod);
            return lv is DateTime ? ((DateTime)lv).ToString("yyyyMMddHHmmss") : Convert.ToString(lv);
        }

        public void DbLeer()
        {
            var lcoFilas = Filas().Where(f => AuxFlts.Cumple(mcoFlts, f)).ToList();
            foreach (var loNivel in Enumerable.Reverse(coDcNiveles))
                lcoFilas = lcoFilas.OrderBy(f => ivcodNivel(f, loNivel.ivcod), StringComparer.Ordinal).ToList();
            var rio = new RInfoKO();
            rio.aeTipoInfoEnArray = coDcVariables.Select(v => v.ieTipoInfo).ToArray();
            var lcoStr = new List<string[]>(); var lcoDtm = new List<DateTime[]>(); var lcoBln = new List<bool[]>(); var lcoVal = new List<double[]>();
            foreach (var loVar in coDcVariables)
            {
                var lcoV = lcoFilas.Select(f => Valor(f, loVar.ivcod)).ToList();
                switch (loVar.ieTipoInfo)
                {
                    case eTipoInfoEnArray.str: lcoStr.Add(lcoV.Select(v => Convert.ToString(v)).ToArray()); break;
                    case eTipoInfoEnArray.dtm: lcoDtm.Add(lcoV.Select(v => Convert.ToDateTime(v)).ToArray()); break;
                    case eTipoInfoEnArray.bln: lcoBln.Add(lcoV.Select(v => Convert.ToBoolean(v)).ToArray()); break;
                    default: lcoVal.Add(lcoV.Select(v => v == null ? double.NaN : Convert.ToDouble(v)).ToArray()); break;
                }
            }
            rio.avstr = lcoStr.ToArray(); rio.avdtm = lcoDtm.ToArray(); rio.avbln = lcoBln.ToArray(); rio.avval = lcoVal.ToArray();
            rio.aoNivelKOs = Niveles(lcoFilas, 0, 0, lcoFilas.Count);
            ioRInfoKO = rio;
        }

        NivelKO[] Niveles(List<object[]> vcoFilas, int vivnroNivel, int vivnumDesde, int vivnumHasta)
        {
            var lco = new List<NivelKO>();
            if (vivnroNivel >= coDcNiveles.Count) return lco.ToArray();
            string livcod = coDcNiveles[vivnroNivel].ivcod;
            int i = vivnumDesde;
            while (i < vivnumHasta)
            {
                var loNivel = new NivelKO(ivcodNivel(vcoFilas[i], livcod)) { ivnumFila = i };
                int j = i;
                while (j < vivnumHasta && ivcodNivel(vcoFilas[j], livcod) == loNivel.ivcod) j++;
                loNivel.ivnumFilas = j - i;
                loNivel.aoNivelKOs = Niveles(vcoFilas, vivnroNivel + 1, i, j);
                lco.Add(loNivel);
                i = j;
            }
            return lco.ToArray();
        }
    }
}
