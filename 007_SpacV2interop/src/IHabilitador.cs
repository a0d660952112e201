using System;
using System.ServiceModel;
using System.Runtime.InteropServices;

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
[ServiceContract(Namespace = "http://Selriro.Cylador.SpacFL.Dc", ConfigurationName = "IHabilitador")]
[ComVisible(false)]
public interface IHabilitador
{
    [OperationContract(Action = "http://Selriro.Cylador.SpacFL.Dc/IHabilitador/Habilitar", ReplyAction = "http://Selriro.Cylador.SpacFL.Dc/IHabilitador/HabilitarResponse")]
    bool Habilitar(string vivstrInfo);
}
