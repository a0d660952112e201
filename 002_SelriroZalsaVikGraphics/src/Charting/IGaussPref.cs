namespace Selriro.ZalsaVik.Graphics.Charting {
    /// <summary>What GaussPref and the charts that re-expose it share.</summary>
    public interface IGaussPref {
        bool ivblnMostrarEjeX { get; set; }
        bool ivblnMostrarEspe { get; set; }
        bool ivblnMostrarLabelsEspe { get; set; }
        bool ivblnColorearRojoYVerdeDeAcuerdoAEspe { get; set; }
        bool ivblnOrientacionVertical { get; set; }
        bool ivblnMostrarGauss { get; set; }
    }
}
