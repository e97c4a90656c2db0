/*
 * Maps ClusterPreferences as a one-to-one companion of Cluster, sharing ClusterId as both primary
 * and foreign key and removed with its cluster by cascade. It also links two language codes to
 * SystemLanguage and sets column defaults for the language and the alternate-names flag.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sky.WelleRio.Domain.Clusters;

namespace Sky.WelleRio.Infrastructure.EntitiesConfig.Clusters;

public class ClusterPreferencesConfig : IEntityTypeConfiguration<ClusterPreferences>
{
    public void Configure(EntityTypeBuilder<ClusterPreferences> entity)
    {
        entity.ToTable("ClusterPreferences");

        entity.HasKey(e => e.ClusterId);

        // Because ClusterId is also the key, a cluster has at most one preferences row, reachable
        // through Cluster.ClusterPreferences.
        entity.HasOne<Cluster>()
            .WithOne(p => p.ClusterPreferences)
            .HasForeignKey<ClusterPreferences>(d => d.ClusterId)
            .OnDelete(DeleteBehavior.Cascade)
            .HasConstraintName("FK_ClusterPreferences_Clusters");

        // SystemLanguage is referenced twice, so each key gets its own constraint name and index.
        entity.HasOne<SystemLanguage>()
            .WithMany()
            .HasForeignKey(d => d.DefaultLanguageCode)
            .OnDelete(DeleteBehavior.NoAction)
            .HasConstraintName("FK_ClusterPreferences_SystemLanguages_DefaultLanguage");

        entity.HasIndex(e => new { e.DefaultLanguageCode }).HasDatabaseName("IX_DefaultLanguage");

        entity.HasOne<SystemLanguage>()
            .WithMany()
            .HasForeignKey(d => d.AlternateLanguageCode)
            .OnDelete(DeleteBehavior.NoAction)
            .HasConstraintName("FK_ClusterPreferences_SystemLanguages_AlternateLanguage");

        entity.HasIndex(e => new { e.AlternateLanguageCode }).HasDatabaseName("IX_AlternateLanguage");

        entity.Property(b => b.UseAlternateNames).HasDefaultValue(false);

        // When the property is left null on insert, the database fills in "ENG"; that code must
        // exist in SystemLanguages or the foreign key fails.
        entity.Property(b => b.DefaultLanguageCode).HasDefaultValue("ENG");
    }
}
