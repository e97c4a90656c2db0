/*
 * Maps the RoleProperties link table pairing roles with properties: removing a role removes its
 * links, while deleting a property does not cascade to them.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

using Sky.WelleRio.Domain.Properties;
using Sky.WelleRio.Domain.Roles;

namespace Sky.WelleRio.Infrastructure.EntitiesConfig.Roles
{
    public class RolePropertyConfig : IEntityTypeConfiguration<RoleProperty>
    {
        public void Configure(EntityTypeBuilder<RoleProperty> entity)
        {
            _ = entity.ToTable("RoleProperties");

            _ = entity.HasKey(e => new { e.RoleId, e.PropertyId });

            // Cascade means a deleted role takes its link rows with it; Role's RoleProperties
            // collection is the navigation for them.
            _ = entity.HasOne<Role>()
                    .WithMany(e => e.RoleProperties)
                    .HasForeignKey(e => e.RoleId)
                    .HasConstraintName("FK_RoleProperties_Roles")
                    .OnDelete(DeleteBehavior.Cascade);

            _ = entity.HasOne<Property>()
                    .WithMany()
                    .HasForeignKey(e => e.PropertyId)
                    .HasConstraintName("FK_RoleProperties_Properties")
                    .OnDelete(DeleteBehavior.NoAction);

            // The key begins with RoleId, so finding the roles of a property needs this index on
            // PropertyId.
            _ = entity.HasIndex(e => new { e.PropertyId }).HasDatabaseName("IX_Property");
        }
    }
}
