/*
 * Maps GradeCollectionItem as the join that lists which grades belong to a grade collection, and
 * its key allows each grade only once per collection.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sky.WelleRio.Domain.Grades;

namespace Sky.WelleRio.Infrastructure.EntitiesConfig.Grades;

public class GradeCollectionItemConfig : IEntityTypeConfiguration<GradeCollectionItem>
{
    public void Configure(EntityTypeBuilder<GradeCollectionItem> entity)
    {
        entity.ToTable("GradeCollectionItems");

        entity.HasKey(e => new { e.PropertyId, e.CollectionId, e.GradeId });

        // Both foreign keys share PropertyId, so an item can only link a collection and a grade of
        // the same property. Deleting the collection cascades to its items, while a grade that is
        // still listed blocks its own deletion.
        entity.HasOne(d => d.GradeCollection)
            .WithMany(p => p.GradeCollectionItems)
            .HasForeignKey(d => new { d.PropertyId, d.CollectionId })
            .OnDelete(DeleteBehavior.Cascade)
            .HasConstraintName("FK_GradeCollectionItems_GradeCollections");

        entity.HasOne<Grade>()
            .WithMany()
            .HasForeignKey(d => new { d.PropertyId, d.GradeId })
            .OnDelete(DeleteBehavior.NoAction)
            .HasConstraintName("FK_GradeCollectionItems_Grades");

        entity.HasIndex(e => new { e.PropertyId, e.GradeId })
            .HasDatabaseName("IX_Grade");
    }
}
