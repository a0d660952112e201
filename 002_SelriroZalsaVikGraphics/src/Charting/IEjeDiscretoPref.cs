namespace Selriro.ZalsaVik.Graphics.Charting {
    /// <summary>What EjeDiscretoPref and the charts that re-expose it share.</summary>
    public interface IEjeDiscretoPref {
        int ivnumTicksVisibles { get; set; }
        int ivnumTickDesde { get; set; }
    }
}
