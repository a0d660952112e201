/*
 * Maps an hour of the day to a work shift (night 22–5, morning 6–13, afternoon 14–21) and builds
 * its localized label, full or abbreviated. The DateTime and string overloads add the shift's
 * date, and all of them go through the hour overload and ieTurno.
 */
using System;
using Selriro.ZalsaVik.Resources;

namespace Selriro.ZalsaVik
{ 
    
    public static class AuxTurno {

        public static String ivnomTurno(Int16 vivnroHora, Boolean vivblnAbreviado) {
            switch (ieTurno(vivnroHora)) {
                case eTurno.Noche: return vivblnAbreviado ? GlosarioToolsUi.UiBr_TurnoNocheAbrev : GlosarioToolsUi.UiBr_TurnoNoche;
                case eTurno.Manana: return vivblnAbreviado ? GlosarioToolsUi.UiBr_TurnoMananaAbrev : GlosarioToolsUi.UiBr_TurnoManana;
                case eTurno.Tarde: return vivblnAbreviado ? GlosarioToolsUi.UiBr_TurnoTardeAbrev : GlosarioToolsUi.UiBr_TurnoTarde;
                default: return "";
            }
        }
        public static string ivnomTurno(DateTime vivdtm, bool vivblnAbreviado) {
            // Hours 0–5 belong to the night shift that began the evening before, so the date moves
            // back a day: 02:00 gets the previous day's short date plus the night label.
            if (vivdtm.Hour < 6) return vivdtm.AddDays(-1).ToString("d") + " " + ivnomTurno(Convert.ToInt16(vivdtm.Hour), vivblnAbreviado);
            return vivdtm.ToString ("d") + " " +  ivnomTurno(Convert.ToInt16(vivdtm.Hour), vivblnAbreviado);
        }
        /// <summary>
        /// Reads a yyyyMMddHH prefix and drops the minutes; strings shorter than ten characters
        /// yield "-".
        /// </summary>
        public static string ivnomTurno(string vivtms, bool vivblnAbreviado) {
            if (vivtms.Length<10) return "-";
            return ivnomTurno(new DateTime(Convert.ToInt32(vivtms.Substring(0, 4)), Convert.ToInt32(vivtms.Substring(4, 2)), Convert.ToInt32(vivtms.Substring(6, 2)), Convert.ToInt32(vivtms.Substring(8, 2)), 0, 0), vivblnAbreviado);
        }
        public static eTurno ieTurno(Int16 vivnroHora) {
            // An hour outside 0–23 throws ApplicationException instead of falling into a shift;
            // for example, 13 returns Manana and 14 returns Tarde.
            if (vivnroHora < 0 || vivnroHora > 23) throw new ApplicationException("ivnomTurno: hour must be between 0 and 23");
            // De 22 a 6 Turno noche
            // De 6 a 14 manana y De 14 a 22 Tarde
            if (vivnroHora < 6 || vivnroHora >= 22) {
                return eTurno.Noche;
            } else if (vivnroHora >= 6 && vivnroHora < 14) {
                return eTurno.Manana;
            } else return eTurno.Tarde;
        }
    }
}
