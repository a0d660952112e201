using System.ServiceModel;

/// <summary>
/// WCF client of IHabilitador; the endpoint comes from the host's config (contract "IHabilitador").
/// </summary>
public partial class HabilitadorClient : ClientBase<IHabilitador>, IHabilitador
{
    public HabilitadorClient()
    {
    }

    public bool Habilitar(string vivstrInfo)
    {
        return Channel.Habilitar(vivstrInfo);
    }
}
