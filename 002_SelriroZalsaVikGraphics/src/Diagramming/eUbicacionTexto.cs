namespace Selriro.ZalsaVik.Graphics.Diagramming {
    // Ver en StyleHelper.cs
    public enum eUbicacionTexto {
        /// <summary>
        /// Where a branch label sits relative to its line.
        /// </summary>
        Extremo,
        SobreLinea,
        BajoLinea
    };
}//eUbicacionTexto
