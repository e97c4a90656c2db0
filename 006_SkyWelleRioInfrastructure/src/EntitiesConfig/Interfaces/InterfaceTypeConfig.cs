/*
 * Maps the InterfaceType enumeration to the InterfaceTypes lookup table. Column names come from
 * the Enumeration helpers, and the column order is fixed as id, name, alternate name.
 */
using Sky.WelleRio.Domain.Interfaces;
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Sky.WelleRio.Infrastructure.EntitiesConfig.Interfaces
{
    internal class InterfaceTypeConfig : IEntityTypeConfiguration<InterfaceType>
    {
        public void Configure(EntityTypeBuilder<InterfaceType> entity)
        {
            entity.ToTable("InterfaceTypes");

            entity.HasKey(e => e.ID);

            // The database never generates this id. Ids come from the enumeration values, so each
            // insert must send the id.
            entity.Property(e => e.ID)
                .HasColumnName(Enumeration.GetIdDatabaseField<InterfaceType>())
                .HasColumnOrder(0)
                .ValueGeneratedNever();

            // A name longer than 20 characters exceeds the column length.
            entity.Property(e => e.Name)
                .HasColumnName(Enumeration.GetNameDatabaseField<InterfaceType>())
                .HasColumnOrder(1)
                .HasMaxLength(20);

            entity.Property(e => e.NameAlternate)
                .HasColumnName(Enumeration.GetNameAlternateDatabaseField<InterfaceType>())
                .HasColumnOrder(2)
                .HasMaxLength(20);
        }
    }
}
