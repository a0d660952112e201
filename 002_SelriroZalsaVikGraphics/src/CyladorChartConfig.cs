using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
namespace Selriro.ZalsaVik.Graphics {
    /// <summary>
    /// Saved state of a chart or diagram element: its data, preferences and style, and those of
    /// its parts by key.
    /// </summary>
    [Serializable]
    [DataContract]
    public class CyladorChartConfig {
        [DataMember]
        public object ioData { get; set; }
        [DataMember]
        public object ioPref { get; set; }
        [DataMember]
        public object ioStyle { get; set; }
        [DataMember]
        public Dictionary<string, CyladorChartConfig> coCyladorChartConfigs { get; set; } = new Dictionary<string, CyladorChartConfig>();
    }
}
