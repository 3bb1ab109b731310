/*
 * Presents a single remote notification for list binding. Every display value is read live from
 * the wrapped notification, so replacing it through LanrovoNotification refreshes all bindings at
 * once. MarkViewed first asks the notifications manager to record the view, then refreshes only
 * the view-state properties. The extension at the end builds an instance and sets its notification
 * in one step.
 */
using System;
using Lanrovo.Mobile.Forms.Utilities;
using Xamarin.Forms;
using Lanrovo.Mobile.Forms.Extensions;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    /// <summary>
    /// Wraps one LanrovoRemoteNotification. Every display property is derived from it.
    /// </summary>
    public class LanrovoNotificationViewModel : TalvabexViewModel
    {
        private LanrovoRemoteNotification _lanrovoNotification;
        public LanrovoRemoteNotification LanrovoNotification
        {
            get => _lanrovoNotification;
            set
            {
                _lanrovoNotification = value;
                // Every other property derives from this field, so one notification is raised for
                // all of them instead of one per property.
                RaiseAllPropertiesChanged();
            }
        }

        public string Id => _lanrovoNotification?.Id;
        /// <summary>
        /// Unlike the ?. properties, MessageTitle requires LanrovoNotification to be set.
        /// </summary>
        public string MessageTitle => _lanrovoNotification.Title;
        public string MessageText => _lanrovoNotification?.Message;
        public string ImageResourceName => _lanrovoNotification?.ImageResourceName;
        public string NavigationUrl => _lanrovoNotification?.NavigationUrl;
        public string AttachmentUrl => _lanrovoNotification?.AttachmentUrl;
        public DateTime? Viewed => _lanrovoNotification?.Viewed;
        public string Category => _lanrovoNotification?.Category;
        public string Default_CTA_Text
        {
            get
            {
                // Falls back to the fixed default when there is no notification or when its CTA
                // text is null, empty or whitespace.
                if (_lanrovoNotification != null && !string.IsNullOrWhiteSpace(_lanrovoNotification.CTA_Default_Text))
                {
                    return _lanrovoNotification.CTA_Default_Text;
                }
                return "Learn More";

            }
        }
        public bool HasAttachmentUrl => !string.IsNullOrEmpty(_lanrovoNotification?.AttachmentUrl);
        public string AgeCaption
        {
            get
            {
                // Age is measured against DateTime.UtcNow and, like MessageTitle, needs
                // LanrovoNotification set. Each band floors the total in its own unit. For
                // example, 90 minutes gives TotalMinutes 90 and TotalHours 1.5, so "1 h". 400 days
                // gives 400 / 365 ≈ 1.1, so "1 y".
                var age = DateTime.UtcNow.Subtract(_lanrovoNotification.Received);

                if (age.TotalMinutes < 60)
                {
                    return $"{(int)Math.Floor(age.TotalMinutes)} m";
                }

                if (age.TotalHours < 24)
                {
                    return $"{(int)Math.Floor(age.TotalHours)} h";
                }

                if (age.TotalDays < 365)
                {
                    return $"{(int)Math.Floor(age.TotalDays)} d";
                }

                return $"{(int)Math.Floor(age.TotalDays / 365.0)} y";
            }
        }

        /// <summary>
        /// A notification counts as new until its Viewed timestamp has a value; TextColor uses this
        /// to choose between the app's body colour and its viewed-item colour.
        /// </summary>
        public bool IsNew => !Viewed.HasValue;
        public Color TextColor => IsNew ? App.Current.NamedResources.bodyTextColor : App.Current.NamedResources.viewedItemTextColor;

        public LanrovoNotificationViewModel(Autofac.ILifetimeScope scope) : base(scope)
        {
        }

        public void MarkViewed()
        {
            NotificationsMgr.Instance.SilentMarkNotificationViewed(LanrovoNotification);

            // IsNew and TextColor are raised after the manager call so that bound rows re-read
            // Viewed and recolour.
            RaisePropertyChanged(nameof(MarkViewed));
            RaisePropertyChanged(nameof(IsNew));
            RaisePropertyChanged(nameof(TextColor));
        }
    }

    public static class LanrovoNotificationViewModelExtensions
    {
        public static LanrovoNotificationViewModel ToLanrovoNotificationViewModel(this LanrovoRemoteNotification notification, Autofac.ILifetimeScope scope)
        {
            return new LanrovoNotificationViewModel(scope)
            {
                LanrovoNotification = notification
            };
        }
    }
}
