/*
 * Points a web view at a refund page built from a configured base URL and the confirmation number.
 * When the account is logged in, it also adds an escaped token and the customer id. Prepare
 * supplies the confirmation number and showtime id. When the page reports success, a
 * ticket-updated message is broadcast, the showtime's tracked calendar event is removed and the
 * view closes. Cancelling only closes.
 */
using CommunityToolkit.Mvvm.Input;
using Plugin.Calendars;
using System;
using System.Linq;
using System.Threading.Tasks;
using Lanrovo.Mobile.Forms.Extensions;
using Autofac;
using static Lanrovo.Web.Umbraco.Mobile.ApiClients.AuthenticatedServiceClient;
using Plugin.Calendars.Abstractions;
using System.Collections.Generic;
using CommunityToolkit.Mvvm.Messaging;
using Lanrovo.Mobile.Forms.Messages;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public partial class RefundTicketsViewModel : TalvabexWebViewModel<RefundTicketsViewModel.Parameters>
    {
        /// <summary>
        /// Showtime whose tracked calendar event is removed after a completed refund; a null or
        /// blank value skips the removal.
        /// </summary>
        private string _showtimeId;

        public long ConfirmationNumber { get; private set; }

        public string RefundUrl { get; protected set; }

        public RefundTicketsViewModel(ILifetimeScope scope) : base(scope)
        {
        }

        /// <summary>
        /// Exposed as the generated CancelConfirmationCommand; it closes without sending the update
        /// message or touching the calendar.
        /// </summary>
        [RelayCommand]
        private async Task CancelConfirmation(string arg)
        {
            await Close();
        }

        public override void Prepare(Parameters parameter)
        {
            if (parameter != null)
            {
                ConfirmationNumber = parameter.ConfirmationNumber;
                // ConfirmationNumber is assigned first because the URL builders read it; a null
                // parameter leaves the URL and the number unset.
                WebViewUrl = GetRefundTicketUrl();
                _showtimeId = parameter.ShowtimeId;
            }
        }

        public async override Task Initialize()
        {
            await base.Initialize();
        }

        [RelayCommand]
        public async Task ShowConfirmation(string confirmationRedirectUrl)
        {
            // The message goes out before cleanup and close; DeleteCalendarEvent logs rather than
            // throws, so the close still runs if the calendar lookup fails.
            WeakReferenceMessenger.Default.Send(new TicketUpdatedMessage(ConfirmationNumber));
            await DeleteCalendarEvent();
            await Close();
        }

        private async Task DeleteCalendarEvent()
        {
            try
            {
                if (!string.IsNullOrWhiteSpace(_showtimeId))
                {
                    var tracking = MobileApp.Instance.GetCalendarEventTracking(_showtimeId);
                    if (tracking != null)
                    {
                        // The tracking record supplies the calendar id, the time window and the
                        // title; events are searched only inside that window.
                        var selectedCalendar = await CrossCalendars.Current.GetCalendarByIdAsync(tracking.ExternalId);
                        IList<CalendarEvent> events = await CrossCalendars.Current.GetEventsAsync(selectedCalendar, tracking.StartTime, tracking.EndTime);
                        if (events.Any())
                        {
                            // Only the first event whose name exactly matches the tracked title is
                            // deleted; other same-named events in the window stay.
                            var deleteEvent = events.Where(x => x.Name == tracking.Title).FirstOrDefault();
                            if (deleteEvent != null)
                            {
                                await CrossCalendars.Current.DeleteEventAsync(selectedCalendar, deleteEvent);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Failures are logged and swallowed so that a completed refund still closes the
                // page.
                MobileApp.Instance.LogException(e);
            }
        }

        public string GetRefundTicketUrl()
        {
            // RefundUrl is reset to the configured base on every call, so repeated calls do not
            // stack query strings.
            RefundUrl = MobileApp.Instance.Settings.RefundTicketsWithConfirmationNumberURL;
            if (!Account.Instance.IsLoggedIn)
            {
                return GetRefundTicketUrlForNonLoggedInUser();
            }

            return GetRefundTicketUrlForLoggedInUser();
        }

        private string GetRefundTicketUrlForNonLoggedInUser()
        {
            RefundUrl = RefundUrl.AppendConfirmationQueryString(ConfirmationNumber);
            return RefundUrl;
        }

        private string GetRefundTicketUrlForLoggedInUser()
        {
            // The token is percent-escaped, for example '+' becomes %2B and '/' becomes %2F, so it
            // survives as a single query value.
            RefundUrl = RefundUrl.AppendConfirmationQueryString(ConfirmationNumber, Token.Token.EscapeData(), Account.Instance.Customer.Id);
            return RefundUrl;
        }

        public class Parameters
        {
            public string WebViewUrl { get; set; }
            public long ConfirmationNumber { get; internal set; }
            public string ShowtimeId { get; set; }
        }
    }
}
