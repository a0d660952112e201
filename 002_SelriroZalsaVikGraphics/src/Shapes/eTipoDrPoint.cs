/*
 * Point marker shapes with explicit codes; Cruz45 takes 25 between Cruz and Cuadrado, and no
 * member is 0.
 */
namespace Selriro.ZalsaVik.Graphics.Shapes {
    // ver StyleHelper.cs en DrPoint
    public enum eTipoDrPoint {
        Circulo=10,
        Cruz=20,
        Cruz45=25,
        Cuadrado=30,
        Rombo=40,
        TrianguloHaciaAbajo=50,
        TrianguloHaciaArriba=60,
        TrianguloHaciaArribaYAbajo=70,
        Tilde=80
    }
}
