/*
 * Builds the address of the passes web page. It joins the web base address and a configured path,
 * then adds query values for the event, customer, session token, platform and theme.
 */
using Autofac;
using Lanrovo.Mobile.Forms.Views;
using Microsoft.Extensions.DependencyInjection;
using Xamarin.Forms;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public static class DFBOscarWeekUrlHelper
    {
        public static string GetDFBOscarsMovieUrl(DFBOscarWeekPassesViewModel.Parameters parameters)
        {
            var webUrl = TalvabexWebViewModel.GetAddress();
            // The light theme maps to 1; any other theme, or a null App.Current, maps to 2.
            var theme = App.Current?.SelectedTheme == AppTheme.Light ? 1 : 2;
            var deviceType = (int)MobileApp.Instance.Platform;

            return
                $"{webUrl}" +
                $"/{MobileApp.Instance.Settings.DigitalFestivalBadgesPath}?" +
                $"ContentId={parameters.SpecialEventId}&" +
                $"CustomerId={Account.Instance.CustomerID}&" +
                $"Token={AuthenticatedServiceClient.Token?.Token.EscapeData() ?? null}&" +
                $"PlatformId={deviceType}&" +
                $"Theme={theme}&" +
                $"ismobileappcontext=true";
        }
    }
}
