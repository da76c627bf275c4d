using System.Collections.Generic;

namespace SyveVio.Dominio.Entidades.Relatorio.ParametrosRelatorio
{
    /// <summary>
    /// The branches and point-of-sale groups a report covers, by id.
    /// </summary>
    public class ParametrosRelatorio : IEntidade
    {
        public virtual int Id { get; set; }
        public virtual IList<int> Filiais { get; set; }
        public virtual IList<int> PontosVenda { get; set; }
    }
}
