/*
 * Maps role-admin-unit links to the RoleAdminUnits table, with a key made of RoleId, PropertyId
 * and AdminUnitId. Each row points to a role property through (RoleId, PropertyId) and to an admin
 * unit through (PropertyId, AdminUnitId). Because PropertyId sits in both foreign keys, the linked
 * admin unit always has the same property as the linked role property.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sky.WelleRio.Domain.Roles;

namespace Sky.WelleRio.Infrastructure.EntitiesConfig.Roles
{
    public class RoleAdminUnitConfig : IEntityTypeConfiguration<RoleAdminUnit>
    {
        public void Configure(EntityTypeBuilder<RoleAdminUnit> entity)
        {
            entity.ToTable("RoleAdminUnits");

            // Primary Key
            entity.HasKey(e => new { e.RoleId, e.PropertyId, e.AdminUnitId });

            // Deleting a role property also deletes its admin-unit links, both for tracked
            // entities and through the constraint.
            entity.HasOne(d => d.RoleProperty)
                .WithMany(p => p.RoleAdminUnits)
                .HasForeignKey(d => new { d.RoleId, d.PropertyId })
                .OnDelete(DeleteBehavior.Cascade)
                .HasConstraintName("FK_RoleAdminUnits_RoleProperties");

            // No delete behaviour is set here, so convention decides it. The key starts with
            // RoleId, so the index below serves lookups that start from an admin unit.
            entity.HasOne(d => d.AdminUnit)
                .WithMany()
                .HasForeignKey(d => new { d.PropertyId, d.AdminUnitId })
                .HasConstraintName("FK_RoleAdminUnits_AdminUnits");

            // Index
            entity
                .HasIndex(e => new { e.PropertyId, e.AdminUnitId })
                .HasDatabaseName("IX_AdminUnit");
        }
    }
}
