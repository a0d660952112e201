/*
 * Kind of value an axis tick shows: floating point, integer, positive integer, date-time or
 * percent.
 */
using System;
namespace Selriro.ZalsaVik.Graphics.Charting {
    public enum eTipoDatoTick {
        PuntoFlotante,
        Entero,
        EnteroPositivo,
        DateTime,
        Porciento
    }
}
