namespace BrariLor.ConnectRepository
{
    using System.Data.SqlClient;

    using BrariLor.ConnectRepository.DatabaseContext;

    /// <summary>
    /// Factory for creating <see cref="PriceSchemesDataContext"/>.
    /// </summary>
    public class PriceSchemeDataContextFactory
    {
        /// <summary>
        /// Gets the instance of the <see cref="PriceSchemesDataContext"/> object held by this repository.
        /// </summary>
        public PriceSchemesDataContext Instance { get; private set; }

        /// <summary>
        /// Opens no connection yet. If the connection string could not be found, the lookup's
        /// error is thrown here.
        /// </summary>
        public PriceSchemeDataContextFactory()
        {
            this.Instance = new PriceSchemesDataContext(new SqlConnection(SyneVikConnectionStringBuilder.ConnectionString));
        }
    }


}
