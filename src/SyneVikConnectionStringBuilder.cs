using System;

namespace BrariLor.ConnectRepository
{
    /// <summary>
    /// Builds the connection string once per process, using the local installation's control file.
    /// </summary>
    public class SyneVikConnectionStringBuilder
    {

        private const string DatabaseName = "VistaWebClient";
        /// <summary>
        /// Lazy means the installation lookup runs only once, and the result, including a null, is
        /// cached for the life of the process.
        /// </summary>
        private static readonly Lazy<string> lazyConnectionString = new Lazy<string>(GetSyneVikConnectionString);

        public static string ConnectionString => lazyConnectionString.Value;


        private static string GetSyneVikConnectionString()
        {
            try
            {
                var logger = new Vista.Logging.NullLogger();
                var configService = new Vista.Configuration.IniConfigService();
                var environmentService = new Vista.Environment.EnvironmentService(logger);
                var applicationService = new Vista.Environment.ApplicationService(logger, new Vista.Install.Client.LocalControlFile(logger, configService, environmentService.GetVistaDataFolder().FullName));
                var test = applicationService.GetDbConnectionString(DatabaseName);
                return test;
            }
            catch (Exception)
            {
                // Any lookup failure becomes null. That is never retried, because the Lazy keeps
                // it.
                return null;
            }
        }
    }
}
