/*
 * Maps admin units to a table keyed by property and unit id, with the nested-set bounds stored as
 * plain columns of the same row. Each unit may point to a parent unit, a head employee and a sync
 * state. None of these links has a navigation property or cascades on delete, and named indexes
 * back the parent and head lookups.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sky.WelleRio.Domain.AdminUnits;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Domain.Interfaces;

namespace Sky.WelleRio.Infrastructure.EntitiesConfig.AdminUnits
{
    /// <summary>
    /// Configuration for the AdminUnit entity.
    /// </summary>
    internal class AdminUnitConfig : IEntityTypeConfiguration<AdminUnit>
    {
        /// <summary>
        /// Configure the properties and relationships for the <see cref="AdminUnit"/> entity.
        /// </summary>
        /// <param name="entity">The entity type builder.</param>
        public void Configure(EntityTypeBuilder<AdminUnit> entity)
        {
            entity.ToTable("AdminUnits");

            entity.HasKey(e => new { e.PropertyId, e.AdminUnitId });

            // The nested set is an owned value object. HasColumnName replaces EF Core's
            // owner-prefixed default names, so the columns read LeftExtent, RightExtent and
            // NodeLevel rather than NestedSet_LeftExtent and so on.
            entity.OwnsOne(e => e.NestedSet, a =>
            {
                a.Property(x => x.LeftExtent).HasColumnName("LeftExtent");
                a.Property(x => x.RightExtent).HasColumnName("RightExtent");
                a.Property(x => x.NodeLevel).HasColumnName("NodeLevel");
            });

            // The parent key reuses the child's own PropertyId, so a parent can only be a unit of
            // the same property.
            entity.HasOne<AdminUnit>()
                .WithMany()
                .HasForeignKey(e => new { e.PropertyId, e.ParentAdminUnitId })
                .OnDelete(DeleteBehavior.NoAction)
                .HasConstraintName("FK_AdminUnits_AdminUnits_ParentAdminUnit");
            entity.HasIndex(e => new { e.PropertyId, e.ParentAdminUnitId }).HasDatabaseName("IX_ParentAdminUnit");

            // The head link uses its own property column, so the head employee's property is not
            // tied to the unit's PropertyId.
            entity.HasOne<Employee>()
                .WithMany()
                .HasForeignKey(e => new { e.AdminUnitHeadPropertyId, e.AdminUnitHeadNumber })
                .OnDelete(DeleteBehavior.NoAction)
                .HasConstraintName("FK_AdminUnits_Employees_AdminUnitHeadNumber");
            entity.HasIndex(e => new { e.AdminUnitHeadPropertyId, e.AdminUnitHeadNumber }).HasDatabaseName("IX_AdminUnitHead");

            entity.Property(b => b.IsActive).HasDefaultValue(true);

            entity.HasOne<SyncState>().WithMany()
                .HasForeignKey(d => d.SyncStateId)
                .OnDelete(DeleteBehavior.NoAction)
                .HasConstraintName("FK_AdminUnits_SyncStates");
        }
    }
}
