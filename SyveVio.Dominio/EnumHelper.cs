using System;
using System.Collections.Generic;
using SyveVio.Dominio.Entidades;

namespace SyveVio.Dominio
{
    /// <summary>
    /// One member of an enum: its stored number and its display text.
    /// </summary>
    public class ItemEnumerado
    {
        public int ID { get; set; }
        public string Descricao { get; set; }
    }

    /// <summary>
    /// Display texts and lists of the coded values held in Enumerados.
    /// </summary>
    public static class EnumHelper
    {
        public static string RetornaDescricaoDoEnumerado(Enum valEnum, Type enumType)
        {
            return Enumerados.RetornaDescricaoDoEnumerado(valEnum, enumType);
        }

        public static string RetornaDescricaoEnum(Enum valEnum)
        {
            return Enumerados.RetornaDescricaoDoEnumerado(valEnum, valEnum.GetType());
        }

        public static IEnumerable<ItemEnumerado> RetornaListaDeItensDoEnumerado(Type enumType)
        {
            var itens = new List<ItemEnumerado>();
            foreach (Enum valor in Enum.GetValues(enumType))
            {
                itens.Add(new ItemEnumerado { ID = Convert.ToInt32(valor), Descricao = RetornaDescricaoEnum(valor) });
            }
            return itens;
        }
    }
}
