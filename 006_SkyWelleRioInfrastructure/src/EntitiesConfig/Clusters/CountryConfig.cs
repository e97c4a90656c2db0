/*
 * Maps Country to the Countries table with CountryCode as its single-column primary key; nothing
 * else is configured.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sky.WelleRio.Domain.Clusters;

namespace Sky.WelleRio.Infrastructure.EntitiesConfig.Clusters;

public class CountryConfig : IEntityTypeConfiguration<Country>
{
    public void Configure(EntityTypeBuilder<Country> entity)
    {
        entity.ToTable("Countries");

        entity.HasKey(e => e.CountryCode);
    }
}
