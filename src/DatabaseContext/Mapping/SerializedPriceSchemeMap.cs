/*
 * Maps SerializedPriceScheme to tblSerializedTicketPriceScheme. The int id column is the primary
 * key, and the data column holds JSON text that PriceSchemeRepository deserializes into a price
 * scheme.
 */
namespace BrariLor.ConnectRepository.DatabaseContext.Mapping
{
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.ModelConfiguration;

    using BrariLor.ConnectRepository.DatabaseContext.Model;

    public class SerializedPriceSchemeMap : EntityTypeConfiguration<SerializedPriceScheme>
    {
        public SerializedPriceSchemeMap()
        {
            ToTable("tblSerializedTicketPriceScheme");
            HasKey(p => p.PriceSchemeId);
            // DatabaseGeneratedOption.None keeps the int key from being treated as an identity
            // column, so the id must be set before insert.
            Property(p => p.PriceSchemeId).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None).HasColumnName("STPriceScheme_intId");
            Property(p => p.PriceSchemeData).HasColumnName("STPriceScheme_Data");
            Property(p => p.LastUpdated).HasColumnName("STPriceScheme_dtmLastUpdated");
        }
    }
}
