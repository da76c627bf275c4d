namespace SyveVio.Relatorio.Pedido
{
    /// <summary>
    /// Pedido para Relatorio Tipo 2.
    /// Objeto células paramétricas para prenchimento do relatorio "NOTA_FISCAL_VENDA_MEDIO_COMPACTADA".
    /// </summary>
    public class MV_Dados_Delivery
    {
        public int NumeroPedido { get; set; } //numeroPedido
        public string NsuPedido { get; set; } //NsuPedido_formatado
        public string DataGeracao { get; set; } //dataGeracao
        public string DataEntregaInicial { get; set; } //DataEntregaInicial
        public string DataEntregaFinal { get; set; } //DataEntregaFinal
        public string Situacao { get; set; } //Situacao
        public string Vendedor { get; set; } //Vendedor
        public string Representante { get; set; } //Representante
        public string Transportadora { get; set; } //transportadora
        public string Frete { get; set; } //valor_frete
        /// <summary>
        /// Frete holds the freight amount as text, while TipoFrete holds the freight type; the
        /// trailing notes show the swap in column names and must be kept as they are.
        /// </summary>
        public string TipoFrete { get; set; } //Frete
        public string Observacoes { get; set; } //Observacoes
        /// <summary>
        /// Stored as decimal, unlike the other header values, which arrive already formatted as
        /// strings for printing.
        /// </summary>
        public decimal Troco { get; set; } //Troco

        public string Operacao { get; set; } //Operacao
        public string Emitente_Nome { get; set; } //Emitente
        public string Emitente_Fantasia { get; set; } //emitente_fantasia
        public string Emitente_CNPJ { get; set; } //emitente_cpf_cnpj
        public string Emitente_Logradouro { get; set; } //emitente_logradouro
        public string Emitente_IE { get; set; } //emitente_Ie
        public string Emitente_Cidade { get; set; } //emitente_cidade
        public string Emitente_CEP { get; set; } //emitente_cep
        public string Emitente_Fone { get; set; } //emitente_fone
        public string Emitente_Email { get; set; } //emitente_email
        public string Emitente_Bairro { get; set; }
        public string Emitente_Endereco_Completo { get; set; }
        public string Cliente_Id { get; set; }
        public string Cliente_Nome { get; set; }
        public string Cliente_CNPJ { get; set; }
        public string Cliente_Logradouro { get; set; }
        public string Cliente_Cidade { get; set; }
        public string Cliente_CEP { get; set; }
        public string Cliente_Fone { get; set; }
        public string Cliente_Email { get; set; }
        public string Cliente_Bairro { get; set; }

    }

    /// <summary>
    /// PasFatura_PedidoEntregaTipo2.
    /// Objeto células paramétricas para prenchimento do relatorio "NOTA_FISCAL_VENDA_MEDIO_COMPACTADA".
    /// </summary>
    public class MV_Fatura_Pedido
    {
        public string Data_Vencimento_Fatura { get; set; }
        public string Meio { get; set; }
        public decimal Valor { get; set; }
        /// <summary>
        /// Change and surcharge are kept per payment line, so each payment method can show its own.
        /// </summary>
        public decimal Troco { get; set; }
        public decimal Acrescimo { get; set; }
        public string Parcela { get; set; }

    }

    /// <summary>
    /// PasFatura_PedidoEntregaTipo2.
    /// Objeto células paramétricas para prenchimento do relatorio "NOTA_FISCAL_VENDA_MEDIO_COMPACTADA".
    /// </summary>
    public class MV_Rel_Fatura_Pedido_Venda_Compactado
    {
        public string Texto { get; set; }

    }
    /// <summary>
    /// PasItem Comanda.
    /// Objeto células paramétricas para prenchimento do relatorio "NOTA_FISCAL_VENDA_COMPACTADA".
    /// </summary>
    public class MV_Item_Pedido
    {
        public int idPedido { get; set; } //idPedido
        public int IdProduto { get; set; } //IdProduto
        public string Descricao { get; set; } //Descricao
        public string Marca { get; set; } //Marca
        public short Sequencia { get; set; } //Sequencia
        public decimal Quantidade { get; set; } //Quantidade
        /// <summary>
        /// The trailing note names the same column as Quantidade, yet the two are separate
        /// properties; whoever fills the line decides what each holds.
        /// </summary>
        public decimal QuantidadeTotal { get; set; } //Quantidade
        public decimal Valor_Unitario { get; set; } //Valor_Unitario
        /// <summary>
        /// Each discounted value is a separate setter, not derived from the undiscounted one, so
        /// both must be filled to print consistently.
        /// </summary>
        public decimal Valor_Unitario_com_desconto { get; set; } //ValorUnitarioComDesconto
        public decimal Valor_Total { get; set; } //Valor_Total
        public decimal Valor_Total_Desconto { get; set; } //ValorTotalDesconto
        public string Observacao { get; set; } //Observacao
        public bool Cancelado { get; set; } //ItemCancelado
        public string Unidade { get; set; } //UnidadeProduto
        public string ReferenciaProduto { get; set; } //CodigoReferenciaProduto
        public string LocalEstoque { get; set; } //LocalEstoque
        public string EnderecoEstoque { get; set; } //EnderecoEstoque
        /// <summary>
        /// Computed on each read and never stored, so it always reflects the current stock fields.
        /// A null or empty part prints as nothing, leaving the separator alone, e.g. "Depósito / "
        /// when EnderecoEstoque is null.
        /// </summary>
        public string LocalEnderecoEstoque { get { return string.Format("{0} / {1}", LocalEstoque, EnderecoEstoque); } } //LocalEnderecoEstoque
        /// <summary>
        /// The fields from here to Valor_Total_Custo_Insumo describe one ingredient of a combo
        /// item, so one order line carries a single ingredient.
        /// </summary>
        public int IdProdutoInsumo { get; set; } //ComboItemInsumoIdProduto
        public string DescricaoProdutoInsumo { get; set; } //ComboItemInsumoIdProdutoDescricao
        public string UnidadeInsumo { get; set; } //ComboItemInsumoIdProdutoUnd
        public decimal Quantidade_Insumo { get; set; } //ComboItemInsumoIdProdutoQtd
        public decimal Valor_Uni_Custo_Insumo { get; set; } //ComboItemInsumoIdProdutoValorUniCusto
        /// <summary>
        /// Nothing here ties this to Quantidade_Insumo times Valor_Uni_Custo_Insumo; both are set
        /// from outside and printed as given.
        /// </summary>
        public decimal Valor_Total_Custo_Insumo { get; set; } //ComboItemInsumoIdProdutoValorCusto
        public string DataEntrega { get; set; }
    }
}
