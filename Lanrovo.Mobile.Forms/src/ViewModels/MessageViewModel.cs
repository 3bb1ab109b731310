/*
 * Wraps one Iterable in-app message for display in a message list: the id, HTML body, read flag
 * and target page come from the message, while the caller supplies the title and text. Viewed is
 * the only state that changes after construction, and IsNew and TextColor are derived from it.
 */
using Autofac;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Mobile.Forms.Services.Iterable;
using Lanrovo.Mobile.Forms.Services.Iterable.Responses;
using Microsoft.Extensions.DependencyInjection;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class MessageViewModel : TalvabexViewModel
    {
        private bool _viewed;

        public string Id { get; private set; }

        public string MessageTitle { get; private set; }

        public string MessageText { get; private set; }

        public  string HtmlContent { get; private set; }

        public Message InAppMessage { get; private set; }

        public string PageName { get; private set; }

        public bool Viewed
        {
            get { return _viewed; }
            set { 
                _viewed = value; 
                RaisePropertyChanged("Viewed");
                // IsNew is computed from Viewed, so its change has to be announced here too.
                RaisePropertyChanged("IsNew");
                }
        }

        public bool IsNew
        {
            get { return !Viewed; }
        }
        
        public Color TextColor
        {
            get
            {
                // Unread messages use the normal body text color, and read ones use the
                // viewed-item color.
                if (IsNew)
                {
                    return App.Current.NamedResources.bodyTextColor;
                }
                else
                {
                    return App.Current.NamedResources.viewedItemTextColor;
                }
            }
        }

        public MessageViewModel(ILifetimeScope scope, Message message, string messageTitle, string messageText) : base(scope)
        {
            InAppMessage = message;
            Id = message.MessageId;
            MessageTitle = messageTitle;
            MessageText = messageText;
            HtmlContent = message.Content.Html;
            Viewed = message.Read;
            // A null page name in the custom payload falls back to "Home".
            PageName = message.CustomPayload.PageName ?? "Home";
        }        
    }
}
