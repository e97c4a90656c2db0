/*
 * Entity Framework Core migration, tied to DravelixDomainContext by its attributes, whose Up step
 * fills the address countries table from an XML resource named by string.
 */
#nullable disable

using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

using Sky.NetCore.Infrastructure.Data;

using Sky.WelleRio.Resources.Select;
using Sky.WelleRio.Resources.Insert;
using Sky.WelleRio.Resources.Update;

namespace Sky.WelleRio.Infrastructure.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DravelixDomainContext))]
    [Migration("20241120100858_FillCountriesTable")]
    public partial class FillCountriesTable : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The migration builder is handed to the import so the country data loads when this
            // migration is applied, and the file name picks the resource that supplies it.
            ImportDataToAddressCountriesTable(migrationBuilder, "AddressCountries.xml");
        }
    }
}
