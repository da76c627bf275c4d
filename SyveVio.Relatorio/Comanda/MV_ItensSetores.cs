namespace SyveVio.Relatorio.Comanda
{
    /// <summary>
    /// One line of a sector ticket or of a bill: the item's name, notes, quantity and total value,
    /// and the tab (or delivery order) it belongs to.
    /// </summary>
    public class MV_ItensSetores
    {
        public string Nome { get; set; }
        public string Observacao { get; set; }
        public decimal Quantidade { get; set; }
        public decimal Valor { get; set; }
        public string Comanda { get; set; }
    }
}
