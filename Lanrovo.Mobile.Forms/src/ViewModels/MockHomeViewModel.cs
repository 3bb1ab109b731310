/*
 * Home page view model whose only behavior is setting its title to "Home".
 */
using Autofac;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class MockHomeViewModel : TalvabexViewModel
    {
        public MockHomeViewModel(ILifetimeScope scope) : base (scope)
        {
            Title = "Home";
        }
    }
}
