/*
 * Message carrying a bool, stored as the base Value and in IsMFAEnrolled, which only this class or
 * its subclasses can set.
 */
namespace Lanrovo.Mobile.Forms.Messages
{
    using CommunityToolkit.Mvvm.Messaging.Messages;

    public class MFAEnrollmentChangedMessage
        : ValueChangedMessage<bool>
    {
        public bool IsMFAEnrolled { get; protected set; }

        public MFAEnrollmentChangedMessage(bool isMFAEnrolled) : base(isMFAEnrolled)
        {
            this.IsMFAEnrolled = isMFAEnrolled;
        }
    }
}
