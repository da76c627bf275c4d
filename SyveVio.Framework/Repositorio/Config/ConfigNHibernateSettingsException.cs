/*
 * Declares a distinct exception type that callers can catch apart from other errors; it adds no
 * members to Exception.
 */
using System;

namespace SyveVio.Framework.Repositorio.Config
{
    public class ConfigNHibernateSettingsException : Exception
    {
        public ConfigNHibernateSettingsException()
        {
        }

        public ConfigNHibernateSettingsException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Keeps the wrapped error as InnerException.
        /// </summary>
        public ConfigNHibernateSettingsException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
