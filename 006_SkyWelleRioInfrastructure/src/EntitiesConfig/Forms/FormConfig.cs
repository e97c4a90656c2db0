/*
 * Maps Form rows to the Forms table, keyed by the pair of property id and form id, with foreign
 * keys to Property and AppraisalType and an index on the appraisal type column.
 */
using Sky.WelleRio.Domain.Forms;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Sky.WelleRio.Infrastructure.EntitiesConfig.Forms
{
    public class FormConfig : IEntityTypeConfiguration<Form>
    {
        public void Configure(EntityTypeBuilder<Form> entity)
        {
            entity.ToTable("Forms");

            // A form id alone is not unique; only the pair must be unique.
            entity.HasKey(e => new {e.PropertyId, e.FormId});

            entity.HasOne<Domain.Properties.Property>().WithMany()
                .HasForeignKey(e => e.PropertyId)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_Forms_Properties");
   
            entity.HasOne<Domain.Appraisals.AppraisalType>().WithMany()
                .HasForeignKey(e => new
                {
                    e.AppraisalTypeId
                })
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_Forms_AppraisalTypes");
            
            // The key starts with PropertyId, so lookups by appraisal type need this separate
            // index.
            entity.HasIndex(e => new { e.AppraisalTypeId }).HasDatabaseName("IX_AppraisalType");
        }
    }
}
