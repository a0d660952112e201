namespace Selriro.MileVex.UiBrDc
{
    /// <summary>
    /// Elapsed ticks of a request, as ICyladorPrincipal.GetLogTimer returns them (wire form:
    /// BrDc.Instrum.LogTimerKO).
    /// </summary>
    public class LogTimer
    {
    }
}
