/*
 * Maps SerializedCinemaGroup to tblSerializedCinemaGroup. The string code column is the primary
 * key, and the data column holds the cinema group as JSON text, which CinemaGroupRepository
 * deserializes.
 */
namespace BrariLor.ConnectRepository.DatabaseContext.Mapping
{
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.ModelConfiguration;

    using BrariLor.ConnectRepository.DatabaseContext.Model;

    public class SerializedCinemaGroupMap : EntityTypeConfiguration<SerializedCinemaGroup>
    {
        public SerializedCinemaGroupMap()
        {
            ToTable("tblSerializedCinemaGroup");
            HasKey(p => p.CinemaGroupId);
            // With DatabaseGeneratedOption.None, the caller supplies the code on insert.
            Property(p => p.CinemaGroupId).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None).HasColumnName("SCGroup_strCode");
            Property(p => p.CinemaGroupData).HasColumnName("SCGroup_strData");
            Property(p => p.LastUpdated).HasColumnName("SCGroup_dtmLastUpdated");
        }
    }
}
