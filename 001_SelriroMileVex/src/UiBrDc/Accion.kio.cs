using System;
using ProtoBuf;

namespace Selriro.MileVex.UiBrDc
{
    /// <summary>
    /// Registro de cada transaccion invocada con información adicional pres y post pegada a uno de los bits
    /// </summary>
    [ProtoContract()]
    public class AccionKIO
    {
        /// <summary>
        /// Código de lenguaje seleccionado por el usuario.
        /// </summary>
        [ProtoMember(1)]
        public string ivcodLng;

        /// <summary>
        /// Código del usuario que ejecuta la acción.
        /// </summary>
        [ProtoMember(2)]
        public string ivcodUsua;

        /// <summary>
        /// Nombre del usuario que ejecuta la acción.
        /// </summary>
        [ProtoMember(3)]
        public string ivnomUsua;

        /// <summary>
        /// Fecha y hora de la acción para este usuario.
        /// </summary>
        [ProtoMember(4)]
        public DateTime ivdtm = DateTime.Now;

        /// <summary>
        /// Observación de la acción. Sólo Alta, Borrado y Modificación (Propiedad a propiedad).
        /// ivdtm debe setearse antes que se ejecute qualquier acción
        /// </summary>
        [ProtoMember(5)]
        public string ivobs;

        /// <summary>
        /// Tipo de acción Realizada
        /// </summary>
        [ProtoMember(6)]
        public short ieAccionSobreObjeto;

        /// <summary>
        /// Nombre de la tabla key o master, o clase padre
        /// </summary>
        [ProtoMember(7)]
        public string ivnomSubObj;

        /// <summary>
        /// Valor separado por | de los campos de la key primaria. Si son de tipo string las barras se repiten para 
        /// aumentar la seguridad).
        /// </summary>
        [ProtoMember(8)]
        public string ivstrIdSubObj;

        /// <summary>
        /// Nombre de la propiedad que se altero en el caso de Modificación
        /// </summary>
        [ProtoMember(9)]
        public string ivnomProp;

        /// <summary>
        /// Observaciones de error durante el armado del KIO o ejecución de la acción
        /// </summary>
        [ProtoMember(10)]
        public string ivobsInfoAdicional;

        /// <summary>
        /// Valor anterior en el objeto modificado.
        /// </summary>
        [ProtoMember(11)]
        public string ivobsPrev;

        /// <summary>
        /// Valor posterior al modificar el objeto.
        /// </summary>
        [ProtoMember(12)]
        public string ivobsNew;

        /// <summary>
        /// Doubles the brackets, so "a[b]" becomes "a[[b]]". DecodeBrackets reverses this.
        /// </summary>
        public static string EncodeBrackets(string vivstr)
        {
            return vivstr.Replace("[", "[[").Replace("]", "]]");
        }

        public static string DecodeBrackets(string vivstr)
        {
            return vivstr.Replace("[[", "[").Replace("]]", "]");
        }
        /// <summary>
        /// Escapes the backslash first so the backslashes added for quotes are not doubled again.
        /// Example: a\"b becomes a\\\"b.
        /// </summary>
        public static string EncodeJSon(string vivstr)
        {
            return vivstr.Replace("\\", "\\\\").Replace("\"", "\\\"");
        }

        /// <summary>
        /// Undoes the quotes first, then the backslashes, in the reverse order of EncodeJSon.
        /// </summary>
        public static string DeEncodeJSon(string vivstr)
        {
            return vivstr.Replace("\\\"", "\"").Replace("\\\\", "\\");
        }

        /// <summary>
        /// Checks only the first and last characters, so "[]" qualifies. Inner brackets are not
        /// validated.
        /// </summary>
        public static bool IsBetweenBrackets(string vivstr)
        {
            if (string.IsNullOrEmpty(vivstr))
                return false;
            else
            {
                if (vivstr.Length < 2)
                    return false;
                else if (vivstr[0] == '[' && vivstr[vivstr.Length - 1] == ']')
                    return true;
                else
                    return false;

            }
        }
    }
}
