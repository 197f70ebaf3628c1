namespace BrariLor.ConnectRepository.Query
{
    using System;

    /// <summary>
    /// Implementations return DateTimeOffset.MinValue when there are no price schemes.
    /// </summary>
    public interface IFindLastContractUpdateQuery
    {
        /// <summary>
        /// Finds the date of the last price scheme in the system.
        /// </summary>
        /// <returns>the date of the last price scheme update</returns>
        DateTimeOffset FindLastContractUpdate();
    }
}
