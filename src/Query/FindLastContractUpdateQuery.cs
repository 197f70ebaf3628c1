// ReSharper disable RedundantUsingDirective
namespace BrariLor.ConnectRepository.Query
{
    using System;
    using System.Linq;

    using BrariLor.ConnectRepository.DatabaseContext;

    /// <summary>
    /// Finds the most recent price scheme save time.
    /// </summary>
    public class FindLastContractUpdateQuery : IFindLastContractUpdateQuery
    {
        private readonly IPriceSchemesDataContext _context;

        public FindLastContractUpdateQuery(IPriceSchemesDataContext context)
        {
            _context = context;
        }

        public DateTimeOffset FindLastContractUpdate()
        {
            // LastUpdated is nullable, so Max returns null on an empty table instead of throwing.
            // MinValue then means nothing was ever saved.
            return _context.PriceSchemes.Max(c => c.LastUpdated) ?? DateTimeOffset.MinValue;
        }
    }
}
