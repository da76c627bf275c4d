/*
 * Maps a point-of-sale operation to the operacao_pdv table. It stores user, fiscal-device,
 * cancellation, launch, discount, customer and replication fields, and references the seller,
 * branch and customer. Items are loaded from item_operacao_pdv by id_operacao, and cascades save
 * or delete them together with the operation. The items' own Operacao reference writes that link
 * column.
 */
using SyveVio.Dominio.Entidade.Comercial;
using SyveVio.Dominio.Entidades.Pessoas;
using SyveVio.Dominio.Entidades.Sistema;
using FluentNHibernate.Mapping;

namespace SyveVio.Dominio.Mapeamento.Logistica
{
    public class PDV_Operacao_PdvMap : ClassMap<PDV_Operacao_Pdv>
    {
        public PDV_Operacao_PdvMap()
        {
            Table("operacao_pdv");

            // The database assigns Id_Operacao on insert. Items cascaded in the same save then
            // pick it up through their Operacao reference.
            Id(x => x.Id_Operacao, "id_operacao").GeneratedBy.Native();

            Map(x => x.Id_Usuario, "id_usuario").Not.Nullable();
            Map(x => x.Id_Ecf, "id_ecf");
            Map(x => x.Id_Nota_Fiscal, "id_nota_fiscal");
            Map(x => x.Data_Movimento, "data_movimento").Not.Nullable();
            Map(x => x.Sequencia, "sequencia").Not.Nullable();
            Map(x => x.Data_Hora_Inicio, "data_hora_inicio").Not.Nullable();
            Map(x => x.Data_Hora_Termino, "data_hora_termino");
            Map(x => x.Coo, "coo").Not.Nullable();
            Map(x => x.Valor_Ajuste, "valor_ajuste").Precision(12).Scale(2).Not.Nullable();
            Map(x => x.Operacao, "operacao").Not.Nullable();
            Map(x => x.Cancelado, "cancelado").Not.Nullable();
            // The cancellation user, time and reason columns are all nullable, so an operation
            // that was never cancelled can leave them empty.
            Map(x => x.Id_Usuario_Cancelamento, "id_usuario_cancelamento");
            Map(x => x.Data_Hora_Cancelamento, "data_hora_cancelamento");
            Map(x => x.Motivo_Cancelamento, "motivo_cancelamento").Length(60);
            Map(x => x.Id_Usuario_Lancamento, "id_usuario_lancamento");
            Map(x => x.Data_Hora_Lancamento, "data_hora_lancamento");
            Map(x => x.Motivo_Lancamento, "motivo_lancamento").Length(60);
            Map(x => x.Efetivacao_Estoque, "efetivacao_estoque").Not.Nullable();
            Map(x => x.Efetivacao_Financeiro, "efetivacao_financeiro").Not.Nullable();
            Map(x => x.Id_Usuario_Desconto, "id_usuario_desconto");
            Map(x => x.Id_Motivo_Desconto, "id_motivo_desconto");
            Map(x => x.Valor_Desconto_Subtotal, "valor_desconto_subtotal").Precision(12).Scale(2).Not.Nullable();
            Map(x => x.Situacao_Replicacao, "situacao_replicacao").Not.Nullable();
            Map(x => x.Situacao_Processamento, "situacao_processamento").Not.Nullable();
            Map(x => x.Tipo_Preco_Venda, "tipo_preco_venda").Not.Nullable();
            Map(x => x.Id_Usuario_Alternacao_Preco_Venda, "id_usuario_alternacao_preco_venda");
            // Lengths 11 and 14 fit bare CPF and CNPJ digit strings, so values that include
            // separators would exceed the columns.
            Map(x => x.Cpf_Cliente, "cpf_cliente").Length(11);
            Map(x => x.Cnpj_Cliente, "cnpj_cliente").Length(14);
            Map(x => x.Nome_Cliente, "nome_cliente").Length(60);
            Map(x => x.Endereco_Cliente, "endereco_cliente").Length(150);
            Map(x => x.Id_Entidade_Guia, "id_entidade_guia");
            Map(x => x.Numero_Fabricacao_Ecf, "numero_fabricacao_ecf").Length(20);
            Map(x => x.Mf_Adicional, "mf_adicional").Length(1);
            Map(x => x.Tipo_Ecf, "tipo_ecf").Length(7);
            Map(x => x.Marca_Ecf, "marca_ecf").Length(20);
            Map(x => x.Ccf, "ccf");
            Map(x => x.Data_Hora_Inicio_Ecf, "data_hora_inicio_ecf");
            Map(x => x.Numero_Proprietario_Ecf, "numero_proprietario_ecf");
            Map(x => x.Modelo_Ecf, "modelo_ecf").Length(20);
            Map(x => x.Id_Tabela_Preco, "id_tabela_preco");

            // Unlike the optional device fields above, these four columns are required. Every
            // operation must carry them even when Id_Ecf is null.
            Map(x => x.Situacao_Replicacao_Multiloja, "situacao_replicacao_multiloja").Not.Nullable();
            Map(x => x.Numero_Sequencial_Ecf, "numero_sequencial_ecf").Not.Nullable();
            Map(x => x.Data_Hora_Software_Ecf, "data_hora_software_ecf").Not.Nullable(); ;
            Map(x => x.Versao_Software_Ecf, "versao_software_ecf").Not.Nullable().Length(10);
            // 44 characters is the length of an NFC-e access key.
            Map(x => x.Chave_Nfce, "chave_nfce").Length(44);

            Map(x => x.Modelo_Nf, "modelo_nf").Length(3);
            Map(x => x.Id_Operacao_Referenciada, "id_operacao_referenciada");

            // These two columns have no Not.Nullable, length or precision, so they accept null and
            // use the mapping's default column types.
            Map(x => x.TipoFidelidade, "tipo_fidelidade");
            Map(x => x.ValorUsadoFidelidade, "valor_usado_fidelidade");

            // The seller and customer foreign keys may be null; only the branch in id_filial is
            // required.
            References(x => x.Usuario_Vendedor, "id_usuario_vendedor");
            References(x => x.Filial, "id_filial").Not.Nullable();
            References(x => x.Cliente, "id_entidade");

            // Inverse leaves id_operacao to each item's Operacao reference, so an item added to
            // this list must also point back to this operation. AllDeleteOrphan deletes any item
            // removed from the list when the session flushes.
            HasMany(x => x.ItensOperacao).KeyColumns.Add("id_operacao").Cascade.AllDeleteOrphan().Inverse();
        }
    }
}
