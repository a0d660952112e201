using System.Runtime.Serialization;

namespace Selriro.ZalsaVik.Graphics.Charting
{
    /// <summary>
    /// Clase de apoyo del <see cref="ComparDataDSDim"/> que almacena la especificación de los datos del eje
    /// de datos de referencia, en este caso en lugar de un set de datos se especifica la forma de generarlos
    /// </summary>
    [DataContract()]
    public class ComparDataDSDimPref : IComparDataDSDimPref
    {
        /// <summary>
        /// Indica si los datos de Referencia están activos
        /// </summary>
        [DataMember()]
        public bool ivblnActivo
        {
            // False when built with the parameterless constructor; true when built with true.
            get;
            set;
        }
        /// <summary>
        /// El Id del dataGroup que genera a partir de un solo dataset los puntos de referencia
        /// la generación se realiza como si de media simple se tratara.
        /// </summary>
        [DataMember()]
        public int ivnumIdDataGrup
        {
            // -1 when built with true; 0 when built with the parameterless constructor, which
            // leaves both members at their type defaults.
            get;
            set;
        }
        /// <summary>
        /// Construcción por defecto
        /// </summary>
        public ComparDataDSDimPref() : this(false) {}
        /// <summary>
        /// Construcción configurando los valores por defecto
        /// </summary>
        /// <param name="vivblnLevantarDefault"></param>
        public ComparDataDSDimPref(bool vivblnLevantarDefault)
        {
            // DataContractSerializer does not run constructors, so a reloaded instance takes its
            // values only from the stored data.
            if (vivblnLevantarDefault)
            {
                ivblnActivo = true;
                ivnumIdDataGrup = -1;
            }
        }
    }
}
