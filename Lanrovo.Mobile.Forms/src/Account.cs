using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Autofac;
using CommunityToolkit.Mvvm.Messaging;
using Lanrovo.Framework.Enums.Customer;
using Lanrovo.Mobile.Common.Interfaces;
using Lanrovo.Mobile.Forms.Enums;
using Lanrovo.Mobile.Forms.Extensions;
using Lanrovo.Mobile.Forms.Messages;
using Lanrovo.Mobile.Forms.ViewModels;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Newtonsoft.Json;
using Plugin.Fingerprint.Abstractions;
using Xamarin.Essentials;

namespace Lanrovo.Mobile.Forms
{
    /// <summary>
    /// The signed-in customer's state over CustomerClient: the token and profile, the account
    /// summary and membership status, favourite theatres, the watch list, and the confirmations
    /// kept on the device for guests and offline use.
    /// </summary>
    public class Account
    {
        public static Account Instance { get; } = new Account();

        private const string DataDir = "data";
        private const string TokenKey = "customertoken";
        private const string CredentialsKey = "customercredentials";
        private const string AccountStatusFilename = "accountstatus.json";
        private const string TicketConfirmationsFilename = "ticketconfirmations.json";
        private const string ConcessionConfirmationsFilename = "concessionconfirmations.json";
        private const string GuestFavoritesFilename = "favoritetheaters.json";

        private Account()
        {
            // A refused token is renewed once with the saved credentials, then the call is replayed.
            AuthenticatedServiceClient.RenewAuthToken = RenewAuthTokenAsync;
        }

        public event LoginStateChangedHandler LoginStateChanged;
        public event AccountSummaryChangedHandler AccountSummaryChanged;
        public event FavoriteTheaterToggledHandler FavoriteTheaterToggled;
        public event EventHandler ProfileUpdated;

        #region State
        public bool IsLoggedIn => AuthenticatedServiceClient.Token != null;

        public BasicCustomer Customer => AuthenticatedServiceClient.Token?.Customer;

        public string CustomerID => Customer?.Id.ToString();

        /// <summary>
        /// Loyalty calls take the customer's id.
        /// </summary>
        public string LoyaltyID => CustomerID;

        public string UserName => Customer?.Email;

        public string CustomerFullName => $"{Customer?.FirstName} {Customer?.LastName}".Trim();

        public string CustomerGreeting => IsLoggedIn ? $"Hi, {Customer.FirstName}" : "Hi, Movie Fan";

        public AccountSummary AccountSummary { get; private set; }

        public CustomerAccountStatus CustomerAcctStatus { get; private set; } = CustomerAccountStatus.CreateDefault();

        public CustomerSpecialEventInfo CustomerSpecialEventInfo { get; private set; }

        /// <summary>
        /// A guest's favourite theatres are kept on the device.
        /// </summary>
        public List<BasicTheater> Favorites => (Customer?.FavoriteTheaters ?? GuestFavorites).Cast<BasicTheater>().ToList();

        private List<FavoriteTheater> _guestFavorites;

        private List<FavoriteTheater> GuestFavorites => _guestFavorites ??= ReadFile<List<FavoriteTheater>>(GuestFavoritesFilename) ?? new List<FavoriteTheater>();

        public List<MovieMetaData> MoviesWatchList { get; private set; } = new List<MovieMetaData>();

        public List<MovieMetaData> RecommendedMovies { get; private set; } = new List<MovieMetaData>();

        public bool HasSubscriptionBenefits => IsLoggedIn && CustomerAcctStatus.HasSubscriptionBenefits;

        public bool HasInvalidPayment => IsLoggedIn && CustomerAcctStatus.HasInvalidPayment;

        /// <summary>
        /// A member of the tiered membership program.
        /// </summary>
        public bool IsInMCP => IsLoggedIn && CustomerAcctStatus.SubscriptionTier > 0;

        public string CustomerAnalyticsType => !IsLoggedIn ? "Guest" : CustomerAcctStatus.Program.ToString();

        public bool HasDFBPasses { get; set; }

        /// <summary>
        /// Set when the saved session can no longer be used and the customer must sign in again,
        /// or when the sign-in stopped for a device that two-step verification has still to verify.
        /// </summary>
        public bool ShouldRefreshSignIn { get; set; }

        public bool MFA_Verified { private get; set; }

        public bool HasSavedToken => !string.IsNullOrEmpty(SecureStorage.GetAsync(TokenKey).Result);
        #endregion

        #region Biometrics
        public string AuthType => DeviceInfo.Platform == DevicePlatform.iOS ? "Face ID" : "Fingerprint";

