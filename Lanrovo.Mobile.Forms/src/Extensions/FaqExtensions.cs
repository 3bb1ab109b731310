/*
 * Wraps an API Faq in a new FAQViewModel built with the given Autofac lifetime scope, starting in
 * the collapsed state.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Autofac;

namespace Lanrovo.Mobile.Forms.Extensions
{
    public static class FaqExtensions
    {
        public static FAQViewModel ToFAQViewModel(this Faq faq, Autofac.ILifetimeScope scope) => 
            new FAQViewModel(scope)
            {
                Faq = faq,
                IsExpanded = false
            };
    }
}
