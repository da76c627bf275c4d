/*
 * Handles the customer side of a delivery sales order and the per-item discount dialog, plus
 * loading card operators and address data into the order form. Each JSON action receives a
 * PedidoCadastroModel, changes the order or customer through the shared repositorio, writes any
 * exception message into ListaErros and returns the same model serialized by JsonHelper. When an
 * order is saved with a customer, a new customer is registered first if needed
 * (CadastrarNovoCliente), then an order is created (CriarNovoPedido) or the customer on an
 * existing one is replaced (AlterarClientePedido), and finally delivery data is saved. Discount
 * editing is a two-step exchange: CarregarItemPedidoDesconto fills ItemDesconto for the dialog,
 * and AdicionarDescontoItemPedido writes the edited values back to the order item and its grade
 * row.
 */
using SyveVio.Dominio;
using SyveVio.Dominio.Entidade.Comercial;
using SyveVio.Dominio.Entidade.Pessoas;
using static SyveVio.Dominio.Entidades.Enumerados;
using SyveVio.Dominio.Entidades.Logistica;
using SyveVio.Dominio.Entidades.Pessoas;
using SyveVio.Dominio.Entidades.Sistema;
using SyveVio.Framework.Repositorio;
using DraraTro.Helpers;
using static DraraTro.Helpers.AutoCompleteHelper;
using DraraTro.Models;
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Web.Mvc;

namespace DraraTro.Controllers
{
    public partial class PedidoController : Controller
    {
        /// <summary>
        /// Rebuilds the credit and debit operator dropdowns from scratch; the lists are cleared
        /// first so repeated calls never duplicate entries.
        /// </summary>
        private void CarregarOperadorasCartao(PedidoCadastroModel pPedidoCadastroModel)
        {
            pPedidoCadastroModel.ListaOperadorasCartaoCredito.Clear();
            pPedidoCadastroModel.ListaOperadorasCartaoDebito.Clear();

            // Only active operators are listed; Tipo_Transacao 0 goes to the credit list and 1 to
            // the debit list.
            var listaOperadorasCartaoCredito = repositorio.Consulta<PDV_Operadora_Cartao>(x => x.Tipo_Transacao == 0 && x.Ativa == true);
            var listaOperadorasCartaoDebito = repositorio.Consulta<PDV_Operadora_Cartao>(x => x.Tipo_Transacao == 1 && x.Ativa == true);

            // One placeholder item with Id -1 heads both lists, so the form can tell "nothing
            // chosen" apart from a real operator id; the same instance is added to both lists.
            ColletionItem itemVazio = new ColletionItem();
            itemVazio.Id = -1;
            itemVazio.Descricao = "Escolha uma operadora";
            pPedidoCadastroModel.ListaOperadorasCartaoCredito.Add(itemVazio);
            pPedidoCadastroModel.ListaOperadorasCartaoDebito.Add(itemVazio);

            foreach (var operadoraCartaoCredito in listaOperadorasCartaoCredito)
            {
                ColletionItem itemCredito = new ColletionItem();
                itemCredito.Id = operadoraCartaoCredito.Id_Operadora_Cartao;
                itemCredito.Descricao = operadoraCartaoCredito.Nome;

                // If several operators are flagged Padrao, each overwrites the previous one and
                // the last in query order becomes the default; if none is flagged,
                // OperadoraPadraoCredito keeps whatever value it had.
                if (operadoraCartaoCredito.Padrao)
                {
                    pPedidoCadastroModel.OperadoraPadraoCredito = operadoraCartaoCredito.Id_Operadora_Cartao.ToString();
                }

                pPedidoCadastroModel.ListaOperadorasCartaoCredito.Add(itemCredito);
            }

            foreach (var operadoraCartaoDebito in listaOperadorasCartaoDebito)
            {
                ColletionItem itemDebito = new ColletionItem();
                itemDebito.Id = operadoraCartaoDebito.Id_Operadora_Cartao;
                itemDebito.Descricao = operadoraCartaoDebito.Nome;

                // Same rule as the credit loop: the last operator flagged Padrao wins, and with
                // none flagged OperadoraPadraoDebito is left untouched.
                if (operadoraCartaoDebito.Padrao)
                {
                    pPedidoCadastroModel.OperadoraPadraoDebito = operadoraCartaoDebito.Id_Operadora_Cartao.ToString();
                }

                pPedidoCadastroModel.ListaOperadorasCartaoDebito.Add(itemDebito);
            }

            // The first debit entry is always the placeholder added above, so IdOperadoraCartao
            // starts at -1, the "choose an operator" option.
            pPedidoCadastroModel.IdOperadoraCartao = pPedidoCadastroModel.ListaOperadorasCartaoDebito.FirstOrDefault().Id;
        }

