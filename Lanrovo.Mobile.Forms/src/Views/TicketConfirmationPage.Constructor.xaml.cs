/*
 * Constructs a ticket confirmation page bound to BuyTicketsConfirmationViewModel through its
 * generic base, with its XAML layout compiled at build time.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using CommunityToolkit.Mvvm.Messaging;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;



namespace Lanrovo.Mobile.Forms.Views
{
	[XamlCompilation (XamlCompilationOptions.Compile)]
	public partial class TicketConfirmationPage : TalvabexContentPage<BuyTicketsConfirmationViewModel>
	{
		public TicketConfirmationPage ()
		{
			// Builds the controls declared in this page's XAML, so named elements stay null until
			// this call returns.
			InitializeComponent ();
		}
	}
}
