/*
 * Maps employees to the Employees table and declares every foreign key an employee carries, each
 * without navigation properties and with ClientSetNull, so the database never cascades a delete
 * into Employees. The key and the position, grade and employee-type references are scoped by
 * PropertyId, while the state, gender, nationality, user and sync-state references use a single
 * column and are shared across properties. Each relationship except the SyncState one is followed
 * by HasIndex on the same columns to give its index a fixed name.
 */
using Sky.WelleRio.Domain.Employees;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sky.WelleRio.Domain.AdminUnits;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Domain.Clusters;
using Sky.WelleRio.Domain.Interfaces;
using Sky.WelleRio.Domain.Positions;
using Sky.WelleRio.Domain.Users;

namespace Sky.WelleRio.Infrastructure.EntitiesConfig.Employees;

public class EmployeeConfig : IEntityTypeConfiguration<Employee>
{
    public void Configure(EntityTypeBuilder<Employee> entity)
    {
        entity.ToTable("Employees");

        // EmployeeNumber is unique only within a property, so two properties may reuse the same
        // number.
        entity.HasKey(e => new { e.PropertyId, e.EmployeeNumber });

        // The three columns must match, in order, the key of AdminUnitPosition, so PropertyId both
        // scopes the employee and selects the position row.
        entity.HasOne<AdminUnitPosition>()
            .WithMany()
            .HasForeignKey(d => new { d.PropertyId, d.AdminUnitId, d.PositionId })
            .OnDelete(DeleteBehavior.ClientSetNull)
            .HasConstraintName("FK_Employees_AdminUnitPositions");

        entity.HasIndex(e => new { e.PropertyId, e.AdminUnitId, e.PositionId }).HasDatabaseName("IX_AdminUnitPosition");

        entity.HasOne<PositionState>()
            .WithMany()
            .HasForeignKey(d => new { d.PositionStateId })
            .OnDelete(DeleteBehavior.ClientSetNull)
            .HasConstraintName("FK_Employees_PositionStates");

        entity.HasIndex(e => new { e.PositionStateId }).HasDatabaseName("IX_PositionState");

        // PropertyId and PositionId are the same columns used in the AdminUnitPosition key, so the
        // grade always belongs to the position the employee is placed in.
        entity.HasOne<PositionGrade>()
            .WithMany()
            .HasForeignKey(d => new { d.PropertyId, d.PositionId, d.GradeId })
            .OnDelete(DeleteBehavior.ClientSetNull)
            .HasConstraintName("FK_Employees_PositionGrades");

        entity.HasIndex(e => new { e.PropertyId, e.PositionId, e.GradeId }).HasDatabaseName("IX_PositionGrade");

        entity.HasOne<EmployeeState>()
            .WithMany()
            .HasForeignKey(d => new { d.EmployeeStateId })
            .OnDelete(DeleteBehavior.ClientSetNull)
            .HasConstraintName("FK_Employees_EmployeeStates");

        entity.HasIndex(e => new { e.EmployeeStateId }).HasDatabaseName("IX_EmployeeState");

        entity.HasOne<User>()
            .WithMany()
            .HasForeignKey(d => d.UserId)
            .OnDelete(DeleteBehavior.ClientSetNull)
            .HasConstraintName("FK_Employees_Users");

        entity.HasIndex(e => e.UserId).HasDatabaseName("IX_User");

        entity.HasOne<EmployeeType>()
            .WithMany()
            .HasForeignKey(d => new { d.PropertyId, d.EmployeeTypeId })
            .OnDelete(DeleteBehavior.ClientSetNull)
            .HasConstraintName("FK_Employees_EmployeeTypes");

        entity.HasIndex(e => new { e.PropertyId, e.EmployeeTypeId }).HasDatabaseName("IX_EmployeeType");

        entity.HasOne<Gender>()
            .WithMany()
            .HasForeignKey(d => new { d.GenderId })
            .OnDelete(DeleteBehavior.ClientSetNull)
            .HasConstraintName("FK_Employees_Genders");

        entity.HasIndex(e => new { e.GenderId }).HasDatabaseName("IX_Gender");

        // Nationality is referenced by NationalityCode alone, which must match the Country key.
        entity.HasOne<Country>()
            .WithMany()
            .HasForeignKey(d => new { d.NationalityCode })
            .OnDelete(DeleteBehavior.ClientSetNull)
            .HasConstraintName("FK_Employees_Nationalities");

        entity.HasIndex(e => new { e.NationalityCode }).HasDatabaseName("IX_Nationality");

        // This relationship gets no explicit HasIndex, so any index on SyncStateId comes from EF's
        // convention with its default name.
        entity.HasOne<SyncState>()
            .WithMany()
            .HasForeignKey(d => d.SyncStateId)
            .OnDelete(DeleteBehavior.ClientSetNull)
            .HasConstraintName("FK_Employees_SyncStates");

    }
}
