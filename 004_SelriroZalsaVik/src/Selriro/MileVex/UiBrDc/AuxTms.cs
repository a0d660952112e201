/*
 * Converts compact digit timestamps (year, month, day, then optional hour and minute) into display
 * text, and formats a date range. Each converter cuts fixed positions from the string, builds a
 * DateTime from the date digits and prints it with the current culture's short date format. Hour
 * and minute digits are appended exactly as cut, without checks. Input too short for a form yields
 * "-". The range text comes from resource format strings, picked by which ends are open.
 */
using System;
using Selriro.ZalsaVik;
using Selriro.ZalsaVik.Resources;

namespace Selriro.MileVex.UiBrDc
{
    public static class AuxTms
    {
        #region funciones string -> string
        /// <summary>
        /// Devuelve un string "04/01/2017 13:00", 
        /// tomando una cadena "2017040113" o "201704011312".
        /// </summary>
        /// <param name="vivtms">la cadena timestamp para convertir</param>        
        public static string ivstrFechaHoraDeTms(string vivtms)
        {
            // Any length of 12 or more uses only the first 12 characters, so "201704011312" gives
            // the short date of 2017-04-01 plus " 13:12". A non-digit date part makes int.Parse
            // throw, and an impossible month or day makes the DateTime constructor throw.
            if (vivtms.Length >= 12)
                return new DateTime(
                      int.Parse(vivtms.Substring(0, 4))
                    , int.Parse(vivtms.Substring(4, 2))
                    , int.Parse(vivtms.Substring(6, 2))).ToShortDateString() + " "
                     + vivtms.Substring(8, 2) + ":" + vivtms.Substring(10, 2);
            // Only exactly 10 characters reach this branch, so the minutes are always written as
            // ":00".
            if (vivtms.Length == 10)
                return new DateTime(
                       int.Parse(vivtms.Substring(0, 4))
                     , int.Parse(vivtms.Substring(4, 2))
                     , int.Parse(vivtms.Substring(6, 2))).ToShortDateString() + " "
                      + vivtms.Substring(8, 2) + ":00";
            if (vivtms.Length == 8)
                return new DateTime(
                       int.Parse(vivtms.Substring(0, 4))
                     , int.Parse(vivtms.Substring(4, 2))
                     , int.Parse(vivtms.Substring(6, 2))).ToShortDateString();
            // Lengths 9 and 11, and anything under 8, end here.
            return "-";
        }

        /// <summary>
        /// Only year and month are read, and the day is fixed to 1 so any month is valid. "MMMM
        /// yyyy" prints the month name in the current culture, so "201704" shows as "April 2017"
        /// under English.
        /// </summary>
        public static string ivstrMesAnioDeTms(string vivtms)
        {
            if (vivtms.Length >= 6)
                return new DateTime(
                      int.Parse(vivtms.Substring(0, 4))
                    , int.Parse(vivtms.Substring(4, 2))
                    , 1).ToString("MMMM yyyy");
            return "-";
        }

        public static string ivstrDiaDeTms(string vivtms)
        {
            if (vivtms.Length >= 8)
                return new DateTime(
                       int.Parse(vivtms.Substring(0, 4))
                     , int.Parse(vivtms.Substring(4, 2))
                     , int.Parse(vivtms.Substring(6, 2))).ToShortDateString();
            return "-";
        }

        public static string ivstrFechaTurnoDeTms(string vivtms)
        {
            return AuxTurno.ivnomTurno(vivtms, true);
        }

        /// <summary>
        /// Formatean bonito la info de fechas de "DESDE" y "HASTA".
        /// </summary>
        public static string ivstrRangoDeFechas(DateTime vivdtmDesde, DateTime vivdtmHasta)
        {
            // DateTime.MinValue and DateTime.MaxValue mark an open start and an open end. When
            // both ends are open, the fixed whole-base text is used.
            if (
                vivdtmDesde == DateTime.MinValue &&
                vivdtmHasta == DateTime.MaxValue
            )
                return GlosarioToolsUi.UiBr_TodaLaBase;
            // With only an upper bound, the format receives the end date as argument 0 and its
            // time as argument 1.
            if (vivdtmDesde == DateTime.MinValue)
                return string.Format(
                    GlosarioToolsUi.UiBr_FechaHasta,
                    vivdtmHasta.ToShortDateString(),
                    vivdtmHasta.ToShortTimeString());
            if (vivdtmHasta == DateTime.MaxValue)
                return string.Format(
                    GlosarioToolsUi.UiBr_FechaDesde,
                    vivdtmDesde.ToShortDateString(),
                    vivdtmDesde.ToShortTimeString());
            // Both bounds are set, so the format receives four arguments in order: start date,
            // start time, end date, end time.
            return string.Format(
                GlosarioToolsUi.UiBr_FechaDesdeHasta,
                vivdtmDesde.ToShortDateString(),
                vivdtmDesde.ToShortTimeString(),
                vivdtmHasta.ToShortDateString(),
                vivdtmHasta.ToShortTimeString()
            );
        }
        #endregion
    }
}
