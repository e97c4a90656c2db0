/*
 * Maps employee types to the EmployeeTypes table, keyed per property by PropertyId and
 * EmployeeTypeId, and links each to a SyncState through SyncStateId with no database cascade on
 * delete; Employees reference this composite key.
 */
using Sky.WelleRio.Domain.Employees;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Domain.Interfaces;

namespace Sky.WelleRio.Infrastructure.EntitiesConfig.Employees;

public class EmployeeTypeConfig : IEntityTypeConfiguration<EmployeeType>
{
    public void Configure(EntityTypeBuilder<EmployeeType> entity)
    {
        entity.ToTable("EmployeeTypes");

        entity.HasKey(e => new { e.PropertyId, e.EmployeeTypeId });

        entity.HasOne<SyncState>()
            .WithMany()
            .HasForeignKey(d => d.SyncStateId)
            .OnDelete(DeleteBehavior.ClientSetNull)
            .HasConstraintName("FK_EmployeeTypes_SyncStates");

    }
}
