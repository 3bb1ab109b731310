/*
 * Test screen whose three buttons each fire one call on the injected IFacebook service. Where a
 * call needs a payload, it first fetches real data from the API clients. Every handler logs any
 * exception through MobileApp.Instance.LogException, so a failed call leaves the screen usable.
 */
using Lanrovo.Mobile.Forms.Services.Facebook;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Lanrovo.Mobile.Forms.ViewModels
{
	public class TestFacebookAPIViewModel : TalvabexViewModel
    {
        private IFacebook _facebook;
        public TestFacebookAPIViewModel(Autofac.ILifetimeScope scope, IFacebook facebook) : base(scope)
		{
			Title = "Test Facebook API Calls";

            Button1Command = SetupAsyncCommand(new Func<Task>(Button1Handler), true);
            Button2Command = SetupAsyncCommand(new Func<Task>(Button2Handler), true);
            Button3Command = SetupAsyncCommand(new Func<Task>(Button3Handler), true);

            _facebook = facebook;
        }

        public ICommand Button1Command { get; protected set; }

        private async Task Button1Handler()
        {
            try
            {
                await _facebook.ActivateAppAsync();
            }
            catch (Exception e)
            {
                MobileApp.Instance.LogException(e);
            }
        }

        public ICommand Button2Command { get; protected set; }

        private async Task Button2Handler()
        {
            try
            {
                // A fixed argument is requested each time, and the response's Data becomes the
                // viewed-movie payload.
                var clientResponse = await new MovieClient(false).MovieAsync(31313);
                await _facebook.MovieViewedAsync(clientResponse.Data);
            }
            catch (Exception e)
            {
                MobileApp.Instance.LogException(e);
            }
        }

        public ICommand Button3Command { get; protected set; }

        private async Task Button3Handler()
        {
            try
            {
                // The confirmation is fetched with fixed arguments, and its Data becomes the
                // purchase payload.
                var clientResponse = await new CustomerClient().ConfirmationAsync("test.user@mail.example", 2318233480026L );
                await _facebook.PurchaseCompletedAsync(clientResponse.Data);
            }
            catch (Exception e)
            {
                MobileApp.Instance.LogException(e);
            }
        }
    }
}
