/*
 * Message carrying the loyalty points earned in cine mode, set in its constructor.
 */
namespace Lanrovo.Mobile.Forms.Messages
{
    public class CinemodeRewardMessage
    {
        public int LoyaltyPointsEarned { get; protected set; }

        public CinemodeRewardMessage(int points)
        {
            LoyaltyPointsEarned = points;
        }
    }
}
