/*
 * Loads the promotional ads shown in the home page carousel. GetMobileHomePromosAsync fetches
 * promos from the mobile client and wraps each in an ad-only PromosViewModel numbered from 1. It
 * then swaps a new Promos collection in on the main thread. An empty result hides the carousel,
 * while an exception logs, empties the list and shows try-again. IsBusy starts true in the
 * constructor and is cleared when a fetch finishes.
 */
using Lanrovo.Mobile.Forms.Utilities;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Autofac;
using System.Linq;
using Xamarin.Essentials;
using CommunityToolkit.Mvvm.Input;
using System.Diagnostics.CodeAnalysis;
using Plugin.Calendars.Abstractions;
using Xamarin.Forms.Maps;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public partial class HomePromoAdViewModel : TalvabexViewModel
    {
        private bool _showPromos;

        private ObservableRangeCollection<PromosViewModel> _promos = new ObservableRangeCollection<PromosViewModel>();

        public HomePromoAdViewModel(ILifetimeScope scope) : base(scope)
        {
            // Busy from construction, so the view shows loading until the first fetch completes.
            IsBusy = true;
            MakeThreadSafe(Promos);
        }

        public ObservableRangeCollection<PromosViewModel> Promos 
        { 
            get => _promos;
            set
            {
                SetProperty(ref _promos, value);
            }
        }

        public bool ShowPromos
        {
            get => _showPromos;
            private set
            { 
                SetProperty(ref _showPromos, value);
            }
        }

        public async Task GetMobileHomePromosAsync()
        {
            try
            {
                IsBusy = true;
                // Shown while fetching and cleared below if nothing comes back or the call fails.
                ShowPromos = true;
                var baseResponse = await new MobileClient().GetMobileHomePromosAsync();

                if (baseResponse.Data.Count > 0)
                {
                    // The Select index is 0-based, so the first ad gets EventIndexNumber 1 and the
                    // second gets 2.
                    List<PromosViewModel> promosViewModels = baseResponse.Data.Select<PromoAd, PromosViewModel>(
                        (promoAd, index) => new PromosViewModel(Scope, promoAd, PromosViewModel.Mode.AdOnly) { EventIndexNumber = index + 1})
                        .ToList<PromosViewModel>();

                    // The collection swap runs on the main thread, where the bindings that observe
                    // Promos are updated.
                    await MainThread.InvokeOnMainThreadAsync(() =>
                    {
                        Promos = null;
                        Promos = new ObservableRangeCollection<PromosViewModel>(promosViewModels);
                        // The new collection is registered the same way as the one created in the
                        // constructor.
                        MakeThreadSafe(Promos);
                    });
                }
                else
                {
                    ShowPromos = false;
                }
            }
            catch (System.Exception ex)
            {
                MobileApp.Instance.LogException(ex);
                Promos = new ObservableRangeCollection<PromosViewModel>();
                ShowTryAgain = true;
                ShowPromos = false;
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Lets homepage_scroller tracking fire only on the first carousel scroll.
        /// </summary>
        bool isFirstScroll = true;
        [RelayCommand]
        private void CarouselViewScrolled()
        {
            if (isFirstScroll)
            {
                HomeViewModel.TrackHomePageEvent("homepage_scroller");
                isFirstScroll = false;
            }
        }
    }
}
