using System.Collections.Generic;

namespace Lanrovo.Web.Umbraco.Mobile.ApiModels.Validators
{
    /// <summary>
    /// Result of Validation.Validate; when IsValid is false, Messages holds at least one message,
    /// the first being the one to show.
    /// </summary>
    public class ValidationResponse
    {
        public ValidationResponse()
        {
            Messages = new List<string>();
        }

        public bool IsValid { get; set; }

        public List<string> Messages { get; set; }
    }
}
