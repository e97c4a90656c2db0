/*
 * Maps RatingScaleScore to the RatingScaleScores table, one row per score value of a scale, tied
 * to its property and parent scale without cascading deletes.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

using Sky.WelleRio.Domain.Properties;
using Sky.WelleRio.Domain.RatingScales;

namespace Sky.WelleRio.Infrastructure.EntitiesConfig.RatingScales
{
    public class RatingScaleScoreConfig : IEntityTypeConfiguration<RatingScaleScore>
    {
        public void Configure(EntityTypeBuilder<RatingScaleScore> entity)
        {
            _ = entity.ToTable("RatingScaleScores");

            // A given Score can appear only once per scale.
            _ = entity.HasKey(e => new { e.PropertyId, e.RatingScaleId, e.Score });

            _ = entity.HasOne<Property>()
                    .WithMany()
                    .HasForeignKey(e => e.PropertyId)
                    .HasConstraintName("FK_RatingScaleScores_Properties")
                    .OnDelete(DeleteBehavior.NoAction);

            // The two-column foreign key matches RatingScale's composite key and fills its
            // RatingScaleScores collection; PropertyId serves both relationships, and the primary
            // key's leading columns already index it.
            _ = entity.HasOne<RatingScale>()
                    .WithMany(x => x.RatingScaleScores)
                    .HasForeignKey(e => new { e.PropertyId, e.RatingScaleId })
                    .HasConstraintName("FK_RatingScaleScores_RatingScales")
                    .OnDelete(DeleteBehavior.NoAction);
        }
    }
}
