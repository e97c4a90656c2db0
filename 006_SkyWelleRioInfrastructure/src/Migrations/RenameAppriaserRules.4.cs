/*
 * Renames the appraisal rule table from AppraiserRules to AppraisalRules when Entity Framework
 * Core applies this migration to the database behind DravelixDomainContext. Up runs as one ordered
 * script. It renames the table, then gives its eight indexes the new prefix. Next it drops the
 * twelve foreign keys and the primary key. Last it adds a primary key under the new name and
 * recreates each foreign key with its former name and columns. Every step after the first
 * addresses the table by its new name, so the rename has to come first.
 */
#nullable disable

using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Sky.WelleRio.Infrastructure.Migrations;

[DbContext(typeof(DravelixDomainContext))]
[Migration("20241203095650_RenameAppriaserRules")]
public partial class RenameAppriaserRules : Migration
{
    /// <inheritdoc />
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // Renaming keeps the rows and columns in place; without it, every later call here would
        // target a table that does not exist yet.
        migrationBuilder.RenameTable(
            name: "AppraiserRules",
            newName: "AppraisalRules");

        // Index renames change only the names; the indexed columns stay the same.
        migrationBuilder.RenameIndex(
            name: "IX_AppraiserRules_PropertyId",
            table: "AppraisalRules",
            newName: "IX_AppraisalRules_PropertyId");

        migrationBuilder.RenameIndex(
            name: "IX_AppraiserRules_PositionStateId",
            table: "AppraisalRules",
            newName: "IX_AppraisalRules_PositionStateId");

        migrationBuilder.RenameIndex(
            name: "IX_AppraiserRules_GradeCollectionId",
            table: "AppraisalRules",
            newName: "IX_AppraisalRules_GradeCollectionId");

        migrationBuilder.RenameIndex(
            name: "IX_AppraiserRules_EmployeeCollectionId",
            table: "AppraisalRules",
            newName: "IX_AppraisalRules_EmployeeCollectionId");

        migrationBuilder.RenameIndex(
            name: "IX_AppraiserRules_DesignationId",
            table: "AppraisalRules",
            newName: "IX_AppraisalRules_DesignationId");

        // This index covers the appraiser's property and employee number, the same column pair
        // used by FK_AppraiserRules_AppraiserEmployees further down.
        migrationBuilder.RenameIndex(
            name: "IX_AppraiserRules_AppraiserPropertyId_AppraiserEmployeeNumber",
            table: "AppraisalRules",
            newName: "IX_AppraisalRules_AppraiserPropertyId_AppraiserEmployeeNumber");

        migrationBuilder.RenameIndex(
            name: "IX_AppraiserRules_AdminUnitLevelNumber",
            table: "AppraisalRules",
            newName: "IX_AppraisalRules_AdminUnitLevelNumber");

        migrationBuilder.RenameIndex(
            name: "IX_AppraiserRules_AdminUnitId",
            table: "AppraisalRules",
            newName: "IX_AppraisalRules_AdminUnitId");

        // The twelve foreign keys are dropped here under their old names and recreated at the end
        // of Up, so between the two groups the table has no reference checks.
        migrationBuilder.DropForeignKey(
            name: "FK_AppraiserRules_AdminUnitLevels",
            table: "AppraisalRules");

        migrationBuilder.DropForeignKey(
            name: "FK_AppraiserRules_AdminUnits",
            table: "AppraisalRules");

        migrationBuilder.DropForeignKey(
            name: "FK_AppraiserRules_AppraiserEmployees",
            table: "AppraisalRules");

        migrationBuilder.DropForeignKey(
            name: "FK_AppraiserRules_Designations",
            table: "AppraisalRules");

        migrationBuilder.DropForeignKey(
            name: "FK_AppraiserRules_EmployeeCollections",
            table: "AppraisalRules");

        migrationBuilder.DropForeignKey(
            name: "FK_AppraiserRules_Employees",
            table: "AppraisalRules");

        migrationBuilder.DropForeignKey(
            name: "FK_AppraiserRules_GradeCollections",
            table: "AppraisalRules");

        migrationBuilder.DropForeignKey(
            name: "FK_AppraiserRules_Grades",
            table: "AppraisalRules");

        migrationBuilder.DropForeignKey(
            name: "FK_AppraiserRules_PositionCollections",
            table: "AppraisalRules");

        migrationBuilder.DropForeignKey(
            name: "FK_AppraiserRules_PositionStates",
            table: "AppraisalRules");

        migrationBuilder.DropForeignKey(
            name: "FK_AppraiserRules_Positions",
            table: "AppraisalRules");

        migrationBuilder.DropForeignKey(
            name: "FK_AppraiserRules_Properties",
            table: "AppraisalRules");

