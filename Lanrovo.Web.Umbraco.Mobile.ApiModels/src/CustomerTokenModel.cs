/*
 * Pairs a token string and its expiry with a BasicCustomer; the constructor sets nothing.
 */
using System;

namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    public class CustomerTokenModel
    {
        public DateTime TokenExpireDate { get; set; }

        public string Token { get; set; }

        public BasicCustomer Customer { get; set; }

        public CustomerTokenModel()
        {
        }
    }
}
