/*
 * An Entity Framework Core migration whose Up issues no schema operations and only writes Country
 * and a rebuild flag into static Migrator state.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Sky.WelleRio.Infrastructure.Migrations
{
    [DbContext(typeof(DravelixDomainContext))]
    [Migration("20241120100858_FillCountriesTable")]
    public partial class FillCountriesTable : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            Migrator.SystemTablesToRebuild.Add("Country");
            Migrator.RebuildAllSystemTables = true;
        }

        /// <summary>
        /// Down is empty, so reverting issues no operations and leaves the Migrator state as it is.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        { }
    }
}