        /// <summary>
        /// Saves the customer of the order: with IdPedido &gt; 0 the existing order's customer and
        /// address are updated; otherwise a new order is created, after registering the customer
        /// when Cliente.Id is not positive.
        /// </summary>
        [HttpPost]
        public JsonResult AtualizarClientePedido(PedidoCadastroModel pPedidoCadastroModel)
        {
            try
            {               
                    if (pPedidoCadastroModel.IdPedido > 0)
                    {

                        // CarregarConfiguracoes runs before localEntregaAutomaticoDelivery is
                        // read, so the check below sees the configured value; a value of zero or
                        // less leaves TipoEntregaAutomatica as sent.
                        CarregarConfiguracoes();

                        if(localEntregaAutomaticoDelivery > 0)
                        {
                            pPedidoCadastroModel.TipoEntregaAutomatica = localEntregaAutomaticoDelivery;
                        }



                        // The customer is written before SalvarDadosEntrega so the delivery data
                        // is saved against the order that already has the new customer.
                        AlterarClientePedido(pPedidoCadastroModel);
                        SalvarDadosEntrega(pPedidoCadastroModel);
                    }
                    else
                    {
                        if (pPedidoCadastroModel.Cliente != null)
                        {
                            // A positive Cliente.Id means a customer picked from the autocomplete;
                            // zero or negative means a name typed for a customer that does not
                            // exist yet.
                            if (pPedidoCadastroModel.Cliente.Id > 0)
                            {
                                CriarNovoPedido(pPedidoCadastroModel);
                                SalvarDadosEntrega(pPedidoCadastroModel);
                            }
                            else
                            {
                                // CadastrarNovoCliente returns null only when the typed name is
                                // empty, which is turned into the "enter the customer name" error
                                // below.
                                var clienteCadastrado = CadastrarNovoCliente(pPedidoCadastroModel);

                                if (clienteCadastrado != null)
                                {
                                    pPedidoCadastroModel.Cliente.Id = clienteCadastrado.Id_Entidade;
                                    pPedidoCadastroModel.Cliente.Nome = clienteCadastrado.Nome;

                                    // The model's city is replaced by the city actually stored on
                                    // the new customer, which may be the working branch's city
                                    // when none was chosen.
                                    CidadeAutoCompleteItem cidade = new CidadeAutoCompleteItem();

                                    if (clienteCadastrado != null)
                                    {
                                        var local = clienteCadastrado.Cidade;
                                        cidade.Id = local.Id_Cidade;
                                        cidade.Nome = local.Nome;
                                    }

                                    pPedidoCadastroModel.Cidade = cidade;
                                    CriarNovoPedido(pPedidoCadastroModel);
                                    SalvarDadosEntrega(pPedidoCadastroModel);
                                }
                                else
                                {
                                    throw new Exception("Informe o nome do cliente!");
                                }
                            }
                        }
                        else
                        {
                            throw new Exception("Selecione o cliente para este pedido!");
                        }
                    }
                

            }
            catch (Exception e)
            {
                pPedidoCadastroModel.ListaErros.Clear();
                pPedidoCadastroModel.ListaErros.Add(e.Message);
            }

            return Json(JsonHelper.ConverterParaJson(pPedidoCadastroModel));
        }

        /// <summary>
        /// First step of the discount dialog: loads the chosen order line into ItemDesconto for
        /// editing.
        /// </summary>
        [HttpPost]
        public JsonResult CarregarItemPedidoDesconto(PedidoCadastroModel pPedidoCadastroModel, int idItem, int sequenciaItem)
        {
            try
            {
                pPedidoCadastroModel.ItemDesconto = CarregarItemDesconto(pPedidoCadastroModel, idItem, sequenciaItem);

                // A null result means no line of this order matched the product id and sequence,
                // so it is reported as an error instead of returning an empty item.
                if (pPedidoCadastroModel.ItemDesconto == null)
                {
                    throw new Exception("Não foi possível carregar o item");
                }
            }
            catch (Exception e)
            {
                // Here the message is appended, so errors already in ListaErros are kept.
                pPedidoCadastroModel.ListaErros.Add(e.Message);
            }

            return Json(JsonHelper.ConverterParaJson(pPedidoCadastroModel));
        }

