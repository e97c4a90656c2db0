/*
 * Maps the AppraisalType enumeration to a lookup table of id, name and alternate name, taking each
 * column name from the Enumeration helpers for this type.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sky.WelleRio.Domain.Appraisals;
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Infrastructure.EntitiesConfig.Appraisals
{
    /// <summary>
    /// Configuration for the AppraisalType entity.
    /// </summary>
    public class AppraisalTypeConfig : IEntityTypeConfiguration<AppraisalType>
    {
        /// <summary>
        /// Configure the properties and relationships for the <see cref="AppraisalType"/> entity.
        /// </summary>
        /// <param name="entity">The entity type builder.</param>
        public void Configure(EntityTypeBuilder<AppraisalType> entity)
        {
            entity.ToTable("AppraisalTypes");

            entity.HasKey(e => new { e.ID });

            // ValueGeneratedNever makes EF Core insert the enumeration's own id instead of
            // expecting the database to generate one.
            entity.Property(e => e.ID)
                .ValueGeneratedNever()
                .HasColumnName(Enumeration.GetIdDatabaseField<AppraisalType>())
                .HasColumnOrder(0);

            // HasColumnOrder only orders the columns when the table is created. Names longer than
            // 30 characters exceed the column size.
            entity.Property(e => e.Name)
                .HasMaxLength(30)
                .HasColumnName(Enumeration.GetNameDatabaseField<AppraisalType>())
                .HasColumnOrder(1);

            entity.Property(e => e.NameAlternate)
                .HasMaxLength(30)
                .HasColumnName(Enumeration.GetNameAlternateDatabaseField<AppraisalType>())
                .HasColumnOrder(2);
        }
    }
}
