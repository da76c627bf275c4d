// Client of the activation portal's SOAP service, in the shape svcutil generates for the
// contract in ws_ativacaoSoap.cs. Only the operations the application calls carry parameters.
using System.CodeDom.Compiler;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace DraraTro.ReferenciaPortal
{
    /// <summary>
    /// Answer of the portal: an error code (0 = none) and the key or the error text.
    /// </summary>
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DataContract(Namespace = "http://tempuri.org/")]
    public partial class RetornoPortal
    {
        [DataMember(Order = 0)]
        public int Erro { get; set; }

        [DataMember(Order = 1)]
        public string ContraSenha { get; set; }
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DataContract(Namespace = "http://tempuri.org/")]
    public partial class ValidarRequestBody
    {
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(IsWrapped = false)]
    public partial class ValidarRequest
    {
        [MessageBodyMember(Name = "Validar", Namespace = "http://tempuri.org/", Order = 0)]
        public ValidarRequestBody Body;
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DataContract(Namespace = "http://tempuri.org/")]
    public partial class ValidarResponseBody
    {
        [DataMember(Order = 0)]
        public RetornoPortal ValidarResult;
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(IsWrapped = false)]
    public partial class ValidarResponse
    {
        [MessageBodyMember(Name = "ValidarResponse", Namespace = "http://tempuri.org/", Order = 0)]
        public ValidarResponseBody Body;
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DataContract(Namespace = "http://tempuri.org/")]
    public partial class GerarChaveDemonstrativaWebRequestBody
    {
        [DataMember(Order = 0)]
        public string id;

        [DataMember(Order = 1)]
        public int sistema;
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(IsWrapped = false)]
    public partial class GerarChaveDemonstrativaWebRequest
    {
        [MessageBodyMember(Name = "GerarChaveDemonstrativaWeb", Namespace = "http://tempuri.org/", Order = 0)]
        public GerarChaveDemonstrativaWebRequestBody Body;
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DataContract(Namespace = "http://tempuri.org/")]
    public partial class GerarChaveDemonstrativaWebResponseBody
    {
        [DataMember(Order = 0)]
        public RetornoPortal GerarChaveDemonstrativaWebResult;
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(IsWrapped = false)]
    public partial class GerarChaveDemonstrativaWebResponse
    {
        [MessageBodyMember(Name = "GerarChaveDemonstrativaWebResponse", Namespace = "http://tempuri.org/", Order = 0)]
        public GerarChaveDemonstrativaWebResponseBody Body;
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DataContract(Namespace = "http://tempuri.org/")]
    public partial class GerarChaveAtivacaoWebRequestBody
    {
        [DataMember(Order = 0)]
        public string id;

        [DataMember(Order = 1)]
        public string cnpj;

        [DataMember(Order = 2)]
        public int sistema;
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(IsWrapped = false)]
    public partial class GerarChaveAtivacaoWebRequest
    {
        [MessageBodyMember(Name = "GerarChaveAtivacaoWeb", Namespace = "http://tempuri.org/", Order = 0)]
        public GerarChaveAtivacaoWebRequestBody Body;
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DataContract(Namespace = "http://tempuri.org/")]
    public partial class GerarChaveAtivacaoWebResponseBody
    {
        [DataMember(Order = 0)]
        public RetornoPortal GerarChaveAtivacaoWebResult;
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(IsWrapped = false)]
    public partial class GerarChaveAtivacaoWebResponse
    {
        [MessageBodyMember(Name = "GerarChaveAtivacaoWebResponse", Namespace = "http://tempuri.org/", Order = 0)]
        public GerarChaveAtivacaoWebResponseBody Body;
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DataContract(Namespace = "http://tempuri.org/")]
    public partial class AtivarLicencaWebRequestBody
    {
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(IsWrapped = false)]
    public partial class AtivarLicencaWebRequest
    {
        [MessageBodyMember(Name = "AtivarLicencaWeb", Namespace = "http://tempuri.org/", Order = 0)]
        public AtivarLicencaWebRequestBody Body;
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DataContract(Namespace = "http://tempuri.org/")]
    public partial class AtivarLicencaWebResponseBody
    {
        [DataMember(Order = 0)]
        public RetornoPortal AtivarLicencaWebResult;
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(IsWrapped = false)]
    public partial class AtivarLicencaWebResponse
    {
        [MessageBodyMember(Name = "AtivarLicencaWebResponse", Namespace = "http://tempuri.org/", Order = 0)]
        public AtivarLicencaWebResponseBody Body;
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DataContract(Namespace = "http://tempuri.org/")]
    public partial class RetornaContraSenhaRequestBody
    {
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(IsWrapped = false)]
    public partial class RetornaContraSenhaRequest
    {
        [MessageBodyMember(Name = "RetornaContraSenha", Namespace = "http://tempuri.org/", Order = 0)]
        public RetornaContraSenhaRequestBody Body;
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DataContract(Namespace = "http://tempuri.org/")]
    public partial class RetornaContraSenhaResponseBody
    {
        [DataMember(Order = 0)]
        public RetornoPortal RetornaContraSenhaResult;
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(IsWrapped = false)]
    public partial class RetornaContraSenhaResponse
    {
        [MessageBodyMember(Name = "RetornaContraSenhaResponse", Namespace = "http://tempuri.org/", Order = 0)]
        public RetornaContraSenhaResponseBody Body;
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DataContract(Namespace = "http://tempuri.org/")]
    public partial class RetornaSituacaoClienteParceiroRequestBody
    {
        [DataMember(Order = 0)]
        public string cnpj;

        [DataMember(Order = 1)]
        public string parceiro;

        [DataMember(Order = 2)]
        public int sistema;
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(IsWrapped = false)]
    public partial class RetornaSituacaoClienteParceiroRequest
    {
        [MessageBodyMember(Name = "RetornaSituacaoClienteParceiro", Namespace = "http://tempuri.org/", Order = 0)]
        public RetornaSituacaoClienteParceiroRequestBody Body;
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DataContract(Namespace = "http://tempuri.org/")]
    public partial class RetornaSituacaoClienteParceiroResponseBody
    {
        [DataMember(Order = 0)]
        public RetornoPortal RetornaSituacaoClienteParceiroResult;
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(IsWrapped = false)]
    public partial class RetornaSituacaoClienteParceiroResponse
    {
        [MessageBodyMember(Name = "RetornaSituacaoClienteParceiroResponse", Namespace = "http://tempuri.org/", Order = 0)]
        public RetornaSituacaoClienteParceiroResponseBody Body;
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DataContract(Namespace = "http://tempuri.org/")]
    public partial class ExibirNotificacaoRequestBody
    {
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(IsWrapped = false)]
    public partial class ExibirNotificacaoRequest
    {
        [MessageBodyMember(Name = "ExibirNotificacao", Namespace = "http://tempuri.org/", Order = 0)]
        public ExibirNotificacaoRequestBody Body;
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DataContract(Namespace = "http://tempuri.org/")]
    public partial class ExibirNotificacaoResponseBody
    {
        [DataMember(Order = 0)]
        public RetornoPortal ExibirNotificacaoResult;
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(IsWrapped = false)]
    public partial class ExibirNotificacaoResponse
    {
        [MessageBodyMember(Name = "ExibirNotificacaoResponse", Namespace = "http://tempuri.org/", Order = 0)]
        public ExibirNotificacaoResponseBody Body;
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DataContract(Namespace = "http://tempuri.org/")]
    public partial class RetornaSituacaoClienteRequestBody
    {
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(IsWrapped = false)]
    public partial class RetornaSituacaoClienteRequest
    {
        [MessageBodyMember(Name = "RetornaSituacaoCliente", Namespace = "http://tempuri.org/", Order = 0)]
        public RetornaSituacaoClienteRequestBody Body;
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DataContract(Namespace = "http://tempuri.org/")]
    public partial class RetornaSituacaoClienteResponseBody
    {
        [DataMember(Order = 0)]
        public RetornoPortal RetornaSituacaoClienteResult;
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(IsWrapped = false)]
    public partial class RetornaSituacaoClienteResponse
    {
        [MessageBodyMember(Name = "RetornaSituacaoClienteResponse", Namespace = "http://tempuri.org/", Order = 0)]
        public RetornaSituacaoClienteResponseBody Body;
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public partial class ws_ativacaoSoapClient : ClientBase<ws_ativacaoSoap>, ws_ativacaoSoap
    {
        public ws_ativacaoSoapClient(string endpointConfigurationName, string remoteAddress)
            : base(endpointConfigurationName, remoteAddress)
        {
        }

        public ValidarResponse Validar(ValidarRequest request)
        {
            return Channel.Validar(request);
        }

        public GerarChaveDemonstrativaWebResponse GerarChaveDemonstrativaWeb(GerarChaveDemonstrativaWebRequest request)
        {
            return Channel.GerarChaveDemonstrativaWeb(request);
        }

        public RetornoPortal GerarChaveDemonstrativaWeb(string id, int sistema)
        {
            var request = new GerarChaveDemonstrativaWebRequest { Body = new GerarChaveDemonstrativaWebRequestBody() };
            request.Body.id = id;
            request.Body.sistema = sistema;
            return GerarChaveDemonstrativaWeb(request).Body.GerarChaveDemonstrativaWebResult;
        }

        public GerarChaveAtivacaoWebResponse GerarChaveAtivacaoWeb(GerarChaveAtivacaoWebRequest request)
        {
            return Channel.GerarChaveAtivacaoWeb(request);
        }

        public RetornoPortal GerarChaveAtivacaoWeb(string id, string cnpj, int sistema)
        {
            var request = new GerarChaveAtivacaoWebRequest { Body = new GerarChaveAtivacaoWebRequestBody() };
            request.Body.id = id;
            request.Body.cnpj = cnpj;
            request.Body.sistema = sistema;
            return GerarChaveAtivacaoWeb(request).Body.GerarChaveAtivacaoWebResult;
        }

        public AtivarLicencaWebResponse AtivarLicencaWeb(AtivarLicencaWebRequest request)
        {
            return Channel.AtivarLicencaWeb(request);
        }

        public RetornaContraSenhaResponse RetornaContraSenha(RetornaContraSenhaRequest request)
        {
            return Channel.RetornaContraSenha(request);
        }

        public RetornaSituacaoClienteParceiroResponse RetornaSituacaoClienteParceiro(RetornaSituacaoClienteParceiroRequest request)
        {
            return Channel.RetornaSituacaoClienteParceiro(request);
        }

        public RetornoPortal RetornaSituacaoClienteParceiro(string cnpj, string parceiro, int sistema)
        {
            var request = new RetornaSituacaoClienteParceiroRequest { Body = new RetornaSituacaoClienteParceiroRequestBody() };
            request.Body.cnpj = cnpj;
            request.Body.parceiro = parceiro;
            request.Body.sistema = sistema;
            return RetornaSituacaoClienteParceiro(request).Body.RetornaSituacaoClienteParceiroResult;
        }

        public ExibirNotificacaoResponse ExibirNotificacao(ExibirNotificacaoRequest request)
        {
            return Channel.ExibirNotificacao(request);
        }

        public RetornaSituacaoClienteResponse RetornaSituacaoCliente(RetornaSituacaoClienteRequest request)
        {
            return Channel.RetornaSituacaoCliente(request);
        }
    }
}
