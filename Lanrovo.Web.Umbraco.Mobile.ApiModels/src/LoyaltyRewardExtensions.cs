/*
 * IsTicketRewardType is true for exactly four values: Ticket, RewardTickets, DinerNightTicket and
 * DinerDayTicket.
 */
using Lanrovo.Framework.Enums.Loyalty;

namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    public static class LoyaltyRewardExtensions
    {
        public static bool IsTicketRewardType(this RewardType type) => type == RewardType.Ticket || type == RewardType.RewardTickets || type == RewardType.DinerNightTicket || type == RewardType.DinerDayTicket;
    }
}
