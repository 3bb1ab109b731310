/*
 * Seat-change screen that shows a web seat map inside a web view. Prepare copies the ticket's
 * theater, showtime, movie, start time and confirmation number from the navigation parameter and
 * then builds the URL from them, so these fields must be set before GetChangeSeatsUrl runs. For
 * logged-in users the customer id and the escaped auth token are added to the URL. When the screen
 * stops, it broadcasts a TicketUpdatedMessage for the confirmation number unless the user
 * cancelled the swap through CancelSeatSwap.
 */
using Lanrovo.Mobile.Forms.Messages;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Mobile.Forms.Views;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Autofac;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Lanrovo.Framework.Enums.Mobile;
using Xamarin.Essentials;
using System.Diagnostics.CodeAnalysis;

namespace Lanrovo.Mobile.Forms.ViewModels;

public partial class ChangeSeatsViewModel : TalvabexWebViewModel<ChangeSeatsViewModel.Parameters>
{
    private const string CHANGE_SEATS_URL = "ticketSeatMap/mobile";

    private int _theaterId;
    private int _showtimeId;
    private int _movieId;
    private DateTime _startTime;
    private long _confirmationNumber;
    /// <summary>
    /// Set only by CancelSeatSwap, and it stops Stop from sending the ticket update message.
    /// </summary>
    private bool _seatSwapCanceled;

    public string ChangeSeatseUrl { get; protected set; }
    public override string WebViewUrl
    {
        get => ChangeSeatseUrl;
        set
        {
            ChangeSeatseUrl = value;
            RaisePropertyChanged(nameof(WebViewUrl));
            RaisePropertyChanged(nameof(WebViewHttpHeaders));
        }
    }

    public ChangeSeatsViewModel(ILifetimeScope scope) : base(scope)
    {
        _seatSwapCanceled = false;
        AutoTrackTealiumPageView = true;
    }

    public override void Prepare(Parameters parameter)
    {
        // With a null parameter the fields keep their defaults (zeros and DateTime.MinValue), and
        // the URL is still built from them.
        if (parameter != null)
        {
            _theaterId = parameter.TheaterId;
            _showtimeId = parameter.ShowtimeId;
            _movieId = parameter.MovieId;
            _startTime = parameter.StartTime;
            _confirmationNumber = parameter.ConfirmationNumber;
        }
        ChangeSeatseUrl = GetChangeSeatsUrl();
    }

    public override async Task Initialize()
    {
        await base.Initialize();

        Analytics.MeasureScreen(AnalyticsScreenNames.ChangeSeats);
    }

    public override void Stop()
    {
        base.Stop();
        // Closing through BrowseMovies or TicketHistory leaves this flag false, so those paths
        // still announce the ticket update.
        if (!_seatSwapCanceled)
        {
            WeakReferenceMessenger.Default.Send(new TicketUpdatedMessage(_confirmationNumber));
        }
    }


    public string GetChangeSeatsUrl()
    {
        if (!Account.Instance.IsLoggedIn)
        {
            return GetCommonWebTicketSelectorUrl(MobileApp.Instance.Platform);
        }

        return GetChangeSeatsUrlForLoggedInUser(Account.Instance.Customer.Id, MobileApp.Instance.Platform);
    }

    private string GetChangeSeatsUrlForLoggedInUser(int customerId, Framework.Enums.Mobile.Platform platform)
    {
        var client = new CustomerClient();

        string url = GetCommonWebTicketSelectorUrl(platform);

        // Credentials are added only for a positive customer id and a non-empty token; otherwise
        // the guest URL is returned unchanged.
        if (customerId > 0)
        {
            if (!string.IsNullOrEmpty(AuthenticatedServiceClient.Token?.Token))
            {
                url += $"&CustomerId={customerId}&Token={AuthenticatedServiceClient.Token.Token.EscapeData()}";
            }
        }

        return url;
    }

    private string GetCommonWebTicketSelectorUrl(Framework.Enums.Mobile.Platform platform)
    {
        var client = new CustomerClient();
        // Showtime uses the sortable "s" pattern (yyyy-MM-ddTHH:mm:ss), and the platform enum is
        // sent as its integer. Theme is 1 for the light theme and 2 otherwise, including when
        // App.Current is null.
        return string.Format("{0}/TicketSeatMap/Mobile?TheaterId={1}&ShowtimeId={2}&LanrovoMovieId={3}&Showtime={4}&ConfirmationNumber={5}&PlatformId={6}&Theme={7}",
            GetAddress(),
            _theaterId,
            _showtimeId,
            _movieId,
            _startTime.ToString("s"),
            _confirmationNumber,
            (int)platform,
            (App.Current?.SelectedTheme == AppTheme.Light) ? 1 : 2);
    }

    [RelayCommand]
    private async Task BrowseMovies()
    {
        // Sends a page-close request, selects the Movies tab, then closes this view model; the
        // swap is not marked as cancelled.
        WeakReferenceMessenger.Default.Send(new ClosePageMessage());
        SetActiveTab(MainPageTab.Movies);
        await Close();
    }
    [RelayCommand]
    private async Task TicketHistory()
    {
        WeakReferenceMessenger.Default.Send(new ClosePageMessage());
        SetActiveTab(MainPageTab.More);
        await Close();
    }
    [RelayCommand]
    private async Task CancelSeatSwap()
    {
        _seatSwapCanceled = true;
        await Close();
    }

    public void TrackAnalytics(string action)
    {
        var customerDictionary = new Dictionary<string, string>();
        // Logged-out users are reported with the literal "Guest" in place of a numeric customer
        // id.
        if (Account.Instance.IsLoggedIn)
        {
            customerDictionary.Add("CustomerId", Account.Instance.Customer.Id.ToString());
        }
        else
        {
            customerDictionary.Add("CustomerId", "Guest");
        }

        customerDictionary.Add("MovieId", _movieId.ToString());
        customerDictionary.Add("ShowtimeId", _showtimeId.ToString());

        Analytics.MeasureEvent(AnalyticsCategory.ChangeSeat, customerDictionary, false);
    }

    public class Parameters
    {
        public int TheaterId { get; set; }
        public int ShowtimeId { get; set; }
        public int MovieId { get; set; }
        public DateTime StartTime { get; set; }
        public long ConfirmationNumber { get; set; }
    }
}