        // A table can hold only one primary key, so PK_AppraiserRules has to go before
        // PK_AppraisalRules is added.
        migrationBuilder.DropPrimaryKey(
            name: "PK_AppraiserRules",
            table: "AppraisalRules");

        // The new key is composite over PropertyId and RuleId; adding it fails if any existing row
        // has a null in either column or if two rows share the same pair.
        migrationBuilder.AddPrimaryKey(
            name: "PK_AppraisalRules",
            table: "AppraisalRules",
            columns: new[] { "PropertyId", "RuleId" });

        // The recreated keys keep the FK_AppraiserRules prefix, while the indexes and primary key
        // take the new one. Most of them pair PropertyId with a second column, so a rule can
        // reference only a row of its own property; here AdminUnitLevelNumber maps to LevelNumber.
        migrationBuilder.AddForeignKey(
            name: "FK_AppraiserRules_AdminUnitLevels",
            table: "AppraisalRules",
            columns: new[] { "PropertyId", "AdminUnitLevelNumber" },
            principalTable: "AdminUnitLevels",
            principalColumns: new[] { "PropertyId", "LevelNumber" });

        migrationBuilder.AddForeignKey(
            name: "FK_AppraiserRules_AdminUnits",
            table: "AppraisalRules",
            columns: new[] { "PropertyId", "AdminUnitId" },
            principalTable: "AdminUnits",
            principalColumns: new[] { "PropertyId", "AdminUnitId" });

        // The property half of this key comes from AppraiserPropertyId rather than PropertyId, so
        // the appraiser can belong to a different property than the rule.
        migrationBuilder.AddForeignKey(
            name: "FK_AppraiserRules_AppraiserEmployees",
            table: "AppraisalRules",
            columns: new[] { "AppraiserPropertyId", "AppraiserEmployeeNumber" },
            principalTable: "Employees",
            principalColumns: new[] { "PropertyId", "EmployeeNumber" });

        // Designations is referenced by DesignationId alone, without PropertyId, so a rule of any
        // property can point at any designation.
        migrationBuilder.AddForeignKey(
            name: "FK_AppraiserRules_Designations",
            table: "AppraisalRules",
            column: "DesignationId",
            principalTable: "Designations",
            principalColumn: "DesignationId");

        migrationBuilder.AddForeignKey(
            name: "FK_AppraiserRules_EmployeeCollections",
            table: "AppraisalRules",
            columns: new[] { "PropertyId", "EmployeeCollectionId" },
            principalTable: "EmployeeCollections",
            principalColumns: new[] { "PropertyId", "CollectionId" });

        // This is the second reference to Employees, for the appraisee, looked up through the
        // rule's own PropertyId.
        migrationBuilder.AddForeignKey(
            name: "FK_AppraiserRules_Employees",
            table: "AppraisalRules",
            columns: new[] { "PropertyId", "AppraiseeEmployeeNumber" },
            principalTable: "Employees",
            principalColumns: new[] { "PropertyId", "EmployeeNumber" });

        migrationBuilder.AddForeignKey(
            name: "FK_AppraiserRules_GradeCollections",
            table: "AppraisalRules",
            columns: new[] { "PropertyId", "GradeCollectionId" },
            principalTable: "GradeCollections",
            principalColumns: new[] { "PropertyId", "CollectionId" });

        migrationBuilder.AddForeignKey(
            name: "FK_AppraiserRules_Grades",
            table: "AppraisalRules",
            columns: new[] { "PropertyId", "GradeId" },
            principalTable: "Grades",
            principalColumns: new[] { "PropertyId", "GradeId" });

        migrationBuilder.AddForeignKey(
            name: "FK_AppraiserRules_PositionCollections",
            table: "AppraisalRules",
            columns: new[] { "PropertyId", "PositionCollectionId" },
            principalTable: "PositionCollections",
            principalColumns: new[] { "PropertyId", "CollectionId" });

        // PositionStateId is also a single-column reference not scoped by property.
        migrationBuilder.AddForeignKey(
            name: "FK_AppraiserRules_PositionStates",
            table: "AppraisalRules",
            column: "PositionStateId",
            principalTable: "PositionStates",
            principalColumn: "PositionStateId");

        migrationBuilder.AddForeignKey(
            name: "FK_AppraiserRules_Positions",
            table: "AppraisalRules",
            columns: new[] { "PropertyId", "PositionId" },
            principalTable: "Positions",
            principalColumns: new[] { "PropertyId", "PositionId" });

        // PropertyId is also the first column of the primary key and of most composite foreign
        // keys above.
        migrationBuilder.AddForeignKey(
            name: "FK_AppraiserRules_Properties",
            table: "AppraisalRules",
            column: "PropertyId",
            principalTable: "Properties",
            principalColumn: "PropertyId");
    }
}
