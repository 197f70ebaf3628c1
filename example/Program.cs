/*
 * Runs the library's dependency module in a Ninject kernel and prints the connection string that
 * the module's data context holds. It then rebinds the data context to an in-memory database
 * filled from the JSON file in args[0]. After that it asks the kernel for the repositories and
 * queries and prints what they read, looking up the cinema group code in args[1]. Each repository
 * and query is requested only after the rebind, so each one gets the JSON-backed rows and not the
 * SQL Server context.
 */
namespace BrariLor.ConnectRepository.Example
{
    using System;
    using System.Data.SqlClient;
    using System.IO;

    using BrariLor.ConnectRepository.DatabaseContext;
    using BrariLor.ConnectRepository.Query;

    using Ninject;

    using Vista.PricingPlatform.PricingEngine.Repositories;

    /// <summary>
    /// Does the host's part: loads the library's module into a kernel and asks it for the
    /// repositories and queries.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            // Both the rows file and the code are required; exit code 2 reports wrong usage, while
            // 0 is returned after a full run.
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: dotnet run --project example -- ROWS.json CODE (PRICING_DATA_FOLDER names the folder of Control.ini)");
                return 2;
            }

            var kernel = new StandardKernel(new PricingEngineConnectRepositoryDependencyModule());
            // The double cast relies on the module binding PriceSchemesDataContext over a
            // SqlConnection, as the module tests assert; an empty connection string prints a
            // notice instead of data source details.
            var connection = (SqlConnection)((PriceSchemesDataContext)kernel.Get<IPriceSchemesDataContext>()).Database.Connection;
            Console.WriteLine(string.IsNullOrEmpty(connection.ConnectionString)
                ? "No connection string was found."
                : $"Connection: data source {connection.DataSource}, database {connection.Database}");

            // SQL Server is not here, so the rows come from the database stand-in.
            var database = new SqlServerDatabase(File.ReadAllText(args[0]));
            // Rebind drops every earlier binding of the context, so the context printed above is
            // not handed to anything resolved from here on.
            kernel.Rebind<IPriceSchemesDataContext>().ToMethod(_ => database);

            var cinemaGroups = kernel.Get<ICinemaGroupRepository>();
            Console.WriteLine("Cinema groups:");
            foreach (var cinemaGroup in cinemaGroups.GetAll())
            {
                Console.WriteLine($"  {cinemaGroup.Id}: {cinemaGroup.Name}");
            }
            // An unknown code gives null rather than an exception, which is why the null case is
            // printed separately.
            var found = cinemaGroups.GetById(args[1]);
            Console.WriteLine(found == null ? $"No cinema group has the code {args[1]}." : $"Cinema group {args[1]}: {found.Name}");

            Console.WriteLine("Price schemes:");
            foreach (var priceScheme in kernel.Get<IPriceSchemeRepository>().GetAll())
            {
                Console.WriteLine($"  {priceScheme.Id}: {priceScheme.Name}");
            }
            // The O format prints the full round-trip value; with no price schemes or no sessions
            // the queries return DateTimeOffset.MinValue and DateTime.MaxValue, and those are
            // printed as they are.
            Console.WriteLine($"Last price scheme update: {kernel.Get<IFindLastContractUpdateQuery>().FindLastContractUpdate():O}");
            Console.WriteLine($"Last session date: {kernel.Get<IFindLastSessionDateQuery>().FindLastSessionDate():O}");
            return 0;
        }
    }
}
