/*
 * Holds one free-text note attached to a fiscal note; the note skips a repeated Texto.
 */
using System;

namespace SyveVio.Dominio.Entidade.Fiscal
{
    public class FIS_Informacao_Complementar_Nota_Fiscal : IEntidade
    {
        public virtual int Id_Informacao_Complementar { get; set; }
        public virtual FIS_Nota_Fiscal Nota_Fiscal { get; set; }
        public virtual String Texto { get; set; }
    }
}
