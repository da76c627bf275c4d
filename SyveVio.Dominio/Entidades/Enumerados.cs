/*
 * Groups the domain's enumerations as nested types of one class, together with a reflection helper
 * that turns an enum value into display text. The helper walks the public static fields of the
 * given enum type and finds the one whose value equals the argument. It returns that field's
 * Description attribute text, or the member name when there is no attribute, or an empty string
 * when no member matches. Every enum except ModoOperacao uses short as its underlying type, and
 * every member has an explicit number. A number with no member, such as a gap or a 0 where no
 * member is 0, therefore reaches the helper's empty-string path.
 */
using System;
using System.ComponentModel;
using System.Reflection;

namespace SyveVio.Dominio.Entidades
{
    /// <summary>
    /// Serves only as a container. Its single method is static and every enum is nested, so callers
    /// name the types as Enumerados.Finalizador and so on. Nothing in the class holds instance
    /// state.
    /// </summary>
    public class Enumerados
    {
        /// <summary>
        /// Retorna a descrição do enumerado, ou o nome do item quando não houver descrição
        /// </summary>
        public static string RetornaDescricaoDoEnumerado(Enum valEnum, Type enumType)
        {
            // Enum.GetUnderlyingType throws ArgumentNullException for a null enumType and
            // ArgumentException when the type is not an enum. The method therefore fails before
            // any field is read, instead of returning an empty string.
            Type tipoBase = Enum.GetUnderlyingType(enumType);
            // For an enum type the public static fields are exactly its named members. The field
            // that holds an instance's value is not static, so the loop visits one field per
            // member, and an enum with no members makes the method return an empty string at once.
            foreach (FieldInfo campo in enumType.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.GetField))
            {
                // Static fields are read with a null target. Each read gives the member boxed as
                // the enum type itself, for example Finalizador.Cheque rather than the short value
                // 2.
                object valor = campo.GetValue(null);
                // Enum.Equals requires both the same enum type and the same value. A valEnum of a
                // different enum than enumType never matches, even with an equal number, and a
                // null valEnum never matches either. If two members shared a number, the first one
                // returned by reflection would win. No enum here repeats a value.
                if (valor.Equals(valEnum))
                {
                    Convert.ToInt16(Convert.ChangeType(valor, tipoBase).ToString());
                    // DescriptionAttribute permits a single instance per target, so the array
                    // holds at most one element.
                    object[] atributos = campo.GetCustomAttributes(typeof(DescriptionAttribute), true);
                    // An empty array means the member carries no Description. The check keeps
                    // element 0 from being read when none exists.
                    if (atributos.Length != 0)
                    {
                        // The text comes from the attribute, not from the identifier.
                        // Finalizador.CartaoCredito gives "Cartão de crédito", and
                        // TipoMovimentacaoEstoqueReserva.Quitacao gives "Loja Virtual".
                        return ((DescriptionAttribute)atributos[0]).Description;
                    }
                    // A member without the attribute falls back to its identifier exactly as
                    // written, with underscores and without accents. SituacaoProduto.Ativo gives
                    // "Ativo", TipoLicenca.Demonstracao gives "Demonstracao" and
                    // TipoViaTransporteDI.HandCarry gives "HandCarry".
                    return campo.Name;
                }
            }
            // This is reached when no member equals valEnum. Examples are a number with no member
            // such as (Finalizador)50, default(Aplicativo), whose 0 has no member, a value of
            // another enum type, and null. Callers cannot tell these cases apart from a member
            // whose description is empty.
            return string.Empty;
        }

        /// <summary>
        /// This is the only enum here with int as its underlying type. Its members carry no
        /// Description, so the helper returns names such as "Visualizar" for 2. Zero is Incluir, so
        /// an unassigned ModoOperacao reads as Incluir.
        /// </summary>
        public enum ModoOperacao : int
        {
            Incluir = 0,
            Alterar = 1,
            Visualizar = 2,
        }

        /// <summary>
        /// Aplicativos que podem ser licenciados
        /// </summary>
        public enum Aplicativo : short
        {
            /// <summary>
            /// No member is 0, so default(Aplicativo) is an unnamed value and the helper returns an
            /// empty string for it. The named values run 1 to 6 without gaps.
            /// </summary>
            [Description("Administrativo")]
            Administrativo = 1,
            [Description("Frente de caixa")]
            FrenteCaixa = 2,
            [Description("Módulo SPED Fiscal")]
            ModuloSpedFiscal = 3,
            [Description("Administrativo Light")]
            AdministrativoLight = 4,
            [Description("Food")]
            Food = 5,
            [Description("Beauty")]
            Beauty = 6,
        }

        /// <summary>
        /// Neither member has a Description, so the helper yields "Demonstracao" without the
        /// accent, and "Full". Zero is unnamed.
        /// </summary>
        public enum TipoLicenca : short
        {
            Demonstracao = 1,
            Full = 2,
        }

        /// <summary>
        /// The descriptions add only accents and spacing to the names, so Orcamento is shown as
        /// "Orçamento".
        /// </summary>
        public enum OperacaoPedidoVenda : short
        {
            [Description("Orçamento")]
            Orcamento = 1,
            [Description("Pedido de venda")]
            PedidoVenda = 2,
        }

        /// <summary>
        /// The values run 1 to 4 with no zero member. Delivery's description is the same as its
        /// name.
        /// </summary>
        public enum OrigemPedidoVenda : short
        {
            [Description("Interna")]
            Interna = 1,
            [Description("Loja virtual")]
            LojaVirtual = 2,
            [Description("Força de vendas")]
            ForcaVendas = 3,
            [Description("Delivery")]
            Delivery = 4,
        }

        /// <summary>
        /// Finalizadores do caixa
        /// </summary>
        public enum Finalizador : short
        {
            /// <summary>
            /// Indefinido = 0 makes the default Finalizador a named member with its own text. The
            /// numbers run 0 to 10 and then jump to 96 through 99. Any value from 11 to 95 has no
            /// member and describes as an empty string.
            /// </summary>
            [Description("Indefinido")]
            Indefinido = 0,
            [Description("Dinheiro")]
            Dinheiro = 1,
            [Description("Cheque")]
            Cheque = 2,
            [Description("Devolução")]
            Devolucao = 3,
            [Description("Cartão de crédito")]
            CartaoCredito = 4,
            [Description("Cartão de débito")]
            CartaoDebito = 5,
            [Description("Pendência")]
            Pendencia = 6,
            [Description("TEF")]
            TEF = 7,
            [Description("Vale crédito")]
            ValeCredito = 8,
            [Description("Ticket")]
            Ticket = 9,
            [Description("Pacote")]
            Pacote = 10,
            [Description("Consulta cheque")]
            ConsultaCheque = 96,
            [Description("Sobra de caixa")]
            SobraCaixa = 97,
            [Description("Falta de caixa")]
            FaltaCaixa = 98,
            [Description("Ajuste")]
            Ajuste = 99
        }

