namespace DraraTro.Models
{
    /// <summary>
    /// An add-on of a product. TipoInsumo comes from the product's add-on row; type 1 (present)
    /// starts checked.
    /// </summary>
    public class InsumoModel
    {
        public string IdProduto { get; set; }
        public string IdVariacao { get; set; }
        public string Nome { get; set; }
        public string Preco { get; set; }
        public short TipoInsumo { get; set; }
        public decimal Quantidade { get; set; }
        public bool Marcado { get; set; }
    }
}
