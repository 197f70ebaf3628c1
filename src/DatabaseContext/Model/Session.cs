namespace BrariLor.ConnectRepository.DatabaseContext.Model
{
    /// <summary>
    /// Database session object.
    /// </summary>
    public class Session
    {
        /// <summary>
        /// Get or sets the session identifier.
        /// </summary>
        public string SessionId { get; set; }

        /// <summary>
        /// Get or sets the session date.
        /// </summary>
        public System.DateTime SessionDate { get; set; }
    }
}
