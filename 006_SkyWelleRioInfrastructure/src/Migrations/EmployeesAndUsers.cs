/*
 * Applies an Entity Framework Core schema migration on SQL Server. It adds employee and
 * user-access tables and links admin units to a heading employee. Up first reshapes AdminUnits,
 * then creates tables so that every referenced table exists before the tables that point at it,
 * then adds indexes and the AdminUnits-to-Employees key. Down undoes these steps in reverse
 * dependency order: it drops dependents before their principals and puts the renamed columns and
 * the dropped Properties key back.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Sky.WelleRio.Infrastructure.Migrations
{
    /// <inheritdoc />
    public partial class EmployeesAndUsers : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // After Up, AdminUnits.PropertyId no longer carries this constraint to Properties;
            // Down adds it back as its last step.
            migrationBuilder.DropForeignKey(
                name: "FK_AdminUnits_Properties",
                table: "AdminUnits");

            // RenameColumn keeps the stored values and changes only the column name, so any code
            // that reads OrderNumber on either table must switch to the new name.
            migrationBuilder.RenameColumn(
                name: "OrderNumber",
                table: "CompetencyRules",
                newName: "RuleNumber");

            migrationBuilder.RenameColumn(
                name: "OrderNumber",
                table: "CompetencyIndicators",
                newName: "IndicatorNumber");

            // Both head columns are nullable, so an admin unit may have no head. Together they
            // form the composite key that the last step of Up points at Employees.
            migrationBuilder.AddColumn<string>(
                name: "AdminUnitHeadNumber",
                table: "AdminUnits",
                type: "nvarchar(6)",
                maxLength: 6,
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "AdminUnitHeadPropertyId",
                table: "AdminUnits",
                type: "int",
                nullable: true);

            // The lookup tables, Roles and Users declare int keys with no identity annotation, so
            // each insert must supply its own key value.
            migrationBuilder.CreateTable(
                name: "EmployeeStates",
                columns: table => new
                {
                    EmployeeStateId = table.Column<int>(type: "int", nullable: false),
                    EmployeeStateName = table.Column<string>(type: "nvarchar(15)", maxLength: 15, nullable: false),
                    EmployeeStateNameAlternate = table.Column<string>(type: "nvarchar(15)", maxLength: 15, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_EmployeeStates", x => x.EmployeeStateId);
                });

            // Roles is created after the step above but before RoleProperties, because
            // RoleProperties references RoleId. Clusters must already exist when this runs.
            migrationBuilder.CreateTable(
                name: "Roles",
                columns: table => new
                {
                    RoleId = table.Column<int>(type: "int", nullable: false),
                    ClusterId = table.Column<int>(type: "int", nullable: false),
                    Description = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    IsActive = table.Column<bool>(type: "bit", nullable: false, defaultValue: true),
                    RoleMenuRights = table.Column<string>(type: "nvarchar(999)", maxLength: 999, nullable: false),
                    RoleName = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: false),
                    RoleNameAlternate = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Roles", x => x.RoleId);
                    // No onDelete is given here, and the default is no action. Deleting a cluster
                    // that still has roles therefore fails rather than removing those roles.
                    table.ForeignKey(
                        name: "FK_Roles_Clusters",
                        column: x => x.ClusterId,
                        principalTable: "Clusters",
                        principalColumn: "ClusterId");
                });

            migrationBuilder.CreateTable(
                name: "UserScopes",
                columns: table => new
                {
                    ScopeID = table.Column<int>(type: "int", nullable: false),
                    ScopeName = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: false),
                    ScopeNameAlternate = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_UserScopes", x => x.ScopeID);
                });

            migrationBuilder.CreateTable(
                name: "UserTypes",
                columns: table => new
                {
                    UserTypeId = table.Column<int>(type: "int", nullable: false),
                    UserTypeName = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: false),
                    UserTypeNameAlternate = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_UserTypes", x => x.UserTypeId);
                });

            // Employees is keyed per property: the same EmployeeNumber can appear under different
            // PropertyId values. EmployeeName1 and EmployeeName4 are required; names 2 and 3 and
            // every Alternate are optional.
            migrationBuilder.CreateTable(
                name: "Employees",
                columns: table => new
                {
                    PropertyId = table.Column<int>(type: "int", nullable: false),
                    EmployeeNumber = table.Column<string>(type: "nvarchar(6)", maxLength: 6, nullable: false),
                    AdminUnitId = table.Column<int>(type: "int", nullable: false),
                    BusinessEmail = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    EmployeeName1 = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: false),
                    EmployeeName1Alternate = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: true),
                    EmployeeName2 = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: true),
                    EmployeeName2Alternate = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: true),
                    EmployeeName3 = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: true),
                    EmployeeName3Alternate = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: true),
                    EmployeeName4 = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: false),
                    EmployeeName4Alternate = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: true),
                    EmployeeStateId = table.Column<int>(type: "int", nullable: false),
                    GradeId = table.Column<int>(type: "int", nullable: false),
                    JoiningDate = table.Column<DateTime>(type: "date", nullable: false),
                    MobileNumber = table.Column<string>(type: "nvarchar(15)", maxLength: 15, nullable: true),
                    PhotoKey = table.Column<string>(type: "nvarchar(512)", maxLength: 512, nullable: true),
                    PositionId = table.Column<int>(type: "int", nullable: false),
                    PositionStateId = table.Column<int>(type: "int", nullable: false),
                    SignatureKey = table.Column<string>(type: "nvarchar(512)", maxLength: 512, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Employees", x => new { x.PropertyId, x.EmployeeNumber });
                    // This key and the PositionGrades key below share PropertyId and PositionId.
                    // An employee's grade must therefore be valid for the same position in the
                    // same property as their admin-unit position. For example, the row (PropertyId
                    // 2, AdminUnitId 7, PositionId 4, GradeId 3) needs AdminUnitPositions (2, 7,
                    // 4) and PositionGrades (2, 4, 3) to exist.
                    table.ForeignKey(
                        name: "FK_Employees_AdminUnitPositions",
                        columns: x => new { x.PropertyId, x.AdminUnitId, x.PositionId },
                        principalTable: "AdminUnitPositions",
                        principalColumns: new[] { "PropertyId", "AdminUnitId", "PositionId" });
                    table.ForeignKey(
                        name: "FK_Employees_EmployeeStates",
                        column: x => x.EmployeeStateId,
                        principalTable: "EmployeeStates",
                        principalColumn: "EmployeeStateId");
                    table.ForeignKey(
                        name: "FK_Employees_PositionGrades",
                        columns: x => new { x.PropertyId, x.PositionId, x.GradeId },
                        principalTable: "PositionGrades",
                        principalColumns: new[] { "PropertyId", "PositionId", "GradeId" });
                    // PositionStates is not created in this migration, so it must already exist
                    // when Up runs.
                    table.ForeignKey(
                        name: "FK_Employees_PositionStates",
                        column: x => x.PositionStateId,
                        principalTable: "PositionStates",
                        principalColumn: "PositionStateId");
                });

            // RoleProperties lists the properties a role applies to. Its composite key is the
            // principal for both RoleAdminUnits and UserRoles, so it has to be created before
            // them.
            migrationBuilder.CreateTable(
                name: "RoleProperties",
                columns: table => new
                {
                    RoleId = table.Column<int>(type: "int", nullable: false),
                    PropertyId = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_RoleProperties", x => new { x.RoleId, x.PropertyId });
                    table.ForeignKey(
                        name: "FK_RoleProperties_Properties",
                        column: x => x.PropertyId,
                        principalTable: "Properties",
                        principalColumn: "PropertyId");
                    table.ForeignKey(
                        name: "FK_RoleProperties_Roles",
                        column: x => x.RoleId,
                        principalTable: "Roles",
                        principalColumn: "RoleId");
                });

            // A user belongs to a cluster and a user type. A link to an employee and a scope is
            // optional, since all four of those columns are nullable.
            migrationBuilder.CreateTable(
                name: "Users",
                columns: table => new
                {
                    UserId = table.Column<int>(type: "int", nullable: false),
                    ClusterId = table.Column<int>(type: "int", nullable: false),
                    EmployeeNumber = table.Column<string>(type: "nvarchar(6)", maxLength: 6, nullable: true),
                    EmployeePropertyId = table.Column<int>(type: "int", nullable: true),
                    LoginId = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: false),
                    UserName = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    UserScopeId = table.Column<int>(type: "int", nullable: true),
                    UserTypeId = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Users", x => x.UserId);
                    table.ForeignKey(
                        name: "FK_Users_Clusters",
                        column: x => x.ClusterId,
                        principalTable: "Clusters",
                        principalColumn: "ClusterId");
                    // This composite key points at the Employees key (PropertyId, EmployeeNumber).
                    // Both columns are nullable, and SQL Server does not check a multi-column
                    // foreign key when any of its columns is null. A user with EmployeePropertyId
                    // 3 and a null EmployeeNumber is accepted without any Employees lookup.
                    table.ForeignKey(
                        name: "FK_Users_Employees",
                        columns: x => new { x.EmployeePropertyId, x.EmployeeNumber },
                        principalTable: "Employees",
                        principalColumns: new[] { "PropertyId", "EmployeeNumber" });
                    // The principal column is ScopeID with a capital D, which matches the name
                    // declared in UserScopes above.
                    table.ForeignKey(
                        name: "FK_Users_UserScopes",
                        column: x => x.UserScopeId,
                        principalTable: "UserScopes",
                        principalColumn: "ScopeID");
                    table.ForeignKey(
                        name: "FK_Users_UserTypes",
                        column: x => x.UserTypeId,
                        principalTable: "UserTypes",
                        principalColumn: "UserTypeId");
                });

            // A row here narrows a role to one admin unit within one of the role's properties.
            migrationBuilder.CreateTable(
                name: "RoleAdminUnits",
                columns: table => new
                {
                    RoleId = table.Column<int>(type: "int", nullable: false),
                    PropertyId = table.Column<int>(type: "int", nullable: false),
                    AdminUnitId = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_RoleAdminUnits", x => new { x.RoleId, x.PropertyId, x.AdminUnitId });
                    // Sharing PropertyId with the RoleProperties key below means the admin unit
                    // must belong to a property the role already has. For example, (RoleId 5,
                    // PropertyId 2, AdminUnitId 9) needs AdminUnits (2, 9) and RoleProperties (5,
                    // 2). Deleting that admin unit removes the row through the cascade.
                    table.ForeignKey(
                        name: "FK_RoleAdminUnits_AdminUnits",
                        columns: x => new { x.PropertyId, x.AdminUnitId },
                        principalTable: "AdminUnits",
                        principalColumns: new[] { "PropertyId", "AdminUnitId" },
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_RoleAdminUnits_RoleProperties",
                        columns: x => new { x.RoleId, x.PropertyId },
                        principalTable: "RoleProperties",
                        principalColumns: new[] { "RoleId", "PropertyId" });
                });

            // UserRoles grants a role to a user for one property, with a required start date and
            // an optional end date. Because the key is (UserId, RoleId, PropertyId), a user can
            // hold a given role for a property only once.
            migrationBuilder.CreateTable(
                name: "UserRoles",
                columns: table => new
                {
                    UserId = table.Column<int>(type: "int", nullable: false),
                    RoleId = table.Column<int>(type: "int", nullable: false),
                    PropertyId = table.Column<int>(type: "int", nullable: false),
                    EndDate = table.Column<DateTime>(type: "date", nullable: true),
                    StartDate = table.Column<DateTime>(type: "date", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_UserRoles", x => new { x.UserId, x.RoleId, x.PropertyId });
                    // The grant must match an existing RoleProperties pair, so a role can be
                    // granted for a property only after that property is linked to the role.
                    table.ForeignKey(
                        name: "FK_UserRoles_RoleProperties",
                        columns: x => new { x.RoleId, x.PropertyId },
                        principalTable: "RoleProperties",
                        principalColumns: new[] { "RoleId", "PropertyId" });
                    // Deleting a user removes that user's role grants through the cascade.
                    // Deleting a RoleProperties row that grants still use fails, because the key
                    // above has no action.
                    table.ForeignKey(
                        name: "FK_UserRoles_Users",
                        column: x => x.UserId,
                        principalTable: "Users",
                        principalColumn: "UserId",
                        onDelete: ReferentialAction.Cascade);
                });

            // The indexes cover the foreign key columns, which lets joins and the checks run when
            // a principal row is deleted avoid scanning the dependent tables.
            migrationBuilder.CreateIndex(
                name: "IX_AdminUnitHead",
                table: "AdminUnits",
                columns: new[] { "AdminUnitHeadPropertyId", "AdminUnitHeadNumber" });

            migrationBuilder.CreateIndex(
                name: "IX_AdminUnitPosition",
                table: "Employees",
                columns: new[] { "PropertyId", "AdminUnitId", "PositionId" });

            migrationBuilder.CreateIndex(
                name: "IX_EmployeeState",
                table: "Employees",
                column: "EmployeeStateId");

            migrationBuilder.CreateIndex(
                name: "IX_PositionGrade",
                table: "Employees",
                columns: new[] { "PropertyId", "PositionId", "GradeId" });

            migrationBuilder.CreateIndex(
                name: "IX_PositionState",
                table: "Employees",
                column: "PositionStateId");

            migrationBuilder.CreateIndex(
                name: "IX_AdminUnit",
                table: "RoleAdminUnits",
                columns: new[] { "PropertyId", "AdminUnitId" });

            migrationBuilder.CreateIndex(
                name: "IX_Property",
                table: "RoleProperties",
                column: "PropertyId");

            // IX_Cluster is used again below for Users. SQL Server scopes index names to their
            // table, so the two names do not clash.
            migrationBuilder.CreateIndex(
                name: "IX_Cluster",
                table: "Roles",
                column: "ClusterId");

            migrationBuilder.CreateIndex(
                name: "IX_RoleProperty",
                table: "UserRoles",
                columns: new[] { "RoleId", "PropertyId" });

            migrationBuilder.CreateIndex(
                name: "IX_User",
                table: "UserRoles",
                column: "UserId");

            migrationBuilder.CreateIndex(
                name: "IX_Cluster",
                table: "Users",
                column: "ClusterId");

            migrationBuilder.CreateIndex(
                name: "IX_Employee",
                table: "Users",
                columns: new[] { "EmployeePropertyId", "EmployeeNumber" });

            migrationBuilder.CreateIndex(
                name: "IX_UserScope",
                table: "Users",
                column: "UserScopeId");

            migrationBuilder.CreateIndex(
                name: "IX_UserType",
                table: "Users",
                column: "UserTypeId");

            // This key is added last because Employees did not exist when the head columns were
            // added, and it points at the key that Employees declares. Because the head columns
            // are nullable, rows with no head skip the check.
            migrationBuilder.AddForeignKey(
                name: "FK_AdminUnits_Employees_AdminUnitHeadNumber",
                table: "AdminUnits",
                columns: new[] { "AdminUnitHeadPropertyId", "AdminUnitHeadNumber" },
                principalTable: "Employees",
                principalColumns: new[] { "PropertyId", "EmployeeNumber" });
        }

        /// <summary>
        /// Steps run in roughly the reverse order of Up, so that no table is dropped while another
        /// table still references it.
        /// </summary>
        protected override void Down (MigrationBuilder migrationBuilder)
        {
            // This key has to go first: the drop of Employees below would fail while AdminUnits
            // still references it.
            migrationBuilder.DropForeignKey (
                name: "FK_AdminUnits_Employees_AdminUnitHeadNumber",
                table: "AdminUnits");

            // Both tables that depend on RoleProperties are dropped before RoleProperties itself.
            // Users is dropped before Employees for the same reason.
            migrationBuilder.DropTable (
                name: "RoleAdminUnits");

            migrationBuilder.DropTable (
                name: "UserRoles");

            migrationBuilder.DropTable (
                name: "RoleProperties");

            migrationBuilder.DropTable (
                name: "Users");

            // Roles can be dropped only now, after RoleProperties, which referenced it, is gone.
            migrationBuilder.DropTable (
                name: "Roles");

            migrationBuilder.DropTable (
                name: "Employees");

            // The lookup tables come after Employees and Users, the two tables that reference
            // them.
            migrationBuilder.DropTable (
                name: "UserScopes");

            migrationBuilder.DropTable (
                name: "UserTypes");

            migrationBuilder.DropTable (
                name: "EmployeeStates");

            // SQL Server will not drop a column that an index still uses, so the index over the
            // head columns is dropped before the two columns.
            migrationBuilder.DropIndex (
                name: "IX_AdminUnitHead",
                table: "AdminUnits");

            migrationBuilder.DropColumn (
                name: "AdminUnitHeadNumber",
                table: "AdminUnits");

            migrationBuilder.DropColumn (
                name: "AdminUnitHeadPropertyId",
                table: "AdminUnits");

            // Renaming back restores the OrderNumber name with the values intact.
            migrationBuilder.RenameColumn (
                name: "RuleNumber",
                table: "CompetencyRules",
                newName: "OrderNumber");

            migrationBuilder.RenameColumn (
                name: "IndicatorNumber",
                table: "CompetencyIndicators",
                newName: "OrderNumber");

            // This re-adds the constraint that Up dropped. Every existing AdminUnits.PropertyId
            // must then match a Properties row.
            migrationBuilder.AddForeignKey (
                name: "FK_AdminUnits_Properties",
                table: "AdminUnits",
                column: "PropertyId",
                principalTable: "Properties",
                principalColumn: "PropertyId");


        }
    }
}
