namespace Selriro.ZalsaVik.Graphics.Charting
{
    /// <summary>Out-of-control rule a subgroup breaks (GrafContXm, GrafContR).</summary>
    public enum eTipoFdC
    {
        PuntosFueraDeLCSuperior,
        PuntosFueraDeLCInferior,
        SubSetsReservados_2de3Sobre2s,
        SubSetsReservados_4de5Sobre1s,
        SubSetsReservados_8deUnLado,
        BeyondLimits,
        BeyondLimits_BJ
    }
}
