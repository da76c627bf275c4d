using static SyveVio.Dominio.Entidades.Enumerados;

namespace DraraTro.Models
{
    /// <summary>
    /// A line of a tab. The sector board fills IdComanda, Situacao and Mesa (the table's code)
    /// by projection, so those types follow the entities' columns.
    /// </summary>
    public class ItemComanda
    {
        public int IdItemComanda { get; set; }
        public int IdComanda { get; set; }
        public int Sequencia { get; set; }
        public string NomeItem { get; set; }
        public string DescricaoItem { get; set; }
        public string Observacao { get; set; }
        public decimal Quantidade { get; set; }
        public decimal ValorUnitario { get; set; }
        public decimal Desconto { get; set; }
        public decimal Total { get; set; }
        public bool Imprimir { get; set; }
        public bool Cancelado { get; set; }
        public bool Selecionado { get; set; }
        public SituacaoItemComanda Situacao { get; set; }
        public short Mesa { get; set; }
    }
}
