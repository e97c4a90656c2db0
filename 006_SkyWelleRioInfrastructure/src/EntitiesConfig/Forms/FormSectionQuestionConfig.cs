/*
 * Maps the questions placed in form sections to the FormSectionQuestions table, where each row
 * links a FormSection, through its FormSectionQuestions collection, to a Question.
 */
using Sky.WelleRio.Domain.Forms;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sky.WelleRio.Domain.Forms;
using Sky.WelleRio.Domain.Questions;

namespace Sky.WelleRio.Infrastructure.EntitiesConfig.Forms;

public class FormSectionQuestionConfig : IEntityTypeConfiguration<FormSectionQuestion>
{
    public void Configure(EntityTypeBuilder<FormSectionQuestion> entity)
    {
        entity.ToTable("FormSectionQuestions");

        // A question can appear once per section, yet the same question may be used in several
        // sections or forms.
        entity.HasKey(e => new { e.PropertyId, e.FormId, e.SectionId, e.QuestionId });

        entity.HasOne<FormSection>()
            .WithMany(p => p.FormSectionQuestions)
            .HasForeignKey(d => new { d.PropertyId, d.FormId, d.SectionId })
            .OnDelete(DeleteBehavior.ClientSetNull)
            .HasConstraintName("FK_FormSectionQuestions_FormSections");

        // PropertyId is the same column used in the section key, so a section can only hold
        // questions of its own property.
        entity.HasOne<Question>()
            .WithMany()
            .HasForeignKey(d => new { d.PropertyId, d.QuestionId })
            .OnDelete(DeleteBehavior.ClientSetNull)
            .HasConstraintName("FK_FormSectionQuestions_Questions");

        entity.HasIndex(e => new { e.PropertyId, e.QuestionId }).HasDatabaseName("IX_Question");

    }
}
