/*
 * Up renames the OrderNumber columns of FormSections and FormSectionQuestions to SectionNumber and
 * QuestionNumber, adds a nullable TimeZoneID to PropertyPreferences and widens both
 * AppraisalMethods name columns from 30 to 50 characters. Down undoes each of these changes. The
 * resulting names and sizes match the target model in the partial class.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Sky.WelleRio.Infrastructure.Migrations
{
    /// <inheritdoc />
    public partial class PropertyTimeZone : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Renaming keeps the stored numbers, which a drop and add would lose.
            migrationBuilder.RenameColumn(
                name: "OrderNumber",
                table: "FormSections",
                newName: "SectionNumber");

            migrationBuilder.RenameColumn(
                name: "OrderNumber",
                table: "FormSectionQuestions",
                newName: "QuestionNumber");

            // Nullable, so existing PropertyPreferences rows need no value and get NULL.
            migrationBuilder.AddColumn<string>(
                name: "TimeZoneID",
                table: "PropertyPreferences",
                type: "nvarchar(100)",
                maxLength: 100,
                nullable: true);

            // Widening from 30 to 50 characters cannot cut off any stored name.
            migrationBuilder.AlterColumn<string>(
                name: "MethodNameAlternate",
                table: "AppraisalMethods",
                type: "nvarchar(50)",
                maxLength: 50,
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(30)",
                oldMaxLength: 30,
                oldNullable: true);

            // MethodName stays non-nullable; only its length changes.
            migrationBuilder.AlterColumn<string>(
                name: "MethodName",
                table: "AppraisalMethods",
                type: "nvarchar(50)",
                maxLength: 50,
                nullable: false,
                oldClrType: typeof(string),
                oldType: "nvarchar(30)",
                oldMaxLength: 30);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards every stored time zone value.
            migrationBuilder.DropColumn(
                name: "TimeZoneID",
                table: "PropertyPreferences");

            // This restores the OrderNumber name that the target model no longer uses.
            migrationBuilder.RenameColumn(
                name: "SectionNumber",
                table: "FormSections",
                newName: "OrderNumber");

            migrationBuilder.RenameColumn(
                name: "QuestionNumber",
                table: "FormSectionQuestions",
                newName: "OrderNumber");

            // Narrowing back to 30 characters can fail on SQL Server if any stored value is longer
            // than 30.
            migrationBuilder.AlterColumn<string>(
                name: "MethodNameAlternate",
                table: "AppraisalMethods",
                type: "nvarchar(30)",
                maxLength: 30,
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(50)",
                oldMaxLength: 50,
                oldNullable: true);

            // This has the same length limit as MethodNameAlternate, and the column stays
            // non-nullable.
            migrationBuilder.AlterColumn<string>(
                name: "MethodName",
                table: "AppraisalMethods",
                type: "nvarchar(30)",
                maxLength: 30,
                nullable: false,
                oldClrType: typeof(string),
                oldType: "nvarchar(50)",
                oldMaxLength: 50);
        }
    }
}
