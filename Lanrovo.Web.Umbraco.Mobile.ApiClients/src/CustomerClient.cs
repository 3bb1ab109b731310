/*
 * Exposes the customer endpoints of the service as one typed async method each. Each method builds
 * a relative path from its arguments and passes it, with an optional body, to the inherited
 * InvokeMethodAsync, so every call also gets the token headers and one-shot auth recovery of the
 * base client. Sign-in, account creation, profile updates and terms updates store the returned
 * token model in the shared static Token, which changes the headers of every later request from
 * any client. Two static semaphores let only one account-summary fetch and one watch-list fetch
 * run at a time across all instances, and watch-list results lose their untitled entries before
 * they are returned.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Lanrovo.Framework.Enums;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Lanrovo.Framework.Enums.Mobile;
using System.Threading;
using System.Globalization;

namespace Lanrovo.Web.Umbraco.Mobile.ApiClients
{
    public class CustomerClient : AuthenticatedServiceClient
    {
        /// <summary>
        /// Static with an initial and maximum count of one, so it works as a process-wide async
        /// lock: concurrent AccountSummary calls from any instance wait in turn.
        /// </summary>
        private static SemaphoreSlim _accountSummarySemaphoreSlim = new SemaphoreSlim(
            initialCount: 1,
            maxCount: 1);

        /// <summary>
        /// A separate lock for watch-list fetches, so they never wait behind account summaries and
        /// the reverse.
        /// </summary>
        private static SemaphoreSlim _watchListSemaphoreSlim = new SemaphoreSlim(1, 1);

        public CustomerClient() :
            base()
        {
            ServiceUrl = "Base/Customer/";
            UseCaching = CheckCacheabilityHandler("CustomerClient");
            CompareAccountLastChanged = true;
        }

        #region GET & POST  /
        
        /// <summary>
        /// Returns a <see cref="CustomerTokenModel">CustomerTokenModel</see>.
        /// </summary>
        /// <returns>The CustomerServiceClient to allow chaining method calls.</returns>
        public async Task<BaseResponse<CustomerTokenModel>> CustomerV2Async(string email, string password)
        {
            var credentials = new Credentials
            {
                UserName = email,
                Password = password
            };

            // The returned Data replaces the shared token even when it is null. A sign-in that
            // yields no data therefore clears the stored token and, with it, the auth headers of
            // later calls.
            var response = await InvokeMethodAsync<CustomerTokenModel>(ServiceMethod.POST, "Customerv2/", credentials);
            Token = response.Data;

            return response;
        }

        public async Task<BaseResponse<CustomerTokenModel>> CreateAsync
        (
            string firstName,
            string lastName,
            string email,
            string password,
            string phoneNumber,
            string postalCode
        )
        {
            var customerCreate = new CustomerCreate
            {
                FirstName = firstName,
                LastName = lastName,
                Email = email,
                Password = password,
                PhoneNumber = phoneNumber,
                PostalCode = postalCode

            };

            // As with sign-in, the new account's token model replaces the shared token
            // unconditionally, so a created account is signed in at once.
            var response = await InvokeMethodAsync<CustomerTokenModel>(ServiceMethod.POST, "Createv2/", customerCreate);
            Token = response.Data;

            return response;
        }

        public async Task<BaseResponse<CustomerTokenModel>> UpdateAsync(ProfileUpdate profileUpdate)
        {
            var response =
                await InvokeMethodAsync<CustomerTokenModel>(ServiceMethod.POST, "Update/", profileUpdate);
            // Only a non-null token model replaces the current one, so an update that returns no
            // data keeps the customer signed in with the old token.
            if (response?.Data != null)
            {
                Token = response.Data;
            }

            return response;
        }

        /// <summary>
        /// Returns a <see cref="bool">boolean</see>.
        /// </summary>
        public async Task<BaseResponse<bool>> CheckAvailabilityAsync(AvailabiltyParameters availabiltyParameters)
        {
            var response = await InvokeMethodAsync<bool>(ServiceMethod.POST, "ConfirmAvailability/", availabiltyParameters);
            return response;
        }
        #endregion

        #region PUT  /{id}
        public async Task<BaseResponse<CustomerTokenModel>> UpdateTermsPolicy(int customerId)
        {
            // PUT with no body, since the customer id in the path is all the endpoint needs. The
            // token is replaced only when a model comes back, as in UpdateAsync.
            var response =
                await InvokeMethodAsync<CustomerTokenModel>(ServiceMethod.PUT,
                            $"UpdateTermsPolicy/{customerId}", null);
            if (response?.Data != null)
            {
                Token = response.Data;
            }

            return response;
        }
        #endregion

        #region GET  /{id}

        /// <summary>
        /// Returns a <see cref="PurchaseConfirmationHistory">PurchaseConfirmationHistory</see>.
        /// </summary>
        public Task<BaseResponse<PurchaseConfirmationHistory>> PurchaseHistory(int customerId, int skipCount, int takeCount)
        {
            // Paging is carried in the path: customer 5 with skipCount 20 and takeCount 10
            // requests PurchaseHistory/5/20/10.
            return InvokeMethodAsync<PurchaseConfirmationHistory>(ServiceMethod.GET,
                                                                $"PurchaseHistory/{customerId}/{skipCount}/{takeCount}", null, false);
        }

        /// <summary>
        /// Get the scheduled recurring payments for a customer.
        /// </summary>
        /// <param name="customerId">The ID of the customer.</param>
        public Task<BaseResponse<List<SubscriptionConfirmation>>> GetRecurringPayments(int customerId, int skipCount, int takeCount)
        {
            // Same path-based paging as PurchaseHistory, returning the full subscription list for
            // the requested page.
            return InvokeMethodAsync<List<SubscriptionConfirmation>>(ServiceMethod.GET,
                                                                $"GetRecurringPayments/{customerId}/{skipCount}/{takeCount}", null, false);
        }

        /// <summary>
        /// Get the scheduled recurring payments for a customer.
        /// </summary>
        /// <param name="customerId">The ID of the customer.</param>
        public Task<BaseResponse<List<SubscriptionConfirmationMini>>> GetRecurringPaymentsMini(int customerId, int skipCount, int takeCount)
        {
            return InvokeMethodAsync<List<SubscriptionConfirmationMini>>(ServiceMethod.GET,
                $"GetRecurringPaymentsMini/{customerId}/{skipCount}/{takeCount}", null, false);
        }

        /// <summary>
        /// Get a customer's current payment method.
        /// </summary>
        /// <param name="customerId">The ID of the customer.</param>
        public Task<BaseResponse<PaymentMethod>> GetPaymentMethod(int customerId)
        {
            return InvokeMethodAsync<PaymentMethod>(ServiceMethod.GET,
                $"GetPaymentMethod/{customerId}", null, false);
        }
        /// <summary>
        /// Updates the customer's payment method.
        /// </summary>
        public Task<BaseResponse<bool>> UpdatePaymentMethod(TalvabexEncryptedPayload encryptedPaymentMethod)
        {
            // The encrypted payload is sent as the POST body; the customer is not named in the
            // path.
            return InvokeMethodAsync<bool>(ServiceMethod.POST,
                $"UpdatePaymentMethod/", encryptedPaymentMethod);
        }
        /// <summary>
        /// Deletes or clears the customers existing payment method.
        /// </summary>
        public Task<BaseResponse<bool>> DeletePaymentMethod(int customerId)
        {
            // DELETE with no body and no extra flag, so the customer id in the path alone selects
            // what is cleared.
            return InvokeMethodAsync<bool>(ServiceMethod.DELETE,
                $"DeletePaymentMethod/{customerId}");
        }

        /// <summary>
        /// Fetches run one at a time through the static watch-list semaphore. The semaphore is
        /// released in finally whether the request succeeds or throws.
        /// </summary>
        public async Task<BaseResponse<List<MovieMetaData>>> GetCustomerWatchList(int customerId)
        {
            try
            {
                // Waits asynchronously for the lock before the request starts, so a second caller
                // waits here until the first one releases it.
                await _watchListSemaphoreSlim?.WaitAsync();
                var result = await InvokeMethodAsync<List<MovieMetaData>>(ServiceMethod.GET,
                                $"GetCustomerWatchList/{customerId}", null, false);

                if (result?.Data != null)
                {
                    // Untitled items are removed from the list in place, so the response object
                    // returned to the caller is the trimmed one.
                    RemoveEmptyWatchListItems(result.Data);
                }

                return result;
            }
            catch (Exception ex)
            {
                // The exception reaches the caller only after the finally block has released the
                // semaphore.
                throw ex;
            }
            finally
            {
                _watchListSemaphoreSlim.Release();
            }
        }

        /// <summary>
        /// Returns a <see cref="BaseResponse&lt;<see cref="bool">boolean</see>&gt;">BaseResponse&lt;<see cref="bool">boolean</see>&gt;</see>.
        /// </summary>
        public Task<BaseResponse<bool>> AddFavoriteAsync(int customerId, int theaterId)
        {
            return InvokeMethodAsync<bool>(ServiceMethod.POST,
                                            $"AddFavorite/{customerId}/{theaterId}");
        }

        /// <summary>
        /// Returns a <see cref="BaseResponse&lt;<see cref="bool">boolean</see>&gt;">BaseResponse&lt;<see cref="bool">boolean</see>&gt;</see>.
        /// </summary>
        public Task<BaseResponse<bool>> RemoveFavoriteAsync(int customerId, int theaterId)
        {
            return InvokeMethodAsync<bool>(ServiceMethod.POST,
                                                $"RemoveFavorite/{customerId}/{theaterId}");
        }

        /// <summary>
        /// Returns a <see cref="GiftCard">GiftCard</see>.
        /// </summary>
        public Task<BaseResponse<List<GiftCard>>> GiftCardsAsync(int customerId)
        {
            return InvokeMethodAsync<List<GiftCard>>(ServiceMethod.GET,
                                                $"GiftCards/{customerId}");
        }

        /// <summary>
        /// Returns a <see cref="UpsellSiatPanel">UpsellSiatPanel</see>.
        /// </summary>
        public Task<BaseResponse<UpsellSiatPanel>> AddUpsellSiatPanelAsync(int customerId)
        {
            return InvokeMethodAsync<UpsellSiatPanel>(ServiceMethod.GET,
                                                $"UpsellSiatPanel/{customerId}");
        }

        /// <summary>
        /// Returns a <see cref="GiftCard">GiftCard</see>.
        /// </summary>
        public Task<BaseResponse<GiftCard>> RegisterGiftCardV2Async(int customerId, string giftCardName, string giftCardNumber)
        {
            // Name and number both become path segments; for example, customer 5, name Home and
            // number 1234 give RegisterGiftCardv2/5/Home/1234.
            return InvokeMethodAsync<GiftCard>(ServiceMethod.POST,
                                                $"RegisterGiftCardv2/{customerId}/{giftCardName}/{giftCardNumber}");
        }

        /// <summary>
        /// This endpoint supports editing gift card names for gift cards that are already registered with API.
        /// Users can freely choose to edit only the gift card name if they wish.
        /// Given the special characters used with gift card numbers, updates to gift card numbers should be atomic.
        /// If changing the gift card number, a user shouldn't be able to edit the name unless a new gift card number is provided.
        /// Also, if a user decides to edit the numnber, the old gift card can just be deleted and a new one created.
        /// </summary>
        public Task<BaseResponse<bool>> UpdateGiftCard(int customerId, string giftCardName, string giftCardNumber)
        {
            // Uses PUT with the same segment layout as registration: customer id, then name, then
            // number.
            return InvokeMethodAsync<bool>(ServiceMethod.PUT,
                                                $"UpdateGiftCard/{customerId}/{giftCardName}/{giftCardNumber}");
        }

        /// <summary>
        /// Returns a <see cref="bool">boolean</see>.
        /// </summary>
        public Task<BaseResponse<bool>> ResetPasswordAsync(string email)
        {
            // The email is placed directly in the path and the request has no body.
            return InvokeMethodAsync<bool>(ServiceMethod.POST,
                                                $"ResetPassword/{email}");
        }
        #endregion

        #region GET /{email}/{confirmation}

        /// <summary>
        /// Returns a <see cref="TicketConfirmation">TicketConfirmation</see>.
        /// </summary>
        public Task<BaseResponse<TicketConfirmation>> ConfirmationAsync(string email, long confirmation)
        {
            // The confirmation number is a long and follows the email in the path.
            return InvokeMethodAsync<TicketConfirmation>(ServiceMethod.GET,
                                                            $"Confirmation/{email}/{confirmation}", null, false);
        }
        #endregion

        #region GET /{email}/{confirmation}

        /// <summary>
        /// Returns a <see cref="TicketPriceInfo">TicketPriceInfo</see>.
        /// </summary>
        public Task<BaseResponse<TicketPriceInfo>> TicketPricesv3Async(int theaterId, int movieId, int showtimeId, DateTime showdate,
                                                                        string printTypeName, int customerId)
        {
            // Unlike the path-based reads around it, these values travel as a POST body rather
            // than as path segments.
            var ticketPricesRequest = new TicketPricesRequest
            {
                TheaterId = theaterId,
                MovieId = movieId,
                ShowtimeId = showtimeId,
                Showdate = showdate,
                PrintTypeName = printTypeName,
                CustomerId = customerId
            };

            return InvokeMethodAsync<TicketPriceInfo>(ServiceMethod.POST,
                                                        $"TicketPricesv3/", ticketPricesRequest);
        }
        #endregion

        #region GET /{customerId}

        /// <summary>
        /// Returns a <see cref="Customer">Customer</see>.
        /// </summary>
        public Task<BaseResponse<Customer>> DetailsAsync(int customerId)
        {
            return InvokeMethodAsync<Customer>(ServiceMethod.GET,
                                                $"Details/{customerId}", null, false);
        }

        /// <summary>
        /// Returns a <see cref="Address">Address</see>.
        /// </summary>
        public Task<BaseResponse<Address>> AddressAsync(int customerId, AddressType addressType)
        {
            // The enum is cast to int, so the path carries its numeric value rather than its name;
            // address type 2 for customer 5 gives Address/5/2.
            return InvokeMethodAsync<Address>(ServiceMethod.GET,
                                                $"Address/{customerId}/{(int)addressType}");
        }

        /// <summary>
        ///  Method used to update address values for the provided customer id and address type id.
        /// </summary>
        /// <param name="address">Address to update</param>
        public Task<BaseResponse<bool>> UpdateAddress(Address address)
        {
            return InvokeMethodAsync<bool>(ServiceMethod.POST, "UpdateAddress/", address);
        }

        /// <summary>
        /// Serialized by the account-summary semaphore in the same way GetCustomerWatchList is
        /// serialized by its own lock. The result is passed through unchanged.
        /// </summary>
        public async Task<BaseResponse<AccountSummary>> AccountSummary(int customerId,
                                                                        Platform platform)
        {
            try
            {
                // Waits asynchronously for the lock, so only one summary request is in flight at a
                // time.
                await _accountSummarySemaphoreSlim?.WaitAsync();

                // Platform is cast to int in the same way AddressType is, so the segment holds the
                // enum's number.
                return await InvokeMethodAsync<AccountSummary>(ServiceMethod.GET,
                                                $"AccountSummary/{customerId}/{(int)platform}");
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Released in finally, so a failing request does not leave later callers blocked
                // on the lock.
                _accountSummarySemaphoreSlim?.Release();
            }
        }
        /// <summary>
        ///  Method used to retrieve a list of customer StoreCredit(s).
        /// </summary>
        /// <param name="customerId">A customer identification number.</param>

        /// <remarks>
        /// Method used to retireve the current customer StoreCredit transactions for reward bar minis.
        /// </remarks>
        public Task<BaseResponse<StoreCreditSummary>> GetRefundableStoreCredits(int customerId)
        {
            return InvokeMethodAsync<StoreCreditSummary>(ServiceMethod.GET,
                                                $"GetCustomerStoreCredit/{customerId}");
        }

        public Task<BaseResponse<RefundStoreCreditPostConfirmation>> RefundStoreCreditToOriginalPayment(RefundStoreCreditRequest request)
        {
            // The request object goes as the POST body; the confirmation type returned is specific
            // to refunds.
            return InvokeMethodAsync<RefundStoreCreditPostConfirmation>(ServiceMethod.POST, "RefundStoreCreditToOriginalPayment/", request);
        }
        #endregion

        #region GET /{id}
        /// <summary>
        /// Returns is email subscriber status <see cref="BaseResponse&lt;bool&gt;">BaseResponse&lt;<see cref="bool">boolean</see>&gt;</see>.
        /// </summary>
        public Task<BaseResponse<bool?>> IsEmailSubscriber(int customerId)
        {
            // The data type is a nullable bool, so a response can carry no answer as well as true
            // or false.
            return InvokeMethodAsync<bool?>(ServiceMethod.GET, $"IsEmailSubscriber/{customerId}");
        }
        #endregion

        #region PUT /{customerid}/{isEmailSubscriber}
        /// <summary>
        /// Update email subscription status <see cref="BaseResponse&lt;bool&gt;">BaseResponse&lt;<see cref="bool">boolean</see>&gt;</see>.
        /// </summary>
        public Task<BaseResponse<bool?>> UpdateEmailSubscription(int customerId, bool isEmailSubscriber)
        {
            // The bool is formatted with its default ToString, so the segment is True or False;
            // customer 5 opting in gives UpdateEmailSubscription/5/True.
            return InvokeMethodAsync<bool?>(ServiceMethod.PUT, $"UpdateEmailSubscription/{customerId}/{isEmailSubscriber}");
        }
        #endregion

        #region GetVerifiedDevices /{id} 

        /// <summary>
        /// Returns a <see cref="BaseResponse&lt;List&lt;VerifiedDevice&gt;>">BaseResponse&lt;List&lt;<see cref="VerifiedDevice">VerifiedDevice</see>&gt;&gt;</see>.
        /// </summary>
        public Task<BaseResponse<List<VerifiedDevice>>> GetVerifiedDevices(int customerId)
        {
            return InvokeMethodAsync<List<VerifiedDevice>>(ServiceMethod.GET, $"GetVerifiedDevices/{customerId}", null, false);
        }
        #endregion

        #region PUT /{customerid}
        /// <summary>
        /// Enroll Customer in Multifactor Authentication
        /// </summary>
        public Task<BaseResponse<bool>> EnrollMFA(int customerId)
        {
            return InvokeMethodAsync<bool>(ServiceMethod.PUT, $"EnrollMFA/{customerId}");
        }

        public Task<BaseResponse<bool>> UnEnrollMFA(int customerId)
        {
            return InvokeMethodAsync<bool>(ServiceMethod.PUT, $"UnEnrollMFA/{customerId}");
        }

        public Task<BaseResponse<bool>> SendCode(int customerId)
        {
            // A GET, although it triggers a code; SendCodeV2 adds the provider number as a further
            // segment.
            return InvokeMethodAsync<bool>(ServiceMethod.GET, $"SendCode/{customerId}");
        }

        public Task<BaseResponse<bool>> SendCodeV2(int customerId, int provider)
        {
            return InvokeMethodAsync<bool>(ServiceMethod.GET, $"SendCodeV2/{customerId}/{provider}");
        }
        #endregion

        #region DELETE /{customerId}/{deviceId}

        public Task<BaseResponse<bool>> RemoveVerifiedDevice(int customerId, string deviceId)
        {
            // The device id is a string placed as the last path segment after the customer id.
            return InvokeMethodAsync<bool>(ServiceMethod.DELETE, $"RemoveVerifiedDevice/{customerId}/{deviceId}");
        }
        #endregion

        #region POST

        /// <summary>
        ///  Method used to verify multi factor authentication code.
        /// </summary>
        /// <param name="verifyCode">Object that contains the customer id and verification code to validate.</param>
        public Task<BaseResponse<DeviceVerificationResponse>> VerifyCode(DeviceVerificationRequest verifyCode)
        {
            // The request object carries both the customer id and the code, so the path has no
            // segments.
            return InvokeMethodAsync<DeviceVerificationResponse>(ServiceMethod.POST, $"VerifyCode/",
                    verifyCode);
        }

        #endregion

        #region POST /{customerId}/{movieId}
        public Task<BaseResponse<MovieMetaData>> AddMovieToWatchList(int customerId, int movieId)
        {
            // This call does not take the watch-list semaphore, so it can run while
            // GetCustomerWatchList is in flight.
            return InvokeMethodAsync<MovieMetaData>(ServiceMethod.POST,
                                            $"AddMovieToWatchList/{customerId}/{movieId}");
        }
        #endregion

        #region DELETE /{customerId}/{movieId}
        public Task<BaseResponse<bool>> RemoveMovieFromWatchList(int customerId, int movieId)
        {
            // Like adding, removal is not serialized with watch-list fetches.
            return InvokeMethodAsync<bool>(ServiceMethod.DELETE,
                                                $"RemoveMovieFromWatchList/{customerId}/{movieId}");
        }
        #endregion

        #region GET /{email}/{confirmation}

        /// <summary>
        /// Returns a <see cref="ConcessionConfirmation">ConcessionConfirmation</see>.
        /// </summary>
        public Task<BaseResponse<ConcessionConfirmation>> ConcessionConfirmationAsync(string email, long confirmation)
        {
            return InvokeMethodAsync<ConcessionConfirmation>(ServiceMethod.GET,
                                                                $"ConcessionConfirmation/{email}/{confirmation}");
        }
        #endregion

        #region GET /{customerId}

        /// <summary>
        /// Returns a <see cref="TodayConfirmations">TodayConfirmations</see>.
        /// </summary>
        public Task<BaseResponse<TodayConfirmations>> TodayConfirmationsAsync(int customerId, DateTime? startTime = null, DateTime? endTime = null, bool? includeRefunds = null)
        {
            string url;

            // The long form is used only when all three optional values are supplied. Passing just
            // some of them falls back to the short form, TodayConfirmations/{customerId}, and the
            // rest are ignored.
            if (startTime != null && endTime != null && includeRefunds != null)
            {
                // includeRefunds becomes True or False in the path; the two times go through
                // FormatTimestamp before they are placed in the path.
                url = $"TodayConfirmations/{customerId}/{FormatTimestamp(startTime.Value)}/{FormatTimestamp(endTime.Value)}/{includeRefunds.Value}";
            }
            else
            {
                url = $"TodayConfirmations/{customerId}";
            }

            return InvokeMethodAsync<TodayConfirmations>(ServiceMethod.GET, url, null, false);
        }

        /// <summary>
        /// Returns a <see cref="ConfirmationMinis">ConfirmationMinis</see>.
        /// </summary>
        public Task<BaseResponse<ConfirmationMinis>> TodayConfirmationsV2Async(int customerId, DateTime? startTime = null, DateTime? endTime = null, bool? includeRefunds = null)
        {
            string url;

            // Same rule as TodayConfirmationsAsync: all three optional values, or none of them,
            // reach the path.
            if (startTime != null && endTime != null && includeRefunds != null)
            {
                url = $"TodayConfirmationsv2/{customerId}/{FormatTimestamp(startTime.Value)}/{FormatTimestamp(endTime.Value)}/{includeRefunds.Value}";
            }
            else
            {
                url = $"TodayConfirmationsv2/{customerId}";
            }

            return InvokeMethodAsync<ConfirmationMinis>(ServiceMethod.GET, url, null, false);
        }

        /// <summary>
        /// Returns a <see cref="ConfirmationMinis">ConfirmationMinis</see>.
        /// </summary>
        public Task<BaseResponse<ConfirmationMinis>> UpcomingTicketsAsync(int customerId)
        {
            var url = $"UpcomingTickets/{customerId}";

            return InvokeMethodAsync<ConfirmationMinis>(ServiceMethod.GET, url, null, false);
        }

        /// <summary>
        /// Returns a <see cref="BaseResponse&lt;<see cref="WatchListModel">WatchListModel</see>&gt;">BaseResponse&lt;<see cref="WatchListModel">WatchListModel</see>&gt;</see>.
        /// </summary>
        public async Task<BaseResponse<WatchListModel>> GetCustomerWatchListByGroup(int customerId, float latitude, float longitude)
        {
            // The float coordinates are formatted with the invariant culture, so the path always
            // uses a dot decimal separator, e.g. 41.5.
            var result = await InvokeMethodAsync<WatchListModel>(ServiceMethod.GET,
                                             $"GetCustomerWatchListByGroup/{customerId}/{latitude.ToString(CultureInfo.InvariantCulture)}/{longitude.ToString(CultureInfo.InvariantCulture)}/", null, false);

            // Each level is null-checked, so a missing data object, group list or individual group
            // is skipped rather than causing a failure.
            if (result?.Data?.WatchListGroups != null)
            {
                foreach (var watchListGroup in result.Data.WatchListGroups)
                {
                    if (watchListGroup != null)
                    {
                        // Each group's list is trimmed in place, like the flat watch list.
                        RemoveEmptyWatchListItems(watchListGroup.WatchListItems);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// RemoveAll drops items that are null or whose Title is null, empty or whitespace; a null
        /// list is left alone.
        /// </summary>
        private void RemoveEmptyWatchListItems(List<MovieMetaData> watachListItems)
        {
            watachListItems?.RemoveAll(watchListItem => string.IsNullOrWhiteSpace(watchListItem?.Title));
        }

        #endregion

        #region Account Deletion

        /// <summary>
        /// Generates a new account validation token
        /// </summary>
        /// <param name="customerId">The ID of the customer requesting deletion.</param>
        public Task<BaseResponse<bool>> InitiateAccountDeletion(int customerId)
        {
            // Only the method and path are named, so the body and any other optional arguments of
            // InvokeMethodAsync keep their defaults.
            return InvokeMethodAsync<bool>(
                method: ServiceMethod.GET,
                parameters: $"InitiateAccountDeletion/{customerId}");
        }

        #endregion

        /// <summary>
        /// Returns a <see cref="BaseResponse&lt;<see cref="PurchaseHistoryMini">PurchaseHistoryMini</see>&gt;">BaseResponse&lt;<see cref="PurchaseHistoryMini">PurchaseHistoryMini</see>&gt;</see>.
        /// </summary>
        public Task<BaseResponse<PurchaseHistoryMini>> PurchaseHistoryMini(int customerId, int skipCount, int takeCount)
        {
            // Path-based paging as in PurchaseHistory: customer 5, skip 0, take 10 gives
            // PurchaseHistoryMini/5/0/10.
            return InvokeMethodAsync<PurchaseHistoryMini>(
                ServiceMethod.GET,
                $"PurchaseHistoryMini/{customerId}/{skipCount}/{takeCount}", null, false);
        }

        public Task<BaseResponse<List<MovieMetaData>>> CustomerMovieScroller(int customerId)
        {
            return InvokeMethodAsync<List<MovieMetaData>>(
                method: ServiceMethod.GET,
                parameters: $"CustomerMovieScroller/{customerId}");
        }

        #region Special Event

        public Task<BaseResponse<CustomerSpecialEventInfo>> CustomerSpecialEventInfo(int customerId)
        {
            // The path prefix GetCustomerSpecialEventInfo differs from the method name, so search
            // by path when matching this call to the server endpoint.
            return InvokeMethodAsync<CustomerSpecialEventInfo>(
                method: ServiceMethod.GET,
                parameters: $"GetCustomerSpecialEventInfo/{customerId}");
        }

        public Task<BaseResponse<SpecialEventConfirmation>> SpecialEventConfirmation(string email, long confirmation)
        {
            // Like the ticket and concession confirmations, this looks up by email and long
            // confirmation number, but it passes no extra flag.
            return InvokeMethodAsync<SpecialEventConfirmation>(
                method: ServiceMethod.GET,
                parameters: $"SpecialEventConfirmation/{email}/{confirmation}");
        }
        #endregion
    }
}