        /// <summary>
        /// Finds the order line by order id, product id and Sequencia_Item, because the same
        /// product can appear on several lines and only the sequence tells them apart; returns null
        /// when none matches.
        /// </summary>
        private ItemDescontoPedido CarregarItemDesconto(PedidoCadastroModel pPedidoCadastroModel, int idItemPedido, int sequenciaItem)
        {
            ItemDescontoPedido itemDesconto = null;

            var itemPedido = repositorio.Consulta<COM_Item_Pedido_Venda>(x => x.Pedido_Venda.Id_Pedido_Venda == pPedidoCadastroModel.IdPedido && x.Produto.Id_Produto == idItemPedido && x.Sequencia_Item == sequenciaItem).FirstOrDefault();
            
            if(itemPedido != null)
            {
                
                repositorio.Atualizar<COM_Item_Pedido_Venda>(itemPedido);

                itemDesconto = new ItemDescontoPedido();

                // IdItemPedido holds the product id parsed from IdProduto, which is what
                // AdicionarDescontoItemPedido later uses to find the product and the line.
                itemDesconto.IdItemPedido = int.Parse(itemPedido.IdProduto);
                itemDesconto.NomeItem = string.Format("{0} {1}", itemPedido.Produto.Nome, itemPedido.Produto.Nome);
                itemDesconto.ValorUnitarioBruto = itemPedido.Valor_Unitario;
                // The net unit price is the discounted price when one has been set (greater than
                // zero); otherwise the taxable net unit value is used.
                itemDesconto.ValorUnitarioLiquido = itemPedido.Valor_Unitario_Com_Desconto > 0 ? itemPedido.Valor_Unitario_Com_Desconto : itemPedido.Valor_Unitario_Liquido_Tributavel;
                itemDesconto.Quantidade = itemPedido.QuantidadeItem;
                itemDesconto.Total = itemDesconto.ValorUnitarioLiquido * itemPedido.QuantidadeItem;
                // Discount is shown as a percentage of the gross price: gross 10.00 and net 8.00
                // give (10 - 8) / 10 * 100 = 20. A zero gross price yields 0 to avoid dividing by
                // zero.
                itemDesconto.Desconto = itemDesconto.ValorUnitarioBruto > 0 ? ((itemDesconto.ValorUnitarioBruto - itemDesconto.ValorUnitarioLiquido) / itemDesconto.ValorUnitarioBruto) * 100 : 0;
            }

            return itemDesconto;
        }

        /// <summary>
        /// Second step of the discount dialog: applies the edited ItemDesconto to the order line,
        /// then reloads the grid.
        /// </summary>
        [HttpPost]
        public JsonResult AdicionarDescontoItemPedido(PedidoCadastroModel pPedidoCadastroModel, int sequenciaItemPedido)
        {
            try
            {
                AdicionarDescontoItemPedido(pPedidoCadastroModel, pPedidoCadastroModel.ItemDesconto, sequenciaItemPedido);

                // ItemDesconto is reset only on success, so after a validation error the dialog
                // keeps the values the user typed.
                pPedidoCadastroModel.ItemDesconto = new ItemDescontoPedido();
            }
            catch(Exception e)
            {
                pPedidoCadastroModel.ListaErros.Add(e.Message);
            }

            // The grid is listed even after an error, so the response always carries the order
            // lines as they are stored.
            ListarGradePedido(pPedidoCadastroModel);

            return Json(JsonHelper.ConverterParaJson(pPedidoCadastroModel));
        }

