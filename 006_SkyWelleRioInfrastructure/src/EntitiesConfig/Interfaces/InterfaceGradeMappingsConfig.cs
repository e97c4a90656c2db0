/*
 * Maps links from an interface's property entry to grades. Rows are keyed by interface, property
 * and grade, and both foreign keys reuse PropertyId, so a grade can only be linked under the
 * property in its own key.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sky.WelleRio.Domain.AdminUnits;
using Sky.WelleRio.Domain.Grades;
using Sky.WelleRio.Domain.Interfaces;

namespace Sky.WelleRio.Infrastructure.EntitiesConfig.Interfaces
{
    internal class InterfaceGradeMappingsConfig : IEntityTypeConfiguration<InterfaceGradeMappings>
    {
        public void Configure(EntityTypeBuilder<InterfaceGradeMappings> entity)
        {
            entity.HasKey(e => new
            {
                e.InterfaceId,
                e.PropertyId,
                e.GradeId
            });

            // Rows appear in InterfaceProperty.InterfaceGrades, and with ClientSetNull the
            // database has no cascade that removes them when the parent goes.
            entity.HasOne<InterfaceProperty>().WithMany(p => p.InterfaceGrades)
                .HasForeignKey(d => new {d.InterfaceId, d.PropertyId})
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_InterfaceGradeMappings_InterfaceProperties");

            entity.HasOne<Grade>().WithMany()
                .HasForeignKey(d => new {d.PropertyId, d.GradeId})
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_InterfaceGradeMappings_Grades");
        }
    }
}
