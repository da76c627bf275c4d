namespace SyveVio.Relatorio.Comanda
{
    /// <summary>
    /// Ficha técnica do item cadastrado no sistema;
    /// Para utilização no Relatório "NOTA_FISCAL_CONSUMIDOR_MEDIO_COMPACTADA"
    /// </summary>
    public class MV_Dados_Cliente
    {
        public int Id_Entidade { get; set; }
        public string Nome { get; set; }
        public string Fone1_Ddd { get; set; }
        public string Fone1_Numero { get; set; }
        /// <summary>
        /// The area code is wrapped only when present: "11" and "5555-0000" give "(11) 5555-0000".
        /// A null or empty code gives the number alone, and a null number leaves only the prefix.
        /// </summary>
        public string Fone_Completo { get { return (string.IsNullOrEmpty(this.Fone1_Ddd) ? "" : "(" + this.Fone1_Ddd + ") ") + this.Fone1_Numero; } }
        public string Email { get; set; }
        public string Cpf { get; set; }
    }

    /// <summary>
    /// Ficha técnica do item cadastrado no sistema;
    /// Para utilização no Relatório "NOTA_FISCAL_CONSUMIDOR_MEDIO_COMPACTADA"
    /// </summary>
    public class MV_Dados_Estabelecimento
    {
        public string Nome { get; set; }
        public string Fone1_Ddd { get; set; }
        public string Fone1_Numero { get; set; }
        /// <summary>
        /// Same rule as the customer phone; the two copies must be changed together so both print
        /// alike.
        /// </summary>
        public string Fone_Completo { get { return (string.IsNullOrEmpty(this.Fone1_Ddd) ? "" : "(" + this.Fone1_Ddd + ") ") + this.Fone1_Numero; } }
        public string Endereco { get; set; }
        public string CNPJ { get; set; }
    }
}
