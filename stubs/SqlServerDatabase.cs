// Stand-in for the SQL Server database, which cannot run on these machines: the data context's
// tables held in memory, optionally filled from a JSON file with the arrays CinemaGroups,
// PriceSchemes, Sessions and SystemSettings. What needs a real server throws.
namespace BrariLor.ConnectRepository.DatabaseContext
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    using System.Linq;
    using System.Linq.Expressions;

    using BrariLor.ConnectRepository.DatabaseContext.Model;

    using Newtonsoft.Json.Linq;

    public class SqlServerDatabase : IPriceSchemesDataContext
    {
        public SqlServerDatabase(string rowsJson = "{}")
        {
            var rows = JObject.Parse(rowsJson);
            Fill(Sessions, rows["Sessions"]);
            Fill(SystemSettings, rows["SystemSettings"]);
            Fill(CinemaGroups, rows["CinemaGroups"]);
            Fill(PriceSchemes, rows["PriceSchemes"]);
        }

        public DbSet<Session> Sessions { get; } = new Table<Session>();

        public DbSet<SystemSetting> SystemSettings { get; } = new Table<SystemSetting>();

        public DbSet<SerializedCinemaGroup> CinemaGroups { get; } = new Table<SerializedCinemaGroup>();

        public DbSet<SerializedPriceScheme> PriceSchemes { get; } = new Table<SerializedPriceScheme>();

        public void ExecuteSqlCommand(string sqlCommand, params object[] parameters)
        {
            throw new NotSupportedException("Running SQL needs a real SQL Server.");
        }

        public DbEntityEntry<TEntity> Entry<TEntity>(TEntity entity) where TEntity : class
        {
            throw new NotSupportedException("Change tracking needs a real SQL Server.");
        }

        /// <summary>
        /// Throws in this stub, unlike DbContext.SaveChanges in Entity Framework, which writes
        /// tracked changes to the database.
        /// </summary>
        public int SaveChanges()
        {
            throw new NotSupportedException("Saving needs a real SQL Server.");
        }

        public void Dispose()
        {
        }

        private static void Fill<T>(DbSet<T> table, JToken rows) where T : class
        {
            foreach (var row in rows?.ToObject<List<T>>() ?? new List<T>())
            {
                table.Add(row);
            }
        }

        /// <summary>
        /// A table over a list, queried by LINQ to Objects.
        /// </summary>
        private class Table<T> : DbSet<T>, IQueryable<T>, IEnumerable<T> where T : class
        {
            private readonly List<T> _rows = new List<T>();

            /// <summary>
            /// The row goes straight into the list that queries read, so it shows at once; an
            /// Entity Framework DbSet only marks it Added, and its queries see it after
            /// SaveChanges.
            /// </summary>
            public override T Add(T entity)
            {
                _rows.Add(entity);
                return entity;
            }

            Type IQueryable.ElementType => typeof(T);

            Expression IQueryable.Expression => _rows.AsQueryable().Expression;

            IQueryProvider IQueryable.Provider => _rows.AsQueryable().Provider;

            IEnumerator<T> IEnumerable<T>.GetEnumerator() => _rows.GetEnumerator();

            IEnumerator IEnumerable.GetEnumerator() => _rows.GetEnumerator();
        }
    }
}
