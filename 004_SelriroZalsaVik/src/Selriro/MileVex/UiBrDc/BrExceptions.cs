using System;

namespace Selriro.MileVex.UiBrDc
{
    /// <summary>
    /// Thrown by the business layer when an object can't be deleted; Data holds "ivstrLngObj" and
    /// the dependent records as an IVSelItem[] under "aoV".
    /// </summary>
    [Serializable]
    public class BrBorrarConObjDependientesException : Exception
    {
        public BrBorrarConObjDependientesException() { }
        public BrBorrarConObjDependientesException(string vivobsMessage) : base(vivobsMessage) { }
    }

    [Serializable]
    public class BrCampoObligatorioNoCargadoException : Exception
    {
        public BrCampoObligatorioNoCargadoException(string vivnomCampo) : base(vivnomCampo) { ivnomCampo = vivnomCampo; }
        public string ivnomCampo { get; }
    }

    [Serializable]
    public class BrHijoObligatorioNoCargadoException : Exception
    {
        public BrHijoObligatorioNoCargadoException(string vivnomHijo) : base(vivnomHijo) { ivnomHijo = vivnomHijo; }
        public string ivnomHijo { get; }
    }

    [Serializable]
    public class BrObjetoHijoExistenteException : Exception
    {
        public BrObjetoHijoExistenteException() { }
        public BrObjetoHijoExistenteException(string vivobsMessage) : base(vivobsMessage) { }
    }

    /// <summary>
    /// Data holds "ivnomGrup".
    /// </summary>
    [Serializable]
    public class BrVersionRevUsuaDeGrupExistenteException : Exception
    {
        public BrVersionRevUsuaDeGrupExistenteException() { }
        public BrVersionRevUsuaDeGrupExistenteException(string vivobsMessage) : base(vivobsMessage) { }
    }

    /// <summary>
    /// Data holds "ivnomUsua" and "ivnomGrup".
    /// </summary>
    [Serializable]
    public class BrVersionRevGrupExisteUsuaDelMismoGrupException : Exception
    {
        public BrVersionRevGrupExisteUsuaDelMismoGrupException() { }
        public BrVersionRevGrupExisteUsuaDelMismoGrupException(string vivobsMessage) : base(vivobsMessage) { }
    }
}