        /// <summary>
        /// Applies a discount either as a percentage or as a new net unit price, chosen by
        /// DescontoPercentual, and updates both the order item and its matching grade row; invalid
        /// input throws before anything is saved.
        /// </summary>
        private void AdicionarDescontoItemPedido(PedidoCadastroModel pPedidoCadastroModel, ItemDescontoPedido itemDesconto, int sequencia)
        {
            var produto = repositorio.Retorna<LGT_Produto>(itemDesconto.IdItemPedido);

            COM_Pedido_Venda pedido = repositorio.Retorna<COM_Pedido_Venda>(pPedidoCadastroModel.IdPedido);

            // The line is looked up with the same product id and sequence that
            // CarregarItemDesconto used, so the discount lands on the line that was shown in the
            // dialog.
            var itemPedido = repositorio.Consulta<COM_Item_Pedido_Venda>(x => x.Pedido_Venda == pedido && x.Produto.Id_Produto == itemDesconto.IdItemPedido && x.Sequencia_Item == sequencia).FirstOrDefault();

            if(itemPedido == null)
            {
                throw new Exception("Não foi possível recuperar o item da comanda");
            }

            // itemDesconto is the model's ItemDesconto passed by the action, so values read
            // through pPedidoCadastroModel.ItemDesconto below are the same object.
            if (itemDesconto.DescontoPercentual)
            {
                // A percentage of zero or less, or above 99, is rejected, so a percentage discount
                // can never make the item free.
                if(itemDesconto.Desconto <= 0 || itemDesconto.Desconto > 99)
                {
                    throw new Exception("O percentual de desconto deve estar entre 1 e 99%");
                }

                itemPedido.Percentual_Desconto = pPedidoCadastroModel.ItemDesconto.Desconto;

                // New unit price is the gross price less the percentage: unit 50.00 with 10
                // percent gives 50 - 50 * 0.10 = 45.00.
                itemPedido.Valor_Unitario_Com_Desconto =  itemPedido.Valor_Unitario - ( itemPedido.Valor_Unitario * (itemDesconto.Desconto / 100));

                repositorio.Salva(itemPedido);

                if (pedido != null)
                {
                    var itemGrade = repositorio.Consulta<COM_Grade_Pedido_Venda>(x => x.Pedido_Venda == pedido && x.ProdutoVariacao.Produto.Id_Produto == itemDesconto.IdItemPedido && x.Sequencia_Item == itemPedido.Sequencia_Item).FirstOrDefault();

                    // Total discount uses the gross and net unit values sent in ItemDesconto times
                    // the quantity, while the net total below is recomputed from the stored unit
                    // price and the percentage.
                    itemGrade.Valor_Total_Descontos = (pPedidoCadastroModel.ItemDesconto.ValorUnitarioBruto - pPedidoCadastroModel.ItemDesconto.ValorUnitarioLiquido) * itemPedido.QuantidadeItem;
                    itemGrade.Valor_Total_Liquido   = (itemPedido.Valor_Unitario - ( itemPedido.Valor_Unitario * (itemDesconto.Desconto / 100))) * itemPedido.QuantidadeItem;
                    
                    repositorio.Salva<COM_Grade_Pedido_Venda>(itemGrade);
                }
            }
            else
            {
                // In value mode the net unit price must lie between zero and the stored gross unit
                // price; zero is accepted, which makes the line free.
                if(itemDesconto.ValorUnitarioLiquido > itemPedido.Valor_Unitario)
                {
                    throw new Exception("O valor de desconto deve ser menor ou igual ao valor unitário bruto");
                }

                if (itemDesconto.ValorUnitarioLiquido < 0)
                {
                    throw new Exception("O valor unitário com desconto não pode ser negativo");
                }

                // Percentual_Desconto keeps the percentage sent from the dialog as it is; only the
                // net unit price is taken from the value the user typed.
                itemPedido.Percentual_Desconto        = pPedidoCadastroModel.ItemDesconto.Desconto;
                itemPedido.Valor_Unitario_Com_Desconto = itemDesconto.ValorUnitarioLiquido;
                
                repositorio.Salva(itemPedido);

                if (pedido != null)
                {
                    var itemGrade = repositorio.Consulta<COM_Grade_Pedido_Venda>(x => x.Pedido_Venda == pedido && x.ProdutoVariacao.Produto.Id_Produto == itemDesconto.IdItemPedido && x.Sequencia_Item == itemPedido.Sequencia_Item).FirstOrDefault();

                    // Grade totals follow the typed net price: gross 20.00, net 15.00 and quantity
                    // 2 give discounts (20 - 15) * 2 = 10.00 and net total 15 * 2 = 30.00.
                    itemGrade.Valor_Total_Descontos = (pPedidoCadastroModel.ItemDesconto.ValorUnitarioBruto - pPedidoCadastroModel.ItemDesconto.ValorUnitarioLiquido) * itemPedido.QuantidadeItem;
                    itemGrade.Valor_Total_Liquido   = itemDesconto.ValorUnitarioLiquido * itemPedido.QuantidadeItem;

                    repositorio.Salva<COM_Grade_Pedido_Venda>(itemGrade);
                }
            }

            repositorio.Salva(itemPedido);
        }


