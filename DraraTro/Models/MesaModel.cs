/*
 * Holds a mesa list screen together with one mesa's editable fields. MesaConsultaModel is one row
 * of that list, and its Situacao enum is turned into display text and a label CSS class by two
 * read-only properties that the view reads.
 */
using System.Collections.Generic;
using System.Web;

namespace DraraTro.Models
{
    public class MesaModel : ModelBase
    {
        public MesaModel()
        {
            ListaMesa = new List<MesaConsultaModel>();
            ListaFiliaisUsuarioAutorizado = new List<ColletionItem>();
        }

        public IList<MesaConsultaModel> ListaMesa { get; set;}

        public short Id { get; set; }
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public string Cor { get; set; }
        public string Situacao { get; set; }
        public string Observacoes { get; set; }
        public bool Ativa { get; set; }
        public string FilialUsuario { get; set; }
        public IList<ColletionItem> ListaFiliaisUsuarioAutorizado { get; set; }
    }

    public class MesaConsultaModel
    {
        public string Id { get; set; }
        public string Codigo { get; set; }
        public string Descricao { get; set; }
        public string Cor { get; set; }
        public SyveVio.Dominio.Entidades.Enumerados.SituacaoMesa Situacao { get; set; }
        /// <summary>
        /// Looks up the enum's description through RetornaDescricaoDoEnumerado each time it is
        /// read, and nothing is cached.
        /// </summary>
        public string SituacaoStr
        {
            get
            {
                return SyveVio.Dominio.Entidades.Enumerados.RetornaDescricaoDoEnumerado(
                    Situacao, typeof(SyveVio.Dominio.Entidades.Enumerados.SituacaoMesa));
            }
        }
        /// <summary>
        /// Maps the state to label classes: Livre gives "label label-success", Ocupada gives "label
        /// label-danger" and Reservada gives "label label-warning". Any other value returns
        /// "label-primary" on its own, without the base "label" class.
        /// </summary>
        public string ClassSituacao
        {
            get
            {
                switch (Situacao)
                {
                    case SyveVio.Dominio.Entidades.Enumerados.SituacaoMesa.Livre:
                        return "label label-success";
                    case SyveVio.Dominio.Entidades.Enumerados.SituacaoMesa.Ocupada:
                        return "label label-danger";
                    case SyveVio.Dominio.Entidades.Enumerados.SituacaoMesa.Reservada:
                        return "label label-warning";
                    default:
                        return "label-primary";
                }
            }
        }
        public bool Ativa { get; set; }
    }
}
