/*
 * Maps RatingScale to the RatingScales table with a per-property key, foreign keys to the
 * property, the scale type and the emoji set, and an owned NumericScale whose fields become
 * columns of the same row. None of the relationships cascades on delete, and the two non-key
 * foreign keys get their own named indexes.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

using Sky.WelleRio.Domain.Properties;
using Sky.WelleRio.Domain.RatingScales;

namespace Sky.WelleRio.Infrastructure.EntitiesConfig.RatingScales
{
    public class RatingScaleConfig : IEntityTypeConfiguration<RatingScale>
    {
        public void Configure(EntityTypeBuilder<RatingScale> entity)
        {
            _ = entity.ToTable("RatingScales");

            _ = entity.HasKey(e => new { e.PropertyId, e.RatingScaleId });

            _ = entity.HasOne<Property>()
                    .WithMany()
                    .HasForeignKey(e => e.PropertyId)
                    .HasConstraintName("FK_RatingScales_Properties")
                    .OnDelete(DeleteBehavior.NoAction);

            _ = entity.HasOne<RatingScaleType>()
                    .WithMany()
                    .HasForeignKey(e => new { e.RatingScaleTypeId })
                    .HasConstraintName("FK_RatingScales_RatingScaleTypes")
                    .OnDelete(DeleteBehavior.NoAction);

            // RangeFrom, RangeTo and StepSize keep their property names as columns, avoiding the
            // default NumericScale_ prefix.
            _ = entity.OwnsOne(e => e.NumericScale, a =>
              {
                  _ = a.Property(x => x.RangeFrom).HasColumnName(nameof(NumericScale.RangeFrom));
                  _ = a.Property(x => x.RangeTo).HasColumnName(nameof(NumericScale.RangeTo));
                  _ = a.Property(x => x.StepSize).HasColumnName(nameof(NumericScale.StepSize));
                  // The column names differ from the property names (AnchorLabel versus
                  // LabelAnchors), so raw SQL must use these; values longer than 20 characters
                  // exceed the column size.
                  _ = a.Property(x => x.LabelAnchorsFrom).HasColumnName("AnchorLabelFrom").HasMaxLength(20);
                  _ = a.Property(x => x.LabelAnchorsTo).HasColumnName("AnchorLabelTo").HasMaxLength(20);

              });

            _ = entity.HasIndex(e => new { e.RatingScaleTypeId }).HasDatabaseName("IX_RatingScaleType");

            _ = entity.HasOne<EmojiSet>()
                    .WithMany()
                    .HasForeignKey(e => new { e.EmojiSetId })
                    .HasConstraintName("FK_RatingScales_EmojiSets")
                    .OnDelete(DeleteBehavior.NoAction);

            _ = entity.HasIndex(e => new { e.EmojiSetId }).HasDatabaseName("IX_EmojiSet");
        }
    }
}
