/*
 * Runs the repositories and queries directly against an in-memory database that Database() fills
 * with two cinema groups, three price schemes and two sessions. The tests check the repositories'
 * results and lookup by code, and that the queries pick the latest timestamp or fall back to a
 * fixed value on an empty database. One test checks the text that GetErrorMessages builds from a
 * validation result.
 */
namespace BrariLor.ConnectRepository.Tests
{
    using System;
    using System.Linq;

    using BrariLor.ConnectRepository.DatabaseContext;
    using BrariLor.ConnectRepository.DatabaseContext.Model;
    using BrariLor.ConnectRepository.Query;

    using FluentValidation.Results;

    using Vista.PricingPlatform.PricingEngine.Model;

    using Xunit;

    public class RepositoryTests
    {
        /// <summary>
        /// A new database on each call keeps tests from sharing rows or cached state.
        /// </summary>
        private static SqlServerDatabase Database()
        {
            var database = new SqlServerDatabase();
            foreach (var group in new[] { new CinemaGroup { Id = "G1", Name = "North" }, new CinemaGroup { Id = "G2", Name = "South" } })
            {
                database.CinemaGroups.Add(new SerializedCinemaGroup { CinemaGroupId = group.Id, CinemaGroupData = group.ToJson() });
            }
            // Scheme 1's timestamp is later than scheme 3's and scheme 2 has none, so the query
            // must skip the missing value and pick scheme 1's, not the last row's.
            database.PriceSchemes.Add(new SerializedPriceScheme { PriceSchemeId = 1, PriceSchemeData = new PriceScheme { Id = 1, Name = "Adult" }.ToJson(), LastUpdated = new DateTimeOffset(2026, 3, 1, 9, 0, 0, TimeSpan.Zero) });
            database.PriceSchemes.Add(new SerializedPriceScheme { PriceSchemeId = 2, PriceSchemeData = new PriceScheme { Id = 2, Name = "Child" }.ToJson() });
            database.PriceSchemes.Add(new SerializedPriceScheme { PriceSchemeId = 3, PriceSchemeData = new PriceScheme { Id = 3, Name = "Senior" }.ToJson(), LastUpdated = new DateTimeOffset(2026, 1, 1, 9, 0, 0, TimeSpan.Zero) });
            // The first session is later than the second, so the query must take the maximum
            // rather than the last row inserted.
            database.Sessions.Add(new Session { SessionId = "1", SessionDate = new DateTime(2026, 12, 24, 20, 0, 0) });
            database.Sessions.Add(new Session { SessionId = "2", SessionDate = new DateTime(2026, 12, 1, 18, 0, 0) });
            return database;
        }

        [Fact]
        public void CinemaGroupGetAllReturnsEveryGroupDeserialized()
        {
            var groups = new CinemaGroupRepository(Database()).GetAll().ToList();

            // The expected order is the insertion order of the rows.
            Assert.Equal(new[] { "G1:North", "G2:South" }, groups.Select(g => $"{g.Id}:{g.Name}"));
        }

        [Fact]
        public void CinemaGroupGetByIdFindsTheCodeOrReturnsNull()
        {
            var repository = new CinemaGroupRepository(Database());

            Assert.Equal("South", repository.GetById("G2").Name);
            // An unknown code yields null instead of throwing.
            Assert.Null(repository.GetById("G9"));
        }

        [Fact]
        public void PriceSchemeGetAllReturnsEverySchemeDeserialized()
        {
            var schemes = new PriceSchemeRepository(Database()).GetAll().ToList();

            Assert.Equal(new[] { "1:Adult", "2:Child", "3:Senior" }, schemes.Select(s => $"{s.Id}:{s.Name}"));
        }

        [Fact]
        public void LastContractUpdateIsTheLatestSaveOrMinValue()
        {
            Assert.Equal(new DateTimeOffset(2026, 3, 1, 9, 0, 0, TimeSpan.Zero), new FindLastContractUpdateQuery(Database()).FindLastContractUpdate());
            // An empty price scheme table gives DateTimeOffset.MinValue.
            Assert.Equal(DateTimeOffset.MinValue, new FindLastContractUpdateQuery(new SqlServerDatabase()).FindLastContractUpdate());
        }

        [Fact]
        public void LastSessionDateIsTheLatestSessionOrMaxValue()
        {
            Assert.Equal(new DateTime(2026, 12, 24, 20, 0, 0), new FindLastSessionDateQuery(Database()).FindLastSessionDate());
            // An empty session table gives DateTime.MaxValue, the opposite end from the price
            // scheme query.
            Assert.Equal(DateTime.MaxValue, new FindLastSessionDateQuery(new SqlServerDatabase()).FindLastSessionDate());
        }

        [Fact]
        public void ErrorMessagesHaveOneLinePerFailureAndNoneForNoFailures()
        {
            var result = new ValidationResult(new[] { new ValidationFailure("Name", "must not be empty"), new ValidationFailure("Id", "must be positive") });

            // Each failure becomes "property : message" followed by a newline, the last one
            // included; no failures give an empty string.
            Assert.Equal($"Name : must not be empty{Environment.NewLine}Id : must be positive{Environment.NewLine}", result.GetErrorMessages());
            Assert.Equal(string.Empty, new ValidationResult().GetErrorMessages());
        }
    }
}
