/*
 * Maps PositionGrade, the link between a position and a grade, to PositionGrades, keyed by
 * (PropertyId, PositionId, GradeId). Both parents cascade, so deleting either the position or the
 * grade removes the link row.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sky.WelleRio.Domain.Grades;
using Sky.WelleRio.Domain.Positions;

namespace Sky.WelleRio.Infrastructure.EntitiesConfig.Positions
{
    class PositionGradeConfig : IEntityTypeConfiguration<PositionGrade>
    {
        public void Configure(EntityTypeBuilder<PositionGrade> entity)
        {
            entity.ToTable("PositionGrades");

            entity.HasKey(e => new { e.PropertyId, e.PositionId, e.GradeId });

            // These rows are reached through Position.PositionGrades. Since PropertyId is shared
            // with the grade key, a position can only link to grades of its own property.
            entity.HasOne<Position>().WithMany(p => p.PositionGrades)
                .HasForeignKey(e => new { e.PropertyId, e.PositionId })
                .OnDelete(DeleteBehavior.Cascade)
                .HasConstraintName("FK_PositionGrades_Positions");

            // Deleting a Grade also removes its rows in this table.
            entity.HasOne<Grade>().WithMany()
                .HasForeignKey(e => new { e.PropertyId, e.GradeId })
                .OnDelete(DeleteBehavior.Cascade)
                .HasConstraintName("FK_PositionGrades_Grades");

            // The primary key leads with PositionId after PropertyId, so it cannot serve lookups
            // by grade. This index does.
            entity.HasIndex(e => new { e.PropertyId, e.GradeId })
                .HasDatabaseName("IX_Grade");

            entity.Property(b => b.IsActive).HasDefaultValue(true);
        }
    }
}
