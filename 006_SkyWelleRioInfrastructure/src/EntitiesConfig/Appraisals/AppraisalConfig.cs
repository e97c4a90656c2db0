/*
 * Tells Entity Framework Core how to store an Appraisal. It maps the entity to the Appraisals
 * table with a key of PropertyId plus AppraisalId, and declares six foreign keys, each with an
 * explicitly named constraint and index. Only the request relation has navigations on both sides,
 * and the others are declared by type alone. All relations use NoAction, so the database rejects
 * deleting a referenced row while an appraisal still points at it.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sky.WelleRio.Domain.Appraisals;
using Sky.WelleRio.Domain.Employees;
using Sky.WelleRio.Domain.Forms;
using Sky.WelleRio.Domain.Users;

namespace Sky.WelleRio.Infrastructure.EntitiesConfig.Appraisals;

public class AppraisalConfig : IEntityTypeConfiguration<Appraisal>
{
    public void Configure(EntityTypeBuilder<Appraisal> entity)
    {
        entity.ToTable("Appraisals");

        // The request, employee and form keys reuse PropertyId, so each of those referenced rows
        // must belong to the same property as the appraisal.
        entity.HasKey(e => new { e.PropertyId, e.AppraisalId });

        entity.HasOne(d => d.AppraisalRequest)
            .WithMany(p => p.Appraisals)
            .HasForeignKey(d => new { d.PropertyId, d.RequestId })
            .OnDelete(DeleteBehavior.NoAction)
            .HasConstraintName("FK_Appraisals_AppraisalRequests");

        entity.HasIndex(e => new { e.PropertyId, e.RequestId })
            .HasDatabaseName("IX_AppraisalRequest");

        entity.HasOne<Employee>()
            .WithMany()
            .HasForeignKey(d => new { d.PropertyId, d.EmployeeNumber })
            .OnDelete(DeleteBehavior.NoAction)
            .HasConstraintName("FK_Appraisals_Employees");

        entity.HasIndex(e => new { e.PropertyId, e.EmployeeNumber })
            .HasDatabaseName("IX_Employee");

        // Appraiser and reviewer are separate single-column keys to the same User table and carry
        // no PropertyId, so these references are not tied to the appraisal's property.
        entity.HasOne<User>()
            .WithMany()
            .HasForeignKey(d => new { d.AppraiserUserId })
            .OnDelete(DeleteBehavior.NoAction)
            .HasConstraintName("FK_Appraisal_Users_AppraiserUserId");

        entity.HasIndex(e => new { e.AppraiserUserId })
            .HasDatabaseName("IX_AppraiserUser");

        entity.HasOne<User>()
            .WithMany()
            .HasForeignKey(d => new { d.ReviewerUserId })
            .OnDelete(DeleteBehavior.NoAction)
            .HasConstraintName("FK_Appraisal_Users_ReviewerUserId");

        entity.HasIndex(e => new { e.ReviewerUserId })
            .HasDatabaseName("IX_ReviewerUser");

        entity.HasOne<Form>()
            .WithMany()
            .HasForeignKey(d => new { d.PropertyId, d.FormId })
            .OnDelete(DeleteBehavior.NoAction)
            .HasConstraintName("FK_Appraisals_Forms");

        entity.HasIndex(e => new { e.PropertyId, e.FormId })
            .HasDatabaseName("IX_Form");

        // The state key is likewise a single column, shared rather than per property.
        entity.HasOne<AppraisalState>()
            .WithMany()
            .HasForeignKey(d => new { d.StateId })
            .OnDelete(DeleteBehavior.NoAction)
            .HasConstraintName("FK_Appraisals_AppraisalStates");

        entity.HasIndex(e => new { e.StateId })
            .HasDatabaseName("IX_AppraisalState");
    }
}
