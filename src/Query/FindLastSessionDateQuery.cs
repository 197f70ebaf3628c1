/*
 * Returns the latest session date from the sessions table.
 */
namespace BrariLor.ConnectRepository.Query
{
    using System;
    using System.Linq;

    using BrariLor.ConnectRepository.DatabaseContext;
    public class FindLastSessionDateQuery : IFindLastSessionDateQuery
    {
        private readonly IPriceSchemesDataContext _context;

        public FindLastSessionDateQuery(IPriceSchemesDataContext context)
        {
            _context = context;
        }

        /// <summary>
        /// Finds the last session date.
        /// </summary>
        /// <returns>the last session date</returns>
        public DateTime FindLastSessionDate()
        {
            // The cast to DateTime? makes Max return null on an empty table instead of throwing.
            // That null then becomes DateTime.MaxValue.
            return _context.Sessions.Max(s => (DateTime?)s.SessionDate) ?? DateTime.MaxValue;
        }
    }
}
