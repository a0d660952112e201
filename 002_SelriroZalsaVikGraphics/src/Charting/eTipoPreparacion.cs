/*
 * How a preparation was started: interactively, by a data refresh, or from a deserialized object.
 */
namespace Selriro.ZalsaVik.Graphics.Charting {
    public enum eTipoPreparacion {
        Interactiva,
        RefrescarDatos,
        ObjetoDeserializado
    }
}