        /// <summary>
        /// Impressoras que podem ser usadas pelo sistema
        /// </summary>
        public enum ModeloImpressora : short
        {
            /// <summary>
            /// Values 5 through 8 have no member, and Generica40Colunas is 9. Identifiers and
            /// descriptions differ, for example Epson_MT_T20 is shown as "Epson TM-T20", so the
            /// text users see comes only from the attributes. NaoDefinada = 0 is the default.
            /// </summary>
            [Description("Não definida")]
            NaoDefinada = 0,
            [Description("Bematech MP-4200-TH")]
            Bematech_MP4200 = 1,
            [Description("Epson TM-T20")]
            Epson_MT_T20 = 2,
            [Description("Elgin I9")]
            Elgin_i9 = 3,
            [Description("Elgin I9 V 1.1.0.4")]
            Elgin_i9Nova = 4,
            [Description("Genérica 40 colunas (PDF)")]
            Generica40Colunas = 9
        }

        /// <summary>
        /// Modelos de documento fiscal
        /// </summary>
        public enum ModeloDocumentoFiscal : short
        {
            /// <summary>
            /// Seven consecutive values, 1 to 7. No zero member, so default(ModeloDocumentoFiscal)
            /// describes as empty.
            /// </summary>
            [Description("Nota fiscal")]
            NotaFiscal = 1,
            [Description("Nota fiscal eletrônica")]
            NotaFiscalEletronica = 2,
            [Description("Conhecimento de transporte")]
            ConhecimentoTransporte = 3,
            [Description("Conhecimento de transporte eletrônico")]
            ConhecimentoTransporteEletronico = 4,
            [Description("Energia elétrica")]
            EnergiaEletrica = 5,
            [Description("Telecomunicação")]
            Telecomunicacao = 6,
            [Description("Nota fiscal de venda a consumidor")]
            NotaFiscalConsumidor = 7,
        }

        /// <summary>
        /// Tipos de situação de registro
        /// </summary>
        public enum SituacaoRegistro : short
        {
            /// <summary>
            /// Two states, 1 and 2. There is no zero member.
            /// </summary>
            [Description("Em digitação")]
            EmDigitacao = 1,
            [Description("Registro confirmado")]
            RegistroConfirmado = 2,
        }

        /// <summary>
        /// Tipos de origens de produto
        /// </summary>
        public enum OrigemProduto : short
        {
            /// <summary>
            /// Each description begins with the same number as the member's value.
            /// EstrangeiraDireta = 1 shows as "1 - Estrangeira ...", so the value and the leading
            /// code agree for every member. Renumbering a member would make its value disagree with
            /// its text.
            /// </summary>
            [Description("0 - Nacional, exceto as indicadas nos códigos 3, 4, 5 e 8")]
            Nacional = 0,
            [Description("1 - Estrangeira - Importação direta, exceto a indicada no código 6")]
            EstrangeiraDireta = 1,
            [Description("2 - Estrangeira - Adquirida no mercado interno, exceto a indicada no código 7")]
            EstrangeiraInterna = 2,
            [Description("3 - Nacional, mercadoria ou bem com Conteúdo de Importação superior a 40% e inferior ou igual a 70%")]
            NacionalImportacaoSuperior40PC = 3,
            [Description("4 - Nacional, cuja produção tenha sido feita em conformidade com os processos produtivos básicos de que tratam as legislações citadas nos Ajustes")]
            NacionalProcProdutivoBasico = 4,
            [Description("5 - Nacional, mercadoria ou bem com Conteúdo de Importação inferior ou igual a 40%")]
            NacionalImportacaoInferior40PC = 5,
            [Description("6 - Estrangeira - Importação direta, sem similar nacional, constante em lista da CAMEX e gás natural")]
            EstrangeiraImpDiretaSemSimilar = 6,
            [Description("7 - Estrangeira - Adquirida no mercado interno, sem similar nacional, constante lista CAMEX e gás natural")]
            EstrangeiraInternaSemSimilar = 7,
            [Description("8 - Nacional, mercadoria ou bem com Conteúdo de Importação superior a 70%")]
            NacionalImportacaoSuperior70PC = 8
        }

        /// <summary>
        /// Situações do produto
        /// </summary>
        public enum SituacaoProduto : short
        {
            /// <summary>
            /// Only ForaLinha has a Description, and Ativo and Inativo fall back to their names.
            /// Ativo is 1 here but 0 in SituacaoObjeto, so converting between the two enums through
            /// the number turns SituacaoProduto.Ativo into SituacaoObjeto.Inativo.
            /// </summary>
            Ativo = 1,
            Inativo = 2,
            [Description("Fora de Linha")]
            ForaLinha = 3
        }

        /// <summary>
        /// This enum starts at 0, unlike SituacaoProduto, so its default value is Ativo.
        /// </summary>
        public enum SituacaoObjeto : short
        {
            [Description("Ativo")]
            Ativo = 0,
            [Description("Inativo")]
            Inativo = 1
        }
        /// <summary>
        /// Identificação das operações
        /// </summary>
        public enum IdentificacaoOperacaoNop : short
        {
            /// <summary>
            /// The values are 1 to 3, with names but no descriptions. OperacaoNop instead splits
            /// entry and exit into separate number ranges.
            /// </summary>
            OperacaoInterna = 1,
            OperacaoInterestadual = 2,
            OperacaoComExterior = 3,
        }

        /// <summary>
        /// Operações para movimentação do caixa
        /// </summary>
        public enum TipoOperacaoLancamentoCaixaComanda : short
        {
            /// <summary>
            /// Only two directions exist here. The kind of each cash posting is kept in
            /// TipoLancamentoCaixaComanda.
            /// </summary>
            Entrada = 1, //Abertura+Venda+Reforço+Recebimento+Pacote
            Saida = 2, //Sangria
        }

        /// <summary>
        /// Tipos de caixa/comanda
        /// </summary>
        public enum SituacaoCaixaComanda : short
        {
            /// <summary>
            /// Both states display by name, and zero has no member.
            /// </summary>
            Aberto = 1,
            Fechado = 2,
        }

        /// <summary>
        /// Tipos de lançamento do caixa
        /// </summary>
        public enum TipoLancamentoCaixaComanda : short
        {
            /// <summary>
            /// Members 1 to 7 have no Description and display by name. Members 8 to 11 carry
            /// attribute text, for example EstornoVenda gives "Estorno de venda".
            /// </summary>
            Abertura = 1,
            Venda = 2,
            Suprimento = 3,
            Sangria = 4,
            Fechamento = 5,
            Recebimento = 6,
            Pacote = 7,
            [Description("Estorno de venda")]
            EstornoVenda = 8,
            [Description("Vale crédito")]
            ValeCredito = 9,
            [Description("Estorno de pacote")]
            EstornoPacote = 10,
            [Description("Estorno de vale crédito")]
            EstornoValeCredito = 11
        }

        /// <summary>
        /// Tipos de lançamento do vale crédito
        /// </summary>
        public enum TipoLancamentoValeCredito : short
        {
            /// <summary>
            /// The values are 1 to 3 with no descriptions. The helper returns "LancamentoDebito"
            /// and "LancamentoCredito" as written.
            /// </summary>
            Abertura = 1,
            LancamentoDebito = 2,
            LancamentoCredito = 3,
        }

