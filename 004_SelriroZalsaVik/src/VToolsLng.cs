/*
 * Turns a loaded filter into the text shown for its value. Date filters are rebuilt from their
 * from and to bounds with localized templates. DateTime.MinValue and DateTime.MaxValue stand for
 * an open start and an open end. Every other filter type returns its stored loaded value
 * unchanged.
 */
using Selriro.ZalsaVik.Resources;
using Selriro.MileVex.UiBr;
using System;


namespace Selriro.ZalsaVik
{
    public static class VToolsLng
    {
        public static string ivstrValorCargadoDeFlt(IFlt vioFlt)
        {
            switch (vioFlt.ieTipoFlt)
            {
                case eTipoFlt.Fecha:
                    // The cast expects every filter that reports the date type to be a FltFecha.
                    FltFecha ioFlt = vioFlt as FltFecha;
                    string ivstrHasta = "";
                    // Date-only filters drop the time part; both bounds are formatted with the
                    // current culture.
                    if (ioFlt.ivblnFechaSinHora)
                        ivstrHasta = ioFlt.ivdtmHasta.ToShortDateString();
                    else
                        ivstrHasta = ioFlt.ivdtmHasta.ToString();

                    string ivstrDesde = "";
                    if (ioFlt.ivblnFechaSinHora)
                        ivstrDesde = ioFlt.ivdtmDesde.ToShortDateString();
                    else
                        ivstrDesde = ioFlt.ivdtmDesde.ToString();

                    // Both bounds open gives the "all times" text; one open bound picks a
                    // one-sided template; otherwise both dates fill the range template, for
                    // example from first-of-month to end-of-month.
                    if (ioFlt.ivdtmDesde == DateTime.MinValue && ioFlt.ivdtmHasta == DateTime.MaxValue)
                    {
                        return GlosarioToolsUi.FltFecha_TodosLosTiempos;
                    }
                    else if (ioFlt.ivdtmDesde == DateTime.MinValue && ioFlt.ivdtmHasta != DateTime.MaxValue)
                    {
                        return String.Format(GlosarioToolsUi.FltFecha_HastaSinDesde, ivstrHasta);
                    }
                    else if (ioFlt.ivdtmDesde != DateTime.MinValue && ioFlt.ivdtmHasta == DateTime.MaxValue)
                    {
                        return String.Format(GlosarioToolsUi.FltFecha_DesdeSinHasta, ivstrDesde);
                    }
                    else
                    {
                        return String.Format(GlosarioToolsUi.FltFecha_DesdeHasta, ivstrDesde, ivstrHasta);
                    }
            }

            // Reached for every filter type except dates, whose case always returns earlier.
            return vioFlt.ivstrValorCargado;
        }
    }
}
