/*
 * Plain record tying a user, a sector and a printer together, with an integer id and a boolean
 * flag. It carries no logic and enforces no rule among these five properties.
 */
using System.Diagnostics.CodeAnalysis;
using SyveVio.Dominio.Entidade.Comercial;
using SyveVio.Dominio.Entidades.Pessoas;
using SyveVio.Dominio.Entidades.Sistema;

namespace SyveVio.Dominio.Entidade.Sistema
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class SIS_Usuario_Impressora
    {
        public virtual int Id_Usuario_Impressora { get; set; }
        public virtual COM_Setor Setor { get; set; }
        public virtual SIS_Impressoras Impressora { get; set; }
        public virtual SIS_Usuario Usuario { get; set; }
        public virtual bool Principal { get; set; }
    }
}