        /// <summary>
        /// Situações de comanda
        /// </summary>
        public enum SituacaoComanda : short
        {
            /// <summary>
            /// Aberta, Finalizada and Cancelada display by name. Values 4 to 6 use descriptions,
            /// which show spaces where the identifiers have underscores.
            /// </summary>
            Aberta = 1,
            Finalizada = 2,
            Cancelada = 3,
            [Description("Serviços Faturados")]
            Servicos_Faturados = 4,
            [Description("Produtos Faturados")]
            Produtos_Faturados = 5,
            [Description("Produtos e Serviços Faturados")]
            Produtos_Servicos_Faturados = 6,

        }

       
        /// <summary>
        /// Situações de item de comanda
        /// </summary>
        public enum SituacaoItemComanda : short
        {
            /// <summary>
            /// The values run 1 to 4 with no descriptions, so Concluido is shown without an accent.
            /// </summary>
            Aberto = 1,
            Andamento = 2,
            Concluido = 3,
            Entregue = 4
        }

        /// <summary>
        /// Situações do pacote da entidade
        /// </summary>
        public enum SituacaoPacoteEntidade : short
        {
            /// <summary>
            /// Four states from 1 to 4, all shown by name.
            /// </summary>
            Aberto = 1,
            Liberado = 2,
            Encerrado = 3,
            Cancelado = 4,
        }

        /// <summary>
        /// Tipos de data Pedido de Venda
        /// </summary>
        public enum TipoDataPedidoVenda : short
        {
            /// <summary>
            /// The identifiers PevisaoEntregaInicial and PevisaoEntregaFinal are spelled as shown.
            /// The descriptions carry the wording users see.
            /// </summary>
            [Description("Geração")]
            Geracao = 1,
            [Description("Previsão de entrega inicial")]
            PevisaoEntregaInicial = 2,
            [Description("Previsão de entrega final")]
            PevisaoEntregaFinal = 3
        }

        /// <summary>
        /// Tipos de desconto
        /// </summary>
        public enum TipoDesconto : short
        {
            /// <summary>
            /// PrecoFinal is shown as "Preco final", without a cedilla, exactly as the attribute
            /// reads.
            /// </summary>
            [Description("Preco final")]
            PrecoFinal = 1,
            [Description("Percentual")]
            Percentual = 2
        }

        /// <summary>
        /// Operações do documento financeiro
        /// </summary>
        public enum OperacaoDocFinanceiro : short
        {
            /// <summary>
            /// Mais and Menos have no descriptions, so the helper returns the names.
            /// </summary>
            Mais = 1,
            Menos = 2
        }

        /// <summary>
        /// Situações do pedido de venda
        /// </summary>
        public enum SituacaoPedidoVenda : short
        {
            /// <summary>
            /// No member is 4. The values jump from Bloqueado = 3 to Finalizado = 5, so
            /// (SituacaoPedidoVenda)4 describes as an empty string, and so does 0.
            /// </summary>
            [Description("Em cadastramento")]
            EmCadastramento = 1,
            [Description("Liberado")]
            Liberado = 2,
            [Description("Bloqueado")]
            Bloqueado = 3,
            [Description("Finalizado")]
            Finalizado = 5,
            [Description("Cancelado")]
            Cancelado = 6,
            [Description("Faturado")]
            Faturado = 7,
        }

        /// <summary>
        /// Tipos de data do documento financeiro
        /// </summary>
        public enum TipoDataDocumentoFinanceiro : short
        {
            /// <summary>
            /// The values run 1 to 4 and the descriptions add accents, for example Quitacao is
            /// shown as "Quitação".
            /// </summary>
            [Description("Vencimento")]
            Vencimento = 1,
            [Description("Emissão")]
            Emissao = 2,
            [Description("Cadastro")]
            Cadastro = 3,
            [Description("Quitação")]
            Quitacao = 4,
        }

        /// <summary>
        /// Tipos de data da consignação da venda
        /// </summary>
        public enum TipoDataConsignacao : short
        {
            /// <summary>
            /// The same four-value layout as TipoDataDocumentoFinanceiro, but Cadastro is 1 here
            /// and 3 there.
            /// </summary>
            [Description("Cadastro")]
            Cadastro = 1,
            [Description("Cancelamento")]
            Cancelamento = 2,
            [Description("Previsão de devolução")]
            PrevisaoDevolucao = 3,
            [Description("Finalização")]
            Finalizacao = 4,
        }

        /// <summary>
        /// Situações do documento financeiro
        /// </summary>
        public enum SituacaoDocFinanceiro : short
        {
            /// <summary>
            /// Three states, 1 to 3, shown by name.
            /// </summary>
            Aberto = 1,
            Quitado = 2,
            Estornado = 3,
        }

        /// <summary>
        /// Situações do boleto
        /// </summary>
        public enum SituacaoBoleto : short
        {
            /// <summary>
            /// The values 1 to 7 are consecutive. The descriptions replace underscores with spaces,
            /// and Baixa is shown as "Baixa realizada".
            /// </summary>
            [Description("Gerado")]
            Gerado = 1,
            [Description("Remessa Gerada")]
            Remessa_Gerada = 2,
            [Description("Registrado")]
            Registrado = 3,
            [Description("Rejeitado")]
            Rejeitado = 4,
            [Description("Baixa realizada")]
            Baixa = 5,
            [Description("Baixa parcial")]
            Baixa_Parcial = 6,
            [Description("Solicitação de baixa")]
            Solicitacao_Baixa = 7,
        }

        /// <summary>
        /// Situação de consignação de venda
        /// </summary>
        public enum SituacaoConsignacaoVenda : short
        {
            /// <summary>
            /// Pedido is shown as "Pedido gerado". The values 1 to 7 have no gaps.
            /// </summary>
            [Description("Liberada")]
            Liberada = 1,
            [Description("Cancelada")]
            Cancelada = 2,
            [Description("Enviada ao cliente")]
            EnviadaCliente = 3,
            [Description("Retorno do cliente")]
            RetornoCliente = 4,
            [Description("Aguardando finalização")]
            AguardandoFinalizacao = 5,
            [Description("Finalizada")]
            Finalizada = 6,
            [Description("Pedido gerado")]
            Pedido = 7,
        }

        /// <summary>
        /// Tipo de documento de estoque
        /// </summary>
        public enum TipoDocumentoEstoque : short
        {
            /// <summary>
            /// Entrada is 1 here, while OperacaoNotaFiscal uses 0 for Entrada, so numbers do not
            /// carry over between the two.
            /// </summary>
            Entrada = 1,
            Saida = 2,
            TransferenciaInterna = 3,
        }

        /// <summary>
        /// Tipos de frete
        /// </summary>
        public enum TipoFrete : short
        {
            /// <summary>
            /// The numbers and descriptions are the same as in TipoFretePedidoVenda, but this is a
            /// separate type. A value of one never equals a value of the other in the helper.
            /// </summary>
            [Description("CIF - Por conta do fornecedor")]
            CIF = 1,
            [Description("FOB - Por conta do comprador")]
            FOB = 2,
        }

