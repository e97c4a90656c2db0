/*
 * Maps OverallRating to the OverallRatings table, keyed per property, storing its Color value
 * object inline in the same row and linking each row to its property without cascading deletes.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

using Sky.WelleRio.Domain.Properties;
using Sky.WelleRio.Domain.RatingScales;
using Sky.NetCore.Model.ValueObjects;

namespace Sky.WelleRio.Infrastructure.EntitiesConfig.RatingScales
{
    public class OverallRatingConfig : IEntityTypeConfiguration<OverallRating>
    {
        public void Configure(EntityTypeBuilder<OverallRating> entity)
        {
            _ = entity.ToTable("OverallRatings");

            _ = entity.HasKey(e => new { e.PropertyId, e.OverallRatingId });

            _ = entity.OwnsOne(e => e.Color, a =>
            {
                // Without this name the owned column would default to Color_HexCode; nameof(Color)
                // yields the plain text Color.
                _ = a.Property(x => x.HexCode).HasColumnName(nameof(Color));
            });

            _ = entity.HasOne<Property>()
                  .WithMany()
                  .HasForeignKey(e => e.PropertyId)
                  .HasConstraintName("FK_OverallRatings_Properties")
                  .OnDelete(DeleteBehavior.NoAction);
        }
    }
}
