/*
 * Maps links from an interface's property entry to employee types, keyed by interface, property
 * and employee type. One foreign key points to InterfaceProperty and one to EmployeeType, and both
 * share PropertyId, so a linked employee type carries the same property id as the entry.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sky.WelleRio.Domain.AdminUnits;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Domain.Grades;
using Sky.WelleRio.Domain.Interfaces;

namespace Sky.WelleRio.Infrastructure.EntitiesConfig.Interfaces
{
    internal class InterfaceEmployeeTypeMappingsConfig : IEntityTypeConfiguration<InterfaceEmployeeTypeMappings>
    {
        public void Configure(EntityTypeBuilder<InterfaceEmployeeTypeMappings> entity)
        {
            entity.HasKey(e => new
            {
                e.InterfaceId,
                e.PropertyId,
                e.EmployeeTypeId
            });
            
            // This index covers the EmployeeType foreign key columns, which the primary key cannot
            // serve because it starts with InterfaceId.
            entity.HasIndex(d => new { d.PropertyId, d.EmployeeTypeId }).HasDatabaseName("IX_EmployeeType");
            entity.HasOne<InterfaceProperty>().WithMany(p => p.InterfaceEmployeeTypes)
                .HasForeignKey(d => new { d.InterfaceId, d.PropertyId })
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_InterfaceEmployeeTypes_InterfaceProperties");

            entity.HasOne<EmployeeType>().WithMany()
                .HasForeignKey(d => new { d.PropertyId, d.EmployeeTypeId })
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_InterfaceEmployeeTypes_EmployeeTypes");
        }
    }
}
