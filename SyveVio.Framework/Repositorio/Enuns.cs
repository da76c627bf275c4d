/*
 * Defines the comparison kinds a query filter can name and the two sort directions, with a
 * Description attribute giving an operator symbol or a Portuguese label for most comparison kinds.
 */
using System.ComponentModel;


namespace SyveVio.Framework.Repositorio
{
    public enum TipoDeConsulta
    {
        [Description("=")]
        IgualA,
        [Description("<>")]
        DiferentedeDe,
        [Description(">")]
        MaiorQue,
        [Description("<")]
        MenorQue,
        [Description(">=")]
        MaiorOuIqualQue,
        [Description("<=")]
        MenorOuIqualQue,
        [Description("Começa com")]
        ComecaCom,
        [Description("Termina com")]
        TerminaCom,
        [Description("Contendo")]
        Contendo,
        /// <summary>
        /// These last three members carry no Description attribute, unlike the nine above them.
        /// </summary>
        Entre,
        Nulo,
        Nao_Nulo
    }
    public enum TipoDeOrdenacao { Crescente, Descrescente }



}
