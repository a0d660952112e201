using System.Collections.Generic;
using Selriro.MileVex.UiBrDc.Stat.Spc;

namespace Selriro.MileVex.UiBrDc.Stat
{
    public enum eTipoIC { EstimadorPuntual, IC90, IC90Menor, IC90Mayor, IC95, IC95Menor, IC95Mayor, IC99, IC99Menor, IC99Mayor }

    public enum eTipoParametro { Promedio, DesvioEstandarLP, DesvioEstandarCP, Cp, Pp, Cpk, Ppk }

    public enum eTipoTestDeNormalidad { AndersonDarling, ShapiroWilk }

    public enum eTipoDistribucion { Desconocida, Normal, LogNormal, Exponencial, Hipergeometrica }

    public enum eTipoDSDimSubAgrupNumerico { SinSubagrupar, DicotomizarPorPromedio, DicotomizarPorMediana, NCotomizarPorIntervalosAutomaticos, NCotomizarPorIntervalosManuales }

    public enum eTipoDSDimSubAgrupTemporal { SinSubagrupar, Minuto, Hora, HoraGeneral, Turno, TurnoGeneral, Dia, DiaGeneral, Semana, DiaDeSemanaGeneral, Mes, MesGeneral, Anio, Dicotomizar }

    public enum eTipoTrf { SinTransformacion, BoxCox, Log, Raiz, Potencia, ArcSin, LogIt, Inversa, TransformacionLineal, GaussianInvCdf }

    /// <summary>VlrN: numeric values; Dim: a dimension that only groups.</summary>
    public enum eTipoDSDim { Dim, VlrN }

    public enum eFormatoDatoDSDimN { Default, DatoPorcentual, DatoUnitario, Porciento, ProporcionP }

    /// <summary>Raised with the old and new id; an activation change passes the same id twice.</summary>
    public delegate void ivnumIdDataGrupOActivacionChangedHandler(IDataGrup vioDataGrup, int vivnumIdDataGrupOld, int vivnumIdDataGrupNew, bool vivblnActivo);

    /// <summary>A group of data that a chart shows, identified by id and switched on or off.</summary>
    public interface IDataGrup
    {
        event ivnumIdDataGrupOActivacionChangedHandler ivnumIdDataGrupOActivacionChanged;
        Dictionary<string, double> cvvals { get; }
        Dictionary<string, object> cos { get; }
        string ivnomDataGrup { get; set; }
        string ivnomDataGrupAbreviado { get; set; }
        int ivnumIdDataGrup { get; set; }
        bool ivblnActivo { get; set; }
    }

    /// <summary>A data group laid out on a discrete axis, one tick per subgroup.</summary>
    public interface IDataGrupDiscreto : IDataGrup
    {
        IEjeDiscretoTick[] aoTicks { get; }
    }

    public interface IEjeDiscretoTick
    {
        string ivstrLabel { get; }
        double ivvalDt { get; }
        double ivvalPx { get; set; }
    }

    public interface IDSDim
    {
        string ivcodDSDim { get; }
        string ivnomDSDim { get; }
        eTipoDSDim ieTipoDSDim { get; }
        string ivobs { get; }
    }

    public interface IDSDimN : IDSDim
    {
        eFormatoDatoDSDimN ieFormatoDatoDSDimN { get; }
        List<EspeCV> coEspeCVs { get; }
        string ivcodUnid { get; }
        short ivnroDecimales { get; }
        bool ivblnCuentasAreaDeOportunidadFija { get; }
    }
}

namespace Selriro.MileVex.UiBrDc.Stat.Spc
{
    /// <summary>Rules by which a control-chart point is out of control (fuera de control).</summary>
    public enum eTipoFdC { PuntosFueraDeLCSuperior, PuntosFueraDeLCInferior, SubSetsReservados_2de3Sobre2s, SubSetsReservados_4de5Sobre1s, SubSetsReservados_8deUnLado, BeyondLimits, BeyondLimits_BJ }
}
