/*
 * Maps the Gender enumeration to the Genders table, taking its column names from the Enumeration
 * helpers so they follow the shared naming for enumeration tables, and fixing the order of the ID,
 * Name and NameAlternate columns.
 */
using Sky.WelleRio.Domain.Employees;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sky.NetCore.Model;

namespace Sky.WelleRio.Infrastructure.EntitiesConfig.Employees;

public class GenderConfig : IEntityTypeConfiguration<Gender>
{
    public void Configure(EntityTypeBuilder<Gender> entity)
    {
        entity.ToTable("Genders");

        entity.HasKey(e => e.ID);

        // ValueGeneratedNever means each ID must be supplied by the code; the database does not
        // generate it.
        entity
            .Property(e => e.ID)
            .ValueGeneratedNever()
            .HasColumnName(Enumeration.GetIdDatabaseField<Gender>())
            .HasColumnOrder(0);

        entity
            .Property(e => e.Name)
            .HasMaxLength(15)
            .HasColumnName(Enumeration.GetNameDatabaseField<Gender>())
            .HasColumnOrder(1);

        entity
            .Property(e => e.NameAlternate)
            .HasMaxLength(15)
            .HasColumnName(Enumeration.GetNameAlternateDatabaseField<Gender>())
            .HasColumnOrder(2);
    }
}