        /// <summary>
        /// The numbers match TipoValoracao for aquisição, custo and venda (1, 2, 3), with atacado
        /// as an extra 4. TipoPrecoVenda instead uses 1 and 2 for varejo and atacado.
        /// </summary>
        public enum TipoPreco : short
        {
            [Description("Preço de aquisição")]
            PrecoAquisicao = 1,
            [Description("Preço de custo")]
            PrecoCusto = 2,
            [Description("Preço de venda varejo")]
            PrecoVenda = 3,
            [Description("Preço de venda atacado")]
            PrecoVendaAtacado = 4
        }

        /// <summary>
        /// Zero is NaoPossui, so the default value is a named member with no Description.
        /// </summary>
        public enum TipoVariacaoProduto : short
        {
            NaoPossui = 0,
            VariacaoSimples = 1,
            VariacaoComposta = 2
        }

        /// <summary>
        /// ProdutoE2 is shown as "Estoque-E2" and MeioPagamentoA2 as "Meio de Pagamento-A02". The
        /// text comes from the attribute, not the identifier.
        /// </summary>
        public enum TipoControleEvidencia : short
        {
            [Description("Dav-D2")]
            DavD2 = 1,
            [Description("Dav-D3")]
            DavD3 = 2,
            [Description("Produto-P2")]
            ProdutoP2 = 3,
            [Description("Estoque-E2")]
            ProdutoE2 = 4,
            [Description("Movimentacao-R01")]
            MovimentacaoR01 = 5,
            [Description("Movimentacao-R02")]
            MovimentacaoR02 = 6,
            [Description("Movimentacao-R03")]
            MovimentacaoR03 = 7,
            [Description("Movimentacao-R04")]
            MovimentacaoR04 = 8,
            [Description("Movimentacao-R05")]
            MovimentacaoR05 = 9,
            [Description("Movimentacao-R06")]
            MovimentacaoR06 = 10,
            [Description("Movimentacao-R07")]
            MovimentacaoR07 = 11,
            [Description("Meio de Pagamento-A02")]
            MeioPagamentoA2 = 12,
            [Description("Estoque-E3")]
            EstoqueE3 = 13,
            [Description("Troco-H2")]
            TrocoH2 = 14,
            [Description("Dav-D4")]
            DavD4 = 15,
        }

        /// <summary>
        /// No descriptions. The helper returns "Aquisicao", "Custo" and "Venda".
        /// </summary>
        public enum TipoValoracao : short
        {
            Aquisicao = 1,
            Custo = 2,
            Venda = 3
        }

        /// <summary>
        /// Situações de cancelamento do documento
        /// </summary>
        public enum SituacaoCancelamento : short
        {
            /// <summary>
            /// NaoCancelado = 0 is also the default value.
            /// </summary>
            NaoCancelado = 0,
            CanceladoOperacao = 1
        }

        /// <summary>
        /// Tipos de xml de nota fiscal
        /// </summary>
        public enum TipoXml : short
        {
            /// <summary>
            /// Seven values, 1 to 7, shown by name.
            /// </summary>
            Envio = 1,
            Distribuicao = 2,
            Cancelamento = 3,
            Inutilizacao = 4,
            CartaCorrecao = 5,
            ConsultaReciboRet = 6,
            CancelamentoRet = 7
        }

        /// <summary>
        /// Situações do documento fiscal
        /// </summary>
        public enum SituacaoDocumentoFiscal : short
        {
            /// <summary>
            /// No descriptions, so the helper returns these long identifiers verbatim.
            /// </summary>
            DocumentoRegular = 1,
            EscrituracaoExtemporaneaDocumentoRegular = 2,
            DocumentoCancelado = 3,
            EscrituracaoExtemporaneaDocumentoCancelado = 4,
            NfeCteDenegado = 5,
            NfeCteNumeracaoInutilizada = 6,
            DocumentoFiscalComplementar = 7,
            EscrituracaoExtemporaneaDocumentoComplementar = 8,
            DocumentoFiscalEmitidoBaseRegimeEspecialNormaEspecifica = 9
        }

        /// <summary>
        /// Operações da nota fiscal
        /// </summary>
        public enum OperacaoNotaFiscal : short
        {
            /// <summary>
            /// Entrada is 0 and Saida is 1 here. TipoDocumentoEstoque, TipoOperacaoNop and
            /// OperacaoCme all start Entrada at 1, so the numbers are not interchangeable across
            /// these enums.
            /// </summary>
            Entrada = 0,
            Saida = 1
        }

        /// <summary>
        /// Operações do CME
        /// </summary>
        public enum OperacaoCme : short
        {
            /// <summary>
            /// The values 1 to 4 are shown by name.
            /// </summary>
            Entrada = 1,
            Saida = 2,
            EntradaTransferencia = 3,
            SaidaTransferencia = 4,
        }

        /// <summary>
        /// Sexo pessoa física
        /// </summary>
        public enum Sexo : short
        {
            /// <summary>
            /// The values 1 and 2 have no zero member, so an unassigned Sexo describes as empty.
            /// </summary>
            Masculino = 1,
            Feminino = 2,
        }

        /// <summary>
        /// Tipos de finalizadores na nota fiscal eletrônica
        /// </summary>
        public enum FormaPagamentoNotaFiscal : short
        {
            /// <summary>
            /// FormaPagamentoNotaFiscal and IndicadorFormaPagamento both use 0 for à vista and 1
            /// for a prazo. TipoPagamentoNotaFiscal uses 1, 2 and 9 instead.
            /// </summary>
            [Description("Á Vista")]
            PagamentoAvista = 0,
            [Description("Á Prazo")]
            PagamentoAprazo = 1,
            [Description("Outros")]
            Outros = 2,
        }

        /// <summary>
        /// Tipos de indicadores de formar de pagamento
        /// </summary>
        public enum IndicadorFormaPagamento : short
        {
            /// <summary>
            /// These are the same numbers as the first two members of FormaPagamentoNotaFiscal,
            /// with different text.
            /// </summary>
            [Description("Pagamento à Vista")]
            PagamentoAvista = 0,
            [Description("Pagamento à Prazo")]
            PagamentoAprazo = 1,
        }

        /// <summary>
        /// Tipos de finalidade de emissão de notas fiscais
        /// </summary>
        public enum FinalidadeNotaFiscal : short
        {
            /// <summary>
            /// The values 1 to 4 have no zero member.
            /// </summary>
            [Description("NF-e normal")]
            NotaNormal = 1,
            [Description("NF-e complementar")]
            NotaComplementar = 2,
            [Description("NF-e de ajuste")]
            NotaAjuste = 3,
            [Description("Devolução de mercadoria")]
            DevolucaoMercadoria = 4,
        }

        /// <summary>
        /// Identificar a operação em relação ao estado de emissão da nota fiscal
        /// </summary>
        public enum OperacaoNop : short
        {
            /// <summary>
            /// Entries use 1 to 3 and exits use 5 to 7. No member is 0 or 4, so those values
            /// describe as empty strings.
            /// </summary>
            EntradaInterna = 1,
            EntradaInterEstadual = 2,
            EntradaInternacional = 3,
            SaidaInterna = 5,
            SaidaInterEstadual = 6,
            SaidaInternacional = 7
        }

