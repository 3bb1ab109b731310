/*
 * Adds an abstract Prepare method that subclasses implement to take a TParameter argument, and
 * passes the Autofac lifetime scope to the base view model.
 */
using Autofac;
using Lanrovo.Mobile.Forms.Constants;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;

namespace Lanrovo.Mobile.Forms.ViewModels;

public abstract class TalvabexViewModel<TParameter> : TalvabexViewModel, ITalvabexViewModel<TParameter>
{
    public abstract void Prepare(TParameter parameter);

    public TalvabexViewModel(ILifetimeScope scope) : base(scope) 
    {
    }
}
