using FluentNHibernate.Mapping;
using SyveVio.Dominio.Entidades.Pessoas;

namespace SyveVio.Dominio.Mapeamento.Pessoas
{
    /// <summary>
    /// Maps a branch of a company to "filial". Tables, sectors, users and orders point here
    /// through their id_filial columns.
    /// </summary>
    public class PES_FilialMap : ClassMap<PES_Filial>
    {
        public PES_FilialMap()
        {
            Table("filial");
            Id(x => x.Id_Filial, "id_filial").GeneratedBy.Native();
            Map(x => x.Codigo_Filial, "codigo_filial");
            Map(x => x.Razao_Social, "razao_social").Length(80);
            Map(x => x.Nome_Fantasia, "nome_fantasia").Length(80);
            Map(x => x.Apelido, "apelido").Length(80);
            Map(x => x.Cnpj, "cnpj").Length(14);
            Map(x => x.Ie, "ie");
            Map(x => x.Logradouro, "logradouro").Length(80);
            Map(x => x.Endereco_Numero, "endereco_numero").Length(7);
            Map(x => x.Complemento, "complemento").Length(80);
            Map(x => x.Bairro, "bairro").Length(80);
            Map(x => x.Cep, "cep").Length(8);
            Map(x => x.Fone1_Ddd, "fone1_ddd").Length(2);
            Map(x => x.Fone1_Numero, "fone1_numero").Length(18);
            Map(x => x.Fone2_Ddd, "fone2_ddd").Length(2);
            Map(x => x.Fone2_Numero, "fone2_numero").Length(18);
            Map(x => x.Site, "site").Length(80);
            Map(x => x.Email, "email").Length(100);
            Map(x => x.Im, "im");
            Map(x => x.Suframa, "suframa");
            Map(x => x.Id_Perfil_Sped, "id_perfil_sped");
            Map(x => x.Tipo_Atividade, "tipo_atividade");
            Map(x => x.Cnpj_Portal, "cnpj_portal");
            Map(x => x.Id_CSC, "id_csc");
            Map(x => x.CSC, "csc");
            // Same blob type as the logo on the branch settings and the entity image.
            Map(x => x.Imagem_Logo, "imagem_logo").CustomType<NHibernate.Type.BinaryBlobType>();
            Map(x => x.Nome_Certificado, "nome_certificado");
            // Time of day only, as on PES_Entidade's opening hours.
            Map(x => x.Hora_Atendimento_Inicio, "hora_atendimento_inicio").CustomType("TimeAsTimeSpan");
            Map(x => x.Hora_Atendimento_Fim, "hora_atendimento_fim").CustomType("TimeAsTimeSpan");

            References(x => x.Empresa, "id_empresa");
            References(x => x.Cidade, "id_cidade");
        }
    }
}
