/*
 * Renames the twelve foreign key constraints on the AppraisalRules table from the
 * FK_AppraiserRules_ prefix to FK_AppraisalRules_, keeping every column list, principal table and
 * principal key exactly as it was. Up drops each constraint under its old name and then re-creates
 * it under the new one. Down does the same in reverse, so the schema round-trips. Neither half
 * passes an onDelete argument, so every constraint gets MigrationBuilder's default referential
 * action. If any definition here changes, the matching definition in the other half must change
 * with it, or rolling back will produce a different schema.
 */
#nullable disable
#pragma warning disable CA1814

using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace Sky.WelleRio.Infrastructure.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DravelixDomainContext))]
    [Migration("20241203111409_RenameAppriaserRulesRelations")]
    public partial class RenameAppriaserRulesRelations : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // All twelve old constraints are dropped before any new one is added, so the old and
            // new definitions never sit on the same columns at once. Each drop uses the exact old
            // name; if a database already lacks one of these names, the drop fails and the
            // migration stops there.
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

            // Composite keys pair PropertyId with the referenced id and match the principal
            // columns by position. For example, a rule with PropertyId 7 and AdminUnitLevelNumber
            // 2 must match the AdminUnitLevels row with PropertyId 7 and LevelNumber 2. Swapping
            // the order of either array would compare the wrong columns.
            migrationBuilder.AddForeignKey(
                name: "FK_AppraisalRules_AdminUnitLevels",
                table: "AppraisalRules",
                columns: new[] { "PropertyId", "AdminUnitLevelNumber" },
                principalTable: "AdminUnitLevels",
                principalColumns: new[] { "PropertyId", "LevelNumber" });

            // Scoped by PropertyId like the level key above, so a rule can only point at an admin
            // unit that belongs to its own property.
            migrationBuilder.AddForeignKey(
                name: "FK_AppraisalRules_AdminUnits",
                table: "AppraisalRules",
                columns: new[] { "PropertyId", "AdminUnitId" },
                principalTable: "AdminUnits",
                principalColumns: new[] { "PropertyId", "AdminUnitId" });

            // Unlike the other employee-style keys, this one uses AppraiserPropertyId rather than
            // PropertyId. That lets the appraiser come from a different property than the rule.
            // Both this constraint and the Employees one further down reference the same Employees
            // table.
            migrationBuilder.AddForeignKey(
                name: "FK_AppraisalRules_AppraiserEmployees",
                table: "AppraisalRules",
                columns: new[] { "AppraiserPropertyId", "AppraiserEmployeeNumber" },
                principalTable: "Employees",
                principalColumns: new[] { "PropertyId", "EmployeeNumber" });

            // This is a single-column key with no PropertyId, so designations are matched by
            // DesignationId alone and are not scoped to the rule's property.
            migrationBuilder.AddForeignKey(
                name: "FK_AppraisalRules_Designations",
                table: "AppraisalRules",
                column: "DesignationId",
                principalTable: "Designations",
                principalColumn: "DesignationId");

            // The rule's EmployeeCollectionId maps to the principal's CollectionId column, again
            // paired with PropertyId.
            migrationBuilder.AddForeignKey(
                name: "FK_AppraisalRules_EmployeeCollections",
                table: "AppraisalRules",
                columns: new[] { "PropertyId", "EmployeeCollectionId" },
                principalTable: "EmployeeCollections",
                principalColumns: new[] { "PropertyId", "CollectionId" });

            // The appraisee is tied to the rule's own PropertyId. So, unlike the appraiser, the
            // appraisee must belong to the same property as the rule.
            migrationBuilder.AddForeignKey(
                name: "FK_AppraisalRules_Employees",
                table: "AppraisalRules",
                columns: new[] { "PropertyId", "AppraiseeEmployeeNumber" },
                principalTable: "Employees",
                principalColumns: new[] { "PropertyId", "EmployeeNumber" });

            // The constraint maps GradeCollectionId to CollectionId within the same property.
            // GradeCollections, like EmployeeCollections and PositionCollections, is keyed by
            // (PropertyId, CollectionId).
            migrationBuilder.AddForeignKey(
                name: "FK_AppraisalRules_GradeCollections",
                table: "AppraisalRules",
                columns: new[] { "PropertyId", "GradeCollectionId" },
                principalTable: "GradeCollections",
                principalColumns: new[] { "PropertyId", "CollectionId" });

            // In standard SQL matching, a composite key is not checked when any of its columns is
            // null. A rule whose GradeId is null therefore needs no row in Grades.
            migrationBuilder.AddForeignKey(
                name: "FK_AppraisalRules_Grades",
                table: "AppraisalRules",
                columns: new[] { "PropertyId", "GradeId" },
                principalTable: "Grades",
                principalColumns: new[] { "PropertyId", "GradeId" });

            // This uses the same (PropertyId, CollectionId) shape as the other collection
            // references.
            migrationBuilder.AddForeignKey(
                name: "FK_AppraisalRules_PositionCollections",
                table: "AppraisalRules",
                columns: new[] { "PropertyId", "PositionCollectionId" },
                principalTable: "PositionCollections",
                principalColumns: new[] { "PropertyId", "CollectionId" });

            // Like Designations, this is a single-column reference that is not scoped by property.
            migrationBuilder.AddForeignKey(
                name: "FK_AppraisalRules_PositionStates",
                table: "AppraisalRules",
                column: "PositionStateId",
                principalTable: "PositionStates",
                principalColumn: "PositionStateId");

            // Positions are keyed by (PropertyId, PositionId), so the referenced position must sit
            // in the rule's property.
            migrationBuilder.AddForeignKey(
                name: "FK_AppraisalRules_Positions",
                table: "AppraisalRules",
                columns: new[] { "PropertyId", "PositionId" },
                principalTable: "Positions",
                principalColumns: new[] { "PropertyId", "PositionId" });

            // PropertyId is shared by most of the composite keys above, so this constraint also
            // anchors them. A rule's property must exist before any of its scoped references can
            // match.
            migrationBuilder.AddForeignKey(
                name: "FK_AppraisalRules_Properties",
                table: "AppraisalRules",
                column: "PropertyId",
                principalTable: "Properties",
                principalColumn: "PropertyId");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rollback first removes the constraints under the new names that Up created. The
            // restore steps below would otherwise duplicate constraints on the same columns.
            migrationBuilder.DropForeignKey(
                name: "FK_AppraisalRules_AdminUnitLevels",
                table: "AppraisalRules");

            migrationBuilder.DropForeignKey(
                name: "FK_AppraisalRules_AdminUnits",
                table: "AppraisalRules");

            migrationBuilder.DropForeignKey(
                name: "FK_AppraisalRules_AppraiserEmployees",
                table: "AppraisalRules");

            migrationBuilder.DropForeignKey(
                name: "FK_AppraisalRules_Designations",
                table: "AppraisalRules");

            migrationBuilder.DropForeignKey(
                name: "FK_AppraisalRules_EmployeeCollections",
                table: "AppraisalRules");

            migrationBuilder.DropForeignKey(
                name: "FK_AppraisalRules_Employees",
                table: "AppraisalRules");

            migrationBuilder.DropForeignKey(
                name: "FK_AppraisalRules_GradeCollections",
                table: "AppraisalRules");

            migrationBuilder.DropForeignKey(
                name: "FK_AppraisalRules_Grades",
                table: "AppraisalRules");

            migrationBuilder.DropForeignKey(
                name: "FK_AppraisalRules_PositionCollections",
                table: "AppraisalRules");

            migrationBuilder.DropForeignKey(
                name: "FK_AppraisalRules_PositionStates",
                table: "AppraisalRules");

            migrationBuilder.DropForeignKey(
                name: "FK_AppraisalRules_Positions",
                table: "AppraisalRules");

            migrationBuilder.DropForeignKey(
                name: "FK_AppraisalRules_Properties",
                table: "AppraisalRules");

            // Each restored constraint repeats the definition from Up word for word, with only the
            // name prefix going back to FK_AppraiserRules_.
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

            // This restores the appraiser reference on AppraiserPropertyId, not PropertyId,
            // matching its counterpart in Up.
            migrationBuilder.AddForeignKey(
                name: "FK_AppraiserRules_AppraiserEmployees",
                table: "AppraisalRules",
                columns: new[] { "AppraiserPropertyId", "AppraiserEmployeeNumber" },
                principalTable: "Employees",
                principalColumns: new[] { "PropertyId", "EmployeeNumber" });

            // The single-column shape is kept here, just as in Up.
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

            // The appraisee reference still pairs PropertyId with AppraiseeEmployeeNumber against
            // Employees.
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

            // The collection references are restored with CollectionId as the principal column, as
            // in Up.
            migrationBuilder.AddForeignKey(
                name: "FK_AppraiserRules_PositionCollections",
                table: "AppraisalRules",
                columns: new[] { "PropertyId", "PositionCollectionId" },
                principalTable: "PositionCollections",
                principalColumns: new[] { "PropertyId", "CollectionId" });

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

            // The last restore brings back the property reference, leaving the table with the same
            // twelve constraints under the old prefix as before Up ran.
            migrationBuilder.AddForeignKey(
                name: "FK_AppraiserRules_Properties",
                table: "AppraisalRules",
                column: "PropertyId",
                principalTable: "Properties",
                principalColumn: "PropertyId");
        }
    }
}
