/*
 * Signs sellers in and loads their permissions, keeps the product-hierarchy navigation trail of a
 * comanda (a pre-sale order), and rebuilds its item lines and totals. The JSON endpoints take the
 * ComandaModel posted by the client, change it in place and send it back through
 * JsonHelper.ConverterParaJson; they catch exceptions and report the message in ListaErros instead
 * of failing the request. A seller who passes the credential check is cached in Session under
 * "Vendedor" plus the user id, which VendedorAutenticado later reads back. ListarHierarquiasPai
 * resets the trail in ListaItensNavegacao, AdicionarItemSelecionadoNavegacao appends to it and
 * RemoverItensNavegacao cuts it back. ListarItensComanda also writes the branch service fee back
 * to the stored COM_Pre_Venda.
 */
using SyveVio.Dominio.Entidade.Pessoas;
using SyveVio.Dominio.Entidades.Comercial;
using SyveVio.Dominio.Entidades.Logistica;
using SyveVio.Dominio.Entidades.Pessoas;
using SyveVio.Dominio.Entidades.Sistema;
using SyveVio.Framework.Criptografia;
using SyveVio.Framework.Repositorio;
using SyveVio.Relatorio;
using DraraTro.Helpers;
using DraraTro.Models;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace DraraTro.Controllers
{
    public partial class ComandaController : Controller
    {
        #region Métodos
        /// <summary>
        /// Sets the client of the stored comanda to the client chosen in the model. The checks run
        /// in order (comanda loaded, client id positive, client loaded), and nothing is saved
        /// unless all three pass.
        /// </summary>
        private void AlterarClienteComanda(ComandaModel pComandaModel)
        {
            COM_Pre_Venda pv = repositorio.Retorna<COM_Pre_Venda>(pComandaModel.ComandaId);
            if (pv == null)
            {
                throw new Exception("Não foi possível carregar a comanda");
            }
            if (pComandaModel.Cliente == null || pComandaModel.Cliente.Id <= 0)
            {
                throw new Exception("Cliente não informado");
            }
            PES_Entidade cliente = repositorio.Retorna<PES_Entidade>(pComandaModel.Cliente.Id);
            if (cliente == null)
            {
                throw new Exception("Não foi possível carregar o cliente selecionado");
            }
            pv.Entidade_Cliente = cliente;
            repositorio.Salva(pv);
        }

        /// <summary>
        /// Works in two modes. When CancelarComanda is set, the credentials go into
        /// VendedorCancelamento and the acting Vendedor is left as it was. Otherwise they replace
        /// Vendedor, and the seller's name is copied to ComandaVendedor.
        /// </summary>
        [HttpPost]
        public JsonResult AutenticarVendedor(ComandaModel pComandaModel)
        {
            try
            {
                if (string.IsNullOrEmpty(pComandaModel.Vendedor.Login) || string.IsNullOrEmpty(pComandaModel.Vendedor.Senha))
                {
                    throw new Exception("Informe todas as credenciais");
                }
                // CancelarComanda ends false only when the credentials match and the user holds
                // cancel permission. It stays true on wrong credentials, because the exception
                // comes before the reset, and on missing permission, because it is set back before
                // the throw.
                if (pComandaModel.CancelarComanda)
                {
                    pComandaModel.VendedorCancelamento = ValidarCredenciaisVendedor(pComandaModel.Vendedor.Login, pComandaModel.Vendedor.Senha);
                    pComandaModel.CancelarComanda = false;
                    if (!pComandaModel.VendedorCancelamento.Permissao.PodeCancelar)
                    {
                        pComandaModel.CancelarComanda = true;
                        throw new Exception("O usuário informado não pode cancelar comandas");
                    }
                }
                else
                {
                    pComandaModel.Vendedor = ValidarCredenciaisVendedor(pComandaModel.Vendedor.Login, pComandaModel.Vendedor.Senha);
                    pComandaModel.ComandaVendedor = pComandaModel.Vendedor.Nome;
                }

            }
            catch (Exception ex)
            {
                // Any failure, including a Vendedor sent as null, leaves exactly one error message
                // and blanks both seller objects, so no partly validated identity goes back to the
                // client.
                pComandaModel.ListaErros.Clear();
                pComandaModel.ListaErros.Add(ex.Message);
                pComandaModel.Vendedor = new UsuarioVendedor();
                pComandaModel.VendedorCancelamento = new UsuarioVendedor();
            }

            return Json(JsonHelper.ConverterParaJson(pComandaModel));
        }

        /// <summary>
        /// Finds the SIS_Usuario whose Login and Senha both match exactly, copies its ids, branch
        /// and name into a UsuarioVendedor, and fills its permissions. It throws when no row
        /// matches.
        /// </summary>
        private UsuarioVendedor ValidarCredenciaisVendedor(string login, string senha)
        {
            // Unless loginInicial is set, the typed password is replaced by its MD5 hash from
            // CriptografiaHelper before the lookup, so Senha is compared with the hashed text.
            if (!loginInicial)
            {
                senha = CriptografiaHelper.GeraHashMD5(senha);
            }
            SIS_Usuario vendedor = repositorio.Consulta<SIS_Usuario>(x => x.Login.Equals(login) && x.Senha.Equals(senha)).FirstOrDefault();

            if (vendedor == null)
            {
                throw new Exception("Usuário ou senha do vendedor informado estão incorretos");
            }

            UsuarioVendedor usuario = new UsuarioVendedor
            {
                Id = vendedor.Id_Usuario,
                IdPerfilUsuario = vendedor.Id_Perfil_Usuario,
                IdFilial = vendedor.Filial_Trabalho.Id_Filial,
                Login = vendedor.Login,
                Nome = vendedor.Nome
            };
            CarregarPermissoesAcessoEdicaoComanda(usuario);
            // Caching under a key built from the user id lets VendedorAutenticado later return
            // this same object, permissions included, without checking the password again.
            Session["Vendedor" + usuario.Id] = usuario;
            return usuario;
        }

        /// <summary>
        /// The seller with that id as this session signed them in, with the branch and permissions
        /// read then; a seller with no permissions when this session signed in no such seller.
        /// </summary>
        private UsuarioVendedor VendedorAutenticado(UsuarioVendedor vendedor)
        {
            return (vendedor != null ? Session["Vendedor" + vendedor.Id] as UsuarioVendedor : null) ?? new UsuarioVendedor();
        }

        /// <summary>
        /// Each flag is true when the seller's profile has at least one
        /// SIS_Permissao_Acesso_Perfil_Usuario row with the permission id queried on the same line.
        /// Every flag is always overwritten, so a profile with no rows ends with all seven false.
        /// </summary>
        private void CarregarPermissoesAcessoEdicaoComanda(UsuarioVendedor vendedor)
        {
            bool podeConcluir = repositorio.Consulta<SIS_Permissao_Acesso_Perfil_Usuario>(x => x.Id_Perfil_Usuario == vendedor.IdPerfilUsuario && x.Id_Permissao_Acesso.Equals("49.2")).Count() > 0;
            bool podeCancelar = repositorio.Consulta<SIS_Permissao_Acesso_Perfil_Usuario>(x => x.Id_Perfil_Usuario == vendedor.IdPerfilUsuario && x.Id_Permissao_Acesso.Equals("49.3")).Count() > 0;
            bool podeImprimir = repositorio.Consulta<SIS_Permissao_Acesso_Perfil_Usuario>(x => x.Id_Perfil_Usuario == vendedor.IdPerfilUsuario && x.Id_Permissao_Acesso.Equals("49.4")).ToList().Count() > 0;
            bool podeDescontar = repositorio.Consulta<SIS_Permissao_Acesso_Perfil_Usuario>(x => x.Id_Perfil_Usuario == vendedor.IdPerfilUsuario && x.Id_Permissao_Acesso.Equals("49.5")).ToList().Count() > 0;
            bool podeExcluirItem = repositorio.Consulta<SIS_Permissao_Acesso_Perfil_Usuario>(x => x.Id_Perfil_Usuario == vendedor.IdPerfilUsuario && x.Id_Permissao_Acesso.Equals("49.6")).ToList().Count() > 0;
            bool podeTransferirItem = repositorio.Consulta<SIS_Permissao_Acesso_Perfil_Usuario>(x => x.Id_Perfil_Usuario == vendedor.IdPerfilUsuario && x.Id_Permissao_Acesso.Equals("49.7")).ToList().Count() > 0;
            bool podeVisualizar = repositorio.Consulta<SIS_Permissao_Acesso_Perfil_Usuario>(x => x.Id_Perfil_Usuario == vendedor.IdPerfilUsuario && x.Id_Permissao_Acesso.Equals("49.8")).ToList().Count() > 0;
            vendedor.Permissao.PodeConcluir = podeConcluir;
            vendedor.Permissao.PodeCancelar = podeCancelar;
            vendedor.Permissao.PodeImprimir = podeImprimir;
            vendedor.Permissao.PodeDescontarItem = podeDescontar;
            vendedor.Permissao.PodeExcluirItem = podeExcluirItem;
            vendedor.Permissao.PodeTransferirItens = podeTransferirItem;
            vendedor.Permissao.PodeConsultar = podeVisualizar;
        }

        /// <summary>
        /// Appends the selection to the trail only when it names a hierarchy. The id and name are
        /// replaced by the values stored in LGT_Hierarquia_Produto, so the trail shows the stored
        /// name, not the one sent by the client.
        /// </summary>
        private void AdicionarItemSelecionadoNavegacao(ComandaModel pComandaModel, SelecaoItemPedido itemSelecionado)
        {
            if (itemSelecionado != null && !string.IsNullOrEmpty(itemSelecionado.IdHierarquia))
            {
                LGT_Hierarquia_Produto hierarquia = repositorio.Consulta<LGT_Hierarquia_Produto>(x => x.Id_Hierarquia_Produto.Equals(itemSelecionado.IdHierarquia)).FirstOrDefault();
                itemSelecionado.IdHierarquia = hierarquia.Id_Hierarquia_Produto;
                itemSelecionado.NomeItem = hierarquia.Nome;
                pComandaModel.ListaItensNavegacao.Add(itemSelecionado);
            }
        }

        /// <summary>
        /// After the trail is cut back, the last remaining entry is passed to
        /// CarregarItemSelecionado, or null when the trail is now empty. Errors are appended
        /// without clearing earlier ones.
        /// </summary>
        [HttpPost]
        public JsonResult RemoverItensMenuNavegacao(ComandaModel pComandaModel, SelecaoItemPedido itemSelecionado)
        {
            try
            {
                RemoverItensNavegacao(pComandaModel, itemSelecionado);
                CarregarItemSelecionado(pComandaModel, pComandaModel.ListaItensNavegacao.LastOrDefault());
            }
            catch (Exception e)
            {
                pComandaModel.ListaErros.Add(e.Message);
            }

            return Json(JsonHelper.ConverterParaJson(pComandaModel));
        }

        /// <summary>
        /// Keeps the trail up to and including the first entry that matches both the id and the
        /// name, and drops everything after it. For example, with [A, B, C, D] and B selected,
        /// index 1 becomes 2, total is 4 - 2 = 2, and C and D are removed, leaving [A, B]. With no
        /// match, IndexOf(null) gives -1 and the list is unchanged.
        /// </summary>
        private void RemoverItensNavegacao(ComandaModel pComandaModel, SelecaoItemPedido itemSelecionado)
        {
            var item = pComandaModel.ListaItensNavegacao
                        .Where(x => x.IdHierarquia.Equals(itemSelecionado.IdHierarquia) && x.NomeItem.Equals(itemSelecionado.NomeItem))
                        .FirstOrDefault();
            int index = pComandaModel.ListaItensNavegacao.IndexOf(item);

            if (index >= 0)
            {
                index++;
                int total = pComandaModel.ListaItensNavegacao.Count - index;
                pComandaModel.ListaItensNavegacao.RemoveRange(index, total);
            }
        }

        [HttpPost]
        public JsonResult CarregarHierarquiasPai(ComandaModel pComandaModel)
        {
            try
            {
                ListarHierarquiasPai(pComandaModel);
            }
            catch (Exception e)
            {
                pComandaModel.ListaErros.Add(e.Message);
            }

            return Json(JsonHelper.ConverterParaJson(pComandaModel));
        }
        /// <summary>
        /// Starts a fresh navigation: both the selection list and the trail are replaced. It then
        /// lists the top-level hierarchies (no parent) that have Integrar set, in Sequencia order.
        /// </summary>
        private void ListarHierarquiasPai(ComandaModel pComandaModel)
        {

            pComandaModel.ListaSelecaoItem = new List<SelecaoItemPedido>();
            pComandaModel.ListaItensNavegacao = new List<SelecaoItemPedido>();



            foreach (var hierarquiaPai in repositorio.Consulta<LGT_Hierarquia_Produto>(x => x.Id_Hierarquia_Produto_Pai == null && x.Integrar == true).OrderBy(x => x.Sequencia))
            {
                SelecaoItemPedido item = new SelecaoItemPedido
                {
                    NomeItem = hierarquiaPai.Nome,
                    DescricaoItem = (hierarquiaPai.Nome.Length == hierarquiaPai.Nome.Length ? "" : hierarquiaPai.Nome),
                    IdHierarquiaPai = hierarquiaPai.Id_Hierarquia_Produto_Pai,
                    IdHierarquia = hierarquiaPai.Id_Hierarquia_Produto,
                    Quantidade_Partes = hierarquiaPai.Quantidade_Partes,
                    CorFundo = System.Drawing.ColorTranslator.ToHtml(System.Drawing.ColorTranslator.FromHtml(hierarquiaPai.Cor_Padrao_Hierarquia)),
                    CorFonte = System.Drawing.ColorTranslator.ToHtml(System.Drawing.ColorTranslator.FromHtml(hierarquiaPai.Cor_Padrao_Texto_Hierarquia))
                };
                pComandaModel.ListaSelecaoItem.Add(item);
            }
        }

        /// <summary>
        /// Resets the add-item fields and the item list. When ComandaId is not positive, it stops
        /// there and leaves the totals and service fee as they were.
        /// </summary>
        private void ListarItensComanda(ComandaModel pComandaModel)
        {
            COM_Pre_Venda comanda = null;
            pComandaModel.NomeCompletoItem = null;
            pComandaModel.QuantidadeAdicao = "1";
            pComandaModel.PrecoTotalInsumoAdicional = 0;
            pComandaModel.ListaComandaItens = new List<ItemComanda>();

            if (pComandaModel.ComandaId > 0)
            {
                // Only items that are not cancelled are read, so cancelled items count neither in
                // the lines nor in the totals.
                var itensPreVenda = repositorio.Consulta<COM_Item_Pre_Venda>(x => x.Pre_Venda.Id_Pre_Venda == pComandaModel.ComandaId && x.Cancelado == false).OrderBy(x => x.Sequencia).ToList();
                // Items that share a positive Sequencia become one line, such as the parts of a
                // split product. The line takes the id, sequence and print flag of its first item,
                // sums the quantities and net totals, and sets the unit price to net total divided
                // by quantity. Desconto adds up the per-unit discount of each part without
                // multiplying by quantity.
                pComandaModel.ListaComandaItens = itensPreVenda.Where(x => x.Sequencia > 0).GroupBy(x => x.Sequencia)
                        .Select(j => new ItemComanda
                        {
                            IdItemComanda = j.First().Id_Item_Pre_Venda,
                            Sequencia = j.First().Sequencia,
                            Quantidade = j.Sum(xj => xj.Quantidade_Primaria),
                            ValorUnitario = j.Sum(xj => xj.Valor_Total_Liquido) / j.Sum(xj => xj.Quantidade_Primaria),
                            Desconto = j.Sum(xj => xj.Valor_Unitario_Bruto - xj.Valor_Unitario_Liquido),
                            Total = j.Sum(xj => xj.Valor_Total_Liquido),
                            Imprimir = j.First().Imprimir,
                            Observacao = String.Join("", j.Select(i => i.Observacoes)),
                            NomeItem = String.Join(" + ", j.Select(i =>
                            {
                                string parte;
                                // Prints a fraction label unless the item is a whole. For example,
                                // with Quantidade_Partes = 2 and Quantidade_Primaria = 0.5: 100 /
                                // 2 = 50, 0.5 * 100 / 50 rounds to 1, and 1 / 2 is not 1, so the
                                // label is "1/2 ". With quantity 1 the result is 2 / 2 = 1 and the
                                // label is a blank.
                                if (i.Produto_Variacao.Produto.Hierarquia_Produto.Quantidade_Partes > 0 && !(((Math.Round((i.Quantidade_Primaria * 100) / decimal.Parse((100 / i.Produto_Variacao.Produto.Hierarquia_Produto.Quantidade_Partes).ToString()))) / i.Produto_Variacao.Produto.Hierarquia_Produto.Quantidade_Partes) == 1))
                                {
                                    parte = (Math.Round((i.Quantidade_Primaria * 100) / decimal.Parse((100 / i.Produto_Variacao.Produto.Hierarquia_Produto.Quantidade_Partes).ToString()))).ToString() + "/" + i.Produto_Variacao.Produto.Hierarquia_Produto.Quantidade_Partes.ToString() + " ";
                                }
                                else
                                {
                                    parte = " ";
                                }
                                // The stored full name wins over the product name. The word
                                // "Diversos" is removed from it. Labelled parts are joined with "
                                // + ", giving names like "1/2 X + 1/2 Y".
                                return parte + (i.Nome_Completo_Item != null ? i.Nome_Completo_Item.Replace("Diversos", "") : i.Produto_Variacao.Produto.Nome);
                            }))
                        }).ToList();

                // Items with Sequencia 0 are never grouped: each becomes its own line at its gross
                // unit price. The name built from product and variation is replaced by the stored
                // full name when there is one.
                foreach (COM_Item_Pre_Venda itemSemSequencia in itensPreVenda.Where(x => x.Sequencia == 0).ToList())
                {
                    ItemComanda itemComanda = new ItemComanda
                    {
                        IdItemComanda = itemSemSequencia.Id_Item_Pre_Venda,
                        NomeItem = string.Format("{0} {1}", itemSemSequencia.Produto_Variacao.Produto.Nome, itemSemSequencia.Produto_Variacao.Nome).Replace("Diversos", ""),
                        ValorUnitario = itemSemSequencia.Valor_Unitario_Bruto,
                        Quantidade = itemSemSequencia.Quantidade_Primaria,
                        Desconto = itemSemSequencia.Valor_Unitario_Bruto - itemSemSequencia.Valor_Unitario_Liquido,
                        Total = itemSemSequencia.Valor_Total_Liquido,
                        Imprimir = itemSemSequencia.Imprimir,
                        Observacao = itemSemSequencia.Observacoes
                    };
                    if (itemSemSequencia.Nome_Completo_Item != null)
                        itemComanda.NomeItem = itemSemSequencia.Nome_Completo_Item.Replace("Diversos", "");
                    pComandaModel.ListaComandaItens.Add(itemComanda);
                }
                // Sorting by id mixes grouped and ungrouped lines in item-id order, with a grouped
                // line placed by the id of its first item.
                pComandaModel.ListaComandaItens = pComandaModel.ListaComandaItens.OrderBy(x => x.IdItemComanda).ToList();

                decimal totalComanda = 0;
                decimal totaldesconto = 0;
                decimal totalliquido = 0;
                if (itensPreVenda.Count() > 0)
                {

                    // The gross total is the gross unit price times quantity, added over every
                    // item that is not cancelled. The discount is what is left after the net total
                    // is subtracted: for example, gross 200 and net 180 give a discount of 20.
                    totalComanda = itensPreVenda.Sum(x => x.Valor_Unitario_Bruto * x.Quantidade_Primaria);
                    totalliquido = itensPreVenda.Sum(x => x.Valor_Total_Liquido);
                    totaldesconto = totalComanda - totalliquido;
                }
                else
                {
                    totalComanda = 0;
                    totalliquido = 0;
                    totaldesconto = 0;
                }
                CarregarConfiguracoes();
                pComandaModel.ComandaTotal = totalComanda;
                pComandaModel.ComandaDesconto = totaldesconto;
                pComandaModel.ComandaLiquido = totalliquido;
                // The service fee is figured on the gross total, not on the net, and is added to
                // the net. For example, 10% of 200 gives 20, so ComandaLiquido becomes 180 + 20 =
                // 200. The percentage and amount are also saved on the stored comanda each time
                // the list is rebuilt.
                if (configuracaoFilial.Percentual_Taxa_Servico > 0)
                {
                    pComandaModel.PorcentagemTaxaServico = configuracaoFilial.Percentual_Taxa_Servico > 0 ? configuracaoFilial.Percentual_Taxa_Servico : 0;
                    pComandaModel.ComandaTaxaServico = configuracaoFilial.Percentual_Taxa_Servico / 100 * totalComanda;
                    pComandaModel.ComandaLiquido = totalliquido + pComandaModel.ComandaTaxaServico;
                    comanda = repositorio.Retorna<COM_Pre_Venda>(pComandaModel.ComandaId);
                    comanda.Percentual_Taxa_Servico = configuracaoFilial.Percentual_Taxa_Servico;
                    comanda.Valor_Taxa_Servico = pComandaModel.ComandaTaxaServico;
                    repositorio.Salva(comanda);
                }
            }
        }
        #endregion Métodos
    }
}
