/*
 * Wraps one content-page search result whose command navigates to that page's URL.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class OmniSearchContentPageItemViewModel : TalvabexViewModel
    {
        public ContentPage ContentPage { get; set; }

        public OmniSearchContentPageItemViewModel(Autofac.ILifetimeScope scope, ContentPage contentPage) : base(scope)
        {
            ContentPage = contentPage;

            // The async command runs ViewContentPageHandler, which reads ContentPage at run time,
            // so a later replacement of the property is honoured.
            ViewContentPageCommand = SetupAsyncCommand(ViewContentPageHandler);
            
        }

        public ICommand ViewContentPageCommand { get; protected set; }

        private async Task ViewContentPageHandler()
        {
            // A missing page, or a null or empty URL, makes the command a no-op.
            if (!string.IsNullOrEmpty(ContentPage?.Url))
            {
                await Navigate(ContentPage.Url);
            }
        }
    }
}
