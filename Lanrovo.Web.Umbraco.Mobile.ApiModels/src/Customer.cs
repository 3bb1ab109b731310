using Lanrovo.Framework.Enums.Customer;
using System;

namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    /// <summary>
    /// A customer's full profile; Gender and BirthDate are null when not given.
    /// </summary>
    public class Customer : BasicCustomer
    {
        public GenderType? Gender { get; set; }

        public DateTime? BirthDate { get; set; }
    }
}
