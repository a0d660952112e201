using Selriro.ZalsaVik.Wpf;
using System;
using System.Runtime.Serialization;
using System.Windows;

namespace Selriro.ZalsaVik.Graphics.Diagramming
{
    [DataContract()]
    public class IshikawaData : IIshikawaData
    {
        public IshikawaData() { }

        public IshikawaData(bool vivblnCargarDefaults)
        {
            if (vivblnCargarDefaults)
            {
            }
        }
    }

    [DataContract()]
    public class IshikawaPref : IIshikawaPref
    {
        [DataMember()]
        public double ivvalWidth { get; set; }

        [DataMember()]
        public double ivvalHeight { get; set; }

        [DataMember()]
        public double ivvalAngulo { get; set; }

        public IshikawaPref() { }

        /// <summary>
        /// Without defaults every value stays 0; with them the size is 600 wide by 500 high.
        /// </summary>
        public IshikawaPref(bool vivblnCargarDefaults)
        {
            if (vivblnCargarDefaults)
            {
                ivvalHeight = 500;
                ivvalWidth = 600;
                // Stored in radians; 150 degrees is 150 * pi / 180, about 2.618.
                ivvalAngulo = 150.0 * Math.PI / 180.0;
            }
        }
    }
}
