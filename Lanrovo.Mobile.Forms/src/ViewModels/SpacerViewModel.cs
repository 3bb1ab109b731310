/*
 * Empty class with only a parameterless constructor; it holds no state or behavior.
 */
using Autofac;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class SpacerViewModel
    {
        public SpacerViewModel()
        {
        }
    }
}
