/*
 * Maps PES_Entidade, the shared record whose flags mark it as supplier, carrier, employee, client
 * and other roles, to the entidade table. Scalar columns hold audit data, address, contact, role
 * flags, credit and point values. Several References link the row to users, a city and a default
 * carrier. Two read-only references reuse the key column to reach the PessoaFisica and
 * PessoaJuridica rows.
 */
using System;
using FluentNHibernate.Mapping;
using SyveVio.Dominio.Entidades.Pessoas;
using SyveVio.Dominio.Entidades.Sistema;

namespace SyveVio.Dominio.Mapeamento.Pessoas
{
    public class PES_EntidadeMap : ClassMap<PES_Entidade>
    {
        public PES_EntidadeMap() 
        {
            Table("entidade");
            // Native lets the database choose identity or sequence, so Id_Entidade is only known
            // after the insert runs.
            Id(x => x.Id_Entidade, "id_entidade").GeneratedBy.Native();
            Map(x => x.Tipo_Entidade, "tipo_entidade").Not.Nullable();
            Map(x => x.Nome, "nome").Length(80).Not.Nullable();
            Map(x => x.Data_Hora_Cadastro, "data_hora_cadastro").Not.Nullable();
            // The changing user is kept as a raw id, unlike the registering user, which is mapped
            // as a reference further down.
            Map(x => x.Id_Usuario_Alteracao, "id_usuario_alteracao");
            Map(x => x.Data_Hora_Alteracao, "data_hora_alteracao");
            Map(x => x.Logradouro, "logradouro").Length(80).Not.Nullable();
            Map(x => x.Numero_Endereco, "numero_endereco").Length(7).Not.Nullable();
            Map(x => x.Bairro, "bairro").Length(80).Not.Nullable();
            // Complemento is NOT NULL, so an entidade without one must store an empty string
            // rather than null.
            Map(x => x.Complemento, "complemento").Length(80).Not.Nullable();
            // Eight characters fit the CEP digits only, e.g. "12345678". A hyphenated form needs
            // nine.
            Map(x => x.Cep, "cep").Length(8).Not.Nullable();
            Map(x => x.Site, "site").Length(80);
            Map(x => x.Observacao, "observacao").Length(512).Not.Nullable();
            Map(x => x.Id_Potencial, "id_potencial").Not.Nullable();
            Map(x => x.Flag_Fornecedor, "flag_fornecedor").Not.Nullable();
            Map(x => x.Flag_Guia, "flag_guia").Not.Nullable();
            Map(x => x.Flag_Transportadora, "flag_transportadora").Not.Nullable();
            Map(x => x.Flag_Funcionario, "flag_funcionario").Not.Nullable();
            Map(x => x.Situacao_Replicacao_Multiloja, "situacao_replicacao_multiloja").Not.Nullable();
            // numeric(12,2) and required: values up to 9,999,999,999.99.
            Map(x => x.Limite_Credito, "limite_credito").Precision(12).Scale(2).Not.Nullable();
            Map(x => x.Flag_Contador, "flag_contador");
            Map(x => x.Num_Insc_Crc, "num_insc_crc").Length(50);
            Map(x => x.Fone1_Ddd, "fone1_ddd").Length(2);
            Map(x => x.Fone1_Numero, "fone1_numero").Length(18);
            Map(x => x.Fone_Comercial_Ddd, "fone_comercial_ddd").Length(2);
            Map(x => x.Fone_Comercial_Numero, "fone_comercial_numero").Length(18);
            Map(x => x.Email_Principal, "email_principal").Length(100);
            // Codigo_Importacao and Ativo keep mixed-case column names, which must match exactly
            // on case-sensitive databases.
            Map(x => x.Codigo_Importacao, "Codigo_Importacao").Length(200);
            Map(x => x.Ativo, "Ativo");
            Map(x => x.Receber_Email_Promocao, "receber_email_promocao").Not.Nullable();
            Map(x => x.Celular_Ddd, "celular_ddd");
            Map(x => x.Celular_Numero, "celular_numero");
            Map(x => x.Celular_WhatsApp, "celular_whatsapp");
            // TimeAsTimeSpan stores the TimeSpan property in a time-of-day column.
            Map(x => x.Horario_Atendimento_Inicio, "horario_atendimento_inicio").CustomType("TimeAsTimeSpan");
            Map(x => x.Horario_Atendimento_Fim, "horario_atendimento_fim").CustomType("TimeAsTimeSpan");
            Map(x => x.Tempo_Atendimento_Profissional, "tempo_atendimento_profissional");
            Map(x => x.Imagem, "imagem").CustomType<NHibernate.Type.BinaryBlobType>();
            Map(x => x.Cadastro_Incompleto, "cadastro_incompleto");
            Map(x => x.FuncaoFuncionario, "funcao_funcionario").Length(100);

            Map(x => x.Id_Loja_Virtual, "id_loja_virtual");
            Map(x => x.Flag_Profissional, "flag_profissional").Not.Nullable();
            Map(x => x.Flag_Cliente, "flag_cliente").Not.Nullable();
            Map(x => x.Exibir_Agenda, "exibir_agenda");
            Map(x => x.Id_Forca_Vendas, "id_forca_vendas");
            // The four point-program values share numeric(12,2), the same range as the credit
            // limit.
            Map(x => x.Valor_Pontuacao, "valor_pontuacao").Precision(12).Scale(2);
            Map(x => x.Quantidade_Pontos, "quantidade_pontos").Precision(12).Scale(2);
            Map(x => x.Valor_Faixa_Pontuacao, "valor_faixa_pontuacao").Precision(12).Scale(2);
            Map(x => x.Valor_Sobra_Acumulado, "valor_sobra_acumulado").Precision(12).Scale(2);
            // The purchase-limit period and value are explicitly nullable, so an entidade may have
            // no limit set.
            Map(x => x.Periodo_Limite_Compra, "periodo_limite_compra").Nullable();
            Map(x => x.Valor_Limite_Compra, "valor_limite_compra").Nullable();
            Map(x => x.Cobrar_Juros_Recebimento, "cobrar_juros_recebimento");
            Map(x => x.Cobrar_Multa_Recebimento, "cobrar_multa_recebimento");

            // Required many-to-one: id_usuario_cadastro must point to an existing user when the
            // row is saved.
            References(x => x.Usuario_Cadastro, "id_usuario_cadastro").Not.Nullable();
            References(x => x.Cidade, "id_cidade").Not.Nullable();
            // The default seller and carrier references are optional and stay null when unset.
            References(x => x.Usuario_Vendedor_Padrao, "id_vendedor_padrao");
            References(x => x.Transportadora_Padrao, "id_transportadora_padrao");

            // Both person references use id_entidade, the key itself. ReadOnly keeps NHibernate
            // from writing that column through them. NotFound.Ignore yields null instead of an
            // exception when no matching row exists, so an entidade loads with whichever of the
            // two is absent set to null.
            References(x => x.PessoaFisica).Column("id_entidade").Nullable().NotFound.Ignore().ReadOnly();
            References(x => x.PessoaJuridica).Column("id_entidade").Nullable().NotFound.Ignore().ReadOnly();
        }
    }
}
