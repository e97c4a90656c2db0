/*
 * Adds a role reference to each PropertyPreferences row in SQL Server and records the full entity
 * model that results. Up adds the nullable ApprisalPostingRoleId column, then a two-column index,
 * then a composite foreign key. That key pairs the new column with the row's existing PropertyId
 * and points at the RoleProperties key (RoleId, PropertyId). Down removes the same three objects
 * in reverse order. BuildTargetModel runs no SQL: it rebuilds the model EF Core compares against
 * when planning the next migration, in three passes over string-named entities (shapes, then
 * relationships and owned types, then inverse navigations).
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Sky.NetCore.Model.ValueObjects;
using System;
#nullable disable

namespace Sky.WelleRio.Infrastructure.Migrations
{
    /// <summary>
    /// The DbContext attribute binds this migration to DravelixDomainContext, so EF Core lists and
    /// applies it only for that context. The Migration attribute supplies the identifier EF writes
    /// to its migrations history table once Up has run, and pending migrations are ordered by that
    /// identifier. If the identifier is changed after a database has recorded it, EF no longer
    /// finds it in the history and treats it as a new, unapplied migration.
    /// </summary>
    [DbContext(typeof(DravelixDomainContext))]
    [Migration("20241107101139_AddApprisalPostingRole")]
    public class AddApprisalPostingRole : Migration
    {
        /// <summary>
        /// Runs when a database is moved forward to this migration. The three steps depend on the
        /// order written: the column has to exist before an index or a constraint can name it.
        /// Every existing PropertyPreferences row receives NULL in the new column. Because of that,
        /// the foreign key can be added without any data update, and no existing row can violate
        /// it.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable int with no default, so existing rows start at NULL and stay there until a
            // value is written. The foreign key below is composite, and SQL Server skips the check
            // of a composite key when any of its columns is NULL. A NULL here is therefore
            // accepted and simply means the row names no role.
            migrationBuilder.AddColumn<int>(
               name: "ApprisalPostingRoleId",
               table: "PropertyPreferences",
               type: "int",
               nullable: true);

            // The column order is deliberate: ApprisalPostingRoleId comes first and PropertyId
            // second, the same order as the principal key (RoleId, PropertyId) in RoleProperties.
            // The index lets SQL Server find the preferences rows that point at a given pair, for
            // example when it checks this constraint during a delete from RoleProperties. The name
            // IX_RoleProperty is also used on UserRoles. SQL Server scopes index names to their
            // table, so the two do not clash.
            migrationBuilder.CreateIndex(
                name: "IX_RoleProperty",
                table: "PropertyPreferences",
                columns: new[] { "ApprisalPostingRoleId", "PropertyId" });

            // Reuses the row's own PropertyId as the second key column. A role is accepted only if
            // RoleProperties holds a row with RoleId equal to ApprisalPostingRoleId and the same
            // PropertyId. Example: preferences for property 4 naming role 9 need a RoleProperties
            // row (9, 4); a row (9, 5) does not satisfy it. No onDelete is passed, so the action
            // is NoAction, matching the model below. Deleting a RoleProperties pair that a
            // preferences row still names is refused until that column is set back to NULL.
            migrationBuilder.AddForeignKey(
                name: "FK_PropertyPreferences_RoleProperties",
                table: "PropertyPreferences",
                columns: new[] { "ApprisalPostingRoleId", "PropertyId" },
                principalTable: "RoleProperties",
                principalColumns: new[] { "RoleId", "PropertyId" });
        }

        /// <summary>
        /// Reverts Up when the database is moved back below this migration. The steps run in
        /// reverse because SQL Server will not drop a column that a constraint or index still uses:
        /// the foreign key goes first, then the index, then the column. Role values stored in the
        /// column are lost when it is dropped. Running Up again brings the column back as NULL, not
        /// with the earlier values.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The constraint is found by name only, so this name must stay identical to the one Up
            // created. If it differs, the call throws and the two later drops do not run.
            migrationBuilder.DropForeignKey(
                name: "FK_PropertyPreferences_RoleProperties",
                table: "PropertyPreferences");

            // With the constraint gone, nothing relies on this index, so it can be removed before
            // the column it covers.
            migrationBuilder.DropIndex(
                name: "IX_RoleProperty",
                table: "PropertyPreferences");

            // Dropped last, when neither the constraint nor the index refers to the column any
            // more.
            migrationBuilder.DropColumn(
                name: "ApprisalPostingRoleId",
                table: "PropertyPreferences");
        }

        /// <summary>
        /// Describes the whole model as it stands after this migration, not just the change, so it
        /// repeats every entity of the context. Entities are named by string and properties by name
        /// and CLR type, so this method compiles without referring to the domain classes. The body
        /// makes three passes over the same names: properties, keys, indexes and tables first; then
        /// relationships and owned types; then inverse navigations. Calling Entity with a name
        /// already seen returns the same builder, which is how the later passes add to the earlier
        /// ones.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            // ProductVersion records the EF Core version that wrote this model.
            // Relational:MaxIdentifierLength of 128 is the SQL Server identifier limit, which EF
            // applies when it has to shorten a constraint or index name it builds itself.
            modelBuilder
                .HasAnnotation("ProductVersion", "8.0.4")
                .HasAnnotation("Relational:MaxIdentifierLength", 128);

            // Sets the model-wide identity default to seed 1 and increment 1. It only applies to
            // properties configured for identity. None of the key properties in this model is
            // marked ValueGeneratedOnAdd, so here their values come from whoever inserts the row.
            SqlServerModelBuilderExtensions.UseIdentityColumns(modelBuilder,1L,1);

            // Admin units are keyed by (PropertyId, AdminUnitId), so the same AdminUnitId can
            // repeat under different properties. Every reference to an admin unit therefore
            // carries a PropertyId as well. The NestedSet columns are attached in the second pass
            // as an owned type on this same table.
            modelBuilder.Entity("Sky.WelleRio.Domain.AdminUnits.AdminUnit", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("AdminUnitId")
                        .HasColumnType("int");

                    // AdminUnitHeadPropertyId and AdminUnitHeadNumber together match the Employee
                    // key (PropertyId, EmployeeNumber), and the six-character limit equals
                    // EmployeeNumber's. Both columns are nullable, and when either is NULL the
                    // head reference declared later is not checked. That is how a unit with no
                    // head is stored.
                    b.Property<string>("AdminUnitHeadNumber")
                        .HasMaxLength(6)
                        .HasColumnType("nvarchar(6)");

                    // The head's property id is a column of its own, separate from the unit's
                    // PropertyId. As a result, the foreign key does not force the head employee to
                    // belong to the same property as the unit.
                    b.Property<int?>("AdminUnitHeadPropertyId")
                        .HasColumnType("int");

                    b.Property<string>("AdminUnitName")
                        .IsRequired()
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    b.Property<string>("AdminUnitNameAlternate")
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    // ValueGeneratedOnAdd plus HasDefaultValue(true) gives the column a database
                    // default of 1. A row inserted without a value for it therefore starts active.
                    // The same pairing appears on the other IsActive flags in this model.
                    b.Property<bool>("IsActive")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(true);

                    // Nullable parent pointer; together with PropertyId it names another admin
                    // unit of the same property. A NULL parent leaves the self-referencing key
                    // unchecked, so units without a parent are allowed.
                    b.Property<int?>("ParentAdminUnitId")
                        .HasColumnType("int");

                    b.HasKey("PropertyId", "AdminUnitId");

                    // Column order follows the Employee key (PropertyId, EmployeeNumber) that this
                    // pair references, so the index serves the constraint check.
                    b.HasIndex("AdminUnitHeadPropertyId", "AdminUnitHeadNumber")
                        .HasDatabaseName("IX_AdminUnitHead");

                    // PropertyId leads, matching the AdminUnits key order, so children of a given
                    // parent within a property are found with one seek.
                    b.HasIndex("PropertyId", "ParentAdminUnitId")
                        .HasDatabaseName("IX_ParentAdminUnit");

                    // The null second argument leaves the schema unset, so the table is created
                    // under the default schema rather than a named one.
                    b.ToTable("AdminUnits", (string)null);
                });

            // Join rows between admin units and positions, keyed by (PropertyId, AdminUnitId,
            // PositionId). Employees later reference this whole triple. A position can therefore
            // only be given to an employee in a unit where a row here links the two.
            modelBuilder.Entity("Sky.WelleRio.Domain.AdminUnits.AdminUnitPosition", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("AdminUnitId")
                        .HasColumnType("int");

                    b.Property<int>("PositionId")
                        .HasColumnType("int");

                    b.Property<bool>("IsActive")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(true);

                    b.HasKey("PropertyId", "AdminUnitId", "PositionId");

                    // The primary key already serves lookups that start with (PropertyId,
                    // AdminUnitId). This index covers lookups by position within a property, which
                    // the key's column order cannot serve.
                    b.HasIndex("PropertyId", "PositionId")
                        .HasDatabaseName("IX_Position");

                    b.ToTable("AdminUnitPositions", (string)null);
                });

            // Appraisals are keyed per property. The employee, form and request of an appraisal
            // are matched through the same PropertyId. State, appraiser and reviewer are
            // referenced by ids that are not scoped by property.
            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.Appraisal", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("AppraisalId")
                        .HasColumnType("int");

                    b.Property<int>("AppraiserUserId")
                        .HasColumnType("int");

                    // Stored as SQL date, so the time part of the DateTime is dropped on save and
                    // the value reads back at midnight.
                    b.Property<DateTime>("DueDate")
                        .HasColumnType("date");

                    b.Property<string>("EmployeeNumber")
                        .IsRequired()
                        .HasMaxLength(6)
                        .HasColumnType("nvarchar(6)");

                    b.Property<int>("FormId")
                        .HasColumnType("int");

                    // decimal(19,1) keeps one digit after the decimal point and up to eighteen
                    // before it. NULL is allowed, so an appraisal can exist without an overall
                    // score.
                    b.Property<decimal?>("OverallScore")
                        .HasColumnType("decimal(19,1)");

                    b.Property<int>("RequestId")
                        .HasColumnType("int");

                    // Nullable, unlike AppraiserUserId, so an appraisal may have no reviewer. The
                    // reference to Users declared later is optional for the same reason.
                    b.Property<int?>("ReviewerUserId")
                        .HasColumnType("int");

                    b.Property<int>("StateId")
                        .HasColumnType("int");

                    b.Property<int>("Weight")
                        .HasColumnType("int");

                    b.HasKey("PropertyId", "AppraisalId");

                    // Each foreign key of this entity gets a supporting index. Single-column
                    // indexes serve references that do not carry PropertyId (users, state). The
                    // property-scoped ones list PropertyId first to match the composite principal
                    // keys.
                    b.HasIndex("AppraiserUserId")
                        .HasDatabaseName("IX_AppraiserUser");

                    b.HasIndex("ReviewerUserId")
                        .HasDatabaseName("IX_ReviewerUser");

                    b.HasIndex("StateId")
                        .HasDatabaseName("IX_AppraisalState");

                    b.HasIndex("PropertyId", "EmployeeNumber")
                        .HasDatabaseName("IX_Employee");

                    b.HasIndex("PropertyId", "FormId")
                        .HasDatabaseName("IX_Form");

                    b.HasIndex("PropertyId", "RequestId")
                        .HasDatabaseName("IX_AppraisalRequest");

                    b.ToTable("Appraisals", (string)null);
                });

            // One answer per indicator within an appraisal section. The six-part key runs from the
            // section (PropertyId, AppraisalId, SectionNumber) down to the indicator
            // (CompetencyId, ProficiencyLevelId, IndicatorId). An indicator can be answered once
            // per section, and again in another section of the same appraisal.
            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalIndicatorAnswer", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("AppraisalId")
                        .HasColumnType("int");

                    b.Property<int>("SectionNumber")
                        .HasColumnType("int");

                    b.Property<int>("CompetencyId")
                        .HasColumnType("int");

                    b.Property<int>("ProficiencyLevelId")
                        .HasColumnType("int");

                    b.Property<int>("IndicatorId")
                        .HasColumnType("int");

                    b.Property<int>("IndicatorNumber")
                        .HasColumnType("int");

                    // Database default 0 for IsNA on this entity. The IsNA flag of
                    // AppraisalQuestionAnswer further down has no such default.
                    b.Property<bool>("IsNA")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(false);

                    b.Property<string>("Notes")
                        .HasColumnType("nvarchar(max)");

                    // Score and ScoreScaleId are both nullable and, together with PropertyId,
                    // point at a RatingScaleScores row. A given score must be one defined for that
                    // scale in the same property. When either column is NULL the reference is not
                    // checked, which is how an unscored answer is stored.
                    b.Property<int?>("Score")
                        .HasColumnType("int");

                    b.Property<int?>("ScoreScaleId")
                        .HasColumnType("int");

                    // Four decimal places, two more than the decimal(19,2) weights on
                    // CompetencyIndicator and CompetencyRuleOutcome. A weight copied from either
                    // of those fits here without loss.
                    b.Property<decimal>("Weight")
                        .HasColumnType("decimal(19,4)");

                    b.HasKey("PropertyId", "AppraisalId", "SectionNumber", "CompetencyId", "ProficiencyLevelId", "IndicatorId");

                    // Column order matches the RatingScaleScores key (PropertyId, RatingScaleId,
                    // Score), so the constraint check is a single seek.
                    b.HasIndex("PropertyId", "ScoreScaleId", "Score")
                        .HasDatabaseName("IX_RatingScaleScore");

                    // Matches the CompetencyIndicators key order, so answers for a given indicator
                    // can be found from the indicator side.
                    b.HasIndex("PropertyId", "CompetencyId", "ProficiencyLevelId", "IndicatorId")
                        .HasDatabaseName("IX_CompetencyIndicator");

                    b.ToTable("AppraisalIndicatorAnswers", (string)null);
                });

            // A lookup table keyed by a plain ID that is not scoped by property. The CLR
            // properties ID, Name and NameAlternate map to MethodId, MethodName and
            // MethodNameAlternate, so SQL uses the column names while code uses the property
            // names. HasColumnOrder only affects column placement when the table is created; it
            // does not reorder an existing table. The other ID-keyed lookups in this model follow
            // the same pattern.
            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalMethod", b =>
                {
                    b.Property<int>("ID")
                        .HasColumnType("int")
                        .HasColumnName("MethodId")
                        .HasColumnOrder(0);

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)")
                        .HasColumnName("MethodName")
                        .HasColumnOrder(1);

                    b.Property<string>("NameAlternate")
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)")
                        .HasColumnName("MethodNameAlternate")
                        .HasColumnOrder(2);

                    b.HasKey("ID");

                    b.ToTable("AppraisalMethods", (string)null);
                });

            // The key (PropertyId, AppraisalId, SectionNumber, QuestionId) allows one answer per
            // question in each appraisal section.
            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalQuestionAnswer", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("AppraisalId")
                        .HasColumnType("int");

                    b.Property<int>("SectionNumber")
                        .HasColumnType("int");

                    b.Property<int>("QuestionId")
                        .HasColumnType("int");

                    b.Property<string>("EssayAnswer")
                        .HasColumnType("nvarchar(max)");

                    // No database default and no value generation on this IsNA. EF includes the
                    // property's value in every insert, which is false unless the caller sets it.
                    b.Property<bool>("IsNA")
                        .HasColumnType("bit");

                    b.Property<int>("QuestionNumber")
                        .HasColumnType("int");

                    b.HasKey("PropertyId", "AppraisalId", "SectionNumber", "QuestionId");

                    // Supports the reference to Questions, which is keyed (PropertyId,
                    // QuestionId).
                    b.HasIndex("PropertyId", "QuestionId")
                        .HasDatabaseName("IX_Question");

                    b.ToTable("AppraisalQuestionAnswers", (string)null);
                });

            // A request groups appraisals. Appraisal rows reference (PropertyId, RequestId), and
            // the Appraisals collection is registered in the navigation pass at the end.
            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalRequest", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("RequestId")
                        .HasColumnType("int");

                    b.Property<string>("RequestReason")
                        .IsRequired()
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    b.Property<int>("RequestedByUserId")
                        .HasColumnType("int");

                    // Uses datetime rather than datetime2. The time is kept at datetime's
                    // precision of about three milliseconds, and values below that type's lower
                    // bound, such as DateTime.MinValue, cannot be stored.
                    b.Property<DateTime>("RequestedOn")
                        .HasColumnType("datetime");

                    b.HasKey("PropertyId", "RequestId");

                    b.HasIndex("RequestedByUserId")
                        .HasDatabaseName("IX_RequestedByUser");

                    b.ToTable("AppraisalRequests", (string)null);
                });

            // Sections are numbered within an appraisal and are the parent of both answer tables,
            // which reference (PropertyId, AppraisalId, SectionNumber). AppraisalMethodId points
            // at the global AppraisalMethods lookup.
            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalSection", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("AppraisalId")
                        .HasColumnType("int");

                    b.Property<int>("SectionNumber")
                        .HasColumnType("int");

                    b.Property<int>("AppraisalMethodId")
                        .HasColumnType("int");

                    // Nullable datetime, so a section can exist without a modification time. It
                    // has the same precision limits as RequestedOn.
                    b.Property<DateTime?>("LastModifiedOn")
                        .HasColumnType("datetime");

                    b.Property<string>("SectionTitle")
                        .IsRequired()
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    b.Property<string>("SectionTitleAlternate")
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    b.HasKey("PropertyId", "AppraisalId", "SectionNumber");

                    b.HasIndex("AppraisalMethodId")
                        .HasDatabaseName("IX_AppraisalMethod");

                    b.ToTable("AppraisalSections", (string)null);
                });

            // A global lookup of appraisal states, keyed by StateId without PropertyId.
            // IsFinalState is a plain bit with no database default.
            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalState", b =>
                {
                    b.Property<int>("StateId")
                        .HasColumnType("int");

                    b.Property<bool>("IsFinalState")
                        .HasColumnType("bit");

                    b.Property<string>("StateName")
                        .IsRequired()
                        .HasMaxLength(30)
                        .HasColumnType("nvarchar(30)");

                    b.Property<string>("StateNameAlternate")
                        .HasMaxLength(30)
                        .HasColumnType("nvarchar(30)");

                    b.HasKey("StateId");

                    b.ToTable("AppraisalStates", (string)null);
                });

            // A lookup referenced by Forms.AppraisalTypeId. It has the same ID-to-column renaming
            // and column ordering as AppraisalMethod.
            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalType", b =>
                {
                    b.Property<int>("ID")
                        .HasColumnType("int")
                        .HasColumnName("TypeId")
                        .HasColumnOrder(0);

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(30)
                        .HasColumnType("nvarchar(30)")
                        .HasColumnName("TypeName")
                        .HasColumnOrder(1);

                    b.Property<string>("NameAlternate")
                        .HasMaxLength(30)
                        .HasColumnType("nvarchar(30)")
                        .HasColumnName("TypeNameAlternate")
                        .HasColumnOrder(2);

                    b.HasKey("ID");

                    b.ToTable("AppraisalTypes", (string)null);
                });

            // Referenced by PropertyPreferences.WeighingMethodId, which defaults to 1 in the
            // database. A row with ID 1 must exist here before preferences rows that rely on that
            // default can be inserted.
            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.WeighingMethod", b =>
                {
                    b.Property<int>("ID")
                        .HasColumnType("int")
                        .HasColumnName("WeighingMethodId")
                        .HasColumnOrder(0);

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)")
                        .HasColumnName("WeighingMethodName")
                        .HasColumnOrder(1);

                    b.Property<string>("NameAlternate")
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)")
                        .HasColumnName("WeighingMethodNameAlternate")
                        .HasColumnOrder(2);

                    b.HasKey("ID");

                    b.ToTable("WeighingMethods", (string)null);
                });

            // Clusters belong to a company. Properties, roles and users all reference ClusterId.
            // LogoKey is optional and may hold up to 512 characters.
            modelBuilder.Entity("Sky.WelleRio.Domain.Clusters.Cluster", b =>
                {
                    b.Property<int>("ClusterId")
                        .HasColumnType("int");

                    b.Property<string>("ClusterCode")
                        .IsRequired()
                        .HasMaxLength(5)
                        .HasColumnType("nvarchar(5)");

                    b.Property<string>("ClusterName")
                        .IsRequired()
                        .HasMaxLength(80)
                        .HasColumnType("nvarchar(80)");

                    b.Property<string>("ClusterNameAlternate")
                        .HasMaxLength(80)
                        .HasColumnType("nvarchar(80)");

                    b.Property<int>("CompanyId")
                        .HasColumnType("int");

                    b.Property<string>("LogoKey")
                        .HasMaxLength(512)
                        .HasColumnType("nvarchar(512)");

                    b.HasKey("ClusterId");

                    b.HasIndex("CompanyId")
                        .HasDatabaseName("IX_Company");

                    b.ToTable("Clusters", (string)null);
                });

            // Shares its primary key with Cluster. The one-to-one relationship declared later
            // makes ClusterId both key and foreign key, so each cluster has at most one
            // preferences row.
            modelBuilder.Entity("Sky.WelleRio.Domain.Clusters.ClusterPreferences", b =>
                {
                    b.Property<int>("ClusterId")
                        .HasColumnType("int");

                    b.Property<string>("AlternateLanguageCode")
                        .HasMaxLength(3)
                        .HasColumnType("nvarchar(3)");

                    // Required, with a database default used when an insert does not supply a
                    // value. The column is also a foreign key to SystemLanguages, so the default
                    // only succeeds while a SystemLanguages row with that exact LanguageCode
                    // exists. Otherwise the insert fails on the constraint.
                    b.Property<string>("DefaultLanguageCode")
                        .IsRequired()
                        .ValueGeneratedOnAdd()
                        .HasMaxLength(3)
                        .HasColumnType("nvarchar(3)")
                        .HasDefaultValue("ENG");

                    // Database default 0, so rows inserted without this flag do not use alternate
                    // names.
                    b.Property<bool>("UseAlternateNames")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(false);

                    b.HasKey("ClusterId");

                    // Each language column gets its own index to back its own foreign key to
                    // SystemLanguages.
                    b.HasIndex("AlternateLanguageCode")
                        .HasDatabaseName("IX_AlternateLanguage");

                    b.HasIndex("DefaultLanguageCode")
                        .HasDatabaseName("IX_DefaultLanguage");

                    b.ToTable("ClusterPreferences", (string)null);
                });

            // Keyed by a code string of up to three characters, the same length as the two
            // ClusterPreferences columns that reference it. The key is a string, not an int, so no
            // identity setting applies to it.
            modelBuilder.Entity("Sky.WelleRio.Domain.Clusters.SystemLanguage", b =>
                {
                    b.Property<string>("LanguageCode")
                        .HasMaxLength(3)
                        .HasColumnType("nvarchar(3)");

                    b.Property<bool>("IsRightToLeft")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(false);

                    b.Property<string>("LanguageName")
                        .IsRequired()
                        .HasMaxLength(30)
                        .HasColumnType("nvarchar(30)");

                    b.Property<string>("LanguageNameAlternate")
                        .HasMaxLength(30)
                        .HasColumnType("nvarchar(30)");

                    // UICultureCode is required and limited to two characters, which is shorter
                    // than LanguageCode.
                    b.Property<string>("UICultureCode")
                        .IsRequired()
                        .HasMaxLength(2)
                        .HasColumnType("nvarchar(2)");

                    b.HasKey("LanguageCode");

                    b.ToTable("SystemLanguages", (string)null);
                });

            // Clusters reference CompanyId, and this table has no foreign keys of its own.
            modelBuilder.Entity("Sky.WelleRio.Domain.Companies.Company", b =>
                {
                    b.Property<int>("CompanyId")
                        .HasColumnType("int");

                    b.Property<string>("CompanyCode")
                        .IsRequired()
                        .HasMaxLength(3)
                        .HasColumnType("nvarchar(3)");

                    b.Property<string>("CompanyName")
                        .IsRequired()
                        .HasMaxLength(80)
                        .HasColumnType("nvarchar(80)");

                    b.Property<string>("CompanyNameAlternate")
                        .HasMaxLength(80)
                        .HasColumnType("nvarchar(80)");

                    b.HasKey("CompanyId");

                    b.ToTable("Companies", (string)null);
                });

            // Competencies are keyed per property. CategoryId is optional; paired with PropertyId
            // it must name a category of the same property, and a NULL category leaves that
            // reference unchecked.
            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.Competency", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("CompetencyId")
                        .HasColumnType("int");

                    b.Property<int?>("CategoryId")
                        .HasColumnType("int");

                    b.Property<string>("CompetencyName")
                        .IsRequired()
                        .HasMaxLength(80)
                        .HasColumnType("nvarchar(80)");

                    b.Property<string>("CompetencyNameAlternate")
                        .HasMaxLength(80)
                        .HasColumnType("nvarchar(80)");

                    b.Property<string>("Description")
                        .HasMaxLength(250)
                        .HasColumnType("nvarchar(250)");

                    b.Property<bool>("IsActive")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(true);

                    b.HasKey("PropertyId", "CompetencyId");

                    b.HasIndex("PropertyId", "CategoryId")
                        .HasDatabaseName("IX_CompetencyCategory");

                    b.ToTable("Competencies", (string)null);
                });

            // Categories are keyed per property. CategoryOrder is a plain int with no default,
            // index or uniqueness, so the schema allows two categories to share a value.
            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.CompetencyCategory", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("CategoryId")
                        .HasColumnType("int");

                    b.Property<string>("CategoryName")
                        .IsRequired()
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    b.Property<string>("CategoryNameAlternate")
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    b.Property<int>("CategoryOrder")
                        .HasColumnType("int");

                    b.HasKey("PropertyId", "CategoryId");

                    b.ToTable("CompetencyCategories", (string)null);
                });

            // The four-part key nests under CompetencyProficiencyLevel's key (PropertyId,
            // CompetencyId, ProficiencyLevelId). HasColumnOrder places the key columns first when
            // the table is created.
            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.CompetencyIndicator", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int")
                        .HasColumnOrder(0);

                    b.Property<int>("CompetencyId")
                        .HasColumnType("int")
                        .HasColumnOrder(1);

                    b.Property<int>("ProficiencyLevelId")
                        .HasColumnType("int")
                        .HasColumnOrder(2);

                    b.Property<int>("IndicatorId")
                        .HasColumnType("int")
                        .HasColumnOrder(3);

                    // Database default 0, so an indicator does not accept an N/A answer unless the
                    // flag is set.
                    b.Property<bool>("AcceptNAAnswer")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(false);

                    b.Property<string>("IndicatorName")
                        .IsRequired()
                        .HasMaxLength(250)
                        .HasColumnType("nvarchar(250)");

                    b.Property<string>("IndicatorNameAlternate")
                        .HasMaxLength(250)
                        .HasColumnType("nvarchar(250)");

                    b.Property<int>("IndicatorNumber")
                        .HasColumnType("int");

                    // Two decimal places; a weight with more digits is held to two in this column.
                    b.Property<decimal>("Weight")
                        .HasColumnType("decimal(19,2)");

                    b.HasKey("PropertyId", "CompetencyId", "ProficiencyLevelId", "IndicatorId");

                    b.ToTable("CompetencyIndicators", (string)null);
                });

            // Links a competency to a proficiency level of the same property and is the parent of
            // that combination's indicators. HasEqualWeightIndicators and IsActive both default to
            // 1 in the database.
            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.CompetencyProficiencyLevel", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("CompetencyId")
                        .HasColumnType("int");

                    b.Property<int>("ProficiencyLevelId")
                        .HasColumnType("int");

                    b.Property<bool>("HasEqualWeightIndicators")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(true);

                    b.Property<bool>("IsActive")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(true);

                    // PassingScore and PassingScoreScaleId work like the score pair on
                    // AppraisalIndicatorAnswer. Together with PropertyId they must name an
                    // existing RatingScaleScores row, unless at least one of them is NULL.
                    b.Property<int?>("PassingScore")
                        .HasColumnType("int");

                    b.Property<int?>("PassingScoreScaleId")
                        .HasColumnType("int");

                    b.HasKey("PropertyId", "CompetencyId", "ProficiencyLevelId");

                    b.HasIndex("PropertyId", "ProficiencyLevelId")
                        .HasDatabaseName("IX_ProficiencyLevel");

                    b.HasIndex("PropertyId", "PassingScoreScaleId", "PassingScore")
                        .HasDatabaseName("IX_PassingScore");

                    b.ToTable("CompetencyProficiencyLevels", (string)null);
                });

            // A rule is scoped to a property and narrowed by optional selectors: admin unit,
            // grade, grade collection, position, position collection and position state. Every
            // selector is nullable. Each property-scoped selector is a composite reference that
            // reuses PropertyId, so it can only point at rows of the rule's own property.
            modelBuilder.Entity("Sky.WelleRio.Domain.CompetencyRules.CompetencyRule", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("RuleId")
                        .HasColumnType("int");

                    b.Property<int?>("AdminUnitId")
                        .HasColumnType("int");

                    b.Property<int?>("GradeCollectionId")
                        .HasColumnType("int");

                    b.Property<int?>("GradeId")
                        .HasColumnType("int");

                    b.Property<bool>("HasEqualWeightCompetencies")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(true);

                    b.Property<int?>("PositionCollectionId")
                        .HasColumnType("int");

                    b.Property<int?>("PositionId")
                        .HasColumnType("int");

                    b.Property<int?>("PositionStateId")
                        .HasColumnType("int");

                    // RuleNumber is separate from the RuleId key and carries no index or
                    // uniqueness of its own.
                    b.Property<int>("RuleNumber")
                        .HasColumnType("int");

                    b.HasKey("PropertyId", "RuleId");

                    // PositionStates is a global lookup, so this index is on the single column
                    // without PropertyId.
                    b.HasIndex("PositionStateId")
                        .HasDatabaseName("IX_PositionState");

                    b.HasIndex("PropertyId", "AdminUnitId")
                        .HasDatabaseName("IX_AdminUnit");

                    b.HasIndex("PropertyId", "GradeCollectionId")
                        .HasDatabaseName("IX_GradeCollection");

                    b.HasIndex("PropertyId", "GradeId")
                        .HasDatabaseName("IX_Grade");

                    b.HasIndex("PropertyId", "PositionCollectionId")
                        .HasDatabaseName("IX_PositionCollection");

                    b.HasIndex("PropertyId", "PositionId")
                        .HasDatabaseName("IX_Position");

                    b.ToTable("CompetencyRules", (string)null);
                });

            // Outcomes belong to a rule and are keyed (PropertyId, RuleId, RuleOutcomeId). Each
            // names a competency at a proficiency level, and that pair must exist in
            // CompetencyProficiencyLevels for the same property.
            modelBuilder.Entity("Sky.WelleRio.Domain.CompetencyRules.CompetencyRuleOutcome", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("RuleId")
                        .HasColumnType("int");

                    b.Property<int>("RuleOutcomeId")
                        .HasColumnType("int");

                    b.Property<int>("CompetencyId")
                        .HasColumnType("int");

                    // MustPass and MustPassPreviousLevel both default to 0 in the database.
                    b.Property<bool>("MustPass")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(false);

                    b.Property<bool>("MustPassPreviousLevel")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(false);

                    b.Property<int>("ProficiencyLevelId")
                        .HasColumnType("int");

                    b.Property<decimal>("Weight")
                        .HasColumnType("decimal(19,2)");

                    b.HasKey("PropertyId", "RuleId", "RuleOutcomeId");

                    b.HasIndex("PropertyId", "CompetencyId", "ProficiencyLevelId")
                        .HasDatabaseName("IX_ProficiencyLevels");

                    b.ToTable("CompetencyRuleOutcomes", (string)null);
                });

            // Employees are keyed by (PropertyId, EmployeeNumber), where the number is a string of
            // up to six characters. Tables that reference an employee, such as Appraisals and the
            // admin unit head columns, carry the same string column.
            modelBuilder.Entity("Sky.WelleRio.Domain.Employees.Employee", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<string>("EmployeeNumber")
                        .HasMaxLength(6)
                        .HasColumnType("nvarchar(6)");

                    b.Property<int>("AdminUnitId")
                        .HasColumnType("int");

                    b.Property<string>("BusinessEmail")
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    // EmployeeName1 and EmployeeName4 are required. Names 2 and 3, and every
                    // alternate name, may be NULL.
                    b.Property<string>("EmployeeName1")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)");

                    b.Property<string>("EmployeeName1Alternate")
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)");

                    b.Property<string>("EmployeeName2")
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)");

                    b.Property<string>("EmployeeName2Alternate")
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)");

                    b.Property<string>("EmployeeName3")
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)");

                    b.Property<string>("EmployeeName3Alternate")
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)");

                    b.Property<string>("EmployeeName4")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)");

                    b.Property<string>("EmployeeName4Alternate")
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)");

                    b.Property<int>("EmployeeStateId")
                        .HasColumnType("int");

                    b.Property<int>("GradeId")
                        .HasColumnType("int");

                    // Stored as SQL date, so any time part is dropped.
                    b.Property<DateTime>("JoiningDate")
                        .HasColumnType("date");

                    b.Property<string>("MobileNumber")
                        .HasMaxLength(15)
                        .HasColumnType("nvarchar(15)");

                    b.Property<string>("PhotoKey")
                        .HasMaxLength(512)
                        .HasColumnType("nvarchar(512)");

                    b.Property<int>("PositionId")
                        .HasColumnType("int");

                    b.Property<int>("PositionStateId")
                        .HasColumnType("int");

                    b.Property<string>("SignatureKey")
                        .HasMaxLength(512)
                        .HasColumnType("nvarchar(512)");

                    // Required, so every employee points at a user. The IX_User index on this
                    // column is not unique, so the model itself does not stop two employees from
                    // pointing at the same user.
                    b.Property<int>("UserId")
                        .HasColumnType("int");

                    b.HasKey("PropertyId", "EmployeeNumber");

                    b.HasIndex("EmployeeStateId")
                        .HasDatabaseName("IX_EmployeeState");

                    b.HasIndex("PositionStateId")
                        .HasDatabaseName("IX_PositionState");

                    b.HasIndex("UserId")
                        .HasDatabaseName("IX_User");

                    // These two indexes follow the column order of the AdminUnitPositions and
                    // PositionGrades keys that the employee references.
                    b.HasIndex("PropertyId", "AdminUnitId", "PositionId")
                        .HasDatabaseName("IX_AdminUnitPosition");

                    b.HasIndex("PropertyId", "PositionId", "GradeId")
                        .HasDatabaseName("IX_PositionGrade");

                    b.ToTable("Employees", (string)null);
                });

            // A global lookup of employee states, renamed to EmployeeStateId, EmployeeStateName
            // and EmployeeStateNameAlternate in SQL.
            modelBuilder.Entity("Sky.WelleRio.Domain.Employees.EmployeeState", b =>
                {
                    b.Property<int>("ID")
                        .HasColumnType("int")
                        .HasColumnName("EmployeeStateId")
                        .HasColumnOrder(0);

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(15)
                        .HasColumnType("nvarchar(15)")
                        .HasColumnName("EmployeeStateName")
                        .HasColumnOrder(1);

                    b.Property<string>("NameAlternate")
                        .HasMaxLength(15)
                        .HasColumnType("nvarchar(15)")
                        .HasColumnName("EmployeeStateNameAlternate")
                        .HasColumnOrder(2);

                    b.HasKey("ID");

                    b.ToTable("EmployeeStates", (string)null);
                });

            // Forms are keyed per property and reference one global appraisal type.
            modelBuilder.Entity("Sky.WelleRio.Domain.Forms.Form", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("FormId")
                        .HasColumnType("int");

                    b.Property<int>("AppraisalTypeId")
                        .HasColumnType("int");

                    b.Property<string>("FormName")
                        .IsRequired()
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    b.Property<string>("FormNameAlternate")
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    b.HasKey("PropertyId", "FormId");

                    b.HasIndex("AppraisalTypeId")
                        .HasDatabaseName("IX_AppraisalType");

                    b.ToTable("Forms", (string)null);
                });

            // Form sections are keyed by SectionId within a form, with SectionNumber as a separate
            // non-key column. AppraisalSection, by contrast, uses SectionNumber in its key.
            modelBuilder.Entity("Sky.WelleRio.Domain.Forms.FormSection", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("FormId")
                        .HasColumnType("int");

                    b.Property<int>("SectionId")
                        .HasColumnType("int");

                    b.Property<int>("AppraisalMethodId")
                        .HasColumnType("int");

                    b.Property<int>("SectionNumber")
                        .HasColumnType("int");

                    b.Property<string>("SectionTitle")
                        .IsRequired()
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    b.Property<string>("SectionTitleAlternate")
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    b.HasKey("PropertyId", "FormId", "SectionId");

                    b.HasIndex("AppraisalMethodId")
                        .HasDatabaseName("IX_AppraisalMethod");

                    b.ToTable("FormSections", (string)null);
                });

            // Places a question in a form section. The key allows each question once per section,
            // and QuestionNumber is a plain int with no uniqueness.
            modelBuilder.Entity("Sky.WelleRio.Domain.Forms.FormSectionQuestion", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("FormId")
                        .HasColumnType("int");

                    b.Property<int>("SectionId")
                        .HasColumnType("int");

                    b.Property<int>("QuestionId")
                        .HasColumnType("int");

                    b.Property<int>("QuestionNumber")
                        .HasColumnType("int");

                    b.HasKey("PropertyId", "FormId", "SectionId", "QuestionId");

                    b.HasIndex("PropertyId", "QuestionId")
                        .HasDatabaseName("IX_Question");

                    b.ToTable("FormSectionQuestions", (string)null);
                });

            // Grades are keyed per property. IsActive defaults to 1 in the database.
            modelBuilder.Entity("Sky.WelleRio.Domain.Grades.Grade", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("GradeId")
                        .HasColumnType("int");

                    b.Property<string>("GradeName")
                        .IsRequired()
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    b.Property<string>("GradeNameAlternate")
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    b.Property<bool>("IsActive")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(true);

                    b.HasKey("PropertyId", "GradeId");

                    b.ToTable("Grades", (string)null);
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Grades.GradeCollection", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("CollectionId")
                        .HasColumnType("int");

                    b.Property<string>("CollectionName")
                        .IsRequired()
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    b.Property<string>("CollectionNameAlternate")
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    b.HasKey("PropertyId", "CollectionId");

                    b.ToTable("GradeCollections", (string)null);
                });

            // A join between a grade collection and grades of the same property. The (PropertyId,
            // GradeId) index serves lookups from the grade side, which the key, led by
            // CollectionId after PropertyId, cannot.
            modelBuilder.Entity("Sky.WelleRio.Domain.Grades.GradeCollectionItem", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("CollectionId")
                        .HasColumnType("int");

                    b.Property<int>("GradeId")
                        .HasColumnType("int");

                    b.HasKey("PropertyId", "CollectionId", "GradeId");

                    b.HasIndex("PropertyId", "GradeId")
                        .HasDatabaseName("IX_Grade");

                    b.ToTable("GradeCollectionItems", (string)null);
                });

            // Interfaces are keyed by InterfaceId alone. ClusterId is a plain required column
            // here: no relationship is declared on it, so it has no foreign key or index in this
            // model.
            modelBuilder.Entity("Sky.WelleRio.Domain.Interfaces.Interface", b =>
                {
                    b.Property<int>("InterfaceId")
                        .HasColumnType("int");

                    b.Property<string>("AccessToken")
                        .HasMaxLength(200)
                        .HasColumnType("nvarchar(200)");

                    b.Property<int>("ClusterId")
                        .HasColumnType("int");

                    // nvarchar(max), so the stored configuration has no length limit in the
                    // schema.
                    b.Property<string>("InterfaceConfiguration")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("InterfaceName")
                        .IsRequired()
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    b.Property<string>("InterfaceNameAlternate")
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    b.Property<int>("InterfaceTypeId")
                        .HasColumnType("int");

                    b.Property<bool>("IsActive")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(true);

                    b.HasKey("InterfaceId");

                    // No database name is given, so EF's default naming is used for this index,
                    // unlike the explicitly named IX_ indexes elsewhere.
                    b.HasIndex("InterfaceTypeId");

                    b.ToTable("Interfaces", (string)null);
                });

            // Maps an admin unit to a code for an interface. The key starts with (InterfaceId,
            // PropertyId), the InterfaceProperty key, so a mapping can only exist for a property
            // linked to that interface. ToTable here passes no schema argument, and the schema is
            // left unset as in the other tables.
            modelBuilder.Entity("Sky.WelleRio.Domain.Interfaces.InterfaceAdminUnitMappings", b =>
                {
                    b.Property<int>("InterfaceId")
                        .HasColumnType("int");

                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("AdminUnitId")
                        .HasColumnType("int");

                    b.Property<string>("MappingCode")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)");

                    b.HasKey("InterfaceId", "PropertyId", "AdminUnitId");

                    // Backs the reference to AdminUnits, whose key is (PropertyId, AdminUnitId).
                    // It uses EF's default index name.
                    b.HasIndex("PropertyId", "AdminUnitId");

                    b.ToTable("InterfaceAdminUnitMappings");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Interfaces.InterfaceGradeMappings", b =>
                {
                    b.Property<int>("InterfaceId")
                        .HasColumnType("int");

                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("GradeId")
                        .HasColumnType("int");

                    // MappingCode is required here and limited to 50 characters, unlike 20 for
                    // admin units and 80 for positions.
                    b.Property<string>("MappingCode")
                        .IsRequired()
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    b.HasKey("InterfaceId", "PropertyId", "GradeId");

                    b.HasIndex("PropertyId", "GradeId");

                    b.ToTable("InterfaceGradeMappings");
                });

            // PositionStateId is part of the key, so the same position can carry a different
            // mapping code for each position state.
            modelBuilder.Entity("Sky.WelleRio.Domain.Interfaces.InterfacePositionMappings", b =>
                {
                    b.Property<int>("InterfaceId")
                        .HasColumnType("int");

                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("PositionId")
                        .HasColumnType("int");

                    b.Property<int>("PositionStateId")
                        .HasColumnType("int");

                    b.Property<string>("MappingCode")
                        .IsRequired()
                        .HasMaxLength(80)
                        .HasColumnType("nvarchar(80)");

                    b.HasKey("InterfaceId", "PropertyId", "PositionId", "PositionStateId");

                    b.HasIndex("PositionStateId");

                    b.HasIndex("PropertyId", "PositionId");

                    b.ToTable("InterfacePositionMappings");
                });

            // Links an interface to a property. Its (InterfaceId, PropertyId) key is what the
            // three mapping tables reference. MappingCode is optional here, unlike on the mapping
            // tables.
            modelBuilder.Entity("Sky.WelleRio.Domain.Interfaces.InterfaceProperty", b =>
                {
                    b.Property<int>("InterfaceId")
                        .HasColumnType("int");

                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<bool>("IsActive")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(true);

                    b.Property<string>("MappingCode")
                        .HasMaxLength(80)
                        .HasColumnType("nvarchar(80)");

                    b.HasKey("InterfaceId", "PropertyId");

                    b.HasIndex("PropertyId");

                    b.ToTable("InterfaceProperties");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Interfaces.InterfaceType", b =>
                {
                    b.Property<int>("ID")
                        .HasColumnType("int")
                        .HasColumnName("InterfaceTypeId")
                        .HasColumnOrder(0);

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)")
                        .HasColumnName("InterfaceTypeName")
                        .HasColumnOrder(1);

                    b.Property<string>("NameAlternate")
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)")
                        .HasColumnName("InterfaceTypeNameAlternate")
                        .HasColumnOrder(2);

                    b.HasKey("ID");

                    b.ToTable("InterfaceTypes", (string)null);
                });

            // Positions are keyed per property. IsActive defaults to 1 in the database.
            modelBuilder.Entity("Sky.WelleRio.Domain.Positions.Position", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("PositionId")
                        .HasColumnType("int");

                    b.Property<bool>("IsActive")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(true);

                    b.Property<string>("PositionName")
                        .IsRequired()
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    b.Property<string>("PositionNameAlternate")
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    b.HasKey("PropertyId", "PositionId");

                    b.ToTable("Positions", (string)null);
                });

            // A named set of positions of one property. Its items live in PositionCollectionItems.
            modelBuilder.Entity("Sky.WelleRio.Domain.Positions.PositionCollection", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("CollectionId")
                        .HasColumnType("int");

                    b.Property<string>("CollectionName")
                        .IsRequired()
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    b.Property<string>("CollectionNameAlternate")
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    b.HasKey("PropertyId", "CollectionId");

                    b.ToTable("PositionCollections", (string)null);
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Positions.PositionCollectionItem", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("CollectionId")
                        .HasColumnType("int");

                    b.Property<int>("PositionId")
                        .HasColumnType("int");

                    b.HasKey("PropertyId", "CollectionId", "PositionId");

                    b.HasIndex("PropertyId", "PositionId")
                        .HasDatabaseName("IX_Position");

                    b.ToTable("PositionCollectionItems", (string)null);
                });

            // Lists the allowed grades per position. Employees reference (PropertyId, PositionId,
            // GradeId) here, so an employee's grade must be listed for that position.
            modelBuilder.Entity("Sky.WelleRio.Domain.Positions.PositionGrade", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("PositionId")
                        .HasColumnType("int");

                    b.Property<int>("GradeId")
                        .HasColumnType("int");

                    b.Property<bool>("IsActive")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(true);

                    b.HasKey("PropertyId", "PositionId", "GradeId");

                    b.HasIndex("PropertyId", "GradeId")
                        .HasDatabaseName("IX_Grade");

                    b.ToTable("PositionGrades", (string)null);
                });

            // A global lookup referenced by employees, competency rules and interface position
            // mappings.
            modelBuilder.Entity("Sky.WelleRio.Domain.Positions.PositionState", b =>
                {
                    b.Property<int>("ID")
                        .HasColumnType("int")
                        .HasColumnName("PositionStateId")
                        .HasColumnOrder(0);

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)")
                        .HasColumnName("PositionStateName")
                        .HasColumnOrder(1);

                    b.Property<string>("NameAlternate")
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)")
                        .HasColumnName("PositionStateNameAlternate")
                        .HasColumnOrder(2);

                    b.HasKey("ID");

                    b.ToTable("PositionStates", (string)null);
                });

            // Levels are keyed per property by LevelId. LevelNumber is a separate int with no
            // index or uniqueness, so two levels of one property may share a number as far as the
            // schema is concerned. A Color owned type is added to this table in the second pass.
            modelBuilder.Entity("Sky.WelleRio.Domain.ProficiencyLevels.ProficiencyLevel", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("LevelId")
                        .HasColumnType("int");

                    b.Property<string>("LevelName")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)");

                    b.Property<string>("LevelNameAlternate")
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)");

                    b.Property<int>("LevelNumber")
                        .HasColumnType("int");

                    b.HasKey("PropertyId", "LevelId");

                    b.ToTable("ProficiencyLevels", (string)null);
                });

            // Properties belong to a cluster. PropertyId is the leading key column of most
            // property-scoped tables in this model. PropertyCode (3 characters) and PropertySymbol
            // (5) are required.
            modelBuilder.Entity("Sky.WelleRio.Domain.Properties.Property", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("ClusterId")
                        .HasColumnType("int");

                    b.Property<string>("LogoKey")
                        .HasMaxLength(512)
                        .HasColumnType("nvarchar(512)");

                    b.Property<string>("PropertyCode")
                        .IsRequired()
                        .HasMaxLength(3)
                        .HasColumnType("nvarchar(3)");

                    b.Property<string>("PropertyName")
                        .IsRequired()
                        .HasMaxLength(80)
                        .HasColumnType("nvarchar(80)");

                    b.Property<string>("PropertyNameAlternate")
                        .HasMaxLength(80)
                        .HasColumnType("nvarchar(80)");

                    b.Property<string>("PropertySymbol")
                        .IsRequired()
                        .HasMaxLength(5)
                        .HasColumnType("nvarchar(5)");

                    b.HasKey("PropertyId");

                    b.HasIndex("ClusterId")
                        .HasDatabaseName("IX_Cluster");

                    b.ToTable("Properties", (string)null);
                });

            // One row per property, sharing the Property key through the one-to-one relationship
            // declared later. This entity carries the column added by Up.
            modelBuilder.Entity("Sky.WelleRio.Domain.Properties.PropertyPreferences", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    // Nullable, like the column Up adds, so rows created before it remain valid
                    // with NULL.
                    b.Property<int?>("ApprisalPostingRoleId")
                        .HasColumnType("int");

                    // Optional; together with PropertyId it names a rating scale of the same
                    // property.
                    b.Property<int?>("CompetencyRatingScaleId")
                        .HasColumnType("int");

                    // No database default, so EF sends the property's value on every insert, which
                    // is 0 if the caller leaves it unset.
                    b.Property<int>("DefaultPageSize")
                        .HasColumnType("int");

                    // Database default 1 on a required foreign key. OverallRatingModes must hold a
                    // row with ID 1 for inserts that rely on the default.
                    b.Property<int>("OverallRatingModeId")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int")
                        .HasDefaultValue(1);

                    b.Property<string>("TimeZoneID")
                        .HasMaxLength(100)
                        .HasColumnType("nvarchar(100)");

                    b.Property<bool>("UseCompetencyCategory")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(false);

                    b.Property<int>("WeighingMethodId")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int")
                        .HasDefaultValue(1);

                    b.HasKey("PropertyId");

                    b.HasIndex("OverallRatingModeId")
                        .HasDatabaseName("IX_OverallRatingMode");

                    b.HasIndex("WeighingMethodId")
                        .HasDatabaseName("IX_WeighingMethod");

                    // Mirrors the index created in Up, with the same name and column order.
                    b.HasIndex("ApprisalPostingRoleId", "PropertyId")
                        .HasDatabaseName("IX_RoleProperty");

                    b.HasIndex("PropertyId", "CompetencyRatingScaleId")
                        .HasDatabaseName("IX_CompetencyRatingScale");

                    b.ToTable("PropertyPreferences", (string)null);
                });

            // Questions are keyed per property and tied to a global appraisal method.
            // AnswerMaximumCharactersCount is nullable, so a question may set no length limit.
            modelBuilder.Entity("Sky.WelleRio.Domain.Questions.Question", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("QuestionId")
                        .HasColumnType("int");

                    b.Property<int?>("AnswerMaximumCharactersCount")
                        .HasColumnType("int");

                    b.Property<int>("AppraisalMethodId")
                        .HasColumnType("int");

                    b.Property<string>("QuestionText")
                        .IsRequired()
                        .HasMaxLength(150)
                        .HasColumnType("nvarchar(150)");

                    b.Property<string>("QuestionTextAlternate")
                        .HasMaxLength(150)
                        .HasColumnType("nvarchar(150)");

                    b.HasKey("PropertyId", "QuestionId");

                    b.HasIndex("AppraisalMethodId")
                        .HasDatabaseName("IX_AppraisalMethod");

                    b.ToTable("Questions", (string)null);
                });

            // A global lookup; RatingScales references it through the optional EmojiSetId.
            modelBuilder.Entity("Sky.WelleRio.Domain.RatingScales.EmojiSet", b =>
                {
                    b.Property<int>("ID")
                        .HasColumnType("int")
                        .HasColumnName("EmojiSetId")
                        .HasColumnOrder(0);

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)")
                        .HasColumnName("EmojiSetName")
                        .HasColumnOrder(1);

                    b.Property<string>("NameAlternate")
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)")
                        .HasColumnName("EmojiSetNameAlternate")
                        .HasColumnOrder(2);

                    b.HasKey("ID");

                    b.ToTable("EmojiSets", (string)null);
                });

            // Overall ratings are keyed per property. OverallRatingLimit is a required int, and a
            // Color owned type is added in the second pass.
            modelBuilder.Entity("Sky.WelleRio.Domain.RatingScales.OverallRating", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("OverallRatingId")
                        .HasColumnType("int");

                    b.Property<int>("OverallRatingLimit")
                        .HasColumnType("int");

                    b.Property<string>("OverallRatingName")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)");

                    b.Property<string>("OverallRatingNameAlternate")
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)");

                    b.HasKey("PropertyId", "OverallRatingId");

                    b.ToTable("OverallRatings", (string)null);
                });

            // Referenced by PropertyPreferences.OverallRatingModeId, whose database default is 1.
            modelBuilder.Entity("Sky.WelleRio.Domain.RatingScales.OverallRatingMode", b =>
                {
                    b.Property<int>("ID")
                        .HasColumnType("int")
                        .HasColumnName("OverallRatingModeId")
                        .HasColumnOrder(0);

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)")
                        .HasColumnName("OverallRatingModeName")
                        .HasColumnOrder(1);

                    b.Property<string>("NameAlternate")
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)")
                        .HasColumnName("OverallRatingModeNameAlternate")
                        .HasColumnOrder(2);

                    b.HasKey("ID");

                    b.ToTable("OverallRatingModes", (string)null);
                });

            // Rating scales are keyed per property. EmojiSetId and NumberOfScores are optional,
            // RatingScaleTypeId is required, and the NumericScale columns are added to this table
            // in the second pass.
            modelBuilder.Entity("Sky.WelleRio.Domain.RatingScales.RatingScale", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("RatingScaleId")
                        .HasColumnType("int");

                    b.Property<int?>("EmojiSetId")
                        .HasColumnType("int");

                    b.Property<int?>("NumberOfScores")
                        .HasColumnType("int");

                    b.Property<string>("RatingScaleName")
                        .IsRequired()
                        .HasMaxLength(30)
                        .HasColumnType("nvarchar(30)");

                    b.Property<string>("RatingScaleNameAlternate")
                        .HasMaxLength(30)
                        .HasColumnType("nvarchar(30)");

                    b.Property<int>("RatingScaleTypeId")
                        .HasColumnType("int");

                    b.HasKey("PropertyId", "RatingScaleId");

                    b.HasIndex("EmojiSetId")
                        .HasDatabaseName("IX_EmojiSet");

                    b.HasIndex("RatingScaleTypeId")
                        .HasDatabaseName("IX_RatingScaleType");

                    b.ToTable("RatingScales", (string)null);
                });

            // Keyed by (PropertyId, RatingScaleId, Score), so each score value appears once per
            // scale. This triple is what indicator answers and passing scores reference.
            modelBuilder.Entity("Sky.WelleRio.Domain.RatingScales.RatingScaleScore", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("RatingScaleId")
                        .HasColumnType("int");

                    b.Property<int>("Score")
                        .HasColumnType("int");

                    b.Property<string>("Description")
                        .IsRequired()
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    b.Property<string>("DescriptionAlternate")
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    b.HasKey("PropertyId", "RatingScaleId", "Score");

                    b.ToTable("RatingScaleScores", (string)null);
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.RatingScales.RatingScaleType", b =>
                {
                    b.Property<int>("ID")
                        .HasColumnType("int")
                        .HasColumnName("RatingScaleTypeId")
                        .HasColumnOrder(0);

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)")
                        .HasColumnName("RatingScaleTypeName")
                        .HasColumnOrder(1);

                    b.Property<string>("NameAlternate")
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)")
                        .HasColumnName("RatingScaleTypeNameAlternate")
                        .HasColumnOrder(2);

                    b.HasKey("ID");

                    b.ToTable("RatingScaleTypes", (string)null);
                });

            // Roles are scoped to a cluster and keyed by RoleId alone. RoleProperties assigns a
            // role to individual properties.
            modelBuilder.Entity("Sky.WelleRio.Domain.Roles.Role", b =>
                {
                    b.Property<int>("RoleId")
                        .HasColumnType("int");

                    b.Property<int>("ClusterId")
                        .HasColumnType("int");

                    b.Property<string>("Description")
                        .HasMaxLength(250)
                        .HasColumnType("nvarchar(250)");

                    b.Property<bool>("IsActive")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(true);

                    b.Property<string>("MenuRights")
                        .HasMaxLength(200)
                        .HasColumnType("nvarchar(200)");

                    b.Property<string>("RoleName")
                        .IsRequired()
                        .HasMaxLength(100)
                        .HasColumnType("nvarchar(100)");

                    b.Property<string>("RoleNameAlternate")
                        .HasMaxLength(100)
                        .HasColumnType("nvarchar(100)");

                    b.HasKey("RoleId");

                    b.HasIndex("ClusterId")
                        .HasDatabaseName("IX_Cluster");

                    b.ToTable("Roles", (string)null);
                });

            // Narrows a role's assignment to admin units. Its (RoleId, PropertyId) part must exist
            // in RoleProperties and its (PropertyId, AdminUnitId) part in AdminUnits, and both
            // share one PropertyId.
            modelBuilder.Entity("Sky.WelleRio.Domain.Roles.RoleAdminUnit", b =>
                {
                    b.Property<int>("RoleId")
                        .HasColumnType("int");

                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("AdminUnitId")
                        .HasColumnType("int");

                    b.HasKey("RoleId", "PropertyId", "AdminUnitId");

                    b.HasIndex("PropertyId", "AdminUnitId")
                        .HasDatabaseName("IX_AdminUnit");

                    b.ToTable("RoleAdminUnits", (string)null);
                });

            // The (RoleId, PropertyId) pair is the principal key for RoleAdminUnits, UserRoles and
            // PropertyPreferences.ApprisalPostingRoleId. IX_Property serves lookups by property
            // alone, which the key, led by RoleId, cannot.
            modelBuilder.Entity("Sky.WelleRio.Domain.Roles.RoleProperty", b =>
                {
                    b.Property<int>("RoleId")
                        .HasColumnType("int");

                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.HasKey("RoleId", "PropertyId");

                    b.HasIndex("PropertyId")
                        .HasDatabaseName("IX_Property");

                    b.ToTable("RoleProperties", (string)null);
                });

            // Users belong to a cluster and are keyed by UserId alone. UserScopeId is optional,
            // while UserTypeId is required.
            modelBuilder.Entity("Sky.WelleRio.Domain.Users.User", b =>
                {
                    b.Property<int>("UserId")
                        .HasColumnType("int");

                    b.Property<int>("ClusterId")
                        .HasColumnType("int");

                    b.Property<string>("Email")
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    b.Property<string>("LoginId")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)");

                    b.Property<string>("MobileNumber")
                        .HasMaxLength(15)
                        .HasColumnType("nvarchar(15)");

                    b.Property<string>("PhotoKey")
                        .HasMaxLength(512)
                        .HasColumnType("nvarchar(512)");

                    b.Property<string>("UserName")
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    b.Property<int?>("UserScopeId")
                        .HasColumnType("int");

                    b.Property<int>("UserTypeId")
                        .HasColumnType("int");

                    b.HasKey("UserId");

                    b.HasIndex("ClusterId")
                        .HasDatabaseName("IX_Cluster");

                    b.HasIndex("UserScopeId")
                        .HasDatabaseName("IX_UserScope");

                    b.HasIndex("UserTypeId")
                        .HasDatabaseName("IX_UserType");

                    b.ToTable("Users", (string)null);
                });

            // A user holds a role in a property, and the key allows each such triple once.
            // (RoleId, PropertyId) must be an existing RoleProperties row, so a role can only be
            // given for a property it is assigned to. A date period is added to this row as an
            // owned type in the second pass.
            modelBuilder.Entity("Sky.WelleRio.Domain.Users.UserRole", b =>
                {
                    b.Property<int>("UserId")
                        .HasColumnType("int");

                    b.Property<int>("RoleId")
                        .HasColumnType("int");

                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.HasKey("UserId", "RoleId", "PropertyId");

                    b.HasIndex("RoleId", "PropertyId")
                        .HasDatabaseName("IX_RoleProperty");

                    b.ToTable("UserRoles", (string)null);
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Users.UserScope", b =>
                {
                    b.Property<int>("ID")
                        .HasColumnType("int")
                        .HasColumnName("ScopeID")
                        .HasColumnOrder(0);

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)")
                        .HasColumnName("ScopeName")
                        .HasColumnOrder(1);

                    b.Property<string>("NameAlternate")
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)")
                        .HasColumnName("ScopeNameAlternate")
                        .HasColumnOrder(2);

                    b.HasKey("ID");

                    b.ToTable("UserScopes", (string)null);
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Users.UserType", b =>
                {
                    b.Property<int>("ID")
                        .HasColumnType("int")
                        .HasColumnName("UserTypeId")
                        .HasColumnOrder(0);

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)")
                        .HasColumnName("UserTypeName")
                        .HasColumnOrder(1);

                    b.Property<string>("NameAlternate")
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)")
                        .HasColumnName("UserTypeNameAlternate")
                        .HasColumnOrder(2);

                    b.HasKey("ID");

                    b.ToTable("UserTypes", (string)null);
                });

            // Second pass: relationships and owned types. Both references from AdminUnit are
            // NoAction, so deleting the referenced employee or parent unit is refused while an
            // admin unit still points at it.
            modelBuilder.Entity("Sky.WelleRio.Domain.AdminUnits.AdminUnit", b =>
                {
                    // No navigation is declared on either side, so the relationship exists only to
                    // create the constraint FK_AdminUnits_Employees_AdminUnitHeadNumber. Employees
                    // in turn reference AdminUnitPositions, which reference AdminUnits, so these
                    // tables reference each other in a loop.
                    b.HasOne("Sky.WelleRio.Domain.Employees.Employee", null)
                        .WithMany()
                        .HasForeignKey("AdminUnitHeadPropertyId", "AdminUnitHeadNumber")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_AdminUnits_Employees_AdminUnitHeadNumber");

                    // A self-reference: (PropertyId, ParentAdminUnitId) must match another admin
                    // unit in the same property. Deleting a unit that still has children is
                    // refused, so children have to be moved or removed first.
                    b.HasOne("Sky.WelleRio.Domain.AdminUnits.AdminUnit", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "ParentAdminUnitId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_AdminUnits_AdminUnits_ParentAdminUnit");

                    // NestedSet is stored in the AdminUnits table itself rather than a table of
                    // its own. Its key properties AdminUnitPropertyId and AdminUnitId are the
                    // owner's key under owned-type names, joined back through WithOwner.
                    // LeftExtent, RightExtent and NodeLevel become ordinary int columns of
                    // AdminUnits.
                    b.OwnsOne("Sky.NetCore.Model.ValueObjects.NestedSet", "NestedSet", b1 =>
                        {
                            b1.Property<int>("AdminUnitPropertyId")
                                .HasColumnType("int");

                            b1.Property<int>("AdminUnitId")
                                .HasColumnType("int");

                            b1.Property<int>("LeftExtent")
                                .HasColumnType("int")
                                .HasColumnName("LeftExtent");

                            b1.Property<int>("NodeLevel")
                                .HasColumnType("int")
                                .HasColumnName("NodeLevel");

                            b1.Property<int>("RightExtent")
                                .HasColumnType("int")
                                .HasColumnName("RightExtent");

                            b1.HasKey("AdminUnitPropertyId", "AdminUnitId");

                            b1.ToTable("AdminUnits");

                            b1.WithOwner()
                                .HasForeignKey("AdminUnitPropertyId", "AdminUnitId");
                        });

                    // Marked required, so EF expects a NestedSet on every admin unit and
                    // materialises one whenever an admin unit is loaded.
                    b.Navigation("NestedSet")
                        .IsRequired();
                });

            // Deleting an admin unit or a position cascades to its AdminUnitPositions rows.
            // Employees reference those rows with NoAction, so the delete fails while an employee
            // still holds that unit and position pair.
            modelBuilder.Entity("Sky.WelleRio.Domain.AdminUnits.AdminUnitPosition", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.AdminUnits.AdminUnit", null)
                        .WithMany("AdminUnitPositions")
                        .HasForeignKey("PropertyId", "AdminUnitId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired()
                        .HasConstraintName("FK_AdminUnitPositions_AdminUnits");

                    b.HasOne("Sky.WelleRio.Domain.Positions.Position", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "PositionId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired()
                        .HasConstraintName("FK_AdminUnitPositions_Positions");
                });

            // All six references from an appraisal use NoAction. Users, state, employee, form and
            // request cannot be deleted while an appraisal refers to them.
            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.Appraisal", b =>
                {
                    // Two relationships target the same Users table and are told apart by foreign
                    // key column and constraint name. The appraiser one is required and the
                    // reviewer one below is optional.
                    b.HasOne("Sky.WelleRio.Domain.Users.User", null)
                        .WithMany()
                        .HasForeignKey("AppraiserUserId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_Appraisal_Users_AppraiserUserId");

                    b.HasOne("Sky.WelleRio.Domain.Users.User", null)
                        .WithMany()
                        .HasForeignKey("ReviewerUserId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_Appraisal_Users_ReviewerUserId");

                    b.HasOne("Sky.WelleRio.Domain.Appraisals.AppraisalState", null)
                        .WithMany()
                        .HasForeignKey("StateId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_Appraisals_AppraisalStates");

                    // Employee, form and request are all matched on PropertyId plus their own id,
                    // so each must belong to the appraisal's property.
                    b.HasOne("Sky.WelleRio.Domain.Employees.Employee", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "EmployeeNumber")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_Appraisals_Employees");

                    b.HasOne("Sky.WelleRio.Domain.Forms.Form", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "FormId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_Appraisals_Forms");

                    b.HasOne("Sky.WelleRio.Domain.Appraisals.AppraisalRequest", null)
                        .WithMany("Appraisals")
                        .HasForeignKey("PropertyId", "RequestId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_Appraisals_AppraisalRequests");
                });

            // The section reference and the indicator reference share the PropertyId column, which
            // ties the indicator to the same property as the appraisal.
            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalIndicatorAnswer", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Appraisals.AppraisalSection", null)
                        .WithMany("AppraisalIndicatorAnswers")
                        .HasForeignKey("PropertyId", "AppraisalId", "SectionNumber")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_AppraisalIndicatorAnswers_AppraisalSections");

                    // Optional because ScoreScaleId and Score are nullable. When both are set, the
                    // pair must be a score defined for that scale.
                    b.HasOne("Sky.WelleRio.Domain.RatingScales.RatingScaleScore", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "ScoreScaleId", "Score")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_AppraisalIndicatorAnswers_RatingScaleScores");

                    b.HasOne("Sky.WelleRio.Domain.Competencies.CompetencyIndicator", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "CompetencyId", "ProficiencyLevelId", "IndicatorId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_AppraisalIndicatorAnswers_CompetencyIndicators");
                });

            // Both references share PropertyId, so the question must belong to the appraisal's
            // property. Deleting a question that has answers is refused.
            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalQuestionAnswer", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Questions.Question", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "QuestionId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_AppraisalQuestionAnswers_Questions");

                    b.HasOne("Sky.WelleRio.Domain.Appraisals.AppraisalSection", null)
                        .WithMany("AppraisalQuestionAnswers")
                        .HasForeignKey("PropertyId", "AppraisalId", "SectionNumber")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_AppraisalQuestionAnswers_AppraisalSections");
                });

            // The request's property and requesting user are both protected by NoAction while the
            // request exists.
            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalRequest", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_AppraisalRequests_Properties");

                    b.HasOne("Sky.WelleRio.Domain.Users.User", null)
                        .WithMany()
                        .HasForeignKey("RequestedByUserId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_AppraisalRequests_Users");
                });

            // Sections are not deleted with their appraisal, because this relationship is
            // NoAction. Removal has to run child-first: answers, then sections, then the
            // appraisal.
            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalSection", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Appraisals.AppraisalMethod", null)
                        .WithMany()
                        .HasForeignKey("AppraisalMethodId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_AppraisalSections_AppraisalMethods");

                    b.HasOne("Sky.WelleRio.Domain.Appraisals.Appraisal", null)
                        .WithMany("AppraisalSections")
                        .HasForeignKey("PropertyId", "AppraisalId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_AppraisalSections_Appraisals");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Clusters.Cluster", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Companies.Company", null)
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_Clusters_Companies");
                });

            // Both language references target SystemLanguages by code. The alternate one is
            // optional because AlternateLanguageCode is nullable, and the default one is required.
            modelBuilder.Entity("Sky.WelleRio.Domain.Clusters.ClusterPreferences", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Clusters.SystemLanguage", null)
                        .WithMany()
                        .HasForeignKey("AlternateLanguageCode")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_ClusterPreferences_SystemLanguages_AlternateLanguage");

                    // One-to-one: the foreign key is ClusterId on the preferences side, which is
                    // also its primary key. Deleting a cluster deletes its preferences row.
                    b.HasOne("Sky.WelleRio.Domain.Clusters.Cluster", null)
                        .WithOne("ClusterPreferences")
                        .HasForeignKey("Sky.WelleRio.Domain.Clusters.ClusterPreferences", "ClusterId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired()
                        .HasConstraintName("FK_ClusterPreferences_Clusters");

                    b.HasOne("Sky.WelleRio.Domain.Clusters.SystemLanguage", null)
                        .WithMany()
                        .HasForeignKey("DefaultLanguageCode")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_ClusterPreferences_SystemLanguages_DefaultLanguage");
                });

            // Two references share PropertyId: one to the property itself and one, optional, to a
            // category of that property.
            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.Competency", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_Competencies_Properties");

                    b.HasOne("Sky.WelleRio.Domain.Competencies.CompetencyCategory", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "CategoryId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_Competencies_CompetencyCategories");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.CompetencyCategory", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_CompetencyCategories_Properties");
                });

            // Indicators are not removed with their proficiency level (NoAction), so they have to
            // be deleted first.
            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.CompetencyIndicator", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Competencies.CompetencyProficiencyLevel", null)
                        .WithMany("Indicators")
                        .HasForeignKey("PropertyId", "CompetencyId", "ProficiencyLevelId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_CompetencyIndicators_CompetencyProficiencyLevels");
                });

            // Deleting the competency, proficiency level or rating score referenced here is
            // refused. A CompetencyProficiencyLevels row can only be removed after its indicators
            // and after any rule outcomes that name it.
            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.CompetencyProficiencyLevel", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Competencies.Competency", null)
                        .WithMany("CompetencyProficiencyLevels")
                        .HasForeignKey("PropertyId", "CompetencyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_CompetencyProficiencyLevels_Competencies");

                    b.HasOne("Sky.WelleRio.Domain.ProficiencyLevels.ProficiencyLevel", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "ProficiencyLevelId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_CompetencyProficiencyLevels_ProficiencyLevels");

                    b.HasOne("Sky.WelleRio.Domain.RatingScales.RatingScaleScore", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "PassingScoreScaleId", "PassingScore")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_CompetencyProficiencyLevels_RatingScaleScores");
                });

            // Every selector reference is optional and NoAction. Each property-scoped selector
            // reuses the rule's PropertyId column: for example, a rule in property 2 with GradeId
            // 7 needs a Grades row (2, 7).
            modelBuilder.Entity("Sky.WelleRio.Domain.CompetencyRules.CompetencyRule", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Positions.PositionState", null)
                        .WithMany()
                        .HasForeignKey("PositionStateId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_CompetencyRules_PositionStates");

                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_CompetencyRules_Properties");

                    b.HasOne("Sky.WelleRio.Domain.AdminUnits.AdminUnit", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "AdminUnitId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_CompetencyRules_AdminUnits");

                    b.HasOne("Sky.WelleRio.Domain.Grades.GradeCollection", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "GradeCollectionId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_CompetencyRules_GradeCollections");

                    b.HasOne("Sky.WelleRio.Domain.Grades.Grade", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "GradeId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_CompetencyRules_Grades");

                    b.HasOne("Sky.WelleRio.Domain.Positions.PositionCollection", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "PositionCollectionId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_CompetencyRules_PositionCollections");

                    b.HasOne("Sky.WelleRio.Domain.Positions.Position", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "PositionId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_CompetencyRules_Positions");
                });

            // Outcomes are deleted with their rule (Cascade), but the competency level they name
            // is protected by NoAction.
            modelBuilder.Entity("Sky.WelleRio.Domain.CompetencyRules.CompetencyRuleOutcome", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.CompetencyRules.CompetencyRule", null)
                        .WithMany("CompetencyRuleOutcomes")
                        .HasForeignKey("PropertyId", "RuleId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired()
                        .HasConstraintName("FK_CompetencyRuleOutcomes_CompetencyRules");

                    b.HasOne("Sky.WelleRio.Domain.Competencies.CompetencyProficiencyLevel", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "CompetencyId", "ProficiencyLevelId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_CompetencyRuleOutcomes_CompetencyProficiencyLevels");
                });

            // Two composite references carry the employee's placement rules. (PropertyId,
            // AdminUnitId, PositionId) must be a row of AdminUnitPositions, and (PropertyId,
            // PositionId, GradeId) a row of PositionGrades. For example, an employee of property 1
            // in unit 3, position 5 and grade 2 needs both (1, 3, 5) and (1, 5, 2) to exist.
            modelBuilder.Entity("Sky.WelleRio.Domain.Employees.Employee", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Employees.EmployeeState", null)
                        .WithMany()
                        .HasForeignKey("EmployeeStateId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_Employees_EmployeeStates");

                    b.HasOne("Sky.WelleRio.Domain.Positions.PositionState", null)
                        .WithMany()
                        .HasForeignKey("PositionStateId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_Employees_PositionStates");

                    b.HasOne("Sky.WelleRio.Domain.Users.User", null)
                        .WithMany()
                        .HasForeignKey("UserId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_Employees_Users");

                    b.HasOne("Sky.WelleRio.Domain.AdminUnits.AdminUnitPosition", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "AdminUnitId", "PositionId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_Employees_AdminUnitPositions");

                    b.HasOne("Sky.WelleRio.Domain.Positions.PositionGrade", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "PositionId", "GradeId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_Employees_PositionGrades");
                });

            // A form's appraisal type and property are protected by NoAction.
            modelBuilder.Entity("Sky.WelleRio.Domain.Forms.Form", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Appraisals.AppraisalType", null)
                        .WithMany()
                        .HasForeignKey("AppraisalTypeId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_Forms_AppraisalTypes");

                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_Forms_Properties");
                });

            // Sections are not removed with their form (NoAction), so they and their questions
            // have to be deleted before the form.
            modelBuilder.Entity("Sky.WelleRio.Domain.Forms.FormSection", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Appraisals.AppraisalMethod", null)
                        .WithMany()
                        .HasForeignKey("AppraisalMethodId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_FormSections_AppraisalMethods");

                    b.HasOne("Sky.WelleRio.Domain.Forms.Form", null)
                        .WithMany("FormSections")
                        .HasForeignKey("PropertyId", "FormId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_FormSections_Forms");
                });

            // The question and the section share PropertyId, so a form can only use questions of
            // its own property.
            modelBuilder.Entity("Sky.WelleRio.Domain.Forms.FormSectionQuestion", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Questions.Question", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "QuestionId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_FormSectionQuestions_Questions");

                    b.HasOne("Sky.WelleRio.Domain.Forms.FormSection", null)
                        .WithMany("FormSectionQuestions")
                        .HasForeignKey("PropertyId", "FormId", "SectionId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_FormSectionQuestions_FormSections");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Grades.Grade", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_Grades_Properties");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Grades.GradeCollection", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_GradeCollections_Properties");
                });

            // Items are removed with their collection (Cascade), but deleting a grade still listed
            // in a collection is refused.
            modelBuilder.Entity("Sky.WelleRio.Domain.Grades.GradeCollectionItem", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Grades.GradeCollection", null)
                        .WithMany("GradeCollectionItems")
                        .HasForeignKey("PropertyId", "CollectionId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired()
                        .HasConstraintName("FK_GradeCollectionItems_GradeCollections");

                    b.HasOne("Sky.WelleRio.Domain.Grades.Grade", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "GradeId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_GradeCollectionItems_Grades");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Interfaces.Interface", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Interfaces.InterfaceType", null)
                        .WithMany()
                        .HasForeignKey("InterfaceTypeId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_Interfaces_InterfaceTypes");
                });

            // Mapping rows are not removed with their InterfaceProperty (NoAction). They are
            // removed when the mapped admin unit is deleted (Cascade).
            modelBuilder.Entity("Sky.WelleRio.Domain.Interfaces.InterfaceAdminUnitMappings", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Interfaces.InterfaceProperty", null)
                        .WithMany("InterfaceAdminUnits")
                        .HasForeignKey("InterfaceId", "PropertyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_InterfaceAdminUnitMappings_InterfaceProperties");

                    b.HasOne("Sky.WelleRio.Domain.AdminUnits.AdminUnit", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "AdminUnitId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired()
                        .HasConstraintName("FK_InterfaceAdminUnitMappings_AdminUnits");
                });

            // Same delete rules as the admin unit mappings: kept when the InterfaceProperty row
            // goes, removed with the mapped grade.
            modelBuilder.Entity("Sky.WelleRio.Domain.Interfaces.InterfaceGradeMappings", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Interfaces.InterfaceProperty", null)
                        .WithMany("InterfaceGrades")
                        .HasForeignKey("InterfaceId", "PropertyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_InterfaceGradeMappings_InterfaceProperties");

                    b.HasOne("Sky.WelleRio.Domain.Grades.Grade", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "GradeId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired()
                        .HasConstraintName("FK_InterfaceGradeMappings_Grades");
                });

            // Position mappings are removed when either their position state or their position is
            // deleted, but not when the InterfaceProperty row goes.
            modelBuilder.Entity("Sky.WelleRio.Domain.Interfaces.InterfacePositionMappings", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Positions.PositionState", null)
                        .WithMany()
                        .HasForeignKey("PositionStateId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired()
                        .HasConstraintName("FK_InterfacePositionMappings_PositionStates");

                    b.HasOne("Sky.WelleRio.Domain.Interfaces.InterfaceProperty", null)
                        .WithMany("InterfacePositions")
                        .HasForeignKey("InterfaceId", "PropertyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_InterfacePositionMappings_InterfaceProperties");

                    b.HasOne("Sky.WelleRio.Domain.Positions.Position", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "PositionId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired()
                        .HasConstraintName("FK_InterfacePositionMappings_Positions");
                });

            // Deleting an interface or a property cascades to InterfaceProperties rows. The
            // mapping tables reference those rows with NoAction, so that cascade is refused while
            // any mapping row for the pair remains, and mappings have to go first.
            modelBuilder.Entity("Sky.WelleRio.Domain.Interfaces.InterfaceProperty", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Interfaces.Interface", null)
                        .WithMany("InterfaceProperties")
                        .HasForeignKey("InterfaceId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired()
                        .HasConstraintName("FK_InterfaceProperties_Interfaces");

                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired()
                        .HasConstraintName("FK_InterfaceProperties_Properties");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Positions.Position", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_Positions_Properties");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Positions.PositionCollection", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_PositionCollections_Properties");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Positions.PositionCollectionItem", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Positions.PositionCollection", null)
                        .WithMany("PositionCollectionItems")
                        .HasForeignKey("PropertyId", "CollectionId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired()
                        .HasConstraintName("FK_PositionCollectionItems_PositionCollections");

                    b.HasOne("Sky.WelleRio.Domain.Positions.Position", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "PositionId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_PositionCollectionItems_Positions");
                });

            // Deleting a grade or a position cascades to PositionGrades. Employees reference those
            // rows with NoAction, so the delete fails while an employee still uses that position
            // and grade pair.
            modelBuilder.Entity("Sky.WelleRio.Domain.Positions.PositionGrade", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Grades.Grade", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "GradeId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired()
                        .HasConstraintName("FK_PositionGrades_Grades");

                    b.HasOne("Sky.WelleRio.Domain.Positions.Position", null)
                        .WithMany("PositionGrades")
                        .HasForeignKey("PropertyId", "PositionId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired()
                        .HasConstraintName("FK_PositionGrades_Positions");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.ProficiencyLevels.ProficiencyLevel", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_ProficiencyLevels_Properties");

                    // Color is stored in ProficiencyLevels itself. Its HexCode property maps to a
                    // column named Color, which is required and holds at most seven characters.
                    b.OwnsOne("Sky.NetCore.Model.ValueObjects.Color", "Color", b1 =>
                        {
                            b1.Property<int>("ProficiencyLevelPropertyId")
                                .HasColumnType("int");

                            b1.Property<int>("ProficiencyLevelLevelId")
                                .HasColumnType("int");

                            b1.Property<string>("HexCode")
                                .IsRequired()
                                .HasMaxLength(7)
                                .HasColumnType("nvarchar(7)")
                                .HasColumnName("Color");

                            b1.HasKey("ProficiencyLevelPropertyId", "ProficiencyLevelLevelId");

                            b1.ToTable("ProficiencyLevels");

                            b1.WithOwner()
                                .HasForeignKey("ProficiencyLevelPropertyId", "ProficiencyLevelLevelId");
                        });

                    // Required navigation, so EF expects a Color on every proficiency level.
                    b.Navigation("Color")
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Properties.Property", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Clusters.Cluster", null)
                        .WithMany()
                        .HasForeignKey("ClusterId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_Properties_Clusters");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Properties.PropertyPreferences", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.RatingScales.OverallRatingMode", null)
                        .WithMany()
                        .HasForeignKey("OverallRatingModeId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_PropertyPreferences_OverallRatingModes");

                    // One-to-one with Property, sharing PropertyId. Deleting a property cascades
                    // to its preferences row, but the NoAction references to Properties from other
                    // tables still block that delete while they use the property.
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithOne("PropertyPreferences")
                        .HasForeignKey("Sky.WelleRio.Domain.Properties.PropertyPreferences", "PropertyId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired()
                        .HasConstraintName("FK_PropertyPreferences_Properties");

                    // A required reference to the global WeighingMethods lookup. The database
                    // default of 1 for WeighingMethodId has to name an existing row.
                    b.HasOne("Sky.WelleRio.Domain.Appraisals.WeighingMethod", null)
                        .WithMany()
                        .HasForeignKey("WeighingMethodId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_PropertyPreferences_WeighingMethods");

                    // The model side of the constraint created in Up. It is composite and optional
                    // because ApprisalPostingRoleId is nullable, and it uses NoAction. It declares
                    // no navigation on either entity, so code sees only the id column.
                    b.HasOne("Sky.WelleRio.Domain.Roles.RoleProperty", null)
                        .WithMany()
                        .HasForeignKey("ApprisalPostingRoleId", "PropertyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_PropertyPreferences_RoleProperties");

                    // Optional, since CompetencyRatingScaleId is nullable, and matched on
                    // PropertyId so the scale must belong to the same property.
                    b.HasOne("Sky.WelleRio.Domain.RatingScales.RatingScale", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "CompetencyRatingScaleId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_PropertyPreferences_RatingScales");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Questions.Question", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Appraisals.AppraisalMethod", null)
                        .WithMany()
                        .HasForeignKey("AppraisalMethodId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_Questions_AppraisalMethods");

                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_Questions_Properties");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.RatingScales.OverallRating", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_OverallRatings_Properties");

                    // Same Color mapping as on ProficiencyLevel, stored in OverallRatings under a
                    // column named Color and required by the navigation below.
                    b.OwnsOne("Sky.NetCore.Model.ValueObjects.Color", "Color", b1 =>
                        {
                            b1.Property<int>("OverallRatingPropertyId")
                                .HasColumnType("int");

                            b1.Property<int>("OverallRatingId")
                                .HasColumnType("int");

                            b1.Property<string>("HexCode")
                                .IsRequired()
                                .HasMaxLength(7)
                                .HasColumnType("nvarchar(7)")
                                .HasColumnName("Color");

                            b1.HasKey("OverallRatingPropertyId", "OverallRatingId");

                            b1.ToTable("OverallRatings");

                            b1.WithOwner()
                                .HasForeignKey("OverallRatingPropertyId", "OverallRatingId");
                        });

                    b.Navigation("Color")
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.RatingScales.RatingScale", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.RatingScales.EmojiSet", null)
                        .WithMany()
                        .HasForeignKey("EmojiSetId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_RatingScales_EmojiSets");

                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_RatingScales_Properties");

                    b.HasOne("Sky.WelleRio.Domain.RatingScales.RatingScaleType", null)
                        .WithMany()
                        .HasForeignKey("RatingScaleTypeId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_RatingScales_RatingScaleTypes");

                    // NumericScale is stored in RatingScales itself. Property and column names
                    // differ for the anchors: LabelAnchorsFrom and LabelAnchorsTo map to
                    // AnchorLabelFrom and AnchorLabelTo, so SQL and C# use different names for the
                    // same data.
                    b.OwnsOne("Sky.WelleRio.Domain.RatingScales.NumericScale", "NumericScale", b1 =>
                        {
                            b1.Property<int>("RatingScalePropertyId")
                                .HasColumnType("int");

                            b1.Property<int>("RatingScaleId")
                                .HasColumnType("int");

                            b1.Property<string>("LabelAnchorsFrom")
                                .HasMaxLength(20)
                                .HasColumnType("nvarchar(20)")
                                .HasColumnName("AnchorLabelFrom");

                            b1.Property<string>("LabelAnchorsTo")
                                .HasMaxLength(20)
                                .HasColumnType("nvarchar(20)")
                                .HasColumnName("AnchorLabelTo");

                            b1.Property<int?>("RangeFrom")
                                .HasColumnType("int")
                                .HasColumnName("RangeFrom");

                            b1.Property<int?>("RangeTo")
                                .HasColumnType("int")
                                .HasColumnName("RangeTo");

                            b1.Property<int?>("StepSize")
                                .HasColumnType("int")
                                .HasColumnName("StepSize");

                            b1.HasKey("RatingScalePropertyId", "RatingScaleId");

                            b1.ToTable("RatingScales");

                            b1.WithOwner()
                                .HasForeignKey("RatingScalePropertyId", "RatingScaleId");
                        });

                    // Unlike NestedSet and Color, this navigation is not marked required, and all
                    // five of its columns are nullable. EF then treats a row whose NumericScale
                    // columns are all NULL as having no NumericScale.
                    b.Navigation("NumericScale");
                });

            // Scores reference both the property and their scale through the shared PropertyId.
            // Deleting a scale is refused while it still has scores.
            modelBuilder.Entity("Sky.WelleRio.Domain.RatingScales.RatingScaleScore", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_RatingScaleScores_Properties");

                    b.HasOne("Sky.WelleRio.Domain.RatingScales.RatingScale", null)
                        .WithMany("RatingScaleScores")
                        .HasForeignKey("PropertyId", "RatingScaleId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_RatingScaleScores_RatingScales");
                });

            // Roles reference their cluster with NoAction, so a cluster cannot be deleted while it
            // still has roles.
            modelBuilder.Entity("Sky.WelleRio.Domain.Roles.Role", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Clusters.Cluster", null)
                        .WithMany()
                        .HasForeignKey("ClusterId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_Roles_Clusters");
                });

            // A RoleAdminUnits row is removed automatically when either its admin unit or its role
            // and property pair is deleted.
            modelBuilder.Entity("Sky.WelleRio.Domain.Roles.RoleAdminUnit", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.AdminUnits.AdminUnit", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "AdminUnitId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired()
                        .HasConstraintName("FK_RoleAdminUnits_AdminUnits");

                    b.HasOne("Sky.WelleRio.Domain.Roles.RoleProperty", null)
                        .WithMany("RoleAdminUnits")
                        .HasForeignKey("RoleId", "PropertyId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired()
                        .HasConstraintName("FK_RoleAdminUnits_RoleProperties");
                });

            // Deleting a role cascades to RoleProperties, and from there to RoleAdminUnits and
            // UserRoles. Deleting a property does not cascade here, because this reference is
            // NoAction. A RoleProperties row still named by
            // PropertyPreferences.ApprisalPostingRoleId blocks that cascade, since that constraint
            // is NoAction.
            modelBuilder.Entity("Sky.WelleRio.Domain.Roles.RoleProperty", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_RoleProperties_Properties");

                    b.HasOne("Sky.WelleRio.Domain.Roles.Role", null)
                        .WithMany("RoleProperties")
                        .HasForeignKey("RoleId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired()
                        .HasConstraintName("FK_RoleProperties_Roles");
                });

            // The cluster and user type references are required and the scope reference is
            // optional; all three use NoAction.
            modelBuilder.Entity("Sky.WelleRio.Domain.Users.User", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Clusters.Cluster", null)
                        .WithMany()
                        .HasForeignKey("ClusterId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_Users_Clusters");

                    b.HasOne("Sky.WelleRio.Domain.Users.UserScope", null)
                        .WithMany()
                        .HasForeignKey("UserScopeId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_Users_UserScopes");

                    b.HasOne("Sky.WelleRio.Domain.Users.UserType", null)
                        .WithMany()
                        .HasForeignKey("UserTypeId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_Users_UserTypes");
                });

            // Cascades from both the user and the role and property pair, so a user role
            // disappears when either is deleted.
            modelBuilder.Entity("Sky.WelleRio.Domain.Users.UserRole", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Users.User", null)
                        .WithMany()
                        .HasForeignKey("UserId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired()
                        .HasConstraintName("FK_UserRoles_Users");

                    b.HasOne("Sky.WelleRio.Domain.Roles.RoleProperty", null)
                        .WithMany("UserRoles")
                        .HasForeignKey("RoleId", "PropertyId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired()
                        .HasConstraintName("FK_UserRoles_RoleProperties");

                    // NullableDatePeriod is stored on the UserRoles row. StartDate is required and
                    // EndDate nullable, and both are SQL date, so any time part is dropped. The
                    // three-part owned key maps onto the UserRoles key.
                    b.OwnsOne("Sky.NetCore.Model.ValueObjects.NullableDatePeriod", "DatePeriod", b1 =>
                        {
                            b1.Property<int>("UserRoleUserId")
                                .HasColumnType("int");

                            b1.Property<int>("UserRoleRoleId")
                                .HasColumnType("int");

                            b1.Property<int>("UserRolePropertyId")
                                .HasColumnType("int");

                            b1.Property<DateTime?>("EndDate")
                                .HasColumnType("date")
                                .HasColumnName("EndDate");

                            b1.Property<DateTime>("StartDate")
                                .HasColumnType("date")
                                .HasColumnName("StartDate");

                            b1.HasKey("UserRoleUserId", "UserRoleRoleId", "UserRolePropertyId");

                            b1.ToTable("UserRoles");

                            b1.WithOwner()
                                .HasForeignKey("UserRoleUserId", "UserRoleRoleId", "UserRolePropertyId");
                        });

                    // Required navigation, so every user role carries a date period with at least
                    // a StartDate.
                    b.Navigation("DatePeriod")
                        .IsRequired();
                });

            // Third pass: each name registered here is the inverse named in an earlier WithMany or
            // WithOne. For example, AdminUnitPositions comes from the AdminUnitPosition
            // relationship.
            modelBuilder.Entity("Sky.WelleRio.Domain.AdminUnits.AdminUnit", b =>
                {
                    b.Navigation("AdminUnitPositions");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.Appraisal", b =>
                {
                    b.Navigation("AppraisalSections");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalRequest", b =>
                {
                    b.Navigation("Appraisals");
                });

            // AppraisalSection carries two collections, one for each answer table.
            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalSection", b =>
                {
                    b.Navigation("AppraisalIndicatorAnswers");

                    b.Navigation("AppraisalQuestionAnswers");
                });

            // A reference navigation rather than a collection, because the relationship was
            // declared with WithOne.
            modelBuilder.Entity("Sky.WelleRio.Domain.Clusters.Cluster", b =>
                {
                    b.Navigation("ClusterPreferences");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.Competency", b =>
                {
                    b.Navigation("CompetencyProficiencyLevels");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.CompetencyProficiencyLevel", b =>
                {
                    b.Navigation("Indicators");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.CompetencyRules.CompetencyRule", b =>
                {
                    b.Navigation("CompetencyRuleOutcomes");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Forms.Form", b =>
                {
                    b.Navigation("FormSections");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Forms.FormSection", b =>
                {
                    b.Navigation("FormSectionQuestions");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Grades.GradeCollection", b =>
                {
                    b.Navigation("GradeCollectionItems");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Interfaces.Interface", b =>
                {
                    b.Navigation("InterfaceProperties");
                });

            // InterfaceProperty exposes all three mapping collections declared in the second pass.
            modelBuilder.Entity("Sky.WelleRio.Domain.Interfaces.InterfaceProperty", b =>
                {
                    b.Navigation("InterfaceAdminUnits");

                    b.Navigation("InterfaceGrades");

                    b.Navigation("InterfacePositions");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Positions.Position", b =>
                {
                    b.Navigation("PositionGrades");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Positions.PositionCollection", b =>
                {
                    b.Navigation("PositionCollectionItems");
                });

            // A reference navigation, matching the one-to-one relationship that shares PropertyId.
            modelBuilder.Entity("Sky.WelleRio.Domain.Properties.Property", b =>
                {
                    b.Navigation("PropertyPreferences");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.RatingScales.RatingScale", b =>
                {
                    b.Navigation("RatingScaleScores");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Roles.Role", b =>
                {
                    b.Navigation("RoleProperties");
                });

            // RoleProperty lists only RoleAdminUnits and UserRoles. The PropertyPreferences
            // relationship was declared without an inverse, so it adds nothing here.
            modelBuilder.Entity("Sky.WelleRio.Domain.Roles.RoleProperty", b =>
                {
                    b.Navigation("RoleAdminUnits");

                    b.Navigation("UserRoles");
                });
#pragma warning restore 612, 618
        }
    }
}