        /// <summary>
        /// Local de entrega do delivery
        /// </summary>
        public enum LocalEntregaAutomaticoDelivery : short
        {
            /// <summary>
            /// Selecione = 0 is the default and has its own text.
            /// </summary>
            [Description("Selecione")]
            Selecione = 0,
            [Description("Retirada no local")]
            Retirada = 1,
            [Description("Endereço do cliente")]
            Endereco = 2,
        }

        /// <summary>
        /// Tipos do regime tributário
        /// </summary>
        public enum CodigoRegimeTributario : short
        {
            /// <summary>
            /// Each description begins with the member's own number. RegimeNormal = 3 shows as "3 -
            /// Regime Normal".
            /// </summary>
            [Description("1 - Simples Nacional")]
            SimplesNacional = 1,
            [Description("2 - Simples Nacional - excesso de sublimite de receita bruta")]
            SimplesNacionalSublimite = 2,
            [Description("3 - Regime Normal")]
            RegimeNormal = 3,
        }

        /// <summary>
        /// Tipos de situações tributárias do ICMS
        /// </summary>
        public enum SituacaoTributariaIcms : short
        {
            /// <summary>
            /// The leading code in each description is not the member's number.
            /// TributadoIntegralmente = 1 shows "00 - ..." and Outros = 11 shows "90 - ...". A
            /// two-digit code of that form has to be taken from the description or mapped
            /// explicitly, because the value only counts 1 to 11.
            /// </summary>
            [Description("00 - Tributado integralmente")]
            TributadoIntegralmente = 1,
            [Description("10 - Tributado com cobrança de ICMS por ST")]
            TributadoComCobrancaIcmsSt = 2,
            [Description("20 - Redução de base de cálculo")]
            ReducaoBaseCalculo = 3,
            [Description("30 - Isento ou não tributado com cobrança de ICMS ST")]
            IsentoNaoTributadoComCobrancaIcmsSt = 4,
            [Description("40 - Isento")]
            Isento = 5,
            [Description("41 - Não tributado")]
            NaoTributado = 6,
            [Description("50 - Suspensão")]
            Suspensao = 7,
            [Description("51 - Diferido")]
            Diferido = 8,
            [Description("60 - ICMS cobrado anteriormente por ST")]
            IcmsCobradoAnteriormentePorSt = 9,
            [Description("70 - Redução na base de cálculo e cobrança do ICMS por ST")]
            ReducaoBaseCalculoCobrancaIcmsSt = 10,
            [Description("90 - Outros")]
            Outros = 11,
        }

        /// <summary>
        /// Indicador de escala relevante
        /// </summary>
        public enum IndicadorEscala : short
        {
            /// <summary>
            /// Two values, 1 and 2, with no zero member.
            /// </summary>
            [Description("Produzido em Escala Relevante")]
            ProduzidoEscalaRelevante = 1,
            [Description("Produzido em Escala NÃO Relevante")]
            ProduzidoEscalaNaoRelevante = 2,
        }

        /// <summary>
        /// Indicador de emissão da nota fiscal
        /// </summary>
        public enum IndicacaoEmissaoNotaFiscal : short
        {
            /// <summary>
            /// Propria is shown as "Própria".
            /// </summary>
            [Description("Própria")]
            Propria = 1,
            [Description("Terceiros")]
            Terceiros = 2,
        }

        /// <summary>
        /// The three states 1 to 3 all carry descriptions.
        /// </summary>
        public enum SituacaoTransmissaoNFSe : short
        {
            [Description("Em Edição")]
            EmEdicao = 1,
            [Description("Transmitida")]
            Transmitida = 2,
            [Description("Finalizada")]
            Finalizada = 3
        }

        /// <summary>
        /// Transmitida, Cancelada and Inutilizada have no Description and show by name, while the
        /// rest use attribute text. Zero is LoteEnviado, so the default value reads as "Lote
        /// enviado".
        /// </summary>
        public enum StatusNFSe : short
        {
            [Description("Lote enviado")]
            LoteEnviado = 0,
            [Description("Lote rejeitado")]
            LoteRejeitado = 1,
            [Description("Aguardando retorno")]
            Aguardando = 2,
            Transmitida = 3,
            Cancelada = 4,
            Inutilizada = 5,
            [Description("Retorno atualizado")]
            RetornoAtualizado = 6,
            [Description("Não transmitida")]
            NaoTransmitida = 7,
        }

        /// <summary>
        /// Tipos de entidades
        /// </summary>
        public enum TipoEntidade : short
        {
            /// <summary>
            /// Two values, 1 and 2, shown by name.
            /// </summary>
            PessoaFisica = 1,
            PessoaJuridica = 2
        }

        /// <summary>
        /// Tipos de emissão do documento
        /// </summary>
        public enum TipoEmissao : short
        {
            /// <summary>
            /// Six values, 1 to 6, shown by name.
            /// </summary>
            Normal = 1,
            FaturamentoPedido = 2,
            Faturamento = 3,
            DevolucaoVenda = 4,
            OrdemServico = 5,
            DevolucaoCompra = 6,
        }

        /// <summary>
        /// Tipos de natureza de operação
        /// </summary>
        public enum TipoNop : short
        {
            /// <summary>
            /// Values 0 to 6 line up with TipoOperacaoNotaFiscal in number and name stem.
            /// TipoOperacaoNotaFiscal then adds 7 to 11 and 99, so casting a number from this enum
            /// keeps its meaning there, but not the reverse from 7 up.
            /// </summary>
            [Description("Venda")]
            Venda = 0,
            [Description("Devolução")]
            Devolucao = 1,
            [Description("Transferência")]
            Transferencia = 2,
            [Description("Remessa")]
            Remessa = 3,
            [Description("Demonstração")]
            Demonstracao = 4,
            [Description("Perdas")]
            Perdas = 5,
            [Description("Consignação")]
            Consignacao = 6,
        }

        /// <summary>
        /// Identificação dos tipos de operações da nota fiscal
        /// </summary>
        public enum TipoOperacaoNotaFiscal : short
        {
            /// <summary>
            /// Values 12 to 98 have no member, and Outros is 99.
            /// </summary>
            [Description("Venda")]
            Venda = 0,
            [Description("Devolução")]
            Devolucao = 1,
            [Description("Transferência de saída")]
            Transferencia_Saida = 2,
            [Description("Remessa")]
            Remessa = 3,
            [Description("Demonstração")]
            Demonstracao = 4,
            [Description("Perdas")]
            Perdas = 5,
            [Description("Consignação")]
            Consignacao = 6,
            [Description("Compra")]
            Compra = 7,
            [Description("Devolução de vendas")]
            Devolucao_Venda = 8,
            [Description("Retorno de consignação")]
            Retorno_consignacao = 9,
            [Description("Transferência de entrada")]
            Transferencia_Entrada = 10,
            [Description("Entrada de Remessa")]
            Remessa_Entrada = 11,
            [Description("Outros")]
            Outros = 99
        }

        /// <summary>
        /// Tipos de frete da nota fiscal
        /// </summary>
        public enum TipoFreteNotaFiscal : short
        {
            /// <summary>
            /// The values 1 to 4 have no zero member.
            /// </summary>
            [Description("Por conta do emitente")]
            PorContaEmitente = 1,
            [Description("Por conta do destinatário ou remetente")]
            PorContaDestinatarioRemetente = 2,
            [Description("Por conta de terceiros")]
            PorContaTerceiros = 3,
            [Description("Sem cobrança de frete")]
            SemCobrancaFrete = 4
        }

