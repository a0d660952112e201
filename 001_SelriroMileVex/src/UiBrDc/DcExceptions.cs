using System;

namespace Selriro.MileVex.UiBrDc
{
    /// <summary>
    /// No directory server is configured to validate the user.
    /// </summary>
    [Serializable]
    public class NoDirParaValidarUsuaException : DcException
    {
        public NoDirParaValidarUsuaException(string vivobsMessage) : base(vivobsMessage) { }
    }

    /// <summary>
    /// The directory holds more than one entry for the user.
    /// </summary>
    [Serializable]
    public class MasDeUnaEntradaParaElUsuarioException : DcException
    {
        public MasDeUnaEntradaParaElUsuarioException(string vivobsMessage) : base(vivobsMessage) { }
    }

    /// <summary>
    /// The client certificate with the configured thumbprint is not in the store.
    /// </summary>
    [Serializable]
    public class BrCertNoHalladoException : DcException
    {
        public string ivnomCertThumbPrint { get; set; }
    }

    [Serializable]
    public class DcClientCertNotFoundException : DcException { }

    [Serializable]
    public class DcCyladorCACertNotInstalledException : DcException { }

    [Serializable]
    public class DcClientCertNotInstalledLocallyException : DcException { }

    [Serializable]
    public class DcNumCnnInexistenteException : DcException
    {
        public DcNumCnnInexistenteException(string vivobsMessage) : base(vivobsMessage) { }
    }

    [Serializable]
    public class DcClientForbiddenException : DcException { }
}
