/*
 * EF Core migration that adds a required integer column to PropertyPreferences and builds a set of
 * appraisal form tables. Up creates the two lookup tables first, then Questions and Forms, which
 * point at them and at Properties, then FormSections, and last FormSectionQuestions, which points
 * at both sections and questions. Every form table is keyed per property through a composite key
 * led by PropertyId. Down drops the tables in the reverse order so no table is removed while
 * another still references it. Properties is referenced but not created here, so it has to exist
 * before Up runs.
 */
using System;
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

namespace Sky.WelleRio.Infrastructure.Migrations
{
    /// <inheritdoc />
    public partial class Forms : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is non-nullable, so the default of 0 is what every existing
            // PropertyPreferences row receives when the column is added.
            migrationBuilder.AddColumn<int>(
                name: "DefaultCardPageSize",
                table: "PropertyPreferences",
                type: "int",
                nullable: false,
                defaultValue: 0);

            // MethodId has no identity annotation here, so rows must be inserted with explicit ids
            // rather than generated ones.
            migrationBuilder.CreateTable(
                name: "AppraisalMethods",
                columns: table => new
                {
                    MethodId = table.Column<int>(type: "int", nullable: false),
                    MethodName = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: false),
                    MethodNameAlternate = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppraisalMethods", x => x.MethodId);
                });

            migrationBuilder.CreateTable(
                name: "AppraisalTypes",
                columns: table => new
                {
                    TypeId = table.Column<int>(type: "int", nullable: false),
                    TypeName = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: false),
                    TypeNameAlternate = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppraisalTypes", x => x.TypeId);
                });

            // Questions belong to a property, so the key pairs PropertyId with QuestionId instead
            // of using QuestionId alone.
            migrationBuilder.CreateTable(
                name: "Questions",
                columns: table => new
                {
                    PropertyId = table.Column<int>(type: "int", nullable: false),
                    QuestionId = table.Column<int>(type: "int", nullable: false),
                    AnswerMaximumCharactersCount = table.Column<int>(type: "int", nullable: true),
                    AppraisalMethodId = table.Column<int>(type: "int", nullable: false),
                    QuestionText = table.Column<string>(type: "nvarchar(150)", maxLength: 150, nullable: false),
                    QuestionTextAlternate = table.Column<string>(type: "nvarchar(150)", maxLength: 150, nullable: true)
                },
                constraints: table =>
                {
                    // QuestionId only has to be unique within one property; for example, property
                    // 1 and property 2 can each have a question 5.
                    table.PrimaryKey("PK_Questions", x => new { x.PropertyId, x.QuestionId });
                    // No onDelete is given, so the builder's default of NoAction applies, and
                    // deleting an appraisal method still used by a question fails.
                    table.ForeignKey(
                        name: "FK_Questions_AppraisalMethods",
                        column: x => x.AppraisalMethodId,
                        principalTable: "AppraisalMethods",
                        principalColumn: "MethodId");
                    table.ForeignKey(
                        name: "FK_Questions_Properties",
                        column: x => x.PropertyId,
                        principalTable: "Properties",
                        principalColumn: "PropertyId");
                });

            // The constraints are built by ConfigureFormsConstraints; each lambda picks columns
            // from the anonymous column type, and the helper passes them on to PrimaryKey and
            // ForeignKey.
            migrationBuilder.CreateTable(
                name: "Forms",
                columns: table => new
                {
                    PropertyId = table.Column<int>(type: "int", nullable: false),
                    FormId = table.Column<int>(type: "int", nullable: false),
                    AppraisalTypeId = table.Column<int>(type: "int", nullable: false),
                    FormName = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: false),
                    FormNameAlternate = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true)
                },
                constraints: table => ConfigureFormsConstraints(
                    table,
                    primaryKey: x => new { x.PropertyId, x.FormId },
                    appraisalTypeId: x => x.AppraisalTypeId,
                    propertyId: x => x.PropertyId));

            migrationBuilder.CreateTable(
                name: "FormSections",
                columns: table => new
                {
                    PropertyId = table.Column<int>(type: "int", nullable: false),
                    FormId = table.Column<int>(type: "int", nullable: false),
                    SectionId = table.Column<int>(type: "int", nullable: false),
                    AppraisalMethodId = table.Column<int>(type: "int", nullable: false),
                    OrderNumber = table.Column<int>(type: "int", nullable: false),
                    SectionTitle = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: false),
                    SectionTitleAlternate = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true)
                },
                constraints: table =>
                {
                    // Sections are numbered within a form, which in turn is scoped to a property,
                    // so the key needs all three ids.
                    table.PrimaryKey("PK_FormSections", x => new { x.PropertyId, x.FormId, x.SectionId });
                    table.ForeignKey(
                        name: "FK_FormSections_AppraisalMethods",
                        column: x => x.AppraisalMethodId,
                        principalTable: "AppraisalMethods",
                        principalColumn: "MethodId");
                    // Because this key includes PropertyId, a section can only belong to a form of
                    // the same property.
                    table.ForeignKey(
                        name: "FK_FormSections_Forms",
                        columns: x => new { x.PropertyId, x.FormId },
                        principalTable: "Forms",
                        principalColumns: new[] { "PropertyId", "FormId" });
                    table.ForeignKey(
                        name: "FK_FormSections_Properties",
                        column: x => x.PropertyId,
                        principalTable: "Properties",
                        principalColumn: "PropertyId");
                });

            // Links questions to sections and holds their order; AllowNotes is true unless an
            // insert sets it otherwise.
            migrationBuilder.CreateTable(
                name: "FormSectionQuestions",
                columns: table => new
                {
                    PropertyId = table.Column<int>(type: "int", nullable: false),
                    FormId = table.Column<int>(type: "int", nullable: false),
                    SectionId = table.Column<int>(type: "int", nullable: false),
                    QuestionId = table.Column<int>(type: "int", nullable: false),
                    AllowNotes = table.Column<bool>(type: "bit", nullable: false, defaultValue: true),
                    OrderNumber = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    // With this key a question can appear at most once in a given section, though
                    // it can be reused in other sections or forms.
                    table.PrimaryKey("PK_FormSectionQuestions", x => new { x.PropertyId, x.FormId, x.SectionId, x.QuestionId });
                    table.ForeignKey(
                        name: "FK_FormSectionQuestions_FormSections",
                        columns: x => new { x.PropertyId, x.FormId, x.SectionId },
                        principalTable: "FormSections",
                        principalColumns: new[] { "PropertyId", "FormId", "SectionId" });
                    table.ForeignKey(
                        name: "FK_FormSectionQuestions_Properties",
                        column: x => x.PropertyId,
                        principalTable: "Properties",
                        principalColumn: "PropertyId");
                    // This key shares PropertyId with the FormSections key, so a section can only
                    // hold questions of its own property.
                    table.ForeignKey(
                        name: "FK_FormSectionQuestions_Questions",
                        columns: x => new { x.PropertyId, x.QuestionId },
                        principalTable: "Questions",
                        principalColumns: new[] { "PropertyId", "QuestionId" });
                });

            // These indexes cover the foreign key columns, so lookups and the NoAction checks on
            // the parent tables do not need to scan the child table.
            migrationBuilder.CreateIndex(
                name: "IX_AppraisalType",
                table: "Forms",
                column: "AppraisalTypeId");

            migrationBuilder.CreateIndex(
                name: "IX_FormSection",
                table: "FormSectionQuestions",
                columns: new[] { "PropertyId", "FormId", "SectionId" });

            migrationBuilder.CreateIndex(
                name: "IX_Question",
                table: "FormSectionQuestions",
                columns: new[] { "PropertyId", "QuestionId" });

            migrationBuilder.CreateIndex(
                name: "IX_AppraisalMethod",
                table: "FormSections",
                column: "AppraisalMethodId");

            // The name IX_AppraisalMethod is also used on FormSections; SQL Server scopes index
            // names to their table, so the two do not clash.
            migrationBuilder.CreateIndex(
                name: "IX_AppraisalMethod",
                table: "Questions",
                column: "AppraisalMethodId");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // FormSectionQuestions goes first because it references both FormSections and
            // Questions; with NoAction keys, dropping a parent first would fail.
            migrationBuilder.DropTable(
                name: "FormSectionQuestions");

            migrationBuilder.DropTable(
                name: "FormSections");

            migrationBuilder.DropTable(
                name: "Questions");

            migrationBuilder.DropTable(
                name: "Forms");

            // The lookup tables are dropped only after Questions, Forms and FormSections, the
            // tables that referenced them, are gone.
            migrationBuilder.DropTable(
                name: "AppraisalMethods");

            migrationBuilder.DropTable(
                name: "AppraisalTypes");

            // The column has no ties to the form tables, so removing it last only reverses the
            // first step of Up.
            migrationBuilder.DropColumn(
                name: "DefaultCardPageSize",
                table: "PropertyPreferences");
        }

        /// <summary>
        /// Generic over TColumns so it can accept the anonymous column type that CreateTable
        /// infers; it gives the same primary key and two NoAction foreign keys that the other
        /// tables declare inline.
        /// </summary>
        private static void ConfigureFormsConstraints<TColumns>(
            CreateTableBuilder<TColumns> table,
            Expression<Func<TColumns, object>> primaryKey,
            Expression<Func<TColumns, object>> appraisalTypeId,
            Expression<Func<TColumns, object>> propertyId)
        {
            table.PrimaryKey("PK_Forms", primaryKey);
            table.ForeignKey(
                name: "FK_Forms_AppraisalTypes",
                column: appraisalTypeId,
                principalTable: "AppraisalTypes",
                principalColumn: "TypeId");
            table.ForeignKey(
                name: "FK_Forms_Properties",
                column: propertyId,
                principalTable: "Properties",
                principalColumn: "PropertyId");
        }
    }
}
