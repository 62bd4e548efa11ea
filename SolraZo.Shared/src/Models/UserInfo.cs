/*
 * Ties a user id and borrow card number to its secret and its profile. The borrow history starts
 * as an empty list.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace SolraZo.Shared.Models
{
    public class UserInfo
    {
        public int Id { get; set; }

        /// <summary>
        /// Excluded from System.Text.Json output, so the password hash is not written out with the
        /// user.
        /// </summary>
        [JsonIgnore]
        public virtual SecretInfo Secret { get; set; }

        public virtual UserProfileInfo Profile { get; set; }

        public int BorrowCard { get; set; }

        [JsonIgnore]
        public virtual ICollection<BorrowInfo> BorrowHistory { get; set; } = new List<BorrowInfo>();
        
    }
}
