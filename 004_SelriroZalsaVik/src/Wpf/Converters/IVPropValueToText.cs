/*
 * Formats an IVProp for a string target. The classification, deep classification and entity types
 * show the title that VeTipoDatoEmbebidos holds for that type. Every other type is turned into
 * text by AuxLOBs.GetStrDeProp, from the prop's type, obs and rtf values.
 */
using Selriro.MileVex.UiBr;
using System;
using System.Windows;
using System.Windows.Data;


using Selriro.MileVex.UiBrDc;
namespace Selriro.ZalsaVik.Wpf.Converters
{
    public class IVPropValueToText : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (targetType != typeof(string))
                throw new InvalidOperationException("The target must be String");
            if (value == null)
                return "";
            // This is a direct cast, so any non-null value that is not an IVProp throws an
            // InvalidCastException.
            IVProp ioIVProp = (IVProp)value;
            switch (ioIVProp.ieTipoProp)
            {
                case eTipoDatoEmbebido.Tds_clasificacion:
                case eTipoDatoEmbebido.Tds_clasificacion_profunda:
                case eTipoDatoEmbebido.Tds_Entidad:
                    return VeTipoDatoEmbebidos.coVeTipoDatoEmbebidos[ioIVProp.ieTipoProp].ivnomTitulo;
                default:
                    return AuxLOBs.GetStrDeProp(ioIVProp.ieTipoProp, ioIVProp.ivobsProp, ioIVProp.ivrtfProp);
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
