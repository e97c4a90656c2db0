/*
 * Up renames the indicator-answer flag column to IsNA, narrows the Roles Description column to
 * nvarchar(250), and adds a non-nullable IsNA flag to question answers; Down undoes each of these
 * steps.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Sky.NetCore.Database;

#nullable disable

namespace Sky.WelleRio.Infrastructure.Migrations;

/// <inheritdoc />
public partial class UpdateApprisalFormAnswers : Migration
{
    /// <inheritdoc />
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // A rename keeps the stored values, so existing flags carry over as IsNA.
        migrationBuilder.RenameColumn(
            name: "AcceptNAAnswer",
            table: "AppraisalIndicatorAnswers",
            newName: "IsNA");

        // Existing descriptions longer than 250 characters block this change; the old type is
        // chosen per provider by the helper.
        migrationBuilder.AlterColumn<string>(
            name: "Description",
            table: "Roles",
            type: "nvarchar(250)",
            maxLength: 250,
            nullable: true,
            oldClrType: typeof(string),
            oldType: MigrationColumnType.NvarcharMaxColumnType(ActiveProvider),
            oldNullable: true);

        // Existing rows need a value for a non-nullable column, so each gets false.
        migrationBuilder.AddColumn<bool>(
            name: "IsNA",
            table: "AppraisalQuestionAnswers",
            type: MigrationColumnType.BooleanColumnType(ActiveProvider),
            nullable: false,
            defaultValue: false);
    }

    /// <inheritdoc />
    protected override void Down(MigrationBuilder migrationBuilder)
    {
        // Dropping discards every stored flag; a later Up adds them back as false.
        migrationBuilder.DropColumn(
            name: "IsNA",
            table: "AppraisalQuestionAnswers");

        migrationBuilder.RenameColumn(
            name: "IsNA",
            table: "AppraisalIndicatorAnswers",
            newName: "AcceptNAAnswer");

        migrationBuilder.AlterColumn<string>(
            name: "Description",
            table: "Roles",
            type: "nvarchar(max)",
            nullable: true,
            oldClrType: typeof(string),
            oldType: "nvarchar(250)",
            oldMaxLength: 250,
            oldNullable: true);
    }
}