        public string AuthTypeScanCaption => DeviceInfo.Platform == DevicePlatform.iOS ? "face" : "fingerprint";

        public bool IsBiometricsEnabled => CrossFingerprint().IsAvailableAsync().Result;

        public bool ShouldUseBiometrics => Settings.UseBiometrics && IsBiometricsEnabled;

        public bool BiometricVerificationExpired =>
            DateTime.Now - Settings.LastBiometricVerification > TimeSpan.FromMinutes(MobileApp.Instance.Settings.TouchIdExpireMinutes);

        public async Task<FingerprintAuthenticationResult> BiometricVerifyAsync(string title, string reason)
        {
            var result = await CrossFingerprint().AuthenticateAsync(new AuthenticationRequestConfiguration(title, reason));
            if (result.Authenticated)
            {
                Settings.LastBiometricVerification = DateTime.Now;
            }
            return result;
        }

        private static IFingerprint CrossFingerprint() => App.Current.Container.Resolve<IFingerprint>();
        #endregion

        #region Sign in and out
        public async Task LoginAsync(string email, string password, bool useFingerPrintSignIn = false, bool callAPI = true, bool saveCredentials = false)
        {
            if (callAPI)
            {
                await new CustomerClient().CustomerV2Async(email, password);
            }
            if (saveCredentials || useFingerPrintSignIn)
            {
                await SecureStorage.SetAsync(CredentialsKey, JsonConvert.SerializeObject(new Credentials { UserName = email, Password = password, UseTouchID = useFingerPrintSignIn }));
            }
            await OnSignedIn();
        }

        /// <summary>
        /// Resumes the saved session. An expired token is renewed with the saved credentials;
        /// without them the customer has to sign in again.
        /// </summary>
        public async Task LoginSilentlyAsync()
        {
            var saved = await SecureStorage.GetAsync(TokenKey);
            if (string.IsNullOrEmpty(saved))
                return;

            var token = JsonConvert.DeserializeObject<CustomerTokenModel>(saved);
            if (token.TokenExpireDate <= DateTime.UtcNow)
            {
                if (!await GetHasSavedCredentials())
                {
                    ShouldRefreshSignIn = true;
                    return;
                }
                await RenewAuthTokenAsync();
            }
            else
            {
                AuthenticatedServiceClient.Token = token;
            }
            await OnSignedIn();
        }

        public async Task RegisterAsync(string firstName, string lastName, string email, string password, string phone, string postalCode, bool saveCredentials)
        {
            await new CustomerClient().CreateAsync(firstName, lastName, email, password, phone, postalCode);
            if (saveCredentials)
            {
                await SecureStorage.SetAsync(CredentialsKey, JsonConvert.SerializeObject(new Credentials { UserName = email, Password = password }));
            }
            await OnSignedIn();
        }

        public async Task ResetPasswordAsync(string email)
        {
            await new CustomerClient().ResetPasswordAsync(email);
        }

        public Task<bool> GetHasSavedCredentials() => Task.FromResult(!string.IsNullOrEmpty(SecureStorage.GetAsync(CredentialsKey).Result));

        public async Task<Credentials> LoadCredentials()
        {
            var saved = await SecureStorage.GetAsync(CredentialsKey);
            return string.IsNullOrEmpty(saved) ? null : JsonConvert.DeserializeObject<Credentials>(saved);
        }

        public async Task SaveCustomerToken()
        {
            await SecureStorage.SetAsync(TokenKey, JsonConvert.SerializeObject(AuthenticatedServiceClient.Token));
        }

        private async Task RenewAuthTokenAsync()
        {
            var credentials = await LoadCredentials();
            // Without saved credentials a session that is still good is kept as it is.
            if (credentials == null && AuthenticatedServiceClient.Token?.TokenExpireDate > DateTime.UtcNow)
                return;
            if (credentials == null)
                throw new InvalidOperationException("No saved credentials to renew the session with.");
            await new CustomerClient().CustomerV2Async(credentials.UserName, credentials.Password);
            await SaveCustomerToken();
        }

        private async Task OnSignedIn()
        {
            Settings.LastLoginUTC = DateTime.UtcNow;
            await SaveCustomerToken();
            ServiceClientCache.Instance.AccountLastChangedUtc = DateTime.UtcNow;
            try
            {
                await RefreshAccountSummary(silent: true);
                await RefreshSubscriptionStatus();
                await MobileApp.Instance.UpdateMobileRegistrationUserAsync();
            }
            catch (RestAuthException)
            {
                throw;
            }
            catch (RestUnauthorizedDeviceException)
            {
                // Two-step verification redoes the sign-in once the device is verified.
                ShouldRefreshSignIn = true;
                throw;
            }
            catch (Exception ex)
            {
                MobileApp.Instance.LogException(ex);
            }
            finally
            {
                // Pages that follow the sign-in read the summary and membership status loaded above.
                InvokeLoginStateChanged(this, true);
            }
        }

