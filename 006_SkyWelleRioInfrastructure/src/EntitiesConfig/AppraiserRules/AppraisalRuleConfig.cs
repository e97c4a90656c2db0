/*
 * Maps the AppraisalRule entity to the AppraisalRules table for Entity Framework Core and declares
 * its foreign keys to a dozen reference tables. Most foreign keys pair the rule's PropertyId with
 * the target's own id, so each rule can only point at rows of its own property. PositionState and
 * Designation are joined by a single column, and the appraiser is joined through
 * AppraiserPropertyId, which may differ from the rule's PropertyId. None of the relationships has
 * a navigation property, so they exist only in the model and schema, and every one uses NoAction
 * on delete.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sky.WelleRio.Domain.AppraisalRules;

namespace Sky.WelleRio.Infrastructure.EntitiesConfig.AppraiserRules;

public class AppraisalRuleConfig : IEntityTypeConfiguration<AppraisalRule>
{
    public void Configure(EntityTypeBuilder<AppraisalRule> entity)
    {
        entity.ToTable("AppraisalRules");

        // RuleId is only unique together with PropertyId, so two properties can both have a rule
        // 1.
        entity.HasKey(e => new { e.PropertyId, e.RuleId });

        // This key gets no index of its own: PropertyId is the leading column of the primary key,
        // which already covers lookups by property.
        entity.HasOne<Domain.Properties.Property>()
            .WithMany()
            .HasForeignKey(e => e.PropertyId)
            .OnDelete(DeleteBehavior.NoAction)
            .HasConstraintName("FK_AppraisalRules_Properties");

        entity.HasOne<Domain.AdminUnits.AdminUnit>()
            .WithMany()
            .HasForeignKey(e => new { e.PropertyId, e.AdminUnitId })
            .OnDelete(DeleteBehavior.NoAction)
            .HasConstraintName("FK_AppraisalRules_AdminUnits");

        // Each explicit index name replaces the name EF would generate from the columns.
        entity.HasIndex(e => new { e.PropertyId, e.AdminUnitId }).HasDatabaseName("IX_AdminUnit");

        entity.HasOne<Domain.Positions.Position>()
            .WithMany()
            .HasForeignKey(e => new { e.PropertyId, e.PositionId })
            .OnDelete(DeleteBehavior.NoAction)
            .HasConstraintName("FK_AppraisalRules_Positions");

        entity.HasIndex(e => new { e.PropertyId, e.PositionId }).HasDatabaseName("IX_Position");

        entity.HasOne<Domain.Positions.PositionState>()
            .WithMany()
            .HasForeignKey(e => new { e.PositionStateId })
            .OnDelete(DeleteBehavior.NoAction)
            .HasConstraintName("FK_AppraisalRules_PositionStates");

        entity.HasIndex(e => new { e.PositionStateId }).HasDatabaseName("IX_PositionState");

        entity.HasOne<Domain.Grades.Grade>()
            .WithMany()
            .HasForeignKey(e => new { e.PropertyId, e.GradeId })
            .OnDelete(DeleteBehavior.NoAction)
            .HasConstraintName("FK_AppraisalRules_Grades");

        entity.HasIndex(e => new { e.PropertyId, e.GradeId }).HasDatabaseName("IX_Grade");

        entity.HasOne<Domain.Positions.PositionCollection>()
            .WithMany()
            .HasForeignKey(e => new { e.PropertyId, e.PositionCollectionId })
            .OnDelete(DeleteBehavior.NoAction)
            .HasConstraintName("FK_AppraisalRules_PositionCollections");

        entity.HasIndex(e => new { e.PropertyId, e.PositionCollectionId }).HasDatabaseName("IX_PositionCollection");

        entity.HasOne<Domain.Grades.GradeCollection>()
            .WithMany()
            .HasForeignKey(e => new { e.PropertyId, e.GradeCollectionId })
            .OnDelete(DeleteBehavior.NoAction)
            .HasConstraintName("FK_AppraisalRules_GradeCollections");

        entity.HasIndex(e => new { e.PropertyId, e.GradeCollectionId }).HasDatabaseName("IX_GradeCollection");

        entity.HasOne<Domain.Positions.EmployeeCollection>()
            .WithMany()
            .HasForeignKey(e => new { e.PropertyId, e.EmployeeCollectionId })
            .OnDelete(DeleteBehavior.NoAction)
            .HasConstraintName("FK_AppraisalRules_EmployeeCollections");

        entity.HasIndex(e => new { e.PropertyId, e.EmployeeCollectionId }).HasDatabaseName("IX_EmployeeCollection");

        // Employee is referenced twice, so each relationship needs its own constraint name; this
        // one is the appraisee, scoped to the rule's property.
        entity.HasOne<Domain.Employees.Employee>()
            .WithMany()
            .HasForeignKey(e => new { e.PropertyId, e.AppraiseeEmployeeNumber })
            .OnDelete(DeleteBehavior.NoAction)
            .HasConstraintName("FK_AppraisalRules_Employees");

        entity.HasIndex(e => new { e.PropertyId, e.AppraiseeEmployeeNumber }).HasDatabaseName("IX_AppraiseeEmployee");

        entity.HasOne<Domain.Employees.Employee>()
            .WithMany()
            .HasForeignKey(e => new { e.AppraiserPropertyId, e.AppraiserEmployeeNumber })
            .OnDelete(DeleteBehavior.NoAction)
            .HasConstraintName("FK_AppraisalRules_AppraiserEmployees");

        entity.HasIndex(e => new { e.AppraiserPropertyId, e.AppraiserEmployeeNumber }).HasDatabaseName("IX_AppraiserEmployee");

        entity.HasOne<Domain.AdminUnits.AdminUnitLevel>()
            .WithMany()
            .HasForeignKey(e => new { e.PropertyId, e.AdminUnitLevelNumber })
            .OnDelete(DeleteBehavior.NoAction)
            .HasConstraintName("FK_AppraisalRules_AdminUnitLevels");

        entity.HasIndex(e => new { e.PropertyId, e.AdminUnitLevelNumber }).HasDatabaseName("IX_AdminUnitLevel");

        entity.HasOne<Designation>()
            .WithMany()
            .HasForeignKey(e => new { e.DesignationId })
            .OnDelete(DeleteBehavior.NoAction)
            .HasConstraintName("FK_AppraisalRules_Designations");

        entity.HasIndex(e => new { e.DesignationId }).HasDatabaseName("IX_Designation");
    }
}
