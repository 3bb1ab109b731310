using Lanrovo.Mobile.Forms.ViewModels;

using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.Views
{
    /// <summary>
    /// The sign-up form: the fields RegisterViewModel validates, the agreement box and Register.
    /// </summary>
    public partial class RegisterPage : TalvabexEntryPage<RegisterViewModel>
    {
        public RegisterPage()
        {
            InitializeComponent();

            // Automation IDs on the inner Entry controls name the fields for UI tests.
            emailAddressEntry.Entry.AutomationId = "Email";
            confirmEmailEntry.Entry.AutomationId = "Confirm Email";
            passwordEntry.Entry.AutomationId = "Password";
            firstNameEntry.Entry.AutomationId = "First Name";
            lastNameEntry.Entry.AutomationId = "Last Name";
            phoneNumberEntry.Entry.AutomationId = "Phone";
            postalCodeEntry.Entry.AutomationId = "ZIP Code";
            passwordEntry.Keyboard = Xamarin.Forms.Keyboard.Create(KeyboardFlags.None);
            SetupEntryScrolling(scrollView, 10);
        }
    }
}
