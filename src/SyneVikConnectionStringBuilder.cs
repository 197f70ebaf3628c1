using System;
using System.Threading;

namespace BrariLor.ConnectRepository
{
    /// <summary>
    /// Builds the connection string once per process, using the local installation's control file.
    /// </summary>
    public class SyneVikConnectionStringBuilder
    {

        private const string DatabaseName = "VistaWebClient";
        /// <summary>
        /// Lazy means the installation lookup runs until it succeeds once, and that result is cached
        /// for the life of the process. A failed lookup throws and is tried again at the next call.
        /// </summary>
        private static readonly Lazy<string> lazyConnectionString = new Lazy<string>(GetSyneVikConnectionString, LazyThreadSafetyMode.PublicationOnly);

        public static string ConnectionString => lazyConnectionString.Value;


        private static string GetSyneVikConnectionString()
        {
            try
            {
                var logger = new Vista.Logging.NullLogger();
                var configService = new Vista.Configuration.IniConfigService();
                var environmentService = new Vista.Environment.EnvironmentService(logger);
                var applicationService = new Vista.Environment.ApplicationService(logger, new Vista.Install.Client.LocalControlFile(logger, configService, environmentService.GetVistaDataFolder().FullName));
                return applicationService.GetDbConnectionString(DatabaseName);
            }
            catch (Exception ex)
            {
                // Any lookup failure is reported with its cause. The Lazy does not keep it.
                throw new InvalidOperationException("The connection string could not be read from the installation's control file.", ex);
            }
        }
    }
}
