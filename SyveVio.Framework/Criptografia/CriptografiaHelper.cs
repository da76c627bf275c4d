/*
 * Encrypts stored secrets with AES under a key derived once, by SHA-256, from a fixed text, and
 * hashes user passwords with MD5. CryptoV returns Base64 of a fresh random IV followed by the
 * ciphertext; DecryptoV reads the IV back from the front of that buffer, so it only reverses text
 * made by CryptoV with this same key.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace SyveVio.Framework.Criptografia
{
    /// <summary>
    /// Reversible encryption of stored secrets (CryptoV/DecryptoV) and the MD5 hash that user
    /// passwords are stored as.
    /// </summary>
    public static class CriptografiaHelper
    {
        /// <summary>
        /// SHA-256 gives 32 bytes, so Aes runs with a 256-bit key.
        /// </summary>
        private static readonly byte[] Chave = SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes("SyveVio.Framework.Criptografia"));

        public static string CryptoV(string texto)
        {
            if (texto == null)
                return null;
            using (var aes = Aes.Create())
            {
                aes.Key = Chave;
                // A new IV on each call means the same text encrypts to different output every
                // time.
                aes.GenerateIV();
                using (var cifrador = aes.CreateEncryptor())
                {
                    byte[] dados = Encoding.UTF8.GetBytes(texto);
                    byte[] cifrado = cifrador.TransformFinalBlock(dados, 0, dados.Length);
                    // Example: 5 bytes of UTF-8 pad to one 16-byte block, so the buffer is 16 IV
                    // bytes plus 16 ciphertext bytes, 44 Base64 characters.
                    byte[] saida = new byte[aes.IV.Length + cifrado.Length];
                    Buffer.BlockCopy(aes.IV, 0, saida, 0, aes.IV.Length);
                    Buffer.BlockCopy(cifrado, 0, saida, aes.IV.Length, cifrado.Length);
                    return Convert.ToBase64String(saida);
                }
            }
        }

        public static string DecryptoV(string texto)
        {
            if (texto == null)
                return null;
            byte[] entrada = Convert.FromBase64String(texto);
            using (var aes = Aes.Create())
            {
                aes.Key = Chave;
                // BlockSize is 128 bits, so the first 16 bytes are the IV; text that is not
                // Base64, or shorter than that, throws.
                byte[] iv = new byte[aes.BlockSize / 8];
                Buffer.BlockCopy(entrada, 0, iv, 0, iv.Length);
                aes.IV = iv;
                using (var decifrador = aes.CreateDecryptor())
                {
                    // A different key or altered text will usually fail the padding check and
                    // throw CryptographicException.
                    byte[] dados = decifrador.TransformFinalBlock(entrada, iv.Length, entrada.Length - iv.Length);
                    return Encoding.UTF8.GetString(dados);
                }
            }
        }

        /// <summary>
        /// 32 lower-case hex digits, as the column usuario.senha holds them.
        /// </summary>
        public static string GeraHashMD5(string texto)
        {
            // Null text throws here, unlike CryptoV and DecryptoV, which return null.
            using (var md5 = MD5.Create())
            {
                var hash = new StringBuilder();
                foreach (byte b in md5.ComputeHash(Encoding.UTF8.GetBytes(texto)))
                    hash.Append(b.ToString("x2"));
                return hash.ToString();
            }
        }
    }
}