        /// <summary>
        /// Registers a customer typed in the order form as an active individual (PessoaFisica)
        /// flagged as client; returns null without touching the database when the name is empty.
        /// </summary>
        public PES_Entidade CadastrarNovoCliente(PedidoCadastroModel pPedidoCadastroModel)
        {
            if (!String.IsNullOrEmpty(pPedidoCadastroModel.Cliente.Nome))
            {
                try
                {
                    PES_Entidade entidade = new PES_Entidade();
                    SIS_Usuario usuario = repositorio.Retorna<SIS_Usuario>(usuarioLogado.Id_Usuario);                    

                    entidade.Nome = pPedidoCadastroModel.Cliente.Nome;
                    // Fields missing from the form are stored as empty strings rather than null;
                    // the typed phone number goes to Fone1_Numero with an empty area code.
                    entidade.Fone1_Ddd = "";
                    entidade.Fone1_Numero = !string.IsNullOrEmpty(pPedidoCadastroModel.Cliente.Telefone)?
                        pPedidoCadastroModel.Cliente.Telefone:"";
                    entidade.Ativo = true;
                    entidade.Tipo_Entidade = TipoEntidade.PessoaFisica;
                    entidade.Id_Usuario_Alteracao = usuarioLogado.Id_Usuario;
                    entidade.Data_Hora_Cadastro = DateTime.Now;
                    entidade.Logradouro = pPedidoCadastroModel.Logradouro!=null? pPedidoCadastroModel.Logradouro:"";
                    entidade.Bairro = pPedidoCadastroModel.Bairro != null ? pPedidoCadastroModel.Bairro : "";
                    entidade.Complemento = pPedidoCadastroModel.Complemento != null ? pPedidoCadastroModel.Complemento : "";
                    entidade.Cep = pPedidoCadastroModel.Cep != null ? pPedidoCadastroModel.Cep : "";
                    entidade.Site = "";
                    entidade.Observacao = "";
                    entidade.Numero_Endereco = pPedidoCadastroModel.Numero != null ? pPedidoCadastroModel.Numero : "";
                    entidade.Id_Potencial = 1;
                    entidade.Usuario_Cadastro = usuarioLogado;

                    // The chosen city is used when it can be loaded; otherwise the customer falls
                    // back to the city of the logged user's working branch.
                    if (pPedidoCadastroModel.Cidade != null)
                    {
                        entidade.Cidade = repositorio.Retorna<PES_Cidade>(pPedidoCadastroModel.Cidade.Id);
                    }

                    if (entidade.Cidade == null)
                    {
                        entidade.Cidade = repositorio.Retorna<PES_Cidade>(usuarioLogado.Filial_Trabalho.Cidade.Id_Cidade);
                    }

                    entidade.Flag_Cliente = true;
                    entidade.Flag_Contador = false;
                    entidade.Num_Insc_Crc = "";
                    entidade.Email_Principal = "";
                    entidade.Celular_Ddd = pPedidoCadastroModel.DddCelular != null ? pPedidoCadastroModel.DddCelular : "";
                    entidade.Celular_Numero = pPedidoCadastroModel.NumeroCelular != null ? pPedidoCadastroModel.NumeroCelular : "";
                    entidade.Fone_Comercial_Ddd = pPedidoCadastroModel.DddTelefone != null ? pPedidoCadastroModel.DddTelefone : "";
                    entidade.Fone_Comercial_Numero = pPedidoCadastroModel.NumeroTelefone != null ? pPedidoCadastroModel.NumeroTelefone : "";
                    entidade.Apelido = "";

                    // The entity is saved first because the individual record below takes its
                    // Id_Entidade from it.
                    repositorio.Salva<PES_Entidade>(entidade);

               

                    // The individual record is created with empty documents and fixed defaults
                    // (male, no birth date) since the order form does not collect them.
                    PES_Pessoa_Fisica pessoaFisica = new PES_Pessoa_Fisica();
                    pessoaFisica.Id_Entidade = entidade.Id_Entidade;
                    pessoaFisica.Rg = "";
                    pessoaFisica.Cpf = "";
                    pessoaFisica.Ie = "";
                    pessoaFisica.IndicadorIE = 0;
                    pessoaFisica.Sexo = (short)Sexo.Masculino;
                    pessoaFisica.Data_Nascimento = null;

                    repositorio.Salva<PES_Pessoa_Fisica>(pessoaFisica);

                    // Links the new customer to the working branch of the user loaded from the
                    // repository, tying the customer to that branch.
                    SyveVio.Dominio.Entidade.Pessoas.PES_Entidade_Filial entidadeFilial = new SyveVio.Dominio.Entidade.Pessoas.PES_Entidade_Filial();

                    entidadeFilial.Entidade = entidade;
                    entidadeFilial.Filial = usuario.Filial_Trabalho;                         

                    repositorio.Salva(entidadeFilial);


                    return entidade;

                }
                catch (Exception)
                {
                    throw;
                }

            }

            return null;
        }

