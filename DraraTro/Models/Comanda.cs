using static SyveVio.Dominio.Entidades.Enumerados;

namespace DraraTro.Models
{
    /// <summary>
    /// A tab in a list: the map of tables, the tab query and the moves between tables. Mesa is
    /// the table's code, or -1 when the tab has no table.
    /// </summary>
    public class Comanda
    {
        public int Id { get; set; }
        public string CodigoLocalizador { get; set; }
        public string Situacao { get; set; }
        public SituacaoPreVenda SituacaoEnum { get; set; }
        public string DataHoraCadastro { get; set; }
        public string DataHoraAlteracao { get; set; }
        public string UsuarioCadastro { get; set; }
        public string Cliente { get; set; }
        public short Mesa { get; set; }
        public decimal Total { get; set; }
        public bool Imprimir { get; set; }
        public bool Selecionado { get; set; }
    }
}
