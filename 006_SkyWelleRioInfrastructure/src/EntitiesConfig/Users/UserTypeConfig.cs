/*
 * Maps the UserType lookup to the UserTypes table as ID, Name and NameAlternate in fixed order.
 * The column names are taken from the Enumeration helpers, and each name is capped at 20
 * characters.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sky.WelleRio.Domain.Users;
using Sky.NetCore.Model;

namespace Sky.WelleRio.Infrastructure.EntitiesConfig.Users
{
    public class UserTypeConfig : IEntityTypeConfiguration<UserType>
    {
        public void Configure(EntityTypeBuilder<UserType> entity)
        {
            entity.ToTable("UserTypes");

            // Primary Key
            entity.HasKey(e => e.ID);

            // The application supplies the IDs, and Users.UserTypeId refers to these same fixed
            // values.
            entity.Property(e => e.ID)
                .HasColumnName(Enumeration.GetIdDatabaseField<UserType>())
                .ValueGeneratedNever()
                .HasColumnOrder(0);

            entity.Property(e => e.Name)
                .HasMaxLength(20)
                .HasColumnName(Enumeration.GetNameDatabaseField<UserType>())
                .HasColumnOrder(1);

            entity.Property(e => e.NameAlternate)
                .HasMaxLength(20)
                .HasColumnName(Enumeration.GetNameAlternateDatabaseField<UserType>())
                .HasColumnOrder(2);
        }
    }
}
