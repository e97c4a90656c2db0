/*
 * Maps appraisal sections, numbered within each appraisal of a property. Each section links to its
 * appraisal through the appraisal's AppraisalSections collection and to an appraisal method.
 * Neither link cascades on delete.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sky.WelleRio.Domain.Appraisals;

namespace Sky.WelleRio.Infrastructure.EntitiesConfig.Appraisals
{
    /// <summary>
    /// Configuration for the AppraisalSection entity.
    /// </summary>
    public class AppraisalSectionConfig : IEntityTypeConfiguration<AppraisalSection>
    {
        /// <summary>
        /// Configure the properties and relationships for the <see cref="AppraisalSection"/> entity.
        /// </summary>
        /// <param name="entity">The entity type builder.</param>
        public void Configure(EntityTypeBuilder<AppraisalSection> entity)
        {
            entity.ToTable("AppraisalSections");

            // The leading PropertyId, AppraisalId pair matches the appraisal key, so the parent
            // link needs no extra index. Section numbers can repeat across appraisals.
            entity.HasKey(e => new { e.PropertyId, e.AppraisalId, e.SectionNumber });

            entity.HasOne<Appraisal>().WithMany(e => e.AppraisalSections)
                .HasForeignKey(d => new { d.PropertyId, d.AppraisalId })
                .OnDelete(DeleteBehavior.NoAction)
                .HasConstraintName("FK_AppraisalSections_Appraisals");
            // The method link keys on AppraisalMethodId alone and is not scoped by PropertyId, so
            // it gets the named index below.
            entity.HasOne<AppraisalMethod>()
                .WithMany()
                .HasForeignKey(d => new { d.AppraisalMethodId })
                .OnDelete(DeleteBehavior.NoAction)
                .HasConstraintName("FK_AppraisalSections_AppraisalMethods");
            entity.HasIndex(e => new { e.AppraisalMethodId }).HasDatabaseName("IX_AppraisalMethod");
        }
    }
}
