namespace BrariLor.ConnectRepository.Tests
{
    using System.Data.Common;
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    using System.IO;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Runs when the test assembly loads, before anything reads the connection string or builds a
    /// model: the builder keeps its first answer for the whole process.
    /// </summary>
    internal static class TestSetup
    {
        public const string ConnectionString = "Data Source=testserver;Initial Catalog=VistaWebClient;Integrated Security=True";

        [ModuleInitializer]
        internal static void Initialize()
        {
            var dataFolder = Directory.CreateTempSubdirectory().FullName;
            File.WriteAllText(Path.Combine(dataFolder, "Control.ini"), $"[VistaWebClient]\nConnectionString={ConnectionString}\n");
            System.Environment.SetEnvironmentVariable("PRICING_DATA_FOLDER", dataFolder);

            // No server answers here, so Entity Framework is told the server's version instead of
            // asking the connection for it.
            DbConfiguration.Loaded += (sender, e) => e.ReplaceService<IManifestTokenResolver>((resolver, key) => new SqlServer2012TokenResolver());
        }

        private class SqlServer2012TokenResolver : IManifestTokenResolver
        {
            public string ResolveManifestToken(DbConnection connection)
            {
                return "2012";
            }
        }
    }
}
