using SyveVio.Dominio.Entidades.Logistica;
using FluentNHibernate.Mapping;

namespace SyveVio.Dominio.Mapeamento.Logistica
{
    /// <summary>
    /// Maps a product barcode to "produto_sinonimo". The key is the product plus the barcode,
    /// the same pair the entity hashes.
    /// </summary>
    public class LGT_Produto_SinonimoMap : ClassMap<LGT_Produto_Sinonimo>
    {
        public LGT_Produto_SinonimoMap()
        {
            Table("produto_sinonimo");
            CompositeId().KeyReference(x => x.Produto, "id_produto")
                .KeyProperty(x => x.Codigo_Barras, x => x.ColumnName("codigo_barras").Length(50));

            Map(x => x.Id_Variacao, "id_variacao");
            Map(x => x.Sigla_Unidade_Logistica, "sigla_unidade_logistica").Length(20);
            Map(x => x.Id_Usuario_Cadastro, "id_usuario_cadastro");
            Map(x => x.Data_Hora_Cadastro, "data_hora_cadastro");
            Map(x => x.Id_Usuario_Alteracao, "id_usuario_alteracao");
            Map(x => x.Data_Hora_Alteracao, "data_hora_alteracao");

            // Shares id_produto with the key and id_variacao with Id_Variacao, so it is kept out
            // of inserts and updates; otherwise the same columns would be written twice.
            References(x => x.Produto_Variacao).Columns("id_produto", "id_variacao").ReadOnly();
        }
    }
}
