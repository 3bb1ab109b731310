/*
 * Autofac module that wires this app's view models, views and services into the container. Three
 * view models get explicit lifetimes; every other TalvabexViewModel subclass in this assembly is
 * found by scanning and gets a new instance per resolve. Views implementing ITalvabexView are
 * registered by their interfaces. Navigation, view creation, fingerprint, Iterable, data, tracing
 * and Facebook services are shared singletons, while the file handlers, crypto, URL facade and
 * video service are built fresh on each resolve.
 */
using Autofac;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Mobile.Common.Interfaces;
using Xamarin.Forms;
using Plugin.Fingerprint.Abstractions;
using Plugin.Fingerprint;
using System.Reflection;
using Lanrovo.Mobile.Forms.Services.Iterable;
using Lanrovo.Mobile.Forms.ViewModels;
using Lanrovo.Mobile.Forms.Views;
using System.Linq;

namespace Lanrovo.Mobile.Forms
{
    public class CoreRegistry : Autofac.Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            // Singleton, so every view that resolves the dashboard shares one instance and its
            // state.
            builder.RegisterType<AccountDashboardViewModel>().AsSelf().SingleInstance();
            builder.RegisterType<RewardProgressBarViewModel>().AsSelf();
            builder.RegisterType<SubscriptionsMainViewModel>().AsSelf().SingleInstance();

            // The Except calls keep the scan from registering these three types again, which would
            // replace the lifetimes set above.
            builder.RegisterAssemblyTypes(this.ThisAssembly)
                .AssignableTo<TalvabexViewModel>()
                .Except<AccountDashboardViewModel>()
                .Except<RewardProgressBarViewModel>()
                .Except<SubscriptionsMainViewModel>()
                .AsSelf();

            builder.RegisterAssemblyTypes(this.ThisAssembly)
                .AsImplementedInterfaces()
                .AssignableTo<ITalvabexView>();
                
            builder.RegisterType<TalvabexNavigationService>().As<ITalvabexNavigationService>().SingleInstance();
            builder.RegisterType<TalvabexViewCreator>().As<ITalvabexViewCreator>().SingleInstance();

            builder.RegisterType<LocalFileHandler>().As<ILocalFileHandler>();

            builder.RegisterType<MobileFileHandler>().As<IFileHandler>();

            builder.RegisterType<LanrovoCrypto>().As<ILanrovoCrypto>();

            builder.RegisterType<TalvabexUnifiedUrlNavFacade>().As<ITalvabexUnifiedUrlNavFacade>();

            // Hands the plugin's static current instance to the container instead of letting
            // Autofac construct one.
            builder
                .Register<IFingerprint>(context => CrossFingerprint.Current)
                .SingleInstance();

            builder.RegisterType<Iterable>().As<IIterable>().SingleInstance();

            // The factory runs on every resolve, so each consumer gets its own video service.
            builder.Register<ITalvabexVideoService>((c) =>
            {
                // The trailer service may be unregistered, in which case TalvabexVideoService receives
                // null.
                var trailerService = c.ResolveOptional<ITrailerService>();

                return new TalvabexVideoService(trailerService, c.Resolve<ITalvabexNavigationService>());
            });

            builder.RegisterType<DataService>().As<IDataService>().SingleInstance();

            builder.RegisterType<TalvabexTracer>().As<Lanrovo.Mobile.Common.ITalvabexTracer>().SingleInstance();
            builder.RegisterType<Services.Facebook.Facebook>().As<Services.Facebook.IFacebook>().SingleInstance();
        }
    }
}
