/*
 * Maps SystemLanguage to SystemLanguages keyed by LanguageCode, the key ClusterPreferences uses
 * for its language codes, and makes IsRightToLeft default to false in the database.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sky.WelleRio.Domain.Clusters;

namespace Sky.WelleRio.Infrastructure.EntitiesConfig.Clusters;

public class SystemLanguageConfig : IEntityTypeConfiguration<SystemLanguage>
{
    public void Configure(EntityTypeBuilder<SystemLanguage> entity)
    {
        entity.ToTable("SystemLanguages");

        entity.HasKey(e => e.LanguageCode);

        entity.Property(b => b.IsRightToLeft).HasDefaultValue(false);
    }
}
