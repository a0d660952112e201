/*
 * Builds a multi-line text summary of the loaded filters in a Flts collection. Filters whose
 * ivblnCargado is false are skipped. Date filters write their from and until lines through
 * localized format strings, in the order they are met. Every other loaded filter is held back and
 * appended after all date lines as "name: value".
 */
using Selriro.ZalsaVik.Resources;
using Selriro.MileVex.UiBr;
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Data;


using Selriro.MileVex.UiBrDc;
namespace Selriro.ZalsaVik.Wpf.Converters
{
    public class FltsToTextBlockConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only string targets are accepted; any other targetType throws before the value is
            // looked at.
            if (targetType != typeof(string))
                throw new InvalidOperationException("The target must be String");
            if (value == null)
                return "";
            StringBuilder sb = new StringBuilder();
            List<IFlt> ioiFltOtros = new List<IFlt>();
            // The value is cast with "as", so a non-null value that is not a Flts makes this loop
            // throw a NullReferenceException.
            foreach (IFlt ioIFlt in (value as Flts))
            {
                if (ioIFlt.ivblnCargado == false)
                {
                }
                else
                {
                    if (ioIFlt.ieTipoFlt == eTipoFlt.Fecha)
                    {
                        FltFecha ioFltFecha = ioIFlt as FltFecha;
                        // DateTime.MinValue and DateTime.MaxValue mark an open bound, so a bound
                        // is written only when it has been set. Date ("d") and short time ("t")
                        // are passed as two separate format arguments.
                        if (ioFltFecha.ivdtmDesde != DateTime.MinValue)
                        {
                            sb.AppendLine(string.Format(GlosarioToolsUi.UiBr_FechaDesde, ioFltFecha.ivdtmDesde.ToString("d"), ioFltFecha.ivdtmDesde.ToString("t")));
                        }
                        if (ioFltFecha.ivdtmHasta != DateTime.MaxValue)
                        {
                            sb.AppendLine(string.Format(GlosarioToolsUi.UiBr_FechaHasta, ioFltFecha.ivdtmHasta.ToString("d"), ioFltFecha.ivdtmHasta.ToString("t")));
                        }
                    }
                    else
                    {
                        ioiFltOtros.Add(ioIFlt);
                    }
                }
            }
            // Non-date filters are written only after all date lines, whatever their position in
            // the collection.
            foreach (IFlt ioIFlt in ioiFltOtros)
            {
                sb.AppendLine(string.Format("{0}: {1}", ioIFlt.ivnom, ioIFlt.ivstrValorCargado));
            }
            return sb.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

    }
    
}
