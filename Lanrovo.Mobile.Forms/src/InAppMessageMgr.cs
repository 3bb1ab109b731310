using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using Lanrovo.Mobile.Forms.Services.Iterable;
using Lanrovo.Mobile.Forms.ViewModels;
using Lanrovo.Mobile.Forms.Views.Messages;
using Rg.Plugins.Popup.Services;

namespace Lanrovo.Mobile.Forms
{
    /// <summary>
    /// In-app messages: fetched from Iterable for the signed-in customer at most once per polling
    /// delay, and each shown once in a popup over the page whose InAppMessagePageName it names (a
    /// message without a page name belongs to Home).
    /// </summary>
    public class InAppMessageMgr
    {
        private const int MessageCount = 10;

        public static InAppMessageMgr Instance { get; } = new InAppMessageMgr();

        private List<Message> _messages = new List<Message>();
        private int? _customerId;
        private DateTime _fetched;

        public async void ShowMessageForPage(TalvabexViewModel viewModel)
        {
            try
            {
                var pageName = viewModel?.InAppMessagePageName;
                var customer = Account.Instance.Customer;
                if (string.IsNullOrEmpty(pageName) || customer == null || !MobileApp.Instance.Settings.EnableInAppMessaging
                    || PopupNavigation.Instance.PopupStack.Count > 0)
                {
                    return;
                }

                var iterable = viewModel.Scope.Resolve<IIterable>();
                if (_customerId != customer.Id || DateTime.UtcNow - _fetched >= TimeSpan.FromMinutes(MobileApp.Instance.Settings.InAppMessagePollingDelayMinutes))
                {
                    _customerId = customer.Id;
                    _fetched = DateTime.UtcNow;
                    _messages = (await iterable.GetMessages(customer, MessageCount))?.InAppMessages ?? new List<Message>();
                }

                var message = _messages.FirstOrDefault(m => !m.Read && m.Content != null && (m.CustomPayload?.PageName ?? "Home") == pageName);
                if (message == null || PopupNavigation.Instance.PopupStack.Count > 0)
                {
                    return;
                }
                message.Read = true;
                message.CustomPayload ??= new MessageCustomPayload();

                var detail = viewModel.Scope.Resolve<MessageDetailViewModel>();
                detail.Prepare(new MessageDetailViewModel.Parameters(new MessageViewModel(viewModel.Scope, message, null, null)));
                await PopupNavigation.Instance.PushAsync(new MessagePopupPage { BindingContext = detail });
                await iterable.TrackInAppMessageOpenAsync(customer, message);
            }
            catch (Exception ex)
            {
                MobileApp.Instance.LogException(ex);
            }
        }
    }
}
