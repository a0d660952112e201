namespace Selriro.ZalsaVik
{
    /// <summary>
    /// Small image button that opens a picker; it keeps its own (transparent) background.
    /// </summary>
    public class miccmdSel : miccmd
    {
        public override void Colorear(ColorPattern vioColorPattern)
        {
            ForeColor = vioColorPattern.ioClrFGTitleYInputDataBox;
        }
    }
}