        /// <summary>
        /// Forgets the session and the saved credentials; pages that need a customer close.
        /// </summary>
        public void Logout(bool silent = false)
        {
            var wasLoggedIn = IsLoggedIn;
            AuthenticatedServiceClient.Token = null;
            SecureStorage.Remove(TokenKey);
            SecureStorage.Remove(CredentialsKey);
            AccountSummary = null;
            CustomerSpecialEventInfo = null;
            MoviesWatchList = new List<MovieMetaData>();
            RecommendedMovies = new List<MovieMetaData>();
            LoadDefaultSubscriptionInfo();
            ServiceClientCache.Instance.AccountLastChangedUtc = DateTime.UtcNow;

            if (wasLoggedIn)
            {
                CloseSignedInPages();
                InvokeLoginStateChanged(this, false);
            }
        }

        private static void CloseSignedInPages()
        {
            var navigationService = App.Current.NavigationService;
            foreach (var page in navigationService.ActivePage?.Navigation.NavigationStack.Reverse().ToList() ?? new List<Xamarin.Forms.Page>())
            {
                if (page is Views.ITalvabexView view && view.ViewModel is ICloseOnSignOut)
                {
                    _ = navigationService.CloseForcefully(view.ViewModel);
                }
            }
        }

        public void InvokeLoginStateChanged(object sender, bool isLoggedIn)
        {
            LoginStateChanged?.Invoke(sender, new LoginStateChangedArgs { IsLoggedIn = isLoggedIn });
        }
        #endregion

        #region Profile and agreements
        public async Task UpdateProfileAsync(ProfileUpdate profileUpdate)
        {
            await new CustomerClient().UpdateAsync(profileUpdate);
            await SaveCustomerToken();
            ProfileUpdated?.Invoke(this, EventArgs.Empty);
        }

        public async Task UpdateTermsPolicy()
        {
            await new CustomerClient().UpdateTermsPolicy(Customer.Id);
            await SaveCustomerToken();
        }

        public bool IsPrivacyPolicyAgreementRequired() =>
            IsLoggedIn && IsOlder(Customer.PolicyDateUpdated, MobileApp.Instance.Settings.PrivacyPolicyLastModified);

        public bool IsTermsAndConditionsAgreementRequired() =>
            IsLoggedIn && IsOlder(Customer.TermsDateUpdated, MobileApp.Instance.Settings.AppTermsConditionsLastModified);

        /// <summary>
        /// Asked once the session is resumed: has either document changed since the customer agreed?
        /// </summary>
        public Task<bool> IsAgreementRequiredAfterRenew() =>
            Task.FromResult(IsPrivacyPolicyAgreementRequired() || IsTermsAndConditionsAgreementRequired());

        private static bool IsOlder(DateTime? agreed, DateTime? lastModified) =>
            lastModified.HasValue && (!agreed.HasValue || agreed.Value < lastModified.Value);

        public async Task<bool> EnrollMFA(int customerId)
        {
            var response = await new CustomerClient().EnrollMFA(customerId);
            if (response.Data)
            {
                Customer.MFAEnrolled = true;
                await SaveCustomerToken();
            }
            return response.Data;
        }

        public async Task<bool> UnenrollMFA(int customerId)
        {
            var response = await new CustomerClient().UnEnrollMFA(customerId);
            if (response.Data)
            {
                Customer.MFAEnrolled = false;
                await SaveCustomerToken();
            }
            return response.Data;
        }
        #endregion

        #region Account summary and membership
        /// <summary>
        /// Reloads the points and counts. A refused token signs the customer out; other errors are
        /// raised unless silent.
        /// </summary>
        public async Task RefreshAccountSummary(bool showCompleteWindow = false, bool silent = false)
        {
            if (!IsLoggedIn)
                return;
            try
            {
                var response = await new CustomerClient().AccountSummary(Customer.Id, MobileApp.Instance.Platform);
                AccountSummary = response.Data;
                AccountSummaryChanged?.Invoke();
            }
            catch (RestAuthException)
            {
                Logout(silent);
                throw;
            }
            catch (Exception ex) when (silent)
            {
                MobileApp.Instance.LogException(ex);
            }
        }