        /// <summary>
        /// Creates an order from the customer info modal: an existing customer (positive Id) gets
        /// an order and its delivery data saved, and a typed name is first registered as a customer
        /// and then used for a new order.
        /// </summary>
        [HttpPost]
        public JsonResult CriarNovoPedidoModalInfoCliente(PedidoCadastroModel pPedidoCadastroModel)
        {
            try
            {

                PES_Entidade cadastradoCliente = null;
                

               
                    // With a null Cliente nothing is created and no error is added, so the model
                    // returns unchanged.
                    if (pPedidoCadastroModel.Cliente != null)
                    {
                        if (pPedidoCadastroModel.Cliente.Id > 0)
                        {
                            CriarNovoPedido(pPedidoCadastroModel);
                            SalvarDadosEntrega(pPedidoCadastroModel);
                        }
                        else
                        {
                            cadastradoCliente = CadastrarNovoCliente(pPedidoCadastroModel);


                            if (cadastradoCliente != null)
                            {

                                pPedidoCadastroModel.Cliente.Id = cadastradoCliente.Id_Entidade;
                                pPedidoCadastroModel.Cliente.Nome = cadastradoCliente.Nome;

                                // In this branch only the order is created; SalvarDadosEntrega is
                                // not called here.
                                CriarNovoPedido(pPedidoCadastroModel);
                            }
                            else
                            {
                                throw new Exception("Informe o nome do cliente!");
                            }
                        }
                    }
                

            }
            catch (Exception e)
            {
                pPedidoCadastroModel.ListaErros.Clear();
                pPedidoCadastroModel.ListaErros.Add(e.Message);
            }

            return Json(JsonHelper.ConverterParaJson(pPedidoCadastroModel));
        }

        /// <summary>
        /// Creates a delivery order in "being registered" status for the model's customer, dated
        /// today, and writes its id and NSU back into the model.
        /// </summary>
        private void CriarNovoPedido(PedidoCadastroModel pPedidoCadastroModel)
        {
            COM_Pedido_Venda pedido = new COM_Pedido_Venda();

            PES_Entidade cliente = repositorio.Retorna<PES_Entidade>(pPedidoCadastroModel.Cliente.Id);

            try
            {
                pedido.Entidade_Cliente = cliente;

                // Individuals are marked as final consumers; any other entity type is not.
                if(cliente.Tipo_Entidade == TipoEntidade.PessoaFisica)
                {
                    pedido.Cliente_Consumidor_Final = true;
                }
                else
                {
                    pedido.Cliente_Consumidor_Final = false;
                }

                pedido.Filial_Venda = repositorio.Retorna<PES_Filial>(usuarioLogado.Filial_Trabalho.Id_Filial);
                // The NSU is numbered per branch, from the orders already stored for the working
                // branch.
                pedido.Nsu = GerarNsuPedidoVenda(usuarioLogado.Filial_Trabalho);
                pedido.Data_Previsao_Faturamento = DateTime.Today;
                pedido.Data_Previsao_Entrega_Final = DateTime.Today;
                pedido.Data_Previsao_Entrega_Inicial = DateTime.Today;
                pedido.Data_Hora_Geracao = DateTime.Now;
                pedido.Observacao = string.Empty;
                pedido.Situacao = (short)SituacaoPedidoVenda.EmCadastramento;
                pedido.Usuario_Geracao = usuarioLogado;
                pedido.Origem_Pedido_Venda = OrigemPedidoVenda.Delivery;
                pedido.Situacao_Entrega = SituacaoEntregaPedido.EmSeparacao;
                pedido.Operacao = (short)OperacaoPedidoVenda.PedidoVenda;
                // Only the customer's name is copied into the quote fields; the other quote
                // contact and address fields start empty.
                pedido.Nome_Cliente_Orcamento = cliente.Nome.ToString();
                pedido.Nome_Contato_Cliente_Orcamento = string.Empty;
                pedido.Codigo_Pedido_Cliente = string.Empty;
                pedido.Cpf_Cliente_Orcamento = string.Empty;
                pedido.Cnpj_Cliente_Orcamento = string.Empty;
                pedido.Ie_Cliente_Orcamento = string.Empty;
                pedido.Logradouro_Cliente_Orcamento = string.Empty;
                pedido.Numero_Endereco_Cliente_Orcamento = string.Empty;
                pedido.Bairro_Cliente_Orcamento = string.Empty;
                pedido.Complemento_Cliente_Orcamento = string.Empty;
                pedido.Cep_Cliente_Orcamento = string.Empty;
                pedido.Fone_Ddd_Cliente_Orcamento = string.Empty;
                pedido.Fone_Numero_Cliente_Orcamento = string.Empty;
                pedido.Celular_Ddd_Cliente_Orcamento = string.Empty;
                pedido.Celular_Numero_Cliente_Orcamento = string.Empty;
                pedido.Email_Cliente_Orcamento = string.Empty;
                pedido.Hash_Md5 = string.Empty;
                pedido.Situacao_Impressao = false;
                pedido.Tipo_Frete = 0;
                pedido.Valor_Frete = 0;

                repositorio.Salva(pedido);

                // The new id is kept both in IdPedidoVendaNovo and in the model, which is what the
                // following SalvarDadosEntrega call and the page use.
                IdPedidoVendaNovo = pedido.Id_Pedido_Venda;

                pPedidoCadastroModel.IdPedido = pedido.Id_Pedido_Venda;
                pPedidoCadastroModel.nsu = pedido.Nsu.ToString();
            }
            catch(Exception e)
            {
                pPedidoCadastroModel.ListaErros.Clear();
                pPedidoCadastroModel.ListaErros.Add(e.Message);
            }
        }

