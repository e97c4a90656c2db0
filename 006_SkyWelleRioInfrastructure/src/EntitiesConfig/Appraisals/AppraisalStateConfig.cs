using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sky.WelleRio.Domain.Appraisals;

namespace Sky.WelleRio.Infrastructure.EntitiesConfig.Appraisals
{
    /// <summary>
    /// Configuration for the AppraisalState entity.
    /// </summary>
    public class AppraisalStateConfig : IEntityTypeConfiguration<AppraisalState>
    {
        /// <summary>
        /// Configure the properties and relationships for the <see cref="AppraisalState"/> entity.
        /// </summary>
        /// <param name="entity">The entity type builder</param>
        public void Configure(EntityTypeBuilder<AppraisalState> entity)
        {
            entity.ToTable("AppraisalStates");

            // Only the key is configured; column names, lengths and value generation follow EF
            // Core conventions.
            entity.HasKey(e => new { e.StateId });
        }
    }
}
