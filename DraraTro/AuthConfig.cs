/*
 * Holds an authentication registration hook whose method body contains no statements.
 */
namespace DraraTro
{
    public static class AuthConfig
    {
        public static void RegisterAuth()
        {
        }
    }
}
