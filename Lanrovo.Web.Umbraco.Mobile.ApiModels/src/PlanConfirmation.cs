/*
 * Results of membership and plan changes. ChangeMembershipConfirmation adds benefit, credit and
 * pause details, while ChangePlanConfirmation carries only a header and text. PauseBenefits starts
 * null, and PauseDate is nullable.
 */
using System;
using System.Collections.Generic;

namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    public class ChangeMembershipConfirmation
    {
        public bool Success { get; set; }

        public string BenefitsText { get; set; }

        public string CreditsText { get; set; }

        public DateTime? PauseDate { get; set; }

        public int PauseDuration { get; set; }

        public List<string> PauseBenefits { get; set; }
    }

    public class ChangePlanConfirmation
    {
        public bool Success { get; set; }

        public string ChangePlanConfirmationText { get; set; }

        public string ChangePlanConfirmationHeader { get; set; }
    }
}
