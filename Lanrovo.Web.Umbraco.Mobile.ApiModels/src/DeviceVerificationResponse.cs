/*
 * Result of checking an MFA code: the outcome, invalid attempts left and a lockout duration.
 */
using Lanrovo.Framework.Enums.Customer;

namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    public class DeviceVerificationResponse
    {
        public MFACodeVerificationReponse MFACodeVerificationResponse { get; set; }

        public int InvalideCodeAttemptsLeft { get; set; }

        public int AccountLockoutDuration { get; set; }
    }
}
