/*
 * Sets up the sign-in page after its XAML layout loads: tags the inner email and password entries
 * for UI automation, gives the password field a keyboard with no flags, and hands its scroll view
 * to the base page's entry scrolling.
 */
using System;
using Lanrovo.Mobile.Forms.ViewModels;

using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.Views
{
    public partial class SignInPage : TalvabexEntryPage<SignInViewModel>
    {
        public SignInPage()
        {
            InitializeComponent();

            // These must follow InitializeComponent, which creates the named entry fields.
            emailAddressEntry.Entry.AutomationId = "emailAddressEntry";
            passwordEntry.Entry.AutomationId = "passwordEntry";
            passwordEntry.Keyboard = Xamarin.Forms.Keyboard.Create(KeyboardFlags.None);
            SetupEntryScrolling(scrollView, 10);
        }

        private void BiometricsToggled(object sender, EventArgs e)
        {

        }
    }
}
