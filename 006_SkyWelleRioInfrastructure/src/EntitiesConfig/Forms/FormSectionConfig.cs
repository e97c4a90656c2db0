/*
 * Maps form sections to the FormSections table, keyed by PropertyId, FormId and SectionId, and
 * connects each section to its owning Form through the Form.FormSections collection and to an
 * AppraisalMethod. Deletes do not cascade from either parent in the database.
 */
using Sky.WelleRio.Domain.Forms;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sky.WelleRio.Domain.Appraisals;

namespace Sky.WelleRio.Infrastructure.EntitiesConfig.Forms;

public class FormSectionConfig : IEntityTypeConfiguration<FormSection>
{
    public void Configure(EntityTypeBuilder<FormSection> entity)
    {
        entity.ToTable("FormSections");

        // SectionId is unique only within one form of one property.
        entity.HasKey(e => new { e.PropertyId, e.FormId, e.SectionId });

        entity.HasOne<Form>()
        .WithMany(p => p.FormSections)
        .HasForeignKey(d => new { d.PropertyId, d.FormId })
        .OnDelete(DeleteBehavior.ClientSetNull)
        .HasConstraintName("FK_FormSections_Forms");

        entity.HasOne<AppraisalMethod>()
            .WithMany()
            .HasForeignKey(d => d.AppraisalMethodId)
            .OnDelete(DeleteBehavior.ClientSetNull)
            .HasConstraintName("FK_FormSections_AppraisalMethods");

        // Gives a fixed name to the index backing the AppraisalMethodId foreign key.
        entity.HasIndex(e => new { e.AppraisalMethodId }).HasDatabaseName("IX_AppraisalMethod");

        entity.HasOne<Form>()
            .WithMany(p => p.FormSections)
            .HasForeignKey(d => new { d.PropertyId, d.FormId })
            .OnDelete(DeleteBehavior.ClientSetNull)
            .HasConstraintName("FK_FormSections_Forms");

    }
}