        /// <summary>
        /// Situações de transmissão da nota fiscal
        /// </summary>
        public enum StatusNfe : short
        {
            /// <summary>
            /// SemAutorizacaoUso = 0 is the default. Some descriptions are unaccented, such as
            /// "Aguardando autorizacao de uso", and reach users exactly as written.
            /// </summary>
            [Description("Sem autorização de uso")]
            SemAutorizacaoUso = 0,
            [Description("Aguardando autorizacao de uso")]
            AguardandoAutorizacaoUso = 1,
            [Description("Autorizacao rejeitada")]
            AutorizacaoRejeitada = 2,
            [Description("Denegada")]
            Denegada = 3,
            [Description("Uso autorizado")]
            UsoAutorizado = 4,
            [Description("Cancelada")]
            Cancelada = 5,
            [Description("Em contingência")]
            EmContingencia = 6,
            [Description("Inutilizada")]
            Inutilizada = 7
        }

        /// <summary>
        /// Tipos de pagamento da nota fiscal
        /// </summary>
        public enum TipoPagamentoNotaFiscal : short
        {
            /// <summary>
            /// Values 3 to 8 have no member, and SemPagamento is 9.
            /// </summary>
            [Description("À vista")]
            AVista = 1,
            [Description("À prazo")]
            APrazo = 2,
            [Description("Sem pagamento")]
            SemPagamento = 9,
        }

        /// <summary>
        ///  Meio de pagamento "Outros" é um campo de preenchimento obrigatório com o valor 99.
        /// </summary>
        public enum MeioPagamento : short
        {
            /// <summary>
            /// Dinheiro and Cheque have no descriptions and show by name. Values 6 to 9, 14, 16 to
            /// 89 and 91 to 98 have no member and describe as empty strings.
            /// </summary>
            Dinheiro = 1,
            Cheque = 2,
            [Description("Cartão de Crédito")]
            CartaoCredito = 3,
            /// <summary>
            /// The identifier is CartaoDebio, and code must refer to it that way. Users see "Cartão
            /// de Débito".
            /// </summary>
            [Description("Cartão de Débito")]
            CartaoDebio = 4,
            [Description("Crédito Loja")]
            CreditoLoja = 5,
            [Description("Vale Alimentação")]
            ValeAlimentacao = 10,
            [Description("Vale Refeição")]
            ValeRefeicao = 11,
            [Description("Vale Presente")]
            ValePresente = 12,
            [Description("Vale Combustível")]
            ValeCombustivel = 13,
            [Description("Boleto Bancário")]
            BoletoBancario = 15,
            [Description("Sem Pagamento")]
            SemPagamento = 90,
            [Description("Outros")]
            Outros = 99
        }

        /// <summary>
        /// Tipos de perfil de impressão de ECF PAF-ECF
        /// </summary>
        public enum TipoPerilPafEcf : short
        {
            /// <summary>
            /// Ten profiles numbered 1 to 10. Ordered by number they run W, X, Y, Z, ND, R, S, T,
            /// U, V, not alphabetically.
            /// </summary>
            [Description("Perfil W")]
            Perfil_W = 1,
            [Description("Perfil X")]
            Perfil_X = 2,
            [Description("Perfil Y")]
            Perfil_Y = 3,
            [Description("Perfil Z")]
            Perfil_Z = 4,
            [Description("Perfil ND")]
            Perfil_ND = 5,
            [Description("Perfil R")]
            Perfil_R = 6,
            [Description("Perfil S")]
            Perfil_S = 7,
            [Description("Perfil T")]
            Perfil_T = 8,
            [Description("Perfil U")]
            Perfil_U = 9,
            [Description("Perfil V")]
            Perfil_V = 10,
        }

        /// <summary>
        /// Natureza da conta
        /// </summary>
        public enum TipoNaturezaConta : short
        {
            /// <summary>
            /// Values 6 to 8 have no member, and Outras is 9.
            /// </summary>
            [Description("Contas de ativo")]
            ContasAtivo = 1,
            [Description("Contas de passivo")]
            ContasPassivo = 2,
            [Description("Patrimônio líquido")]
            PatrimonioLiquido = 3,
            [Description("Contas de resultado")]
            ContasResultado = 4,
            [Description("Contas de compensação")]
            ContasCompensacao = 5,
            [Description("Outras")]
            Outras = 9,
        }

        /// <summary>
        /// Tipo de plano de contas
        /// </summary>
        public enum TipoPlanoConta : short
        {
            /// <summary>
            /// Two plan types, 1 and 2.
            /// </summary>
            [Description("Financeiro")]
            Financeiro = 1,
            [Description("Fiscal")]
            Fiscal = 2,
        }

        /// <summary>
        /// Tipo de grupo de comissão
        /// </summary>
        public enum TipoGrupoComissao : short
        {
            /// <summary>
            /// Funcionario is shown as "Funcionário".
            /// </summary>
            [Description("Vendedor")]
            Vendedor = 1,
            [Description("Representante")]
            Representante = 2,
            [Description("Guia")]
            Guia = 3,
            [Description("Funcionário")]
            Funcionario = 4
        }

        /// <summary>
        /// Indicador da conta
        /// </summary>
        public enum IndicadorConta : short
        {
            /// <summary>
            /// Values 1 and 2 with accented descriptions.
            /// </summary>
            [Description("Sintética")]
            Sintetica = 1,
            [Description("Analítica")]
            Analitica = 2,
        }

        /// <summary>
        /// No descriptions, so the helper returns names such as "FuncionalidadeMultivalor".
        /// </summary>
        public enum TipoPermissao : short
        {
            Aplicativo = 1,
            FuncionalidadeBooleana = 2,
            FuncionalidadeMultivalor = 3,
            FuncionalidadeLivre = 4
        }

        /// <summary>
        /// Tipos de agendamento fixo
        /// </summary>
        public enum TipoAgendamentoFixo : short
        {
            Mensal = 1,
            Quinzenal = 2,
            Semanal = 3,
            TodosDias = 4
        }

        /// <summary>
        /// Tipos de agendamentos
        /// </summary>
        public enum StatusAgendamento : short
        {
            /// <summary>
            /// Five states, 1 to 5, each with text that matches its name.
            /// </summary>
            [Description("Agendado")]
            Agendado = 1,
            [Description("Ausente")]
            Ausente = 2,
            [Description("Presente")]
            Presente = 3,
            [Description("Finalizado")]
            Finalizado = 4,
            [Description("Desmarcado")]
            Desmarcado = 5
        }

        /// <summary>
        /// Tipos de ação que o usuário pode executar sobre agendamentos
        /// </summary>
        public enum TipoAcaoUsuarioAgendamento : short
        {
            /// <summary>
            /// Two actions, 1 and 2, with no descriptions.
            /// </summary>
            Cadastro = 1,
            Desmarque = 2
        }

        /// <summary>
        /// Tipos de situação de mesa do restauranteFood
        /// </summary>
        public enum SituacaoMesa : short
        {
            /// <summary>
            /// The values 1 to 3 have no zero member.
            /// </summary>
            [Description("Livre")]
            Livre = 1,
            [Description("Ocupada")]
            Ocupada = 2,
            [Description("Reservada")]
            Reservada = 3,
        }

