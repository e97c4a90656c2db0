/*
 * Maps answers to appraisal questions, one answer per question within a section of an appraisal in
 * a property. Each answer belongs to a section through the section's AppraisalQuestionAnswers
 * collection and refers to a question of the same property. Neither link cascades on delete.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sky.WelleRio.Domain.Appraisals;
using Sky.WelleRio.Domain.Properties;
using Sky.NetCore.Model;
using Sky.NetCore.Model.ValueObjects;
using Sky.WelleRio.Domain.Questions;

namespace Sky.WelleRio.Infrastructure.EntitiesConfig.Appraisals
{
    /// <summary>
    /// Configuration for the AppraisalQuestionAnswer entity.
    /// </summary>
    public class AppraisalQuestionAnswerConfig : IEntityTypeConfiguration<AppraisalQuestionAnswer>
    {
        /// <summary>
        /// Configure the properties and relationships for the <see cref="AppraisalQuestionAnswer"/> entity.
        /// </summary>
        /// <param name="entity">The entity type builder.</param>
        public void Configure(EntityTypeBuilder<AppraisalQuestionAnswer> entity)
        {
            entity.ToTable("AppraisalQuestionAnswers");

            // The first three key columns equal the section key, so the primary key index also
            // covers the section link.
            entity.HasKey(e => new { e.PropertyId, e.AppraisalId, e.SectionNumber, e.QuestionId });

            entity.HasOne<AppraisalSection>().WithMany(e => e.AppraisalQuestionAnswers)
                .HasForeignKey(d => new { d.PropertyId, d.AppraisalId, d.SectionNumber })
                .OnDelete(DeleteBehavior.NoAction)
                .HasConstraintName("FK_AppraisalQuestionAnswers_AppraisalSections");
            entity.HasOne<Question>()
                  .WithMany()
                  .HasForeignKey(d => new { d.PropertyId, d.QuestionId })
                  .OnDelete(DeleteBehavior.NoAction)
                  .HasConstraintName("FK_AppraisalQuestionAnswers_Questions");
            // The question link is not a key prefix, so it gets its own named index.
            entity.HasIndex(e => new { e.PropertyId, e.QuestionId }).HasDatabaseName("IX_Question");
        }
    }
}
