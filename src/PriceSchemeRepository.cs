/*
 * Reads every serialized price scheme row and returns the deserialized models. The module wires it
 * behind CachedPriceSchemeRepository, which is its only consumer.
 */
namespace BrariLor.ConnectRepository
{
    using System.Linq;

    using Vista.PricingPlatform.PricingEngine.Repositories;
    using BrariLor.ConnectRepository.DatabaseContext;

    using Model = Vista.PricingPlatform.PricingEngine.Model;

    public class PriceSchemeRepository : IPriceSchemeRepository
    {
        private readonly IPriceSchemesDataContext _dataContext;

        public PriceSchemeRepository(IPriceSchemesDataContext dataContext)
        {
            _dataContext = dataContext;
        }

        /// <summary>
        /// Gets all instances of a price scheme.
        /// </summary>
        /// <returns>An enumerable of <see cref="Model.PriceScheme"/> an instances.</returns>
        public IQueryable<Model.PriceScheme> GetAll()
        {
            // ToList loads all rows first, because Deserialize cannot be translated to SQL.
            // AsQueryable then wraps the in-memory results, so any further filtering runs in
            // memory.
            return _dataContext.PriceSchemes.ToList().Select(p => p.PriceSchemeData.Deserialize<Model.PriceScheme>()).AsQueryable();
        }
    }

}
