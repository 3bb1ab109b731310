using Lanrovo.Framework.Enums.Customer;
using System.Collections.Generic;

namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    /// <summary>
    /// The benefit lines of one program; CurrentSubscriptionBenefits starts empty.
    /// </summary>
    public class Benefits
    {
        public Benefits()
        {
            CurrentSubscriptionBenefits = new List<string>();
        }

        public Program Program { get; set; }

        /// <summary>
        /// Heading shown above the benefit lines, such as the program's name.
        /// </summary>
        public string Title { get; set; }

        public List<string> CurrentSubscriptionBenefits { get; set; }
    }
}
