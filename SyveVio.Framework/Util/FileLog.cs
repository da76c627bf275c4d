/*
 * Appends timestamped lines to log.txt beside the application, creating it on first write, with
 * one lock serialising writes from this process's threads; the exception overload writes the
 * source, then the exception's full text with its stack trace.
 */
using System;
using System.IO;

namespace SyveVio.Framework.Util
{
    /// <summary>
    /// Appends dated lines to log.txt in the application's base directory.
    /// </summary>
    public static class FileLog
    {
        private static readonly object Trava = new object();

        public static void GravarLog(string mensagem)
        {
            lock (Trava)
            {
                File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log.txt"),
                    DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss") + " " + mensagem + Environment.NewLine);
            }
        }

        public static void GravarLog(Exception ex, string origem)
        {
            GravarLog(origem + ": " + ex);
        }
    }
}
