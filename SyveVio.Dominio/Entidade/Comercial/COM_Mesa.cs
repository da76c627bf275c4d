/*
 * Plain data holder for a table: short id and code, description, colour, a situation enum, notes,
 * an active flag and the branch it belongs to. It has no behaviour and keeps default equality.
 */
using System;
using static SyveVio.Dominio.Entidades.Enumerados;
using SyveVio.Dominio.Entidades.Pessoas;

namespace SyveVio.Dominio.Entidade.Comercial
{
    /// <summary>
    /// Classe que representa a entidade COM_MESA. 
    /// </summary>
    public class COM_Mesa : IEntidade
    {
        public virtual Int16 Id_Mesa { get; set; }
        public virtual Int16 Codigo_Mesa { get; set; }
        public virtual String Descricao { get; set; }
        public virtual String Cor { get; set; }
        public virtual SituacaoMesa Situacao { get; set; }
        public virtual String Observacao { get; set; }
        public virtual Boolean Ativa { get; set; }
        public virtual PES_Filial Filial { get; set; }
    }
}
