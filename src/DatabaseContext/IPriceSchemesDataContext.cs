namespace BrariLor.ConnectRepository.DatabaseContext
{
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;

    using BrariLor.ConnectRepository.DatabaseContext.Model;

    /// <summary>
    /// Abstraction over the pricing context so that the repositories and queries can be injected
    /// and tested.
    /// </summary>
    public interface IPriceSchemesDataContext
    {
        /// <summary>
        /// Get sessions
        /// </summary>
        DbSet<Session> Sessions { get; }

        /// <summary>
        /// Get system settings.
        /// </summary>
        DbSet<SystemSetting> SystemSettings { get; }

        /// <summary>
        /// Cinema groups
        /// </summary>
        DbSet<SerializedCinemaGroup> CinemaGroups { get; }

        /// <summary>
        /// Serialized ticket price schemes.
        /// </summary>
        DbSet<SerializedPriceScheme> PriceSchemes { get; }

        /// <summary>
        /// Execute SQL commands.
        /// </summary>
        /// <param name="sqlCommand">SQL command.</param>
        /// <param name="parameters">Parameters.</param>
        void ExecuteSqlCommand(string sqlCommand, params object[] parameters);

        /// <summary>
        /// Gives access to the change-tracking entry for an entity.
        /// </summary>
        DbEntityEntry<TEntity> Entry<TEntity>(TEntity entity) where TEntity : class;

        int SaveChanges();

        /// <summary>
        /// Listed here so that the request scope can dispose the context through the interface.
        /// </summary>
        void Dispose();
    }
}
