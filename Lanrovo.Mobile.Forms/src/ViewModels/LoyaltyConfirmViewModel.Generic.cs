/*
 * Extends LoyaltyConfirmViewModel with typed preparation: subclasses pass the Autofac scope to the
 * base and implement Prepare to receive their parameters.
 */
using Autofac;
using Lanrovo.Mobile.Common;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using System.Runtime.CompilerServices;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public abstract class LoyaltyConfirmViewModel<TParameters> : LoyaltyConfirmViewModel, ITalvabexViewModel<TParameters>
    {
        public LoyaltyConfirmViewModel(ILifetimeScope scope) : base(scope)
        {
        }
        public abstract void Prepare(TParameters parameters);
    }
}
