/*
 * Contract for reading the latest session date, implemented by FindLastSessionDateQuery.
 */
namespace BrariLor.ConnectRepository.Query
{
    using System;

    using BrariLor.ConnectRepository.DatabaseContext;
    public interface IFindLastSessionDateQuery
    {
        DateTime FindLastSessionDate();
    }
}
