using Selriro.MileVex.BrDc.Instrum;

namespace Selriro.MileVex.UiBrDc
{
    /// <summary>
    /// Elapsed ticks of a request, as the data server reports them in a LogTimerKO.
    /// </summary>
    public class LogTimer
    {
        public LogTimerKO ioLogTimerKO;
    }
}
