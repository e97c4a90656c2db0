/*
 * Maps EmployeeCollection to EmployeeCollections with the key (PropertyId, CollectionId), so a
 * collection id is unique only within its property; AppraisalRule points here through (PropertyId,
 * EmployeeCollectionId). The Property link uses NoAction.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sky.WelleRio.Domain.Positions;

namespace Sky.WelleRio.Infrastructure.EntitiesConfig.Grades;

public class EmployeeCollectionConfig : IEntityTypeConfiguration<EmployeeCollection>
{
    public void Configure(EntityTypeBuilder<EmployeeCollection> entity)
    {
        entity.ToTable("EmployeeCollections");

        entity.HasKey(e => new { e.PropertyId, e.CollectionId });

        entity.HasOne<Domain.Properties.Property>()
            .WithMany()
            .HasForeignKey(e => e.PropertyId)
            .OnDelete(DeleteBehavior.NoAction)
            .HasConstraintName("FK_EmployeeCollections_Properties");
    }
}
