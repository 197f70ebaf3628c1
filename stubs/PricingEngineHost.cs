// Stand-in for the types that the pricing engine web service, the host that loads this library,
// hands to it: the model objects whose JSON the tables hold, the repository interfaces that the
// library implements, and the cached repositories that the library's module binds.
namespace Vista.PricingPlatform.PricingEngine.Model
{
    public class CinemaGroup
    {
        /// <summary>
        /// The cinema group's HOPK code.
        /// </summary>
        public string Id { get; set; }

        public string Name { get; set; }
    }

    public class PriceScheme
    {
        public int Id { get; set; }

        public string Name { get; set; }
    }
}

namespace Vista.PricingPlatform.PricingEngine.Repositories
{
    using System.Collections.Generic;
    using System.Linq;

    using Vista.PricingPlatform.PricingEngine.Model;

    public interface ICinemaGroupRepository
    {
        IQueryable<CinemaGroup> GetAll();

        CinemaGroup GetById(string cinemaGroupHopk);
    }

    public interface IPriceSchemeRepository
    {
        IQueryable<PriceScheme> GetAll();
    }

    /// <summary>
    /// Keeps what the inner repository returned and serves it again.
    /// </summary>
    public class CachedCinemaGroupRepository : ICinemaGroupRepository
    {
        private readonly ICinemaGroupRepository _inner;

        private readonly Dictionary<string, CinemaGroup> _byId = new Dictionary<string, CinemaGroup>();

        private List<CinemaGroup> _all;

        public CachedCinemaGroupRepository(ICinemaGroupRepository inner)
        {
            _inner = inner;
        }

        public IQueryable<CinemaGroup> GetAll()
        {
            return (_all ??= _inner.GetAll().ToList()).AsQueryable();
        }

        public CinemaGroup GetById(string cinemaGroupHopk)
        {
            if (!_byId.TryGetValue(cinemaGroupHopk, out var cinemaGroup))
            {
                _byId[cinemaGroupHopk] = cinemaGroup = _inner.GetById(cinemaGroupHopk);
            }
            return cinemaGroup;
        }
    }

    /// <summary>
    /// Keeps what the inner repository returned and serves it again.
    /// </summary>
    public class CachedPriceSchemeRepository : IPriceSchemeRepository
    {
        private readonly IPriceSchemeRepository _inner;

        private List<PriceScheme> _all;

        public CachedPriceSchemeRepository(IPriceSchemeRepository inner)
        {
            _inner = inner;
        }

        public IQueryable<PriceScheme> GetAll()
        {
            return (_all ??= _inner.GetAll().ToList()).AsQueryable();
        }
    }
}
