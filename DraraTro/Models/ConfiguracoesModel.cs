/*
 * View model for system settings: flags kept as strings, a service fee, a comanda number limit,
 * and the chosen scale among a list of SIS_Balancas entities.
 */
using System.Collections.Generic;
using System.Web;

namespace DraraTro.Models
{
    public class ConfiguracoesModel : ModelBase
    {

        public ConfiguracoesModel()
        {
            // Only the scale list is created here; balanca and the string settings stay null until
            // set.
            listBalancas = new List<SyveVio.Dominio.Entidades.Sistema.SIS_Balancas>();
        }
            public short configuracaoId { get; set; }
            public string loginInicial { get; set; }
            public string habilitarControleMesas { get; set; }
            public decimal taxaServico { get; set; }
            public string gerarNumeroComandas { get; set; }
            public string imprimirFechamentoConcluir { get; set; }
            /// <summary>
            /// Being a short, this limit cannot exceed 32767.
            /// </summary>
            public short numeroMaximoComanda { get; set; }
            public string localEntregaAutomaticoDelivery { get; set; }
            public SyveVio.Dominio.Entidades.Sistema.SIS_Balancas balanca { get; set; }
            public List<SyveVio.Dominio.Entidades.Sistema.SIS_Balancas> listBalancas { get; set; }
            public string imprimirDeliveryFechamento { get; set; }
    }
}
