using System.Runtime.Serialization;

namespace Selriro.ZalsaVik.Graphics.Charting
{
    /// <summary>
    /// Clase de apoyo del <see cref="ComparDataGrup"/> que almacena la especificación de los datos del eje
    /// de datos, en este caso en lugar de un set de datos se especifica la forma de generarlos
    /// </summary>
    [DataContract()]
    public class ComparDataGrupPref : IComparDataGrupPref
    {
        /// <summary>
        /// Indica si los datos están activos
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
        public ComparDataGrupPref() : this(false) {}
        /// <summary>
        /// Construcción configurando los valores por defecto
        /// </summary>
        /// <param name="vivblnLevantarDefault"></param>
        public ComparDataGrupPref(bool vivblnLevantarDefault)
        {
            // DataContractSerializer does not run this constructor, so a reloaded instance keeps
            // only the stored values.
            if (vivblnLevantarDefault)
            {
                ivblnActivo = true;
                ivnumIdDataGrup = -1;
            }
        }
    }
}
