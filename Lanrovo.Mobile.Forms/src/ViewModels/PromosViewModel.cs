/*
 * Loads the promo ads for a theater, or for a movie at a theater, and exposes them for binding
 * along with busy, retry and content-visibility flags. LoadData picks the client call from
 * PromoMode and hands the started task to LoadPromos. LoadPromos awaits it, replaces Promos and
 * raises the change notifications in every outcome. The other constructor wraps one given promo in
 * CurrentPromo, and LaunchPromoCommand navigates to a promo's TargetUrl.
 */
using System;
using Autofac;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using Lanrovo.Mobile.Forms.Views;
using System.Windows.Input;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class PromosViewModel : TalvabexViewModel
    {
        /// <summary>
        /// Only Theater and Movie make LoadData fetch anything; for the two ad-only modes it
        /// returns without touching Promos.
        /// </summary>
        public enum Mode
        {
            Theater,
            Movie,
            AdOnlyWithFunctionality,
            AdOnly
        }

        /// <summary>
        /// Chains to the other constructor, so TheaterId and MovieId stay at -1 and the launch
        /// command is still set up.
        /// </summary>
        public PromosViewModel(ILifetimeScope scope, PromoAd promo, Mode mode) : this(scope, mode)
        {
            CurrentPromo = promo;
        }

        public PromosViewModel(ILifetimeScope scope, Mode mode, int theaterId = -1, int movieId = -1) : base(scope)
        {
            PromoMode = mode;
            TheaterId = theaterId;
            MovieId = movieId;
            LaunchPromoCommand = SetupAsyncCommand<PromoAd>(LaunchPromoHandler);
        }

        public PromoAd CurrentPromo { get; }
        public string AltText => CurrentPromo?.AltText;
        public ICommand LaunchPromoCommand { get; }

        private async Task LaunchPromoHandler(PromoAd promoAd)
        {
            await Navigate(promoAd.TargetUrl);
        }

        /// <summary>
        /// False while Promos is null, because the lifted comparison null &gt; 0 is false.
        /// </summary>
        public bool ShowContent => !ShowTryAgain && Promos?.Count > 0;

        public Mode PromoMode { get; }
        public int TheaterId { get; }
        public int MovieId { get; }
        public int EventIndexNumber { get; set; }

        public ObservableCollection<PromoAd> Promos { get; private set; }

        public async Task LoadData()
        {
            // With no signed-in customer, the id sent to the API is -1.
            var customerId = Account.Instance?.Customer?.Id ?? -1;

            if (PromoMode == Mode.Theater)
            {
                var loadPromos = new TheaterClient().TheaterPromosAsync(TheaterId, customerId);
                await LoadPromos(loadPromos);
            }
            else if (PromoMode == Mode.Movie)
            {
                var loadPromos = new MovieClient().MoviePromosAsync(MovieId, TheaterId, customerId);
                await LoadPromos(loadPromos);
            }
        }

        /// <summary>
        /// The task is already running when it arrives, and awaiting it inside the try routes its
        /// failure to the catch. On failure Promos keeps whatever it held before and IsInitialized
        /// is left unchanged.
        /// </summary>
        private async Task LoadPromos(Task<BaseResponse<List<PromoAd>>> getPromos)
        {
            ShowTryAgain = false;
            IsBusy = true;

            try
            {
                var data = await getPromos;
                if (data?.Data != null)
                {
                    Promos = new ObservableCollection<PromoAd>(data.Data);
                }
                else
                {
                    // Fall back just in case there isn't data, to still bind a list
                    Promos = new ObservableCollection<PromoAd>();
                }

                MakeThreadSafe(Promos);

                IsInitialized = true;
            }
            catch (System.Exception ex)
            {
                MobileApp.Instance.LogException(ex);
                ShowTryAgain = true;
            }
            finally
            {
                IsBusy = false;
                // Promos raises no change notification and ShowContent is computed, so both paths
                // must raise them here.
                RaisePropertyChanged(nameof(Promos));
                RaisePropertyChanged(nameof(ShowContent));
            }
        }
    }
}
