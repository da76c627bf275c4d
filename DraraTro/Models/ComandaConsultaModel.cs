using static DraraTro.Helpers.AutoCompleteHelper;
using System.Collections.Generic;

namespace DraraTro.Models
{
    /// <summary>
    /// The tab query: filters, the tabs found and their totals by state. ComandaSituacao is the
    /// chosen state's number as text, "0" for all.
    /// </summary>
    public class ComandaConsultaModel : ModelBase
    {
        public ComandaConsultaModel()
        {
            Vendedor = new UsuarioVendedor();
            Situacoes = new List<ComandaSituacao>();
            ListaComandas = new List<Comanda>();
            Mesa = new MesaComanda();
        }

        public UsuarioVendedor Vendedor { get; set; }
        public List<ComandaSituacao> Situacoes { get; set; }
        public List<Comanda> ListaComandas { get; set; }

        public string DataInicial { get; set; }
        public string DataFinal { get; set; }
        public string CodigoComanda { get; set; }
        public string ComandaSituacao { get; set; }
        public ClienteAutoCompleteItem ClienteSelecionado { get; set; }
        public MesaComanda Mesa { get; set; }
        public int ComandaAcaoId { get; set; }

        public decimal TotalComandas { get; set; }
        public decimal TotalComandasEmAberto { get; set; }
        public decimal TotalComandasConcluidas { get; set; }
        public decimal TotalComandasCanceladas { get; set; }
        public decimal TotalComandasPagas { get; set; }
    }

    /// <summary>
    /// A tab state for the filter list: its number as text and its description.
    /// </summary>
    public class ComandaSituacao
    {
        public string Valor { get; set; }
        public string Descricao { get; set; }
    }
}
