/*
 * Maps the WeighingMethod enumeration to the WeighingMethods lookup table. The ID, Name and
 * NameAlternate column names come from the Enumeration helper, not from the property names.
 */
using Sky.WelleRio.Domain.Appraisals;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sky.NetCore.Model;

namespace Sky.WelleRio.Infrastructure.EntitiesConfig.Properties
{
    public class WeighingMethodConfig : IEntityTypeConfiguration<WeighingMethod>
    {
        public void Configure(EntityTypeBuilder<WeighingMethod> entity)
        {
            entity.ToTable("WeighingMethods");

            entity.HasKey(e => e.ID);

            // IDs are the enumeration's own values and are never generated by the database.
            // HasColumnOrder places ID, Name and NameAlternate as the first three columns when the
            // table is created.
            entity.Property(e => e.ID).ValueGeneratedNever().HasColumnName(Enumeration.GetIdDatabaseField<WeighingMethod>()).HasColumnOrder(0);

            // Name and NameAlternate are each capped at 20 characters.
            entity.Property(e => e.Name).HasMaxLength(20).HasColumnName(Enumeration.GetNameDatabaseField<WeighingMethod>()).HasColumnOrder(1);

            entity.Property(e => e.NameAlternate).HasMaxLength(20).HasColumnName(Enumeration.GetNameAlternateDatabaseField<WeighingMethod>()).HasColumnOrder(2);
        }
    }
}
