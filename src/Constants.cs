// ReSharper disable once CheckNamespace
namespace BrariLor.ConnectRepository
{
    /// <summary>
    /// Holds string constants that are grouped by the service they belong to.
    /// </summary>
    public class Constants
    {
        /// <summary>
        /// Names for the price schemes OData service: its user name, password, authentication
        /// endpoint and service endpoint.
        /// </summary>
        public class PriceSchemesODataService
        {
            public const string ServiceUserName = "BrariLorApiUsername";

            public const string ServiceUserNamePassword = "BrariLorApiPassword";

            public const string AuthenticationEndpoint = "BrariLorApiAuthenticationUrl";

            public const string PriceSchemesServiceEndpoint = "BrariLorApiUrl";
        }
    }
}
