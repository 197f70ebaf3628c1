/*
 * Checks the dependency module's bindings and the data context's Entity Framework mapping. Most
 * tests build a kernel from the module and check which classes it hands out, or swap the context
 * for the in-memory database to read rows through the module's repositories. Others compare the
 * context's connection string and generated SQL with what TestSetup wrote into the temporary
 * Control.ini. The lookup-failure test points PRICING_DATA_FOLDER at a folder that does not exist
 * and restores it in finally, so the tests after it still find the control file.
 */
namespace BrariLor.ConnectRepository.Tests
{
    using System;
    using System.Reflection;
    using System.Runtime.Loader;

    using BrariLor.ConnectRepository.DatabaseContext;
    using BrariLor.ConnectRepository.DatabaseContext.Model;
    using BrariLor.ConnectRepository.Query;

    using Ninject;

    using Vista.PricingPlatform.PricingEngine.Model;
    using Vista.PricingPlatform.PricingEngine.Repositories;

    using Xunit;

    public class DependencyModuleTests
    {
        [Fact]
        public void ModuleBindsCachedRepositoriesQueriesAndOneFactoryContext()
        {
            var kernel = new StandardKernel(new PricingEngineConnectRepositoryDependencyModule());

            // The repository interfaces resolve to the caching wrappers, not to the plain
            // repositories.
            Assert.IsType<CachedPriceSchemeRepository>(kernel.Get<IPriceSchemeRepository>());
            Assert.IsType<CachedCinemaGroupRepository>(kernel.Get<ICinemaGroupRepository>());
            Assert.IsType<FindLastContractUpdateQuery>(kernel.Get<IFindLastContractUpdateQuery>());
            Assert.IsType<FindLastSessionDateQuery>(kernel.Get<IFindLastSessionDateQuery>());
            var context = Assert.IsType<PriceSchemesDataContext>(kernel.Get<IPriceSchemesDataContext>());
            // A second request returns the very same context, so the module keeps one context per
            // kernel instead of building a new one each time.
            Assert.Same(context, kernel.Get<IPriceSchemesDataContext>());
        }

        [Fact]
        public void ModuleRepositoriesReadTheStoredRows()
        {
            var database = new SqlServerDatabase();
            // Rows hold the model serialized by ToJson, which the repositories turn back into
            // model objects.
            database.CinemaGroups.Add(new SerializedCinemaGroup { CinemaGroupId = "G1", CinemaGroupData = new CinemaGroup { Id = "G1", Name = "North" }.ToJson() });
            database.PriceSchemes.Add(new SerializedPriceScheme { PriceSchemeId = 7, PriceSchemeData = new PriceScheme { Id = 7, Name = "Adult" }.ToJson() });
            var kernel = new StandardKernel(new PricingEngineConnectRepositoryDependencyModule());
            // The rebind comes before any repository is requested, so the cached repositories are
            // built over this database.
            kernel.Rebind<IPriceSchemesDataContext>().ToMethod(_ => database);

            // Assert.Single also fails when the repository returns no rows or extra ones.
            Assert.Equal("North", Assert.Single(kernel.Get<ICinemaGroupRepository>().GetAll()).Name);
            Assert.Equal("Adult", Assert.Single(kernel.Get<IPriceSchemeRepository>().GetAll()).Name);
        }

        [Fact]
        public void FactoryContextHoldsTheControlFileConnectionString()
        {
            // Only the connection string is read, so no server is contacted.
            using var context = new PriceSchemeDataContextFactory().Instance;

            Assert.Equal(TestSetup.ConnectionString, context.Database.Connection.ConnectionString);
        }

        [Fact]
        public void ConnectionStringLookupFailureIsReportedAndTriedAgain()
        {
            // A fresh copy of the library, so that its lookup has not run yet in this process.
            var library = new AssemblyLoadContext(null, isCollectible: true).LoadFromAssemblyPath(typeof(SyneVikConnectionStringBuilder).Assembly.Location);
            // The type in the new load context is not the one this test was compiled against, so
            // the property is reached by reflection; GetValue(null) reads it as a static property.
            var connectionString = library.GetType(typeof(SyneVikConnectionStringBuilder).FullName).GetProperty(nameof(SyneVikConnectionStringBuilder.ConnectionString));
            var dataFolder = Environment.GetEnvironmentVariable("PRICING_DATA_FOLDER");
            // Appending -missing names a folder that does not exist, so the lookup fails.
            Environment.SetEnvironmentVariable("PRICING_DATA_FOLDER", dataFolder + "-missing");
            try
            {
                // Reflection wraps the property's exception in TargetInvocationException; the
                // builder's own error is the inner InvalidOperationException.
                var error = Assert.Throws<TargetInvocationException>(() => connectionString.GetValue(null));
                Assert.IsType<InvalidOperationException>(error.InnerException);
            }
            finally
            {
                Environment.SetEnvironmentVariable("PRICING_DATA_FOLDER", dataFolder);
            }

            // With the variable restored, the same property now returns the connection string, so
            // the failed lookup was not kept as its answer.
            Assert.Equal(TestSetup.ConnectionString, connectionString.GetValue(null));
        }

        [Fact]
        public void EachSetReadsTheTableAndColumnsOfItsMap()
        {
            using var context = new PriceSchemeDataContextFactory().Instance;

            // ToString on an Entity Framework set gives its SELECT statement, built without a
            // server because TestSetup supplies the server version.
            AssertSelects(context.CinemaGroups.ToString(), "tblSerializedCinemaGroup", "SCGroup_strCode", "SCGroup_strData", "SCGroup_dtmLastUpdated");
            AssertSelects(context.PriceSchemes.ToString(), "tblSerializedTicketPriceScheme", "STPriceScheme_intId", "STPriceScheme_Data", "STPriceScheme_dtmLastUpdated");
            AssertSelects(context.Sessions.ToString(), "tblSessions", "Session_strID", "Session_dtmDate_Time");
            AssertSelects(context.SystemSettings.ToString(), "tblConfigure", "Configure_strName", "Configure_strValue");
        }

        /// <summary>
        /// Extent1 is the alias Entity Framework gives the first table of a query, so each mapped
        /// column must appear under it.
        /// </summary>
        private static void AssertSelects(string sql, string table, params string[] columns)
        {
            Assert.Contains($"FROM [dbo].[{table}]", sql);
            foreach (var column in columns)
            {
                Assert.Contains($"[Extent1].[{column}]", sql);
            }
        }
    }
}
