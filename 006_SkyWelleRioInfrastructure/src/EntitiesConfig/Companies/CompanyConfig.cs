/*
 * Maps Company to the Companies table with CompanyId as the key.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Sky.WelleRio.Domain.Companies;

namespace Sky.WelleRio.Infrastructure.EntitiesConfig.Companies
{
    public class CompanyConfig : IEntityTypeConfiguration<Company>
    {
        public void Configure(EntityTypeBuilder<Company> entity)
        {
            entity.ToTable("Companies");

            entity.HasKey(e => e.CompanyId);

            // The store never generates CompanyId, so each new Company must carry its key when it
            // is inserted.
            entity.Property(e => e.CompanyId).ValueGeneratedNever();
        }
    }
}
