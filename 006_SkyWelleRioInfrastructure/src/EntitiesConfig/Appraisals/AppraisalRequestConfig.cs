/*
 * Maps appraisal requests keyed per property and ties each request to its property and to the
 * requesting user. Neither link cascades on delete.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sky.WelleRio.Domain.Appraisals;
using Sky.WelleRio.Domain.Properties;
using Sky.WelleRio.Domain.Users;

namespace Sky.WelleRio.Infrastructure.EntitiesConfig.Appraisals
{
    /// <summary>
    /// Configuration for the AppraisalRequest entity.
    /// </summary>
    public class AppraisalRequestConfig : IEntityTypeConfiguration<AppraisalRequest>
    {
        /// <summary>
        /// Configure the properties and relationships for the <see cref="AppraisalRequest"/> entity.
        /// </summary>
        /// <param name="entity">The entity type builder.</param>
        public void Configure(EntityTypeBuilder<AppraisalRequest> entity)
        {
            entity.ToTable("AppraisalRequests");

            // Request ids are unique only together with PropertyId.
            entity.HasKey(e => new { e.PropertyId, e.RequestId });

            entity.HasOne<Property>()
               .WithMany()
               .HasForeignKey(d => d.PropertyId)
               .OnDelete(DeleteBehavior.NoAction)
               .HasConstraintName("FK_AppraisalRequests_Properties");
            // The user link uses RequestedByUserId alone, so the requesting user is not scoped to
            // the request's property.
            entity.HasOne<User>()
                  .WithMany()
                  .HasForeignKey(d => new { d.RequestedByUserId })
                  .OnDelete(DeleteBehavior.NoAction)
                  .HasConstraintName("FK_AppraisalRequests_Users");
            // PropertyId leads the primary key and so serves the property link. The user column
            // needs its own named index.
            entity.HasIndex(e => new { e.RequestedByUserId }).HasDatabaseName("IX_RequestedByUser");
        }
    }
}
