/*
 * A message text tagged with an ExpirationMessageType; AccountSummary holds a list of these.
 */
using Lanrovo.Framework.Enums.Customer;

namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    public class ExpirationMessage
    {
        public ExpirationMessageType MessageType { get; set; }

        public string Message { get; set; }
    }
}
