/*
 * Produces a random key as text, not raw bytes.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace RalroRex.Encryption;

public static class KeyGenerator
{
    /// <summary>
    /// keyLength counts random bytes, not output characters. The bytes are Base64-encoded, then '+'
    /// becomes '_', '/' becomes '-' and trailing '=' is cut. For example, 32 bytes give 44 Base64
    /// characters with one '=', which leaves 43.
    /// </summary>
    public static string GenerateRandomCryptographicKey(int keyLength)
    {
        RNGCryptoServiceProvider rngCryptoServiceProvider = new();
        byte[] randomBytes = new byte[keyLength];
        rngCryptoServiceProvider.GetBytes(randomBytes);

        return Convert.ToBase64String(randomBytes)
            .Replace('+', '_')
            .Replace('/', '-')
            .TrimEnd('=');
    }
}