        public async Task RefreshSubscriptionStatus()
        {
            if (!IsLoggedIn)
                return;
            var response = await new SubscriptionsClient().SubscriptionStatusV2(Customer.Id);
            if (response.Data != null)
            {
                response.Data.UpdateAfterLoadingFromWebService();
                CustomerAcctStatus = response.Data;
                WriteFile(AccountStatusFilename, CustomerAcctStatus);
            }
        }

        /// <summary>
        /// The membership status saved on the device, brought up to today; the default status when
        /// none is saved.
        /// </summary>
        public Task LoadSubscriptionInfo()
        {
            var status = ReadFile<CustomerAccountStatus>(AccountStatusFilename);
            if (status == null || !IsLoggedIn)
            {
                LoadDefaultSubscriptionInfo();
            }
            else
            {
                status.UpdateAfterLoadingFromDevice(DateTime.Today);
                CustomerAcctStatus = status;
            }
            return Task.CompletedTask;
        }

        public void LoadDefaultSubscriptionInfo()
        {
            CustomerAcctStatus = CustomerAccountStatus.CreateDefault();
        }

        public async Task<CustomerSpecialEventInfo> GetCustomerSpecialEventInfo()
        {
            var response = await new CustomerClient().CustomerSpecialEventInfo(Customer.Id);
            CustomerSpecialEventInfo = response.Data;
            return CustomerSpecialEventInfo;
        }

        public async Task<SpecialEventConfirmation> GetSpecialEventConfirmation(long confirmation)
        {
            var response = await new CustomerClient().SpecialEventConfirmation(Customer.Email, confirmation);
            return response.Data;
        }
        #endregion

        #region Favourite theatres
        public bool IsFavorite(BasicTheater theater) => Favorites.Any(x => x.Id == theater?.Id);

        public async Task ToggleFavoriteAsync(BasicTheater theater, object sender = null)
        {
            var client = new CustomerClient();
            var isFavorite = !IsFavorite(theater);
            var favorites = Customer?.FavoriteTheaters ?? GuestFavorites;
            if (isFavorite)
            {
                if (IsLoggedIn)
                    await client.AddFavoriteAsync(Customer.Id, theater.Id);
                var favorite = JsonConvert.DeserializeObject<FavoriteTheater>(JsonConvert.SerializeObject(theater));
                favorite.Rank = favorites.Count + 1;
                favorites.Add(favorite);
            }
            else
            {
                if (IsLoggedIn)
                    await client.RemoveFavoriteAsync(Customer.Id, theater.Id);
                favorites.RemoveAll(x => x.Id == theater.Id);
            }
            if (IsLoggedIn)
                await SaveCustomerToken();
            else
                WriteFile(GuestFavoritesFilename, favorites);
            FavoriteTheaterToggled?.Invoke(this, new FavoriteTheaterToggledArgs { IsFavorite = isFavorite, Theater = theater, Sender = sender ?? this });
        }
        #endregion

        #region Watch list and recommendations
        public bool IsMovieInWatchList(int movieId) => MoviesWatchList.Any(x => x.LanrovoId == movieId);

        public async Task<bool> AddMovieToWatchListAsync(int movieId)
        {
            var response = await new CustomerClient().AddMovieToWatchList(Customer.Id, movieId);
            if (response.Data == null)
                return false;
            MoviesWatchList.Add(response.Data);
            WeakReferenceMessenger.Default.Send(new WatchListChangeMessage(new WatchListChangeMessage.Parameters(response.Data, WatchListChangeAction.Add)));
            return true;
        }

        /// <summary>
        /// Every screen that shows the watch list hears of a change through WatchListChangeMessage.
        /// </summary>
        public async Task<bool> RemoveMovieFromWatchListAsync(int movieId)
        {
            var response = await new CustomerClient().RemoveMovieFromWatchList(Customer.Id, movieId);
            if (response.Data)
            {
                var movie = MoviesWatchList.FirstOrDefault(x => x.LanrovoId == movieId) ?? new MovieMetaData { LanrovoId = movieId };
                MoviesWatchList.RemoveAll(x => x.LanrovoId == movieId);
                WeakReferenceMessenger.Default.Send(new WatchListChangeMessage(new WatchListChangeMessage.Parameters(movie, WatchListChangeAction.Remove)));
            }
            return response.Data;
        }

        /// <summary>
        /// Loads the watch list; without refresh the list already held is kept.
        /// </summary>
        public async Task<List<MovieMetaData>> GetCustomerWatchList(bool refresh = true)
        {
            if (IsLoggedIn && (refresh || MoviesWatchList.Count == 0))
            {
                var response = await new CustomerClient().GetCustomerWatchList(Customer.Id);
                MoviesWatchList = response.Data ?? new List<MovieMetaData>();
            }
            return MoviesWatchList;
        }

