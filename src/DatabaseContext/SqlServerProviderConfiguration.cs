/*
 * Registers the SQL Server provider in code; PriceSchemesDataContext picks this configuration up
 * through its DbConfigurationType attribute.
 */
namespace BrariLor.ConnectRepository.DatabaseContext
{
    using System.Data.Entity;
    using System.Data.Entity.SqlServer;


    public class SqlServerProviderConfiguration : DbConfiguration
    {
        public SqlServerProviderConfiguration()
        {
            SetProviderServices(SqlProviderServices.ProviderInvariantName, SqlProviderServices.Instance);
        }
    }
}
