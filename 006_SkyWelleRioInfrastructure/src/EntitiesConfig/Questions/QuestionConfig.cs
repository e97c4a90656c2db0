/*
 * Maps Question rows to the Questions table, keyed by property and question id, and links each row
 * to a property and an appraisal method without cascading deletes to its questions.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

using Sky.WelleRio.Domain.Appraisals;
using Sky.WelleRio.Domain.Properties;
using Sky.WelleRio.Domain.Questions;

namespace Sky.WelleRio.Infrastructure.EntitiesConfig.Questions
{
    public class QuestionConfig : IEntityTypeConfiguration<Question>
    {
        public void Configure(EntityTypeBuilder<Question> entity)
        {
            _ = entity.ToTable("Questions");

            // A question id is unique only within its property, so the same QuestionId may recur
            // under another PropertyId.
            _ = entity.HasKey(e => new { e.PropertyId, e.QuestionId });

            _ = entity.HasOne<Property>()
                    .WithMany()
                    .HasForeignKey(e => e.PropertyId)
                    .HasConstraintName("FK_Questions_Properties")
                    .OnDelete(DeleteBehavior.NoAction);

            _ = entity.HasOne<AppraisalMethod>()
                .WithMany()
                .HasForeignKey(e => new { e.AppraisalMethodId })
                .HasConstraintName("FK_Questions_AppraisalMethods")
                .OnDelete(DeleteBehavior.NoAction);

            // The key starts with PropertyId, so lookups by appraisal method need this separate
            // index.
            _ = entity.HasIndex(e => new { e.AppraisalMethodId }).HasDatabaseName("IX_AppraisalMethod");
        }
    }
}
