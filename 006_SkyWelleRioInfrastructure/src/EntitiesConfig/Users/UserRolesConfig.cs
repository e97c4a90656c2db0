/*
 * Maps user-role assignments to the UserRoles table. A row is keyed by user, role and property, so
 * each user can hold a given role on a given property only once, with one date period. The row
 * depends on both its role property and its user, and deleting either one removes it.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sky.WelleRio.Domain.Users;

namespace Sky.WelleRio.Infrastructure.EntitiesConfig.Users
{
    public class UserRolesConfig : IEntityTypeConfiguration<UserRole>
    {
        public void Configure(EntityTypeBuilder<UserRole> entity)
        {
            entity.ToTable("UserRoles");

            // Primary Key
            entity.HasKey(e => new { e.UserId, e.RoleId, e.PropertyId });

            // The owned DatePeriod has no table of its own; its dates are stored as columns in
            // UserRoles.
            entity.OwnsOne(e => e.DatePeriod, owned =>
            {
                // Setting the names explicitly replaces EF's default owned-column names, such as
                // DatePeriod_StartDate.
                owned.Property(p => p.StartDate).HasColumnName("StartDate");
                owned.Property(p => p.EndDate).HasColumnName("EndDate");
            });

            // Cascade removes tracked assignments when their role property is deleted through the
            // context; rows that are not loaded go through the database constraint's cascade.
            entity.HasOne(d => d.RoleProperty)
                .WithMany(p => p.UserRoles)
                .HasForeignKey(d => new { d.RoleId, d.PropertyId })
                .OnDelete(DeleteBehavior.Cascade)
                .HasConstraintName("FK_UserRoles_RoleProperties");

            // The key starts with UserId, so this index serves lookups that start from a role
            // property.
            entity
                .HasIndex(e => new { e.RoleId, e.PropertyId })
                .HasDatabaseName("IX_RoleProperty");

            // Deleting a user also deletes all of that user's role assignments.
            entity.HasOne(d => d.User)
                .WithMany()
                .HasForeignKey(d => new { d.UserId })
                .OnDelete(DeleteBehavior.Cascade)
                .HasConstraintName("FK_UserRoles_Users");
        }
    }
}
