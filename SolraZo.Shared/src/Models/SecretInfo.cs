using System.Security.Cryptography;
using System.Text;

namespace SolraZo.Shared.Models
{
    public class SecretInfo
    {
        public int Id { get; set; }

        public static string Prefix { get; set; } = "";
        /// <summary>
        /// PBKDF2 (HMAC-SHA512, 100,000 rounds) over the password with the given salt; the result
        /// is the Base64 of the salt followed by the derived key, so Validate can read the salt back.
        /// </summary>
        private static string Hash(string password, byte[] salt)
        {
            var hashBytes = Rfc2898DeriveBytes.Pbkdf2(Encoding.UTF8.GetBytes(Prefix + password), salt, 100_000, HashAlgorithmName.SHA512, 32);
            return Convert.ToBase64String(salt.Concat(hashBytes).ToArray());
        }

        public string HashedPassword { get; set; }
        public string Password
        {
            set
            {
                HashedPassword = Hash(Prefix + value, RandomNumberGenerator.GetBytes(16));
            }
        }

        public bool Validate(string password)
        {
            return HashedPassword != null && HashedPassword == Hash(Prefix + password, Convert.FromBase64String(HashedPassword)[..16]);
        }
    }
}
