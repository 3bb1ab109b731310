/*
 * Builds the URL for a tier progress web view. Prepare takes the tab chosen on the native screen,
 * then SetWebViewUrl appends a query string to the base URL from app settings. The query carries
 * SelectedTab, plus the customer ID and escaped token when the account is logged in and a token is
 * present.
 */
using Autofac;
using Lanrovo.Mobile.Forms.Extensions;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class MovieRewardsTierProgressWebViewModel : TalvabexWebViewModel<MovieRewardsTierProgressWebViewModel.Parameters>
    {
        public int SelectedTab { get; set; }

        public MovieRewardsTierProgressWebViewModel(ILifetimeScope scope) : base(scope)
        {
        }

        public override void Prepare(Parameters parameters)
        {
            SelectedTab = parameters.SelectedTab;

            SetWebViewUrl();
        }

        void SetWebViewUrl()
        {
            var baseUrl = MobileApp.Instance.Settings.TierProgressWebViewURL;
            
            WebViewUrl = baseUrl.AppendQueryString(GetQueryString());
        }

        string GetQueryString()
        {
            string query = $"SelectedTab={SelectedTab}";

            if (Account.Instance.IsLoggedIn)
            {

                // Token?.Token makes a missing token object skip the extra parameters instead of
                // throwing.
                if (!string.IsNullOrEmpty(AuthenticatedServiceClient.Token?.Token))
                {
                    query += $"&CustomerId={Account.Instance.CustomerID}&Token={EscapeExtension.EscapeData(AuthenticatedServiceClient.Token.Token)}";
                }
            }

            return query;
        }

        public class Parameters
        {
            public int SelectedTab { get; set; }
        }
    }
}
