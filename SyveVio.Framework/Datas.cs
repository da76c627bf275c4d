using System;
using System.Globalization;

namespace SyveVio.Framework
{
    public static class Datas
    {
        /// <summary>
        /// The day of the date at the time given as "HH:mm:ss".
        /// </summary>
        public static DateTime DataInformadaMagica(DateTime data, string hora)
        {
            return data.Date + TimeSpan.ParseExact(hora, @"hh\:mm\:ss", CultureInfo.InvariantCulture);
        }
    }
}
