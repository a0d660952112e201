/*
 * Three values, Manana, Tarde and Noche, numbered 0 to 2 by default.
 */
namespace Selriro.ZalsaVik
{
    public enum eTurno 
    {
        Manana,
        Tarde,
        Noche
    }
}
