/*
 * Holds a branch sector with its name, assigned printer and an active flag; it has no behaviour of
 * its own.
 */
using SyveVio.Dominio.Entidades.Pessoas;
using SyveVio.Dominio.Entidades.Sistema;

namespace SyveVio.Dominio.Entidade.Comercial
{
    public class COM_Setor : IEntidade
    {
        public virtual int Id_Setor { get; set; }
        public virtual string Nome { get; set; }
        public virtual SIS_Impressoras Impressora { get; set; }
        public virtual PES_Filial Filial { get; set; }
        public virtual bool Ativo { get; set; }
    }
}
