/*
 * Wraps one loyalty transaction for display as a list row. The constructor fills the display texts
 * once from either the accumulation part or the redemption part of the transaction, with
 * IsAccumulation checked first. The texts stay unset when the transaction is null or neither flag
 * is set. Any exception during setup is logged rather than thrown, so a bad row still constructs.
 * ShowDetailsCommand fetches the full redemption from the API and opens the reward screen. It does
 * nothing when the transaction has no redemption.
 */
using Autofac;
using Lanrovo.Framework.Enums.Loyalty;
using Lanrovo.Mobile.Forms.Converters;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Newtonsoft.Json;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class LoyaltyTransactionViewModel : TalvabexViewModel
    {
        #region Properties

        /// <summary>
        /// The text properties below are set only in the constructor. They are plain
        /// auto-properties and raise no change notifications.
        /// </summary>
        public LoyaltyTransactionMini Transaction { get; set; }
        public string Name { get; protected set; }
        public string ImageUrl { get; protected set; }
        public string TransactionDateText { get; protected set; }
        public string PointAdjustmentText { get; protected set; }
        public string PointBalanceText { get; protected set; }
        public bool IsPending { get; protected set; }

        #endregion Properties

        public LoyaltyTransactionViewModel(ILifetimeScope scope, LoyaltyTransactionMini transaction) : base(scope)
        {
            try
            {
                Transaction = transaction;
                if (transaction != null)
                {
                    if (transaction.IsAccumulation)
                    {
                        SetAccumulation();
                    }
                    else if (transaction.IsRedemption)
                    {
                        SetRedemption();
                    }
                }

                ShowDetailsCommand = SetupAsyncCommand<string>(ShowDetailsHandlerAsync);
            }
            catch (Exception exc)
            {
                MobileApp.Instance.LogException(exc);
            }
        }

        #region Show Details Command

        public ICommand ShowDetailsCommand { get; protected set; }

        /// <summary>
        /// invokedFrom is passed straight through to ShowCustomerReward. Errors are logged, and
        /// IsBusy is reset in finally.
        /// </summary>
        protected async Task ShowDetailsHandlerAsync(string invokedFrom)
        {
            try
            {
                IsBusy = true;

                if(Transaction?.LoyaltyRedemption != null)
                {
                    // Uses the customer id stored on the redemption itself, not the signed-in
                    // account's id.
                    var response = await new LoyaltyClient().GetCustomerLoyaltyRedemption(Transaction.LoyaltyRedemption.CustomerId, Transaction.LoyaltyRedemption.Reward.Id, Transaction.LoyaltyRedemption.Id);

                    if (response?.Data != null)
                    {
                        await ShowCustomerReward(response.Data, invokedFrom);
                    }
                }
            }
            catch (Exception exc)
            {
                MobileApp.Instance.LogException(exc);
            }
            finally
            {
                IsBusy = false;
            }
        }

        #endregion Show Details Command

        #region Methods

        void SetAccumulation()
        {
            var accumulation = Transaction?.LoyaltyAccumulation;
            if (accumulation != null)
            {
                Name = accumulation.Name;
                var adjustment = accumulation.Points;
                ImageUrl = string.Empty;

                // Movie-related, weekday and extra-credit entries show the movie image and a time,
                // formatted as a two-digit 12-hour hour with AM/PM. Every other type shows only
                // the date, and its ImageUrl stays empty.
                switch (accumulation.Type)
                {
                    case AccumulationType.MovieRelated:
                    case AccumulationType.WeekDay:
                    case AccumulationType.ExtraCredit:
                        // A null image URL is normalized to an empty string.
                        ImageUrl = string.IsNullOrEmpty(accumulation.MovieImageUrl) ? string.Empty : accumulation.MovieImageUrl;
                        TransactionDateText = accumulation.Date.ToString("MMMM dd, yyyy 'at' hh:mm tt");
                        break;

                    default:
                        TransactionDateText = accumulation.Date.ToString("MMMM dd, yyyy");
                        break;
                }

                // A refunded accumulation shows "Refunded" instead of a count. Otherwise 1 gives
                // "1 Point", and 0 or 5 give "0 Points" or "5 Points".
                PointAdjustmentText = accumulation.IsRefunded ? "Refunded" : $"{adjustment} Point{(adjustment == 1 ? string.Empty : "s")}";

                // The "PENDING" label and the IsPending flag come from the same accumulation flag.
                PointBalanceText = accumulation.IsPending ? "PENDING" : string.Empty;

                IsPending = accumulation.IsPending;
            }
        }

        void SetRedemption()
        {
            var redemption = Transaction?.LoyaltyRedemption;
            if (redemption != null)
            {
                var adjustment = redemption.Points;
                ImageUrl = string.IsNullOrEmpty(redemption?.Reward?.ImageUrl) ? string.Empty : redemption.Reward.ImageUrl;
                Name = redemption.Name;
                TransactionDateText = redemption.Date.ToString("MMMM dd, yyyy");
                // Same pluralization as accumulations. Redemptions set no pending or refund state,
                // so PointBalanceText stays unset and IsPending stays false.
                PointAdjustmentText = $"{adjustment} Point{(adjustment == 1 ? string.Empty : "s")}";
            }
        }

        #endregion
    }
}
