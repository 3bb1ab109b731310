/*
 * Benefits summary screen that wraps a SubscriptionsMainViewModel resolved from the Autofac scope
 * in the constructor, and initializes it on demand while showing progress.
 */
using Autofac;
using System;
using System.Threading.Tasks;

namespace Lanrovo.Mobile.Forms.ViewModels;

public class BenefitsViewModel : TalvabexViewModel
{
    private SubscriptionsMainViewModel _subscriptionsMainViewModel;
    public SubscriptionsMainViewModel SubscriptionsMainVM
    {
        get => _subscriptionsMainViewModel;
        set => SetProperty(ref _subscriptionsMainViewModel, value);
    }

    public BenefitsViewModel(ILifetimeScope scope) : base(scope)
    {
        Title = "Benefits Summary";
        SubscriptionsMainVM = Scope.Resolve<SubscriptionsMainViewModel>();
    }

    public override async Task Initialize()
    {
        await base.Initialize();
        try
        {
            ShowProgress();

            if (SubscriptionsMainVM != null)
            {
                // Skips the nested initialization when the nested view model was already
                // initialized, so coming back to this screen does not initialize it twice.
                if (!SubscriptionsMainVM.IsInitialized)
                {
                    await SubscriptionsMainVM.Initialize(true); 
                }

                // Reached only when no exception occurs; a failure is logged and leaves
                // IsInitialized unchanged, and the finally block dismisses the progress in both
                // cases.
                IsInitialized = true;
            }
        }
        catch (Exception ex)
        {
            MobileApp.Instance.LogException(ex);
        }
        finally
        {
            DismissProgress();
        }
    }
}