        /// <summary>
        /// Returns the next NSU for a branch as the largest stored Nsu plus one: with stored NSUs 3
        /// and 7 the result is 8, and a branch with no orders gets 1.
        /// </summary>
        public static int GerarNsuPedidoVenda(PES_Filial filial)
        {
            var pedidosFilial = SyveVio.Framework.Repositorio.RepositorioFactory<SyveVio.Dominio.IEntidade>.CriarRepositorio().Consulta<COM_Pedido_Venda>(x => x.Filial_Venda == filial);

            int nsu = 0;

            if (pedidosFilial.Count() > 0)
            {
                nsu = pedidosFilial.Max(x => x.Nsu);
            }

            nsu++;

            return nsu;
        }

        /// <summary>
        /// Resets the customer to an empty autocomplete item and copies PedidoCodigo into the
        /// search field.
        /// </summary>
        private void RecarregarPedido(PedidoCadastroModel pPedidoCadastroModel)
        {
            pPedidoCadastroModel.Cliente = new ClienteAutoCompleteItem();

            pPedidoCadastroModel.PedidoCodigoBusca = pPedidoCadastroModel.PedidoCodigo;

            var cliente = new ClienteAutoCompleteItem
            {
                Id = pPedidoCadastroModel.Cliente.Id,
                Nome = pPedidoCadastroModel.Cliente.Nome
            };
            
        }

        /// <summary>
        /// Replaces the customer of an existing order: validates the order and customer, saves the
        /// form's address and phones onto the customer, links it to the order and echoes the stored
        /// address back to the model.
        /// </summary>
        private void AlterarClientePedido(PedidoCadastroModel pPedidoCadastroModel)
        {
            COM_Pedido_Venda pedido = repositorio.Retorna<COM_Pedido_Venda>(pPedidoCadastroModel.IdPedido);

            if (pedido == null)
            {
                throw new Exception("Não foi possível carregar o pedido");
            }

            // A missing customer or a non-positive id is rejected before any lookup.
            if (pPedidoCadastroModel.Cliente == null || pPedidoCadastroModel.Cliente.Id <= 0)
            {
                throw new Exception("Cliente não informado");
            }

            PES_Entidade cliente = repositorio.Retorna<PES_Entidade>(pPedidoCadastroModel.Cliente.Id);

            if (cliente == null)
            {
                throw new Exception("Não foi possível carregar o cliente selecionado");
            }

            // City follows the same rule as when registering: the chosen city, or else the working
            // branch's city when the customer ends up without one.
            if (pPedidoCadastroModel.Cidade != null)
            {
                cliente.Cidade = repositorio.Retorna<PES_Cidade>(pPedidoCadastroModel.Cidade.Id);
            }

            if (cliente.Cidade == null)
            {
                cliente.Cidade = repositorio.Retorna<PES_Cidade>(usuarioLogado.Filial_Trabalho.Cidade.Id_Cidade);
            }

            // Address fields sent as null are stored as empty strings, while the phone and mobile
            // fields are copied exactly as received.
            cliente.Logradouro = pPedidoCadastroModel.Logradouro != null ? pPedidoCadastroModel.Logradouro : "";
            cliente.Numero_Endereco = pPedidoCadastroModel.Numero != null ? pPedidoCadastroModel.Numero : "";
            cliente.Bairro = pPedidoCadastroModel.Bairro != null ? pPedidoCadastroModel.Bairro : "";
            cliente.Complemento = pPedidoCadastroModel.Complemento != null ? pPedidoCadastroModel.Complemento: "";
            cliente.Cep = pPedidoCadastroModel.Cep != null ? pPedidoCadastroModel.Cep : "";
            cliente.Fone1_Ddd = pPedidoCadastroModel.DddTelefone;
            cliente.Fone1_Numero = pPedidoCadastroModel.NumeroTelefone;
            cliente.Celular_Ddd = pPedidoCadastroModel.DddCelular;
            cliente.Celular_Numero = pPedidoCadastroModel.NumeroCelular;
            cliente.Flag_Cliente = true;
            
            repositorio.Salva<PES_Entidade>(cliente);


            pedido.Entidade_Cliente = cliente;

            repositorio.Salva<COM_Pedido_Venda>(pedido);

            pPedidoCadastroModel.Cliente.Id = cliente.Id_Entidade;
            pPedidoCadastroModel.Cliente.Nome = cliente.Nome;

            // Cliente is replaced with a fresh item carrying only the stored id and name.
            pPedidoCadastroModel.Cliente = new ClienteAutoCompleteItem
            {
                Id = cliente.Id_Entidade,
                Nome = cliente.Nome
            };

            // The model's address is refilled from the customer just saved, so the response shows
            // what was stored.
            PreencherEndereco(cliente, pPedidoCadastroModel);
        }

