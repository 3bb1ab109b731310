/*
 * Test screen that drives an injected rating manager by hand. Four commands call its reset,
 * app-launch, purchase and redemption hooks, then raise a change for every property so views bound
 * to RatingMgr reread its state after each call.
 */
using System;
using System.Threading.Tasks;
using Autofac;
using System.Windows.Input;
using Lanrovo.Mobile.Forms.Services;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class TestRatingMgrViewModel : TalvabexViewModel
    {
        private IRatingMgr _ratingMgr;
        public IRatingMgr RatingMgr
        {
            get => _ratingMgr;
        }

        public TestRatingMgrViewModel(ILifetimeScope scope, IRatingMgr ratingMgr) : base(scope)
        {
            _ratingMgr = ratingMgr;

            // These are plain Xamarin.Forms Commands rather than SetupCommand, and the async ones
            // wrap their handler in an async lambda.
            ResetData = new Command(ResetDataHandler);
            AppLaunched = new Command(AppLaunchedHandler);
            PurchaseComplete = new Command(async () => await PurchaseCompleteHandler());
            RedemptionComplete = new Command(async () => await RedemptionCompleteHandler());
        }

        public ICommand ResetData { get; protected set; }

        private void ResetDataHandler()
        {
            // The null-conditional skips the call when no manager was injected, but the properties
            // are still refreshed.
            _ratingMgr?.ResetData();
            RaiseAllPropertiesChanged();
        }

        public ICommand AppLaunched { get; protected set; }

        private void AppLaunchedHandler()
        {
            _ratingMgr?.AppLaunched();
            RaiseAllPropertiesChanged();
        }

        public ICommand PurchaseComplete { get; protected set; }

        private async Task PurchaseCompleteHandler()
        {
            await _ratingMgr?.PurchaseComplete();
            RaiseAllPropertiesChanged();
        }

        public ICommand RedemptionComplete { get; protected set; }

        private async Task RedemptionCompleteHandler()
        {
            await _ratingMgr?.RedemptionComplete();
            RaiseAllPropertiesChanged();
        }
    }
}
