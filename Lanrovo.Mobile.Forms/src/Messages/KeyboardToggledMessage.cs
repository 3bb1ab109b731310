/*
 * Message reporting whether the keyboard is shown and how tall it is. The nested Parameters object
 * becomes the base Value, and its two fields are also copied onto the message itself.
 */
namespace Lanrovo.Mobile.Forms.Messages
{
    using CommunityToolkit.Mvvm.Messaging.Messages;

    public class KeyboardToggledMessage : ValueChangedMessage<KeyboardToggledMessage.Parameters>
    {
        public bool IsDisplayed { get; }
        public double KeyboardHeight { get; }


        public KeyboardToggledMessage(Parameters keymsgParams) : base(keymsgParams)
        {
            // Reading the fields here means a null Parameters throws a NullReferenceException.
            this.IsDisplayed = keymsgParams.IsDisplayed;
            this.KeyboardHeight = keymsgParams.KeyboardHeight;
        }

        public class Parameters
        {
            public bool IsDisplayed { get; }
            public double KeyboardHeight { get; }

            public Parameters(bool isDisplayed, double height)
            {
                this.IsDisplayed = isDisplayed;
                this.KeyboardHeight = height;
            }
        }
    }
}