        /// <summary>
        /// Indica se o registro já foi replicado
        /// </summary>
        public enum SituacaoReplicacao : short
        {
            /// <summary>
            /// NaoDefinido = 0 is the default. Values 3 to 8 have no member, and the two completed
            /// states are 9 and 10.
            /// </summary>
            NaoDefinido = 0,
            ReplicacaoPendente = 1,
            ReplicacaoComErro = 2,
            ReplicacaoEfetuada = 9,
            ReplicacaoRemotaEfetuada = 10
        }

        /// <summary>
        /// Situações da operadora de cartão
        /// </summary>
        public enum TipoUtilizacaoOperadoraCartao : short
        {
            /// <summary>
            /// Pdv | NF equals 3, which is PdvNF, so a bitwise combination of the two describes as
            /// "PDV e nota fiscal". The helper itself only matches whole values.
            /// </summary>
            [Description("Apenas no PDV")]
            Pdv = 1,
            [Description("Apenas na nota fiscal")]
            NF = 2,
            [Description("PDV e nota fiscal")]
            PdvNF = 3,
        }

        /// <summary>
        /// Linguagens da impressora de etiquetas
        /// </summary>
        public enum LinguagemEtiqueta : short
        {
            /// <summary>
            /// The descriptions are the same as the identifiers.
            /// </summary>
            [Description("PPLA")]
            PPLA = 1,
            [Description("PPLB")]
            PPLB = 2,
            [Description("EPL")]
            EPL = 3
        }

        /// <summary>
        /// Tipos de movimentação de estoque reserva
        /// </summary>
        public enum TipoMovimentacaoEstoqueReserva : short
        {
            /// <summary>
            /// Quitacao is shown as "Loja Virtual". The helper reads the attribute, so for this
            /// member the name and the displayed text differ.
            /// </summary>
            [Description("Pedido de venda")]
            PedidoVenda = 1,
            [Description("Consignação")]
            Consignacao = 2,
            [Description("Ordem de Serviço")]
            OrdemServico = 3,
            [Description("Ordem de Compra")]
            OrdemCompra = 4,
            [Description("Loja Virtual")]
            Quitacao = 5
        }

        /// <summary>
        /// Tipo de email
        /// </summary>
        public enum TipoEmail : short
        {
            /// <summary>
            /// Devolucao is shown as "Devolução de venda".
            /// </summary>
            [Description("Pedido de vendas")]
            PedidoVendas = 1,
            [Description("Nota fiscal eletrônica")]
            NotaFiscalEletronica = 2,
            [Description("Ordem de Serviço")]
            OrdemServico = 3,
            [Description("Ordem de Compra")]
            OrdemCompra = 4,
            [Description("Devolução de venda")]
            Devolucao = 5
        }

        /// <summary>
        /// Tipos de conta de email
        /// </summary>
        public enum TipoContaEmail : short
        {
            /// <summary>
            /// Seven account types, 1 to 7, with accented descriptions.
            /// </summary>
            [Description("Geral")]
            Geral = 1,
            [Description("Entidades")]
            Entidades = 2,
            [Description("Logística")]
            Logistica = 3,
            [Description("Comercial")]
            Comercial = 4,
            [Description("Fiscal")]
            Fiscal = 5,
            [Description("Financeiro")]
            Financeiro = 6,
            [Description("Serviços")]
            Servicos = 7
        }

        /// <summary>
        /// Tipos de entrega do pedido
        /// </summary>
        public enum SituacaoEntregaPedido : short
        {
            /// <summary>
            /// Three delivery states, 1 to 3.
            /// </summary>
            [Description("Em Separação")]
            EmSeparacao = 1,
            [Description("Aguardando Entrega")]
            AguardandoEntrega = 2,
            [Description("Entregue")]
            Entregue = 3
        }

        /// <summary>
        /// Tipos de impressão no relatório do detalhado por grupo
        /// </summary>
        public enum ImprimirItemPreVenda : short
        {
            /// <summary>
            /// Zero is NaoImprimir, so the default is "Não imprimir". NuncaImprimir is a separate
            /// value, 2.
            /// </summary>
            [Description("Não imprimir")]
            NaoImprimir = 0,
            [Description("Imprimir")]
            Imprimir = 1,
            [Description("Nunca Imprimir")]
            NuncaImprimir = 2,
        }

        /// <summary>
        /// Situações de Pre Venda
        /// </summary>
        public enum SituacaoPreVenda : short
        {
            /// <summary>
            /// PagamentoRealizado is shown as "Pago".
            /// </summary>
            [Description("Em edição")]
            EmEdicao = 1,
            [Description("Concluída")]
            Concluida = 2,
            [Description("Pago")]
            PagamentoRealizado = 3,
            [Description("Cancelada")]
            Cancelada = 4
        }

        /// <summary>
        /// Modelos de comunicação com impressora
        /// </summary>
        public enum TipoComunicacaoImpressora : short
        {
            /// <summary>
            /// Two values, 1 and 2, with no zero member.
            /// </summary>
            [Description("Mapeada")]
            Mapeada = 1,
            [Description("Comunicação direta")]
            ComunicacaoDireta = 2
        }

        /// <summary>
        /// Tipos de preço de venda
        /// </summary>
        public enum TipoPrecoVenda : short
        {
            /// <summary>
            /// No descriptions. The helper returns the full identifiers.
            /// </summary>
            PrecoVendaVarejo = 1,
            PrecoVendaAtacado = 2,
        }

        /// <summary>
        /// Situações de integração com a loja virtual
        /// </summary>
        public enum SituacaoLojaVirtual : short
        {
            /// <summary>
            /// Zero is NaoIntegrado, which is the default.
            /// </summary>
            [Description("Não integrado")]
            NaoIntegrado = 0,
            [Description("Inclusão Pendente")]
            PendenteInclusao = 1,
            [Description("Atualização Pendente")]
            PendenteAtualizacao = 2,
            [Description("Atualizado")]
            Atualizado = 3,
        }

        /// <summary>
        /// Tipos de promoções
        /// </summary>
        public enum TipoPromocao : short
        {
            /// <summary>
            /// Geral has no Description and shows as "Geral".
            /// </summary>
            Geral = 1,
            [Description("Loja Virtual")]
            LojaVirtual = 2,
            [Description("Cupom Desconto PDV")]
            CupomDescontoPdv = 3
        }


        /// <summary>
        /// Tipos de situações de ordem de produção
        /// </summary>
        public enum SituacaoOrdemProducao : short
        {
            /// <summary>
            /// The values 1 to 7 have no gaps and no zero member.
            /// </summary>
            [Description("Em Cadastramento")]
            EmCadastramento = 1,
            [Description("Em Produção")]
            EmProducao = 2,
            [Description("Bloqueada")]
            Bloqueada = 3,
            [Description("Cancelada")]
            Cancelada = 4,
            [Description("Aguardando finalização")]
            AguardandoFinalizacao = 5,
            [Description("Finalizada")]
            Finalizada = 6,
            [Description("Faturada")]
            Faturada = 7,
        }

