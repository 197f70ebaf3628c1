using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;

using BrariLor.ConnectRepository.DatabaseContext.Mapping;
using BrariLor.ConnectRepository.DatabaseContext.Model;

namespace BrariLor.ConnectRepository.DatabaseContext
{
    /// <summary>
    /// Price scheme database context.
    /// </summary>
    [DbConfigurationType(typeof(SqlServerProviderConfiguration))]
    public class PriceSchemesDataContext : DbContext, IPriceSchemesDataContext
    {
        /// <summary>
        /// Get sessions
        /// </summary>
        public DbSet<Session> Sessions { get; set; }

        /// <summary>
        /// Get system settings.
        /// </summary>
        public DbSet<SystemSetting> SystemSettings { get; set; }

        /// <summary>
        /// Cinema groups
        /// </summary>
        public DbSet<SerializedCinemaGroup> CinemaGroups { get; set; }

        /// <summary>
        /// Serialized ticket price schemes.
        /// </summary>
        public DbSet<SerializedPriceScheme> PriceSchemes { get; set; }

        /// <summary>
        /// Execute SQL commands.
        /// </summary>
        /// <param name="sqlCommand">SQL command.</param>
        /// <param name="parameters">Parameters.</param>
        public void ExecuteSqlCommand(string sqlCommand, params object[] parameters)
        {
            // Runs raw SQL directly and does not pass through the change tracker.
            base.Database.ExecuteSqlCommand(sqlCommand, parameters);
        }

        /// <summary>
        /// Load price schemes.
        /// </summary>
        public PriceSchemesDataContext(DbConnection dbConnection) : base(dbConnection, true)
        {
            // Passing true to the base constructor means this context disposes the connection it
            // was given.
            // Entities are plain classes with no navigation properties, so proxies and lazy
            // loading are turned off.
            this.Configuration.LazyLoadingEnabled = false;
            this.Configuration.ProxyCreationEnabled = false;
            // A null initializer stops Entity Framework from creating or migrating the schema. The
            // tables belong to the existing cinema database.
            Database.SetInitializer<PriceSchemesDataContext>(null);
        }
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Picks up every EntityTypeConfiguration in this assembly, so a new map class only
            // needs to be added here to take effect.
            modelBuilder.Configurations.AddFromAssembly(GetType().Assembly);
        }

        /// <summary>
        /// Explicit implementation so the interface can expose Entry without hiding the DbContext
        /// method.
        /// </summary>
        DbEntityEntry<TEntity> IPriceSchemesDataContext.Entry<TEntity>(TEntity entity)
        {
            return Entry(entity);
        }
    }
}
