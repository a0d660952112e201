namespace Selriro.MileVex.UiBrDc.Math
{
    /// <summary>
    /// A symbol of a parsed expression: what an EvaluateFunctionDelegate returns.
    /// </summary>
    public class Symbol
    {
    }
}
