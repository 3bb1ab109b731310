using System.Runtime.CompilerServices;
using Lanrovo.Framework;
using Lanrovo.Mobile.Forms.Common;
using Lanrovo.Mobile.Forms.Models;
using Lanrovo.Mobile.Forms.ViewModels;
using Lanrovo.Mobile.Forms.Views.Common;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.Views
{
    public partial class TicketConfirmationPage : TalvabexContentPage<BuyTicketsConfirmationViewModel>
    {
    }
}
