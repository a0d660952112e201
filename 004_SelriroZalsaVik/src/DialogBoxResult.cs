/*
 * Three values, Button1 to Button3, identifying which dialog button produced a result.
 */
namespace Selriro.ZalsaVik
{
    public enum DialogBoxResult
    {
        Button1,
        Button2,
        Button3,
    }
}
