/*
 * Flags enum with implicit values 0 to 3, so Both equals Start | End.
 */
using System;
namespace Selriro.ZalsaVik.Graphics.WpfRes {
    [Flags]
    public enum ArrowEnds {
        None,
        Start,
        End,
        Both
    }
}