        /// <summary>
        /// Tipos de situações de ordens de serviço
        /// </summary>
        public enum TipoSituacaoOrdemServico : short
        {
            /// <summary>
            /// This enum starts at 0 (Pendente), unlike SituacaoOrdemProducao, which starts at 1
            /// with EmCadastramento.
            /// </summary>
            [Description("Pendente")]
            Pendente = 0,
            [Description("Cancelada")]
            Cancelada = 1,
            [Description("Finalizada")]
            Finalizada = 2,
            [Description("Faturada")]
            Faturada = 3,
            [Description("Docs a Receber Gerados")]
            Docs_Rec_Gerados = 4,
            [Description("Serviços Faturado")]
            ServicosFaturado = 5
        }

        /// <summary>
        /// Situações do vale crédito
        /// </summary>
        public enum SituacaoValeCredito : short
        {
            /// <summary>
            /// Saldo_em_aberto is shown as "Saldo em aberto".
            /// </summary>
            [Description("Em edição")]
            EmEdicao = 1,
            [Description("Liberado")]
            Liberado = 2,
            [Description("Saldo em aberto")]
            Saldo_em_aberto = 3,
            [Description("Cancelado")]
            Cancelado = 4,
            [Description("Encerrado")]
            Encerrado = 5
        }

        /// <summary>
        /// Tipos de insumo para produção de produto
        /// </summary>
        public enum TipoInsumoProduto : short
        {
            /// <summary>
            /// Adicional has no Description and shows by name, while the other two use attribute
            /// text. Padrao = 0 is the default.
            /// </summary>
            [Description("Padrão")]
            Padrao = 0,
            Adicional = 1,
            [Description("Adicional com valor")]
            AdicionalComValor = 2,
        }

        /// <summary>
        /// Tipos de integração de pagamento
        /// </summary>
        public enum TipoIntegracaoPagamento : short
        {
            /// <summary>
            /// The values are 1 and 2, shown by name.
            /// </summary>
            TEF = 1,
            POS = 2
        }

        /// <summary>
        /// Tipos de mensagems da Informação complementar da nota
        /// </summary>
        public enum TipoMensagemInfoComplementarNota : short
        {
            /// <summary>
            /// The values are 1 and 2, shown by name.
            /// </summary>
            Nota = 1,
            Produto = 2
        }

        /// <summary>
        /// Tipos de manifestações do destinatário manifestos q não foram incluidos no sistema
        /// </summary>
        public enum SituacaoManifestoDestinatario : short
        {
            /// <summary>
            /// Desconhecida is the only member without a Description. SemManifestacao = 0 is the
            /// default.
            /// </summary>
            [Description("Sem Manifestação")]
            SemManifestacao = 0,
            [Description("Operação confirmada")]
            OperacaoConfirmada = 1,
            Desconhecida = 2,
            [Description("Operação não realizada")]
            OperacaoNaoRealizada = 3,
            [Description("Ciência")]
            Ciencia = 4
        }

        /// <summary>
        /// Vias de transporte DI
        /// </summary>
        public enum TipoViaTransporteDI : short
        {
            /// <summary>
            /// Fluvial, Lacustre, Postal, Courier and HandCarry have no Description and show by
            /// identifier, while the rest use accented text. The values run 1 to 12 without gaps.
            /// </summary>
            [Description("Marítima")]
            Maritima = 1,
            Fluvial = 2,
            Lacustre = 3,
            [Description("Aérea")]
            Aerea = 4,
            Postal = 5,
            [Description("Ferroviária")]
            Ferroviaria = 6,
            [Description("Rodoviária")]
            Rodoviaria = 7,
            [Description("Conduto / Rede Transmissão")]
            Conduto = 8,
            [Description("Meios Próprios")]
            MeiosProprios = 9,
            [Description("Entrada / Saída ficta")]
            EntradaSaidaFicta = 10,
            Courier = 11,
            HandCarry = 12
        }

        /// <summary>
        /// Tipos de intermédio da DI
        /// </summary>
        public enum TipoIntermedioDI : short
        {
            /// <summary>
            /// Three values, 1 to 3, with no zero member.
            /// </summary>
            [Description("Importação por conta própria")]
            ImportacaoPorContaPropria = 1,
            [Description("Importação por conta e ordem")]
            ImportacaoPorContaEOrdem = 2,
            [Description("Importação por encomenda")]
            ImportacaoPorEncomenda = 3
        }

        /// <summary>
        /// Tipos de conhecimentos de transporte
        /// </summary>
        public enum TipoConhecimentoTransporte : short
        {
            /// <summary>
            /// Normal = 0 is the default value.
            /// </summary>
            [Description("Normal")]
            Normal = 0,
            [Description("Complemento de valores")]
            ComplementoValores = 1,
            [Description("Anulação de valores")]
            AnulacaoValores = 2,
            [Description("Substituto")]
            Substituto = 3,
        }

        /// <summary>
        /// Tipos de frete Pedido de Venda
        /// </summary>
        public enum TipoFretePedidoVenda : short
        {
            /// <summary>
            /// This is a separate type from TipoFrete despite the same numbers and text, so its
            /// values never match TipoFrete values in the helper.
            /// </summary>
            [Description("CIF - Por conta do fornecedor")]
            CIF = 1,
            [Description("FOB - Por conta do comprador")]
            FOB = 2
        }

        /// <summary>
        /// Situações da ordem de compra
        /// </summary>
        public enum SituacaoOrdemCompra : short
        {
            /// <summary>
            /// EmCadastramento = 0, so the default value is a named state here. SituacaoPedidoVenda
            /// and SituacaoOrdemProducao start at 1 instead.
            /// </summary>
            [Description("Em Cadastramento")]
            EmCadastramento = 0,
            [Description("Emitida")]
            Emitida = 1,
            [Description("Liberada")]
            Liberada = 2,
            [Description("Bloqueada")]
            Bloqueada = 3,
            [Description("Cancelada")]
            Cancelada = 4,
            [Description("Concluída")]
            Concluida = 5,
        }

        /// <summary>
        /// Situações da nota fiscal destinada para a empresa emitente
        /// </summary>
        public enum SituacaoNFeDestinada : short
        {
            /// <summary>
            /// Three states, 1 to 3.
            /// </summary>
            [Description("Uso autorizado")]
            UsoAutorizado = 1,
            [Description("Uso denegado")]
            UsoDenegado = 2,
            [Description("NFe cancelada")]
            NFeCancelada = 3,
        }

        /// <summary>
        /// Tipos de operação da natureza de operação
        /// </summary>
        public enum TipoOperacaoNop : short
        {
            /// <summary>
            /// Entrada is 1 and Saida is 2, with no zero member.
            /// </summary>
            Entrada = 1,
            Saida = 2,
        }

        /// <summary>
        /// Three states, 1 to 3, with descriptions. Aberto is shown as "Em aberto".
        /// </summary>
        public enum SituacaoLoteComissao : short
        {
            [Description("Em aberto")]
            Aberto = 1,
            [Description("Pagamento concluído")]
            PagamentoConcluido = 2,
            [Description("Estornado")]
            Estornado = 3
        }
    }
}
