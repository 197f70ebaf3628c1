namespace BrariLor.ConnectRepository.DatabaseContext.Model
{
    using System;

    /// <summary>
    /// Serialized version of a <see cref="Vista.PricingPlatform.PricingEngine.Model.CinemaGroup"/>.
    /// </summary>
    public class SerializedCinemaGroup
    {
        /// <summary>
        /// Gets or sets the unique identifier of a serialized cinema group.
        /// </summary>
        public string CinemaGroupId { get; set; }

        /// <summary>
        /// Gets or sets the serialized data of a cinema group.
        /// </summary>
        public string CinemaGroupData { get; set; }

        /// <summary>
        /// Gets or sets the last date that a cinema group was updated.
        /// </summary>
        public DateTimeOffset? LastUpdated { get; set; }
    }
}
