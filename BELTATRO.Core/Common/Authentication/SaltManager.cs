using System;
using System.Security.Cryptography;
using System.Text;

namespace BELTATRO.Core.Common.Authentication
{
    /// <summary>
    /// Salted password hashing: PBKDF2 (HMAC-SHA1) over the password with the salt's UTF-8 bytes,
    /// Base64-encoded. Stored hashes and the database seed are computed the same way.
    /// </summary>
    public static class SaltManager
    {
        public static string HashPassword(string password, string salt, int iterations, int length)
        {
            using (var pbkdf2 = new Rfc2898DeriveBytes(password, Encoding.UTF8.GetBytes(salt), iterations))
            {
                return Convert.ToBase64String(pbkdf2.GetBytes(length));
            }
        }

        /// <summary>
        /// A new salt: length random bytes, Base64-encoded.
        /// </summary>
        public static string GenerateSalt(int length)
        {
            byte[] bytes = new byte[length];
            using (var rng = new RNGCryptoServiceProvider())
            {
                rng.GetBytes(bytes);
            }
            return Convert.ToBase64String(bytes);
        }
    }
}
