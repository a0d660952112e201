using System;
using System.Text;
using System.Globalization;
namespace Selriro.MileVex.UiBrDc.Math
{
    /// <summary>
    /// Clase utilitarios para operaciones matemáticas.
    /// </summary>
    public static class MathAux
    {
                
        /// <summary>
        /// Devuelve una cadena de caracteres que representa el valor numérico pasado por argumento. 
        /// El número de decimales está determinado por el parámetro de entrada.
        /// </summary>
        /// <param name="vivval">El valor a transformar</param>
        /// <param name="vivnroDecimales">El número de decimales    </param>
        /// <returns>String de caracteres</returns>
        public static string ivstrFormatDeciAbs(double vivval, short vivnroDecimales)
        {
            return ivstrFormatDeciAbs(vivval, Convert.ToInt32(vivnroDecimales));
        }



        public static string ivstrFormatDeciAbs(double vivval, eTipoCensura vieTipoCensura, short vivnroDecimales)
        {
            string lStr = ivstrFormatDeciAbs(vivval, Convert.ToInt32(vivnroDecimales));
            switch (vieTipoCensura)
            {
                case eTipoCensura.Izquierda:
                    return "<" + lStr;
                case eTipoCensura.Derecha:
                    return ">" + lStr;
                default:
                    return lStr;
            }
        }


        public static string CComaPunto(double vivval)
        {
            // The result always uses a dot and no grouping, whatever the current culture.
            System.Globalization.NumberFormatInfo rayaManeras = new System.Globalization.NumberFormatInfo();
            rayaManeras.NumberDecimalSeparator = ".";
            rayaManeras.NumberGroupSeparator = "";
            return vivval.ToString(rayaManeras);
        }



        /// <summary>
        /// Convierte una cadena de caracteres en un double
        /// </summary>
        /// <param name="vivstr">string a convertir</param>
        /// <returns>double nulleable</returns>
        public static Nullable<double> Val(string vivstr, out eTipoCensura rieTipoCensura)
        {
            rieTipoCensura = eTipoCensura.NoCensurado;
            string lstr2 = vivstr.Trim();
            if (lstr2.StartsWith(">"))
            {
                rieTipoCensura = eTipoCensura.Derecha;
                // Only one leading marker is removed. A space after it, as in "< 5", is still
                // accepted because NumberStyles.Float allows leading white space.
                lstr2 = lstr2.Substring(1);
            }
            else if (lstr2.StartsWith("<"))
            {
                rieTipoCensura = eTipoCensura.Izquierda;
                lstr2 = lstr2.Substring(1);
            }
            return Val(lstr2);
        }



        /// <summary>
        /// Convierte una cadena de caracteres en un double.
        /// </summary>
        /// <param name="vivstr">string a convertir</param>
        /// <returns>double nulleable</returns>
        public static Nullable<double> Val(string vivstr)
        {
            StringBuilder lsb = new StringBuilder(vivstr);
            int lPunto = vivstr.IndexOf('.');
            int lComa = vivstr.IndexOf(',');
            if ((lPunto >= 0) && (lComa >= 0))   //Ambos signos de puntuación están presentes
            {
                // When both separators appear, the one seen first is taken as the thousands
                // separator and every occurrence of it is dropped, and the other is the decimal
                // mark. "1.234,5" and "1,234.5" both become 1234.5.
                if (lComa < lPunto)
                {
                    lsb = lsb.Replace(",", "");
                    lComa = -1;
                }
                else
                {
                    lsb = lsb.Replace(".", "");
                    lPunto = -1;
                }
            }
            // Any comma still present is the decimal mark, so it is turned into a dot for the
            // fixed format below.
            if (lComa >= 0)
                lsb = lsb.Replace(',', '.');

            // A dot-only format makes parsing independent of the current culture. Text that still
            // fails to parse gives null rather than an exception.
            System.Globalization.NumberFormatInfo rayaManeras = new System.Globalization.NumberFormatInfo();
            rayaManeras.NumberDecimalSeparator = ".";
            rayaManeras.NumberGroupSeparator = "";
            double liResult;
            if (Double.TryParse(lsb.ToString(), System.Globalization.NumberStyles.Float, rayaManeras, out liResult))
            {
                return liResult;
            }

            return null;
        }



        /// <summary>
        /// Devuelve una cadena de caracteres que representa el valor numérico pasado por argumento. 
        /// El número de decimales está determinado por el parámetro de entrada.
        /// </summary>
        /// <param name="vivval">El valor a transformar</param>
        /// <param name="vivnroDecimales">El número de decimales    </param>
        /// <returns>String de caracteres</returns>
        public static string ivstrFormatDeciAbs(double vivval, int vivnroDecimales)
        {
            StringBuilder lSB = new StringBuilder();
            // Builds a custom format with one zero per decimal, e.g. 2 gives "0.00". Zero or
            // negative counts round to an integer. The decimal mark follows the current culture.
            lSB.Append("0");
            if (vivnroDecimales > 0)
            {
                lSB.Append(".");
                for (short lShoI = 0; lShoI < vivnroDecimales; lShoI++)
                    lSB.Append("0");
            }
            return vivval.ToString(lSB.ToString());
        }



        public static string ivstrFormatDeciRel(double vivval) { return ivstrFormatDeciRel(vivval, (short)4); }

        /// <summary>
        /// Devuelve una cadena de caracteres que representa el valor numérico pasado por argumento. 
        /// El número de cifras significativas está indicado por el primer parámetro.
        /// </summary>
        /// <param name="vivval">El valor a transformar</param>
        /// <param name="vivnroCifrasSignificativas">El número de cifras significativas</param>
        /// <returns>String de caracteres</returns>
        public static string ivstrFormatDeciRel(double vivval, short vivnroCifrasSignificativas)
        {
            double dVal = System.Math.Abs(vivval);
            // Log10 of zero is negative infinity, so zero is written with one decimal per
            // requested figure: 3 gives "0.000".
            if (dVal == 0)
                return ivstrFormatDeciAbs(vivval, vivnroCifrasSignificativas);

            else if (dVal > 1)
            {
                short lShoNroDigitosEnteros = 0;
                try
                {
                    // Counts the integer digits, e.g. 123.4 gives 3. Infinity overflows Int16 and
                    // is rethrown with the value in the message.
                    lShoNroDigitosEnteros = (short)(1 + Convert.ToInt16(System.Math.Floor(System.Math.Log10(dVal))));
                }
                catch (Exception)
                {
                    throw new Exception("Value: [" + vivval.ToString() + "] Cannot be evaluated to " + vivnroCifrasSignificativas.ToString() + ".");
                }
                // Five figures for 123.4 leave two decimals, "123.40". When the figures do not
                // exceed the integer digits, the value is rounded to a whole number.
                if (vivnroCifrasSignificativas > lShoNroDigitosEnteros)
                    return ivstrFormatDeciAbs(vivval, vivnroCifrasSignificativas - lShoNroDigitosEnteros);
                else
                    return ivstrFormatDeciAbs(vivval, 0);
            }
            else
            {
                // Counts the zeros after the point, e.g. 0.0123 gives 2, so three figures need 4
                // decimals: "0.0123". Exactly 1 gives 0, so three figures show "1.00".
                short lShoNroDigitosDecimalesExcelente = Convert.ToInt16(System.Math.Ceiling(-System.Math.Log10(dVal)));
                return ivstrFormatDeciAbs(vivval, (short)(vivnroCifrasSignificativas + lShoNroDigitosDecimalesExcelente - 1));
            }
        }

    }
}
