/*
 * SVG test-screen view model: hands its Autofac scope to the base and sets a title.
 */
using Autofac;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class TestSvgImagesViewModel : TalvabexViewModel
    {
        public TestSvgImagesViewModel(ILifetimeScope scope)
            : base(scope)
        {
            Title = "Test SVG Images";
        }
    }
}