        public async Task<List<MovieMetaData>> GetCustomerMovieScroller()
        {
            if (IsLoggedIn)
            {
                var response = await new CustomerClient().CustomerMovieScroller(Customer.Id);
                RecommendedMovies = response.Data ?? new List<MovieMetaData>();
            }
            return RecommendedMovies;
        }
        #endregion

        #region Confirmations
        /// <summary>
        /// Today's and later tickets and orders between the two times: from the service for a
        /// signed-in customer, from this device for a guest.
        /// </summary>
        public async Task<MyConfirmatonMinisResponse> GetConfirmationMinis(DateTime startTime, DateTime endTime, bool includeRefunds)
        {
            if (!IsLoggedIn)
                return LocalMinis();
            var response = await new CustomerClient().TodayConfirmationsV2Async(Customer.Id, startTime, endTime, includeRefunds);
            return ToMinisResponse(response.Data);
        }

        public async Task<MyConfirmatonMinisResponse> GetUpcomingTickets(bool includeOnline)
        {
            if (!IsLoggedIn || !includeOnline)
                return LocalMinis();
            var response = await new CustomerClient().UpcomingTicketsAsync(Customer.Id);
            return ToMinisResponse(response.Data);
        }

        private MyConfirmatonMinisResponse LocalMinis() => new MyConfirmatonMinisResponse
        {
            IncludesOnlineConfirmations = false,
            TicketConfirmationMinis = GetLocalTicketConfirmations(true).Select(x => x.ToTicketConfirmationMini()).ToList(),
            ConcessionConfirmationMinis = GetLocalConcessionsConfirmations(true).Select(x => x.ToMiniConcessionConfirmation()).ToList()
        };

        private static MyConfirmatonMinisResponse ToMinisResponse(ConfirmationMinis minis) => new MyConfirmatonMinisResponse
        {
            IncludesOnlineConfirmations = true,
            TicketConfirmationMinis = minis?.TicketConfirmationMinis ?? new List<TicketConfirmationMini>(),
            ConcessionConfirmationMinis = minis?.ConcessionConfirmationMinis ?? new List<ConcessionConfirmationMini>()
        };

        /// <summary>
        /// The tickets bought on this device; with upcomingOnly, those whose last showtime has not
        /// ended yet.
        /// </summary>
        public List<TicketConfirmation> GetLocalTicketConfirmations(bool upcomingOnly) =>
            ReadFile<List<TicketConfirmation>>(TicketConfirmationsFilename)?
                .Where(x => !upcomingOnly || x.Showtimes == null || x.Showtimes.Any(s => s.StartTime >= DateTime.Today)).ToList()
            ?? new List<TicketConfirmation>();

        public List<ConcessionConfirmation> GetLocalConcessionsConfirmations(bool upcomingOnly) =>
            ReadFile<List<ConcessionConfirmation>>(ConcessionConfirmationsFilename)?
                .Where(x => !upcomingOnly || x.StartTime >= DateTime.Today).ToList()
            ?? new List<ConcessionConfirmation>();

        public void SaveTicketConfirmationLocally(TicketConfirmation confirmation)
        {
            var all = GetLocalTicketConfirmations(false);
            all.RemoveAll(x => x.Confirmation == confirmation.Confirmation);
            all.Add(confirmation);
            WriteFile(TicketConfirmationsFilename, all);
        }

        public void SaveConcessionsConfirmationLocally(ConcessionConfirmation confirmation)
        {
            var all = GetLocalConcessionsConfirmations(false);
            all.RemoveAll(x => x.Confirmation == confirmation.Confirmation);
            all.Add(confirmation);
            WriteFile(ConcessionConfirmationsFilename, all);
        }
        #endregion

        #region Files
        private static IFileHandler FileHandler => App.Current.Container.Resolve<IFileHandler>();

        private static T ReadFile<T>(string filename) where T : class
        {
            try
            {
                return FileHandler.FileExists(DataDir, filename)
                    ? JsonConvert.DeserializeObject<T>(FileHandler.ReadAllText(DataDir, filename))
                    : null;
            }
            catch (Exception ex)
            {
                MobileApp.Instance.LogException(ex);
                FileHandler.DeleteFile(DataDir, filename);
                return null;
            }
        }

        private static void WriteFile(string filename, object content)
        {
            FileHandler.WriteAllText(DataDir, filename, JsonConvert.SerializeObject(content));
        }
        #endregion
    }
}
