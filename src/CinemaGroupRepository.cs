namespace BrariLor.ConnectRepository
{
    using System.Linq;

    using BrariLor.ConnectRepository.DatabaseContext;

    using Model = Vista.PricingPlatform.PricingEngine.Model;
    using Vista.PricingPlatform.PricingEngine.Repositories;

    /// <summary>
    /// The repository for interacting with cinema group data.
    /// </summary>
    public class CinemaGroupRepository : ICinemaGroupRepository
    {
        private readonly IPriceSchemesDataContext _dataContext;

        /// <summary>
        /// Constructs a new instance of <see cref="CinemaGroupRepository"/>.
        /// </summary>
        /// <param name="dataContext">The <see cref="IPriceSchemesDataContext"/> to use to connect to the database.</param>
        public CinemaGroupRepository(IPriceSchemesDataContext dataContext)
        {
            _dataContext = dataContext;
        }

        /// <summary>
        /// Gets all the <see cref="Model.CinemaGroup"/> objects stored in the database.
        /// </summary>
        /// <returns>An enumerable of <see cref="Model.CinemaGroup"/> objects.</returns>
        public IQueryable<Model.CinemaGroup> GetAll()
        {
            // The whole table is loaded into memory before deserializing, because the JSON cannot
            // be parsed inside a database query. The returned IQueryable is therefore in-memory,
            // so filters applied later never reach SQL.
            return _dataContext.CinemaGroups.ToList().Select(c => c.CinemaGroupData.Deserialize<Model.CinemaGroup>()).AsQueryable();
        }

        /// <summary>
        /// Gets the <see cref="Model.CinemaGroup"/> with the specified cinema group HOPK number.
        /// </summary>
        /// <param name="cinemaGroupHopk">The cinema group HOPK number.</param>
        /// <returns>The <see cref="Model.CinemaGroup"/> with the specified HOPK number, or null if none exists.</returns>
        public Model.CinemaGroup GetById(string cinemaGroupHopk)
        {
            // The key comparison runs in SQL, so only one row is loaded and deserialized. No match
            // returns null rather than throwing.
            var cinemaGroup = _dataContext.CinemaGroups.FirstOrDefault(c => c.CinemaGroupId == cinemaGroupHopk);
            return cinemaGroup != null ? cinemaGroup.CinemaGroupData.Deserialize<Model.CinemaGroup>() : null;
        }
    }
}
