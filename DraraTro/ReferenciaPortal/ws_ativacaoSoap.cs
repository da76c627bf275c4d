using System.CodeDom.Compiler;
using System.ServiceModel;

namespace DraraTro.ReferenciaPortal
{
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [ServiceContract(ConfigurationName = "ReferenciaPortal.ws_ativacaoSoap")]
    public interface ws_ativacaoSoap
    {
        [OperationContract(Action = "http://tempuri.org/Validar", ReplyAction = "*")]
        ValidarResponse Validar(ValidarRequest request);

        [OperationContract(Action = "http://tempuri.org/GerarChaveDemonstrativaWeb", ReplyAction = "*")]
        GerarChaveDemonstrativaWebResponse GerarChaveDemonstrativaWeb(GerarChaveDemonstrativaWebRequest request);

        [OperationContract(Action = "http://tempuri.org/GerarChaveAtivacaoWeb", ReplyAction = "*")]
        GerarChaveAtivacaoWebResponse GerarChaveAtivacaoWeb(GerarChaveAtivacaoWebRequest request);

        [OperationContract(Action = "http://tempuri.org/AtivarLicencaWeb", ReplyAction = "*")]
        AtivarLicencaWebResponse AtivarLicencaWeb(AtivarLicencaWebRequest request);

        [OperationContract(Action = "http://tempuri.org/RetornaContraSenha", ReplyAction = "*")]
        RetornaContraSenhaResponse RetornaContraSenha(RetornaContraSenhaRequest request);

        [OperationContract(Action = "http://tempuri.org/RetornaSituacaoClienteParceiro", ReplyAction = "*")]
        RetornaSituacaoClienteParceiroResponse RetornaSituacaoClienteParceiro(RetornaSituacaoClienteParceiroRequest request);

        [OperationContract(Action = "http://tempuri.org/ExibirNotificacao", ReplyAction = "*")]
        ExibirNotificacaoResponse ExibirNotificacao(ExibirNotificacaoRequest request);

        [OperationContract(Action = "http://tempuri.org/RetornaSituacaoCliente", ReplyAction = "*")]
        RetornaSituacaoClienteResponse RetornaSituacaoCliente(RetornaSituacaoClienteRequest request);
    }
}
