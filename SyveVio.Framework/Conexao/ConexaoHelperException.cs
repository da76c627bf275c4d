/*
 * Declares a custom exception type that adds no members beyond the standard Exception
 * constructors.
 */
using System;

namespace SyveVio.Framework.Conexao
{
    public class ConexaoHelperException : Exception
    {
        public ConexaoHelperException()
        {
        }

        public ConexaoHelperException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Keeps the underlying cause as InnerException.
        /// </summary>
        public ConexaoHelperException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
