/*
 * Maps the Designation enumeration to its own lookup table. The id comes from the enumeration, and
 * the id, name and alternate name columns are named by the Enumeration helpers and placed in that
 * order.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sky.WelleRio.Domain.AppraisalRules;
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Infrastructure.EntitiesConfig.Appraisals
{
    /// <summary>
    /// Configuration for the Designation entity.
    /// </summary>
    public class DesignationConfig : IEntityTypeConfiguration<Designation>
    {
        /// <summary>
        /// Configure the properties and relationships for the <see cref="Designation"/> entity.
        /// </summary>
        /// <param name="entity">The entity type builder.</param>
        public void Configure(EntityTypeBuilder<Designation> entity)
        {
            entity.ToTable("Designations");

            entity.HasKey(e => new { e.ID });

            // ValueGeneratedNever keeps the stored ids equal to those of the enumeration rather
            // than generated by the database.
            entity.Property(e => e.ID)
                .ValueGeneratedNever()
                .HasColumnName(Enumeration.GetIdDatabaseField<Designation>())
                .HasColumnOrder(0);

            // Both name columns allow 50 characters, wider than the 30 used for appraisal types.
            entity.Property(e => e.Name)
                .HasMaxLength(50)
                .HasColumnName(Enumeration.GetNameDatabaseField<Designation>())
                .HasColumnOrder(1);

            entity.Property(e => e.NameAlternate)
                .HasMaxLength(50)
                .HasColumnName(Enumeration.GetNameAlternateDatabaseField<Designation>())
                .HasColumnOrder(2);
        }
    }
}