        /// <summary>
        /// Fills the delivery address fields from a selected customer; an idCliente of zero or less
        /// leaves the model unchanged.
        /// </summary>
        [HttpPost]
        public JsonResult CarregarDadosClienteEnderecoEntrega(PedidoCadastroModel pPedidoCadastroModel, int idCliente)
        {
            try
            {
                if (idCliente > 0)
                {

                    PES_Entidade cliente = repositorio.Retorna<PES_Entidade>(idCliente);

                    PreencherEndereco(cliente, pPedidoCadastroModel);

                }
            }
            catch (Exception e)
            {
                pPedidoCadastroModel.ListaErros.Clear();
                pPedidoCadastroModel.ListaErros.Add(e.Message);
            }

            return Json(JsonHelper.ConverterParaJson(pPedidoCadastroModel));
        }

        /// <summary>
        /// Copies the customer's address and phones into the model.
        /// </summary>
        private void PreencherEndereco(PES_Entidade cliente, PedidoCadastroModel pPedidoCadastroModel)
        {
            CidadeAutoCompleteItem cidade = new CidadeAutoCompleteItem();


            // The model's city is replaced only when the customer has a city; otherwise the city
            // already on the model stays.
            if (cliente.Cidade != null)
            {
                cidade.Id = cliente.Cidade.Id_Cidade;
                cidade.Nome = cliente.Cidade.Nome;

                pPedidoCadastroModel.Cidade = cidade;
            }

            pPedidoCadastroModel.Logradouro = cliente.Logradouro;
            pPedidoCadastroModel.Numero = cliente.Numero_Endereco;
            // A null Complemento becomes an empty string; the other fields are copied as stored.
            pPedidoCadastroModel.Complemento = cliente.Complemento != null ? cliente.Complemento: "";
            pPedidoCadastroModel.Bairro = cliente.Bairro;
            pPedidoCadastroModel.Cep = cliente.Cep;
            pPedidoCadastroModel.DddTelefone = cliente.Fone1_Ddd;
            pPedidoCadastroModel.NumeroTelefone = cliente.Fone1_Numero;
            pPedidoCadastroModel.DddCelular = cliente.Celular_Ddd;
            pPedidoCadastroModel.NumeroCelular = cliente.Celular_Numero;

        }

        /// <summary>
        /// Loads the parent hierarchies into the model; an error is appended to ListaErros and the
        /// model is still returned.
        /// </summary>
        [HttpPost]
        public JsonResult CarregarHierarquiasPai(PedidoCadastroModel pPedidoCadastroModel)
        {
            try
            {
                ListarHierarquiasPai(pPedidoCadastroModel);

            }
            catch (Exception e)
            {
                pPedidoCadastroModel.ListaErros.Add(e.Message);
            }

            return Json(JsonHelper.ConverterParaJson(pPedidoCadastroModel));
        }
    }
}
