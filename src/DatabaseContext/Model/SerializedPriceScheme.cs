namespace BrariLor.ConnectRepository.DatabaseContext.Model
{
    using System;

    /// <summary>
    /// Serialized version of a <see cref="Vista.PricingPlatform.PricingEngine.Model.PriceScheme"/>.
    /// </summary>
    public class SerializedPriceScheme
    {
        /// <summary>
        /// Gets or sets the identifier of the serialized price scheme.
        /// </summary>
        public int PriceSchemeId { get; set; }

        /// <summary>
        /// Gets or sets the serialized data of the price scheme.
        /// </summary>
        public string PriceSchemeData { get; set; }

        /// <summary>
        /// Gets or sets the last date and time the price scheme was saved.
        /// </summary>
        public DateTimeOffset? LastUpdated { get; set; }
    }
}
