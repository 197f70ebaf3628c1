namespace BrariLor.ConnectRepository.DatabaseContext.Mapping
{
    using System.Data.Entity.ModelConfiguration;

    using BrariLor.ConnectRepository.DatabaseContext.Model;

    /// <summary>
    /// Database system setting mapping.
    /// </summary>
    public class SystemSettingMap : EntityTypeConfiguration<SystemSetting>
    {
        /// <summary>
        /// Creates a new instance of <see cref="SystemSettingMap"/>.
        /// </summary>
        public SystemSettingMap()
        {
            // Configuration rows are keyed by name, so each setting name must be unique in the
            // table.
            ToTable("tblConfigure");

            HasKey(c => c.Name);
            // The setting value column is mapped as a string and left unparsed.
            Property(c => c.Name).HasColumnName("Configure_strName");
            Property(c => c.Value).HasColumnName("Configure_strValue");
        }
    }
}
