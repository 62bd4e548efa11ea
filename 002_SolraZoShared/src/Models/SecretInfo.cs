using System.Text;

namespace SolraZo.Shared.Models
{
    public class SecretInfo
    {
        public int Id { get; set; }

        public static string Prefix { get; set; } = "";
        private static string Hash(string password)
        {
            var hasher = System.Security.Cryptography.SHA1.Create();
            var hashBytes = hasher.ComputeHash(Encoding.UTF8.GetBytes(Prefix + password));
            return Convert.ToBase64String(hashBytes);
        }

        public string HashedPassword { get; set; }
        public string Password
        {
            set
            {
                HashedPassword = Hash(Prefix + value);
            }
        }

        public bool Validate(string password)
        {
            return HashedPassword == Hash(Prefix + password);
        }
    }
}
