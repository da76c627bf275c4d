using System.IO;

namespace DraraTro
{
    /// <summary>
    /// The report definitions (.rdlc) embedded from Relatorios/, by file name.
    /// </summary>
    public class Rec_Relatorios
    {
        /// <summary>
        /// Sector ticket: the items of one sector with the tab (or order), table, sector, client,
        /// users, notes and time as parameters; rows of dts_itens (MV_ItensSetores).
        /// </summary>
        public static byte[] ItensSetor { get { return Ler("ItensSetor"); } }

        /// <summary>
        /// The tab's bill: the branch (dts_estabelecimento), the items (dts_itens) and the totals.
        /// </summary>
        public static byte[] comp_fechamento_comanda { get { return Ler("comp_fechamento_comanda"); } }

        private static byte[] Ler(string nome)
        {
            using (Stream recurso = typeof(Rec_Relatorios).Assembly.GetManifestResourceStream("DraraTro.Relatorios." + nome + ".rdlc"))
            using (var memoria = new MemoryStream())
            {
                recurso.CopyTo(memoria);
                return memoria.ToArray();
            }
        }
    }
}
