/*
 * Exception subclass whose constructors pass nothing, a message, or a message with its cause
 * straight to Exception.
 */
using System;

namespace DraraTro.Helpers
{
    public class ConexaoHelperException : Exception
    {
        public ConexaoHelperException()
            : base()
        { }

        public ConexaoHelperException(string message)
            : base(message)
        { }

        /// <summary>
        /// Keeps the caught failure as InnerException so its details and stack trace stay
        /// reachable.
        /// </summary>
        public ConexaoHelperException(string message, Exception inner)
            : base(message, inner)
        { }
    }
}
