using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Pomelo.EntityFrameworkCore.MySql.Infrastructure;

#nullable disable

namespace Sky.WelleRio.Infrastructure.Migrations
{
    [DbContext(typeof(DravelixDomainContext))]
    [Migration("20241203093801_AddAutoAcceptApprisal")]
    public partial class AddAutoAcceptApprisal: Migration
    {


        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.AddColumn<bool>(
                name: "AutoAcceptApprisal",
                table: "PropertyPreferences",
                type: "bit",
                nullable: false,
                defaultValue: false);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "AutoAcceptApprisal",
                table: "PropertyPreferences");
        }
        
    }
}
