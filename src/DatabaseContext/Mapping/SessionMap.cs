namespace BrariLor.ConnectRepository.DatabaseContext.Mapping
{
    using System.Data.Entity.ModelConfiguration;

    using BrariLor.ConnectRepository.DatabaseContext.Model;

    /// <summary>
    /// Database <see cref="Session"/> mapping.
    /// </summary>
    public class SessionMap : EntityTypeConfiguration<Session>
    {
        /// <summary>
        /// Creates a new instance of <see cref="SessionMap"/>.
        /// </summary>
        public SessionMap()
        {
            // Read-only use: only the identifier and date/time are mapped from the session table.
            ToTable("tblSessions");

            HasKey(p => p.SessionId);
            // The string session identifier is used as the key so that Entity Framework can track
            // rows.
            Property(p => p.SessionId).HasColumnName("Session_strID");
            Property(p => p.SessionDate).HasColumnName("Session_dtmDate_Time");

        }
    }
}
