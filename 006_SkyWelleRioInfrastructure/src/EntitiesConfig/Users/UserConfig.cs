/*
 * Maps User to the Users table, keyed by UserId. It ties each user to a cluster, a user type and a
 * user scope, each through a single column with no navigation property. Each foreign key uses
 * NoAction and has its own index, so none of these three parents can be deleted while users still
 * point to it.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sky.WelleRio.Domain.Clusters;
using Sky.WelleRio.Domain.Users;

namespace Sky.WelleRio.Infrastructure.EntitiesConfig.Users
{
    public class UserConfig : IEntityTypeConfiguration<User>
    {
        public void Configure(EntityTypeBuilder<User> entity)
        {
            entity.ToTable("Users");

            // Primary Key
            entity.HasKey(e => new { e.UserId });

            #region Cluster

            // Deleting a cluster never removes users; the delete fails while any user still holds
            // its ClusterId.
            entity.HasOne<Cluster>()
                .WithMany()
                .HasForeignKey(e => e.ClusterId)
                .OnDelete(DeleteBehavior.NoAction)
                .HasConstraintName("FK_Users_Clusters");

            // Index
            entity
                .HasIndex(e => new { e.ClusterId })
                .HasDatabaseName("IX_Cluster");

            #endregion

            #region UserType

            // UserTypes rows use fixed IDs that the database never generates, so UserTypeId must
            // match one of those preloaded IDs.
            entity.HasOne<UserType>()
                .WithMany()
                .HasForeignKey(d => new { d.UserTypeId })
                .OnDelete(DeleteBehavior.NoAction)
                .HasConstraintName("FK_Users_UserTypes");

            // Index
            entity
                .HasIndex(e => new { e.UserTypeId })
                .HasDatabaseName("IX_UserType");

            #endregion

            #region UserScope

            // Same rule as for user types: UserScopeId must match an existing UserScopes ID, and
            // scopes in use cannot be deleted.
            entity.HasOne<UserScope>()
                .WithMany()
                .HasForeignKey(d => new { d.UserScopeId })
                .OnDelete(DeleteBehavior.NoAction)
                .HasConstraintName("FK_Users_UserScopes");

            // Index
            entity
                .HasIndex(e => new { e.UserScopeId })
                .HasDatabaseName("IX_UserScope");

            #endregion
        }
    }
}
