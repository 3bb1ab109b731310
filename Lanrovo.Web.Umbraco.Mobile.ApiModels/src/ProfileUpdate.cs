using Lanrovo.Framework.Enums.Customer;
using System;

namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    /// <summary>
    /// Profile update request body. OldPassword confirms an email or password change; NewPassword is
    /// set only when the password changes.
    /// </summary>
    public class ProfileUpdate
    {
        public int Id { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string Email { get; set; }

        public string Phone { get; set; }

        public string PostalCode { get; set; }

        public GenderType? Gender { get; set; }

        public DateTime? BirthDate { get; set; }

        public string OldPassword { get; set; }

        public string NewPassword { get; set; }
    }
}
