/*
 * Message carrying an AppLifeCycleEvent. The constructor stores the same event in the base Value
 * and in EventThatHappened, which only this class can set.
 */
namespace Lanrovo.Mobile.Forms.Messages
{
    using CommunityToolkit.Mvvm.Messaging.Messages;

    public class AppLifeCycleEventMessage
        : ValueChangedMessage<AppLifeCycleEvent>
    {
        public AppLifeCycleEvent EventThatHappened { get; private set; }
        
        public AppLifeCycleEventMessage(AppLifeCycleEvent lifeCycleEvent) : base(lifeCycleEvent)
        {
            this.EventThatHappened = lifeCycleEvent;
        }
    }
}
