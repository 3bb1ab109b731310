/*
 * Label-style test view model; its constructor just forwards the Autofac scope to the base.
 */
using Autofac;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class TestThemeLabelStylesViewModel : TalvabexViewModel
    {
        public TestThemeLabelStylesViewModel(ILifetimeScope scope) : base(scope)
        {
        }
    }
}
