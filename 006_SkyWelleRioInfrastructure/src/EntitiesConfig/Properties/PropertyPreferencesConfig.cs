/*
 * Maps PropertyPreferences as a single settings row per Property that shares the Property's key.
 * Deleting the Property cascades to this row. The references to a weighing method, a competency
 * rating scale, an overall rating mode and an appraisal posting role use NoAction, and each of
 * those foreign keys has its own named index. When EF leaves WeighingMethodId, OverallRatingModeId
 * or UseCompetencyCategory at their CLR defaults on insert, the database supplies its configured
 * defaults instead.
 */
using Sky.WelleRio.Domain.Properties;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sky.WelleRio.Domain.Appraisals;
using Sky.WelleRio.Domain.RatingScales;
using Sky.WelleRio.Domain.Roles;

namespace Sky.WelleRio.Infrastructure.EntitiesConfig.Properties
{
    public class PropertyPreferencesConfig : IEntityTypeConfiguration<PropertyPreferences>
    {
        public void Configure(EntityTypeBuilder<PropertyPreferences> entity)
        {
            entity.ToTable("PropertyPreferences");

            entity.HasKey(e => e.PropertyId);

            // One-to-one: PropertyId is both the primary key and the foreign key, so a Property
            // has at most one preferences row, reachable through Property.PropertyPreferences.
            entity.HasOne<Property>().WithOne(p => p.PropertyPreferences)
                .HasForeignKey<PropertyPreferences>(d => d.PropertyId)
                .OnDelete(DeleteBehavior.Cascade)
                .HasConstraintName("FK_PropertyPreferences_Properties");

            entity.HasOne<WeighingMethod>().WithMany()
                .HasForeignKey(e => new { e.WeighingMethodId })
                .OnDelete(DeleteBehavior.NoAction)
                .HasConstraintName("FK_PropertyPreferences_WeighingMethods");

            entity.HasIndex(e => new { e.WeighingMethodId })
                .HasDatabaseName("IX_WeighingMethod");

            // The rating scale foreign key is (PropertyId, CompetencyRatingScaleId), so the chosen
            // scale must belong to the same property as these preferences.
            entity.HasOne<RatingScale>().WithMany()
                .HasForeignKey(e => new { e.PropertyId, e.CompetencyRatingScaleId })
                .OnDelete(DeleteBehavior.NoAction)
                .HasConstraintName("FK_PropertyPreferences_RatingScales");

            entity.HasIndex(e => new { e.PropertyId, e.CompetencyRatingScaleId }).HasDatabaseName("IX_CompetencyRatingScale");

            entity.HasOne<OverallRatingMode>().WithMany()
                .HasForeignKey(e => new { e.OverallRatingModeId })
                .OnDelete(DeleteBehavior.NoAction)
                .HasConstraintName("FK_PropertyPreferences_OverallRatingModes");

            entity.HasIndex(e => new { e.OverallRatingModeId }).HasDatabaseName("IX_OverallRatingMode");

            // These column defaults are the ID values of the WeighingMethod.Weight and
            // OverallRatingMode.ScoreOnly enumeration instances, read when the model is built.
            entity.Property(b => b.WeighingMethodId).HasDefaultValue(WeighingMethod.Weight.ID);
            entity.Property(b => b.OverallRatingModeId).HasDefaultValue(OverallRatingMode.ScoreOnly.ID);

            // The referenced role must be attached to this same property through RoleProperty. The
            // foreign key columns follow RoleProperty's key order, with the role id first.
            entity.HasOne<RoleProperty>().WithMany()
                .HasForeignKey(e => new { e.AppraisalPostingRoleId, e.PropertyId })
                .OnDelete(DeleteBehavior.NoAction)
                .HasConstraintName("FK_PropertyPreferences_RoleProperties");

            entity.HasIndex(e => new { e.AppraisalPostingRoleId, e.PropertyId })
                .HasDatabaseName("IX_RoleProperty");

            entity.Property(b => b.UseCompetencyCategory).HasDefaultValue(false);
        }
    }
}
