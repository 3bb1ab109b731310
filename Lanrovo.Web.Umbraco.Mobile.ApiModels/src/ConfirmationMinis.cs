/*
 * Groups ticket and concession confirmation summaries into two separate lists, both created empty,
 * so callers can add or iterate without null checks.
 */
using System.Collections.Generic;

namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    public class ConfirmationMinis
    {
        public ConfirmationMinis()
        {
            TicketConfirmationMinis = new List<TicketConfirmationMini>();
            ConcessionConfirmationMinis = new List<ConcessionConfirmationMini>();
        }
        public List<TicketConfirmationMini> TicketConfirmationMinis { get; set; }

        public List<ConcessionConfirmationMini> ConcessionConfirmationMinis { get; set; }
    }
}
