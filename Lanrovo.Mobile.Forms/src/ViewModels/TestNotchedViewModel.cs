/*
 * Test-screen view model: passes its Autofac scope to the base and sets a fixed title.
 */
using Autofac;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class TestNotchedViewModel : TalvabexViewModel
    {
        public TestNotchedViewModel(ILifetimeScope scope)
            : base(scope)
        {
            Title = "Test Notched View";
        }
    }
}
