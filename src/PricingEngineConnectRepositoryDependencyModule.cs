/*
 * Binds this assembly's classes to their interfaces by convention. It then overrides the data
 * context with one instance per web request, and wraps each repository in its cached counterpart.
 */
namespace BrariLor.ConnectRepository
{
    using Ninject.Extensions.Conventions;
    using Ninject.Modules;
    using Ninject.Web.Common;

    using Vista.PricingPlatform.PricingEngine.Repositories;

    using BrariLor.ConnectRepository.DatabaseContext;

    /// <summary>
    /// Provides dependencies for connecting to the Connect API for Pricing Engine purposes.
    /// </summary>
    public class PricingEngineConnectRepositoryDependencyModule : NinjectModule
    {
        public override void Load()
        {
            Kernel.Bind(x =>
                {
                    // The two repositories are excluded here so that they are reached only through
                    // the contextual bindings below.
                    x.FromThisAssembly()
                        .SelectAllClasses()
                        .Excluding<PriceSchemeRepository>()
                        .Excluding<CinemaGroupRepository>()
                        .BindAllInterfaces();
                });

            // Rebind replaces the convention binding for the context, so each request gets one
            // context built from the factory.
            Rebind<IPriceSchemesDataContext>()
                .ToMethod(x => new PriceSchemeDataContextFactory().Instance)
                .InRequestScope();

            // Consumers receive the cached repository, and the cached one is itself given the
            // plain database repository.
            Bind<IPriceSchemeRepository>().To<CachedPriceSchemeRepository>();
            Bind<IPriceSchemeRepository>().To<PriceSchemeRepository>().WhenInjectedInto<CachedPriceSchemeRepository>();

            Bind<ICinemaGroupRepository>().To<CachedCinemaGroupRepository>();
            Bind<ICinemaGroupRepository>().To<CinemaGroupRepository>().WhenInjectedInto<CachedCinemaGroupRepository>();
        }
    }
}
