/*
 * Maps EmployeeCollectionItem as the join between an employee collection and its employees, keyed
 * so an employee appears at most once per collection.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Domain.Positions;

namespace Sky.WelleRio.Infrastructure.EntitiesConfig.Grades;

public class EmployeeCollectionItemConfig : IEntityTypeConfiguration<EmployeeCollectionItem>
{
    public void Configure(EntityTypeBuilder<EmployeeCollectionItem> entity)
    {
        entity.ToTable("EmployeeCollectionItems");

        entity.HasKey(e => new { e.PropertyId, e.CollectionId, e.EmployeeNumber });

        // Cascade means deleting a collection deletes its items. NoAction on the employee side
        // blocks deleting an employee who is still listed in a collection.
        entity.HasOne(d => d.EmployeeCollection)
            .WithMany(p => p.EmployeeCollectionItems)
            .HasForeignKey(d => new { d.PropertyId, d.CollectionId })
            .OnDelete(DeleteBehavior.Cascade)
            .HasConstraintName("FK_EmployeeCollectionItems_EmployeeCollections");

        entity.HasOne<Employee>()
            .WithMany()
            .HasForeignKey(d => new { d.PropertyId, d.EmployeeNumber })
            .OnDelete(DeleteBehavior.NoAction)
            .HasConstraintName("FK_EmployeeCollectionItems_Employees");

        // This named index supports lookups from an employee to the collections that list them.
        entity.HasIndex(e => new { e.PropertyId, e.EmployeeNumber })
            .HasDatabaseName("IX_Employee");
    }
}
