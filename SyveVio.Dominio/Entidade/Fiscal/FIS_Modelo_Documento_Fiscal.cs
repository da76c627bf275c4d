using System;

namespace SyveVio.Dominio.Entidade.Fiscal
{
    /// <summary>
    /// Classe que representa a entidade FIS_MODELO_DOCUMENTO_FISCAL.
    /// </summary>

    public class FIS_Modelo_Documento_Fiscal : IEntidade
    {
        public virtual Int16 Id_Modelo_Documento_Fiscal { get; set; }
        public virtual String Codigo_Modelo_Documento_Fiscal { get; set; }
        public virtual String Nome { get; set; }
        public virtual String Sigla { get; set; }
        public virtual Boolean Possui_Itens { get; set; }
        public virtual Boolean Permite_Emissao { get; set; }
    }
}
