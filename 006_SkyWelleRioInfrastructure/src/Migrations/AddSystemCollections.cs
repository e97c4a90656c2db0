/*
 * Describes to EF Core the full relational model that exists once the AddSystemCollections
 * migration is applied: SQL Server tables, column types and lengths, composite keys, named
 * indexes, foreign keys with their delete rules, two owned value types stored inside their owners'
 * rows, and collection navigations. The single override makes three passes over the same entity
 * types, each named by a string. The first pass declares columns, keys, indexes and tables. The
 * second adds relationships and owned types, and the third binds the navigation names used in the
 * second. Many tables lead their key with PropertyId, and their composite foreign keys repeat it,
 * so linked rows stay inside one property. Nothing here reads or writes data; it only feeds EF
 * Core's picture of the schema.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#nullable disable

namespace Sky.WelleRio.Infrastructure.Migrations
{
    /// <inheritdoc />
    public partial class AddSystemCollections : Migration
    {
        /// <summary>
        /// EF Core reaches this method through the migration's TargetModel property to get the
        /// schema as this migration leaves it. Every entity and property is named by a string, so
        /// the domain classes are not loaded here, and renaming a C# property in the domain code
        /// does not change what this method describes. Editing it by hand changes only EF's view of
        /// the schema, never the database itself.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            #pragma warning disable 612, 618
                        modelBuilder
                            .HasAnnotation("ProductVersion", "8.0.4")
                            .HasAnnotation("Relational:MaxIdentifierLength", 128);

                        // Sets SQL Server's identity seed and increment to 1 for any identity
                        // column. None of the keys declared below is marked as generated on add,
                        // so the code or seed data that inserts a row must supply its key values
                        // itself.
                        SqlServerModelBuilderExtensions.UseIdentityColumns(modelBuilder, 1L, 1);

                        // AdminUnit rows are keyed per property: the pair (PropertyId,
                        // AdminUnitId) is unique, so the same AdminUnitId can occur in several
                        // properties. A unit carries an optional head employee and an optional
                        // parent unit. Both are plain columns in this pass and become foreign keys
                        // in the relationship pass further down, which also adds the owned
                        // NestedSet columns to this same table.
                        modelBuilder.Entity("Sky.WelleRio.Domain.AdminUnits.AdminUnit", b =>
                            {
                                // PropertyId leads the composite key and is reused by the
                                // parent-unit foreign key, so a parent is always looked up inside
                                // the unit's own property.
                                b.Property<int>("PropertyId")
                                    .HasColumnType("int");

                                b.Property<int>("AdminUnitId")
                                    .HasColumnType("int");

                                // nvarchar(6) to match Employee.EmployeeNumber. Each column of a
                                // composite foreign key must have the same type as the key column
                                // it points at, so changing this length means changing the
                                // Employee key as well.
                                b.Property<string>("AdminUnitHeadNumber")
                                    .HasMaxLength(6)
                                    .HasColumnType("nvarchar(6)");

                                // The head's property is its own nullable column rather than the
                                // unit's PropertyId, so the head employee may belong to another
                                // property than the unit. When this column or AdminUnitHeadNumber
                                // is null, SQL Server does not check the composite foreign key, so
                                // a unit without a head is accepted.
                                b.Property<int?>("AdminUnitHeadPropertyId")
                                    .HasColumnType("int");

                                // IsRequired makes the column NOT NULL. The alternate-name column
                                // below has the same 50-character limit but allows NULL. Most
                                // named entities in this model repeat this required-name,
                                // optional-alternate pairing.
                                b.Property<string>("AdminUnitName")
                                    .IsRequired()
                                    .HasMaxLength(50)
                                    .HasColumnType("nvarchar(50)");

                                b.Property<string>("AdminUnitNameAlternate")
                                    .HasMaxLength(50)
                                    .HasColumnType("nvarchar(50)");

                                // The database default is true and the property is marked
                                // generated on add. On insert, EF Core leaves out a column whose
                                // CLR value equals the property's sentinel, which for bool is
                                // false. A new unit saved with IsActive = false is therefore
                                // stored as true, and only a later UPDATE can set it to false.
                                // Every bool below with a default of true behaves the same way.
                                b.Property<bool>("IsActive")
                                    .ValueGeneratedOnAdd()
                                    .HasColumnType("bit")
                                    .HasDefaultValue(true);

                                // Null marks a unit that has no parent. When set, it pairs with
                                // PropertyId to point at another AdminUnit row in the same
                                // property, so a unit can never sit under a unit of another
                                // property.
                                b.Property<int?>("ParentAdminUnitId")
                                    .HasColumnType("int");

                                // This composite key is also the principal key for
                                // AdminUnitPositions, CompetencyRules, RoleAdminUnits and the
                                // owned NestedSet, and each of them carries both columns.
                                b.HasKey("PropertyId", "AdminUnitId");

                                // The column order matches the head foreign key. Finding the units
                                // an employee heads, and the NoAction check SQL Server runs when
                                // an Employee row is deleted, can then seek on this index.
                                b.HasIndex(new[] { "AdminUnitHeadPropertyId", "AdminUnitHeadNumber" }).HasDatabaseName("IX_AdminUnitHead");

                                // Finding the children of a unit filters on (PropertyId,
                                // ParentAdminUnitId), which is exactly this index's column list.
                                // The same index serves the NoAction check when a parent unit is
                                // deleted.
                                b.HasIndex(new[] { "PropertyId", "ParentAdminUnitId" }).HasDatabaseName("IX_ParentAdminUnit");

                                // The null schema argument leaves the table in the database's
                                // default schema. Every ToTable call below uses the same form.
                                b.ToTable("AdminUnits", (string)null);
                            });

                        // Records which positions exist inside which admin unit. The three-column
                        // key is also the target of Employee's (PropertyId, AdminUnitId,
                        // PositionId) foreign key, so an employee can only be placed on a
                        // unit-and-position pair listed here.
                        modelBuilder.Entity("Sky.WelleRio.Domain.AdminUnits.AdminUnitPosition", b =>
                            {
                                b.Property<int>("PropertyId")
                                    .HasColumnType("int");

                                b.Property<int>("AdminUnitId")
                                    .HasColumnType("int");

                                b.Property<int>("PositionId")
                                    .HasColumnType("int");

                                // Generated-on-add default of true, with the effect described on
                                // AdminUnit.IsActive: inserting false stores true.
                                b.Property<bool>("IsActive")
                                    .ValueGeneratedOnAdd()
                                    .HasColumnType("bit")
                                    .HasDefaultValue(true);

                                // (PropertyId, AdminUnitId, PositionId) is unique, so a position
                                // is listed at most once per unit. Several employees can still
                                // reference that one row, because the Employee side is a
                                // many-to-one relationship.
                                b.HasKey("PropertyId", "AdminUnitId", "PositionId");

                                // Serves lookups and NoAction checks from the position side.
                                // Lookups from the unit side already use the primary key, which
                                // starts with PropertyId, AdminUnitId.
                                b.HasIndex(new[] { "PropertyId", "PositionId" }).HasDatabaseName("IX_Position");

                                b.ToTable("AdminUnitPositions", (string)null);
                            });

                        // A global lookup table with no PropertyId, so its rows are shared by
                        // every property. The C# members are the generic ID, Name and
                        // NameAlternate, and HasColumnName gives each one a table-specific column
                        // name. AppraisalType, WeighingMethod, EmployeeState, PositionState,
                        // EmojiSet, RatingScaleType, SystemCollectionType, UserScope and UserType
                        // repeat this shape.
                        modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalMethod", b =>
                            {
                                // No value generation is declared on this key, so inserts must
                                // supply MethodId. HasColumnOrder 0 to 2 only fixes the column
                                // positions when the table is first created. It has no effect on
                                // queries or on tables that already exist.
                                b.Property<int>("ID")
                                    .HasColumnType("int")
                                    .HasColumnOrder(0)
                                    .HasColumnName("MethodId");

                                b.Property<string>("Name")
                                    .IsRequired()
                                    .HasMaxLength(50)
                                    .HasColumnType("nvarchar(50)")
                                    .HasColumnOrder(1)
                                    .HasColumnName("MethodName");

                                // Same 50-character limit as MethodName, but nullable, so a method
                                // can exist without an alternate name.
                                b.Property<string>("NameAlternate")
                                    .HasMaxLength(50)
                                    .HasColumnType("nvarchar(50)")
                                    .HasColumnOrder(2)
                                    .HasColumnName("MethodNameAlternate");

                                b.HasKey("ID");

                                b.ToTable("AppraisalMethods", (string)null);
                            });

                        // Lookup referenced by Form.AppraisalTypeId. Its names are limited to 30
                        // characters, where appraisal methods allow 50.
                        modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalType", b =>
                            {
                                b.Property<int>("ID")
                                    .HasColumnType("int")
                                    .HasColumnOrder(0)
                                    .HasColumnName("TypeId");

                                b.Property<string>("Name")
                                    .IsRequired()
                                    .HasMaxLength(30)
                                    .HasColumnType("nvarchar(30)")
                                    .HasColumnOrder(1)
                                    .HasColumnName("TypeName");

                                b.Property<string>("NameAlternate")
                                    .HasMaxLength(30)
                                    .HasColumnType("nvarchar(30)")
                                    .HasColumnOrder(2)
                                    .HasColumnName("TypeNameAlternate");

                                b.HasKey("ID");

                                b.ToTable("AppraisalTypes", (string)null);
                            });

                        // Lookup referenced by PropertyPreferences.WeighingMethodId. That column
                        // has a database default of 1, so a row with WeighingMethodId 1 must exist
                        // here before a preferences row can take the default; otherwise the
                        // required foreign key rejects the insert.
                        modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.WeighingMethod", b =>
                            {
                                b.Property<int>("ID")
                                    .HasColumnType("int")
                                    .HasColumnOrder(0)
                                    .HasColumnName("WeighingMethodId");

                                b.Property<string>("Name")
                                    .IsRequired()
                                    .HasMaxLength(20)
                                    .HasColumnType("nvarchar(20)")
                                    .HasColumnOrder(1)
                                    .HasColumnName("WeighingMethodName");

                                b.Property<string>("NameAlternate")
                                    .HasMaxLength(20)
                                    .HasColumnType("nvarchar(20)")
                                    .HasColumnOrder(2)
                                    .HasColumnName("WeighingMethodNameAlternate");

                                b.HasKey("ID");

                                b.ToTable("WeighingMethods", (string)null);
                            });

                        // Cluster sits between Company and Property. Each cluster belongs to
                        // exactly one company through the required CompanyId, and Properties,
                        // Roles and Users each refer to one cluster. The single int key has no
                        // generation declared, so ClusterId is supplied on insert.
                        modelBuilder.Entity("Sky.WelleRio.Domain.Clusters.Cluster", b =>
                            {
                                b.Property<int>("ClusterId")
                                    .HasColumnType("int");

                                // The code and name columns are NOT NULL, with limits of 5 and 80
                                // characters. SQL Server raises an error for a longer value
                                // instead of silently cutting it.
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

                                // Required foreign key column into Companies. It is an int with no
                                // default, so it must hold an existing CompanyId when the row is
                                // inserted.
                                b.Property<int>("CompanyId")
                                    .HasColumnType("int");

                                b.Property<string>("LogoKey")
                                    .HasMaxLength(512)
                                    .HasColumnType("nvarchar(512)");

                                b.HasKey("ClusterId");

                                // Indexes the company foreign key, so listing a company's
                                // clusters, and the NoAction check when a company is deleted, can
                                // seek instead of scanning.
                                b.HasIndex(new[] { "CompanyId" }).HasDatabaseName("IX_Company");

                                b.ToTable("Clusters", (string)null);
                            });

                        // A one-to-one settings row for a cluster. Its primary key ClusterId is
                        // also its foreign key to Clusters, so a cluster has at most one
                        // preferences row, and deleting the cluster deletes that row through the
                        // cascade set up in the relationship pass.
                        modelBuilder.Entity("Sky.WelleRio.Domain.Clusters.ClusterPreferences", b =>
                            {
                                b.Property<int>("ClusterId")
                                    .HasColumnType("int");

                                // Optional second language. When it is null, the AlternateLanguage
                                // foreign key is not checked. It has three characters, the same as
                                // SystemLanguage.LanguageCode.
                                b.Property<string>("AlternateLanguageCode")
                                    .HasMaxLength(3)
                                    .HasColumnType("nvarchar(3)");

                                // Required, with a database default of ENG. A string's CLR default
                                // is null, so a row saved with DefaultLanguageCode left null gets
                                // ENG from SQL Server. That code must exist in SystemLanguages, or
                                // the required DefaultLanguage foreign key fails the insert.
                                b.Property<string>("DefaultLanguageCode")
                                    .IsRequired()
                                    .ValueGeneratedOnAdd()
                                    .HasMaxLength(3)
                                    .HasColumnType("nvarchar(3)")
                                    .HasDefaultValue("ENG");

                                // The default false equals the CLR default, so leaving the
                                // property unset and saving false explicitly store the same value.
                                b.Property<bool>("UseAlternateNames")
                                    .ValueGeneratedOnAdd()
                                    .HasColumnType("bit")
                                    .HasDefaultValue(false);

                                b.HasKey("ClusterId");

                                // Each language column gets its own index. Lookups, and the
                                // NoAction checks when a SystemLanguages row is deleted, can seek
                                // on either column.
                                b.HasIndex(new[] { "AlternateLanguageCode" }).HasDatabaseName("IX_AlternateLanguage");

                                b.HasIndex(new[] { "DefaultLanguageCode" }).HasDatabaseName("IX_DefaultLanguage");

                                b.ToTable("ClusterPreferences", (string)null);
                            });

                        // Languages are keyed by their three-character code, a string key supplied
                        // by the caller. ClusterPreferences refers to this table twice, through
                        // two separate foreign keys.
                        modelBuilder.Entity("Sky.WelleRio.Domain.Clusters.SystemLanguage", b =>
                            {
                                b.Property<string>("LanguageCode")
                                    .HasMaxLength(3)
                                    .HasColumnType("nvarchar(3)");

                                // Defaults to false, so a language counts as left-to-right unless
                                // true is saved explicitly.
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

                                // A required two-character code kept next to the three-character
                                // LanguageCode key. Both must be filled in when a language row is
                                // added.
                                b.Property<string>("UICultureCode")
                                    .IsRequired()
                                    .HasMaxLength(2)
                                    .HasColumnType("nvarchar(2)");

                                b.HasKey("LanguageCode");

                                b.ToTable("SystemLanguages", (string)null);
                            });

                        // The top of the ownership chain. Company has no parent of its own, and
                        // Cluster.CompanyId is the only foreign key in this model that points at
                        // it.
                        modelBuilder.Entity("Sky.WelleRio.Domain.Companies.Company", b =>
                            {
                                b.Property<int>("CompanyId")
                                    .HasColumnType("int");

                                // Required and limited to three characters. It sits next to an
                                // 80-character name and an optional alternate name.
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

                        // Competencies are defined per property. The key (PropertyId,
                        // CompetencyId) lets each property number its competencies on its own. The
                        // levels of a competency live in CompetencyProficiencyLevels and are
                        // reached through the CompetencyProficiencyLevels navigation bound in the
                        // last pass.
                        modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.Competency", b =>
                            {
                                b.Property<int>("PropertyId")
                                    .HasColumnType("int");

                                b.Property<int>("CompetencyId")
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

                                // Same generated-on-add default of true as AdminUnit.IsActive,
                                // with the same effect when false is inserted.
                                b.Property<bool>("IsActive")
                                    .ValueGeneratedOnAdd()
                                    .HasColumnType("bit")
                                    .HasDefaultValue(true);

                                b.HasKey("PropertyId", "CompetencyId");

                                b.ToTable("Competencies", (string)null);
                            });

                        // An indicator belongs to one competency at one proficiency level. Its
                        // four-column key starts with the three key columns of
                        // CompetencyProficiencyLevel and adds IndicatorId. Those same three
                        // columns form the required foreign key to that level. HasColumnOrder puts
                        // the four key columns at positions 0 to 3 when the table is created.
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

                                // The default false equals the CLR default, so AcceptNAAnswer
                                // stays off unless true is saved explicitly.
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

                                // A required int that is separate from the IndicatorId key. This
                                // model declares no index or uniqueness rule on it.
                                b.Property<int>("IndicatorNumber")
                                    .HasColumnType("int");

                                // decimal(19,4) keeps four decimal places and up to fifteen
                                // integer digits. A weight of one third computed in C# is stored
                                // as 0.3333, so three such weights add up to 0.9999 in the
                                // database, not 1.
                                b.Property<decimal>("Weight")
                                    .HasColumnType("decimal(19,4)");

                                b.HasKey("PropertyId", "CompetencyId", "ProficiencyLevelId", "IndicatorId");

                                b.ToTable("CompetencyIndicators", (string)null);
                            });

                        // Pairs a competency with a proficiency level and adds the scoring
                        // settings for that pairing. Its key (PropertyId, CompetencyId,
                        // ProficiencyLevelId) is the target of both CompetencyIndicators and
                        // CompetencyRuleOutcomes.
                        modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.CompetencyProficiencyLevel", b =>
                            {
                                b.Property<int>("PropertyId")
                                    .HasColumnType("int");

                                b.Property<int>("CompetencyId")
                                    .HasColumnType("int");

                                b.Property<int>("ProficiencyLevelId")
                                    .HasColumnType("int");

                                // Defaults to true and is generated on add, so, as with
                                // AdminUnit.IsActive, inserting false through EF stores true.
                                b.Property<bool>("HasEqualWeightIndicators")
                                    .ValueGeneratedOnAdd()
                                    .HasColumnType("bit")
                                    .HasDefaultValue(true);

                                b.Property<bool>("IsActive")
                                    .ValueGeneratedOnAdd()
                                    .HasColumnType("bit")
                                    .HasDefaultValue(true);

                                // PassingScore holds a score value, not an id. Together with
                                // PropertyId and RatingScaleId it forms the foreign key into
                                // RatingScaleScores, so a level can only name a passing score that
                                // its own rating scale defines. For example, if scale 4 in
                                // property 2 has scores 1 to 5, PassingScore 3 is accepted and 6
                                // is rejected by the constraint.
                                b.Property<int>("PassingScore")
                                    .HasColumnType("int");

                                b.Property<int>("RatingScaleId")
                                    .HasColumnType("int");

                                b.HasKey("PropertyId", "CompetencyId", "ProficiencyLevelId");

                                // Finds every competency that uses a given level within a
                                // property. The primary key cannot serve this filter, because
                                // CompetencyId comes between PropertyId and ProficiencyLevelId
                                // there.
                                b.HasIndex(new[] { "PropertyId", "ProficiencyLevelId" }).HasDatabaseName("IX_ProficiencyLevel");

                                // Same column order as the RatingScaleScores key, so the
                                // passing-score foreign key check and lookups by scale and score
                                // can use this index.
                                b.HasIndex(new[] { "PropertyId", "RatingScaleId", "PassingScore" }).HasDatabaseName("IX_PassingScore");

                                b.ToTable("CompetencyProficiencyLevels", (string)null);
                            });

                        // A rule is keyed per property. It holds six nullable references (admin
                        // unit, grade collection, grade, position collection, position, position
                        // state) and its outcomes in CompetencyRuleOutcomes. Only PropertyId,
                        // RuleId, RuleNumber and HasEqualWeightCompetencies are required.
                        modelBuilder.Entity("Sky.WelleRio.Domain.CompetencyRules.CompetencyRule", b =>
                            {
                                b.Property<int>("PropertyId")
                                    .HasColumnType("int");

                                b.Property<int>("RuleId")
                                    .HasColumnType("int");

                                // Nullable. When it is null, SQL Server skips the composite
                                // (PropertyId, AdminUnitId) foreign key check, so a rule without
                                // an admin unit needs no AdminUnit row. GradeCollectionId,
                                // GradeId, PositionCollectionId and PositionId below follow the
                                // same rule with their own foreign keys.
                                b.Property<int?>("AdminUnitId")
                                    .HasColumnType("int");

                                // Paired with PropertyId, this points at a SystemCollection in the
                                // same property. PositionCollectionId points at the same table
                                // through a separate foreign key with its own constraint name.
                                b.Property<int?>("GradeCollectionId")
                                    .HasColumnType("int");

                                b.Property<int?>("GradeId")
                                    .HasColumnType("int");

                                // Defaults to true and is generated on add, with the same insert
                                // behaviour for false as AdminUnit.IsActive.
                                b.Property<bool>("HasEqualWeightCompetencies")
                                    .ValueGeneratedOnAdd()
                                    .HasColumnType("bit")
                                    .HasDefaultValue(true);

                                b.Property<int?>("PositionCollectionId")
                                    .HasColumnType("int");

                                b.Property<int?>("PositionId")
                                    .HasColumnType("int");

                                // Refers to the global PositionStates lookup. Unlike the other
                                // references on this table, it is not paired with PropertyId, and
                                // its index covers this column alone.
                                b.Property<int?>("PositionStateId")
                                    .HasColumnType("int");

                                b.Property<int>("RuleNumber")
                                    .HasColumnType("int");

                                b.HasKey("PropertyId", "RuleId");

                                // Each of the rule's foreign keys gets its own named index, with
                                // columns in the same order as the key.
                                b.HasIndex(new[] { "PositionStateId" }).HasDatabaseName("IX_PositionState");

                                b.HasIndex(new[] { "PropertyId", "AdminUnitId" }).HasDatabaseName("IX_AdminUnit");

                                b.HasIndex(new[] { "PropertyId", "GradeCollectionId" }).HasDatabaseName("IX_GradeSystemCollection");

                                b.HasIndex(new[] { "PropertyId", "GradeId" }).HasDatabaseName("IX_Grade");

                                b.HasIndex(new[] { "PropertyId", "PositionCollectionId" }).HasDatabaseName("IX_PositionSystemCollection");

                                // SQL Server index names only have to be unique within one table,
                                // so IX_Position and IX_Grade can appear on several tables in this
                                // model.
                                b.HasIndex(new[] { "PropertyId", "PositionId" }).HasDatabaseName("IX_Position");

                                b.ToTable("CompetencyRules", (string)null);
                            });

                        // Outcome rows belong to a rule through (PropertyId, RuleId) and are
                        // deleted with the rule by cascade. Each outcome names a competency and a
                        // level. Those two, plus PropertyId, must match an existing
                        // CompetencyProficiencyLevels row.
                        modelBuilder.Entity("Sky.WelleRio.Domain.CompetencyRules.CompetencyRuleOutcome", b =>
                            {
                                b.Property<int>("PropertyId")
                                    .HasColumnType("int");

                                b.Property<int>("RuleId")
                                    .HasColumnType("int");

                                // RuleOutcomeId numbers the outcomes within one rule. Because
                                // RuleId is part of the key, the same value can appear again under
                                // another rule.
                                b.Property<int>("RuleOutcomeId")
                                    .HasColumnType("int");

                                b.Property<int>("CompetencyId")
                                    .HasColumnType("int");

                                // MustPass and MustPassPreviousLevel both default to false, which
                                // equals the CLR default. An outcome that sets neither is stored
                                // with both flags off.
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

                                // Same decimal(19,4) precision and scale as the indicator weights.
                                b.Property<decimal>("Weight")
                                    .HasColumnType("decimal(19,4)");

                                b.HasKey("PropertyId", "RuleId", "RuleOutcomeId");

                                // Same column order as the foreign key to
                                // CompetencyProficiencyLevels, so deleting a level can check for
                                // outcomes using this index.
                                b.HasIndex(new[] { "PropertyId", "CompetencyId", "ProficiencyLevelId" }).HasDatabaseName("IX_ProficiencyLevels");

                                b.ToTable("CompetencyRuleOutcomes", (string)null);
                            });

                        // Employees are identified by a six-character number within a property, so
                        // the key (PropertyId, EmployeeNumber) allows the same number in two
                        // properties. An employee must sit on a unit-and-position pair from
                        // AdminUnitPositions and hold a grade allowed for that position in
                        // PositionGrades. Both rules come from composite foreign keys that share
                        // PositionId and are declared in the relationship pass.
                        modelBuilder.Entity("Sky.WelleRio.Domain.Employees.Employee", b =>
                            {
                                b.Property<int>("PropertyId")
                                    .HasColumnType("int");

                                // Part of the primary key, so the column is NOT NULL even though
                                // IsRequired is not called. Its six-character width must stay
                                // equal to the head and user columns that refer to it.
                                b.Property<string>("EmployeeNumber")
                                    .HasMaxLength(6)
                                    .HasColumnType("nvarchar(6)");

                                b.Property<int>("AdminUnitId")
                                    .HasColumnType("int");

                                b.Property<string>("BusinessEmail")
                                    .HasMaxLength(50)
                                    .HasColumnType("nvarchar(50)");

                                // Name parts 1 and 4 are required and parts 2 and 3 are optional.
                                // Each has an optional alternate form of the same 20-character
                                // length.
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

                                // EmployeeStateId and PositionStateId refer to the global
                                // EmployeeStates and PositionStates lookups, so neither is paired
                                // with PropertyId.
                                b.Property<int>("EmployeeStateId")
                                    .HasColumnType("int");

                                b.Property<int>("GradeId")
                                    .HasColumnType("int");

                                // Mapped to SQL date, so only the calendar day is kept. A DateTime
                                // saved with a time of day loses it and reads back at midnight.
                                b.Property<DateTime>("JoiningDate")
                                    .HasColumnType("date");

                                b.Property<string>("MobileNumber")
                                    .HasMaxLength(15)
                                    .HasColumnType("nvarchar(15)");

                                b.Property<string>("PhotoKey")
                                    .HasMaxLength(512)
                                    .HasColumnType("nvarchar(512)");

                                // PositionId is part of two foreign keys at once, (PropertyId,
                                // AdminUnitId, PositionId) and (PropertyId, PositionId, GradeId).
                                // This ties the unit placement and the grade to the same position.
                                b.Property<int>("PositionId")
                                    .HasColumnType("int");

                                b.Property<int>("PositionStateId")
                                    .HasColumnType("int");

                                b.Property<string>("SignatureKey")
                                    .HasMaxLength(512)
                                    .HasColumnType("nvarchar(512)");

                                b.HasKey("PropertyId", "EmployeeNumber");

                                b.HasIndex(new[] { "EmployeeStateId" }).HasDatabaseName("IX_EmployeeState");

                                b.HasIndex(new[] { "PositionStateId" }).HasDatabaseName("IX_PositionState");

                                // The two composite indexes follow the column order of the two
                                // composite foreign keys, so each key check and each lookup from
                                // the unit or grade side can use an index.
                                b.HasIndex(new[] { "PropertyId", "AdminUnitId", "PositionId" }).HasDatabaseName("IX_AdminUnitPosition");

                                b.HasIndex(new[] { "PropertyId", "PositionId", "GradeId" }).HasDatabaseName("IX_PositionGrade");

                                b.ToTable("Employees", (string)null);
                            });

                        // Global lookup of employee states. Employee.EmployeeStateId refers to it
                        // with a required NoAction foreign key, so a state still used by an
                        // employee cannot be deleted.
                        modelBuilder.Entity("Sky.WelleRio.Domain.Employees.EmployeeState", b =>
                            {
                                b.Property<int>("ID")
                                    .HasColumnType("int")
                                    .HasColumnOrder(0)
                                    .HasColumnName("EmployeeStateId");

                                b.Property<string>("Name")
                                    .IsRequired()
                                    .HasMaxLength(15)
                                    .HasColumnType("nvarchar(15)")
                                    .HasColumnOrder(1)
                                    .HasColumnName("EmployeeStateName");

                                b.Property<string>("NameAlternate")
                                    .HasMaxLength(15)
                                    .HasColumnType("nvarchar(15)")
                                    .HasColumnOrder(2)
                                    .HasColumnName("EmployeeStateNameAlternate");

                                b.HasKey("ID");

                                b.ToTable("EmployeeStates", (string)null);
                            });

                        // Forms belong to a property and are typed by a global AppraisalType.
                        // Sections hang off a form through (PropertyId, FormId), and question
                        // placements hang off a section through (PropertyId, FormId, SectionId),
                        // so each level's key extends the one above it.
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

                                // Indexes the type column alone, because AppraisalTypeId refers to
                                // a global table whose key has a single column.
                                b.HasIndex(new[] { "AppraisalTypeId" }).HasDatabaseName("IX_AppraisalType");

                                b.ToTable("Forms", (string)null);
                            });

                        // A section sits inside one form. Its key extends the form's key with
                        // SectionId, and its AppraisalMethodId refers to the global
                        // AppraisalMethods table.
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

                                // A plain required int next to the SectionId key. This model
                                // neither ties it to SectionId nor makes it unique.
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

                                b.HasIndex(new[] { "AppraisalMethodId" }).HasDatabaseName("IX_AppraisalMethod");

                                b.ToTable("FormSections", (string)null);
                            });

                        // Places a question from the property's Questions table into a form
                        // section. The four-column key lets a question appear at most once in a
                        // given section, while it can still be reused in other sections and forms.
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

                                // Defaults to true and is generated on add, so inserting
                                // AllowNotes = false through EF stores true. Only a later update
                                // can turn it off.
                                b.Property<bool>("AllowNotes")
                                    .ValueGeneratedOnAdd()
                                    .HasColumnType("bit")
                                    .HasDefaultValue(true);

                                b.Property<int>("QuestionNumber")
                                    .HasColumnType("int");

                                b.HasKey("PropertyId", "FormId", "SectionId", "QuestionId");

                                // Lookups from the question side, such as every section that uses
                                // a question, filter on (PropertyId, QuestionId) and use this
                                // index. So does the NoAction check when a question is deleted.
                                b.HasIndex(new[] { "PropertyId", "QuestionId" }).HasDatabaseName("IX_Question");

                                b.ToTable("FormSectionQuestions", (string)null);
                            });

                        // Grades are kept per property. CompetencyRules, PositionGrades and
                        // SystemCollectionGrades refer to them through (PropertyId, GradeId).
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

                                // Generated-on-add default of true, with the same insert behaviour
                                // as AdminUnit.IsActive.
                                b.Property<bool>("IsActive")
                                    .ValueGeneratedOnAdd()
                                    .HasColumnType("bit")
                                    .HasDefaultValue(true);

                                b.HasKey("PropertyId", "GradeId");

                                b.ToTable("Grades", (string)null);
                            });

                        // Positions are kept per property. Deleting one cascades to its
                        // AdminUnitPositions and PositionGrades rows. Employees refer to those
                        // rows with NoAction, and CompetencyRules and SystemCollectionPositions
                        // refer to the position itself with NoAction, so the delete fails while
                        // any of them still points at it.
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

                        // Lists the grades a position may carry. Its key is the target of
                        // Employee's (PropertyId, PositionId, GradeId) foreign key. Both of its
                        // own foreign keys cascade, so removing a position or a grade also removes
                        // the pairing rows, unless an employee still uses one.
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

                                // Supports cascades and lookups from the grade side. The primary
                                // key already starts with PropertyId, PositionId for the position
                                // side.
                                b.HasIndex(new[] { "PropertyId", "GradeId" }).HasDatabaseName("IX_Grade");

                                b.ToTable("PositionGrades", (string)null);
                            });

                        // Global lookup of position states, referenced by both Employees and
                        // CompetencyRules. Employees require a state; rules may leave it null.
                        modelBuilder.Entity("Sky.WelleRio.Domain.Positions.PositionState", b =>
                            {
                                b.Property<int>("ID")
                                    .HasColumnType("int")
                                    .HasColumnOrder(0)
                                    .HasColumnName("PositionStateId");

                                b.Property<string>("Name")
                                    .IsRequired()
                                    .HasMaxLength(20)
                                    .HasColumnType("nvarchar(20)")
                                    .HasColumnOrder(1)
                                    .HasColumnName("PositionStateName");

                                b.Property<string>("NameAlternate")
                                    .HasMaxLength(20)
                                    .HasColumnType("nvarchar(20)")
                                    .HasColumnOrder(2)
                                    .HasColumnName("PositionStateNameAlternate");

                                b.HasKey("ID");

                                b.ToTable("PositionStates", (string)null);
                            });

                        // Proficiency levels are kept per property. Each has a required
                        // LevelNumber and a Color, which is an owned type added in the
                        // relationship pass and stored in this same table.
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

                        // Each property belongs to one cluster. Competencies, CompetencyRules,
                        // Forms, Grades, Positions, ProficiencyLevels, PropertyPreferences,
                        // Questions, RatingScales, RatingScaleScores, RoleProperties and
                        // SystemCollections hold a direct foreign key to it. All of these use
                        // NoAction except PropertyPreferences, so deleting a property fails while
                        // any of those rows remain.
                        modelBuilder.Entity("Sky.WelleRio.Domain.Properties.Property", b =>
                            {
                                b.Property<int>("PropertyId")
                                    .HasColumnType("int");

                                b.Property<int>("ClusterId")
                                    .HasColumnType("int");

                                b.Property<string>("LogoKey")
                                    .HasMaxLength(512)
                                    .HasColumnType("nvarchar(512)");

                                // The code (three characters) and the symbol (two characters) are
                                // both required, next to an 80-character required name.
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
                                    .HasMaxLength(2)
                                    .HasColumnType("nvarchar(2)");

                                b.HasKey("PropertyId");

                                b.HasIndex(new[] { "ClusterId" }).HasDatabaseName("IX_Cluster");

                                b.ToTable("Properties", (string)null);
                            });

                        // A one-to-one preferences row keyed by the property's own id and deleted
                        // with the property by cascade. It also points at a rating scale of the
                        // same property and at a global weighing method.
                        modelBuilder.Entity("Sky.WelleRio.Domain.Properties.PropertyPreferences", b =>
                            {
                                b.Property<int>("PropertyId")
                                    .HasColumnType("int");

                                // Paired with PropertyId, this refers to RatingScales, so the
                                // preferred competency scale must belong to the same property. It
                                // is required and not nullable, so the scale must exist before the
                                // preferences row can be inserted.
                                b.Property<int>("CompetencyRatingScaleId")
                                    .HasColumnType("int");

                                // No database default is declared, so a DefaultPageSize left unset
                                // is stored as 0.
                                b.Property<int>("DefaultPageSize")
                                    .HasColumnType("int");

                                b.Property<string>("TimeZoneID")
                                    .HasMaxLength(100)
                                    .HasColumnType("nvarchar(100)");

                                // Generated on add with a database default of 1. EF leaves the
                                // column out when the value equals the int sentinel 0, so leaving
                                // WeighingMethodId at 0 stores 1, and 0 itself can never be
                                // inserted through EF.
                                b.Property<int>("WeighingMethodId")
                                    .ValueGeneratedOnAdd()
                                    .HasColumnType("int")
                                    .HasDefaultValue(1);

                                b.HasKey("PropertyId");

                                b.HasIndex(new[] { "WeighingMethodId" }).HasDatabaseName("IX_WeighingMethod");

                                b.HasIndex(new[] { "PropertyId", "CompetencyRatingScaleId" }).HasDatabaseName("IX_CompetencyRatingScale");

                                b.ToTable("PropertyPreferences", (string)null);
                            });

                        // Questions belong to a property and to a global appraisal method.
                        // FormSectionQuestions reuses them by (PropertyId, QuestionId).
                        modelBuilder.Entity("Sky.WelleRio.Domain.Questions.Question", b =>
                            {
                                b.Property<int>("PropertyId")
                                    .HasColumnType("int");

                                b.Property<int>("QuestionId")
                                    .HasColumnType("int");

                                // A nullable int; null is stored as NULL, and this model puts no
                                // check constraint on its range.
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

                                b.HasIndex(new[] { "AppraisalMethodId" }).HasDatabaseName("IX_AppraisalMethod");

                                b.ToTable("Questions", (string)null);
                            });

                        // Global lookup of emoji sets. RatingScale.EmojiSetId may refer to it or
                        // stay null.
                        modelBuilder.Entity("Sky.WelleRio.Domain.RatingScales.EmojiSet", b =>
                            {
                                b.Property<int>("ID")
                                    .HasColumnType("int")
                                    .HasColumnOrder(0)
                                    .HasColumnName("EmojiSetId");

                                b.Property<string>("Name")
                                    .IsRequired()
                                    .HasMaxLength(20)
                                    .HasColumnType("nvarchar(20)")
                                    .HasColumnOrder(1)
                                    .HasColumnName("EmojiSetName");

                                b.Property<string>("NameAlternate")
                                    .HasMaxLength(20)
                                    .HasColumnType("nvarchar(20)")
                                    .HasColumnOrder(2)
                                    .HasColumnName("EmojiSetNameAlternate");

                                b.HasKey("ID");

                                b.ToTable("EmojiSets", (string)null);
                            });

                        // Rating scales are kept per property and typed by a global
                        // RatingScaleType. The numeric columns RangeFrom, RangeTo, StepSize and
                        // NumberOfScores, and EmojiSetId, are all nullable. This model does not
                        // check them against each other or against the rows in RatingScaleScores.
                        modelBuilder.Entity("Sky.WelleRio.Domain.RatingScales.RatingScale", b =>
                            {
                                b.Property<int>("PropertyId")
                                    .HasColumnType("int");

                                b.Property<int>("RatingScaleId")
                                    .HasColumnType("int");

                                b.Property<string>("AnchorLabelFrom")
                                    .HasMaxLength(20)
                                    .HasColumnType("nvarchar(20)");

                                b.Property<string>("AnchorLabelTo")
                                    .HasMaxLength(20)
                                    .HasColumnType("nvarchar(20)");

                                b.Property<int?>("EmojiSetId")
                                    .HasColumnType("int");

                                b.Property<int?>("NumberOfScores")
                                    .HasColumnType("int");

                                b.Property<int?>("RangeFrom")
                                    .HasColumnType("int");

                                b.Property<int?>("RangeTo")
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

                                b.Property<int?>("StepSize")
                                    .HasColumnType("int");

                                b.HasKey("PropertyId", "RatingScaleId");

                                // EmojiSetId is optional, and a null value skips the EmojiSets
                                // foreign key. Both this index and the one below cover single
                                // columns because they point at global lookups.
                                b.HasIndex(new[] { "EmojiSetId" }).HasDatabaseName("IX_EmojiSet");

                                b.HasIndex(new[] { "RatingScaleTypeId" }).HasDatabaseName("IX_RatingScaleType");

                                b.ToTable("RatingScales", (string)null);
                            });

                        // Each row is one score value of one scale. The key (PropertyId,
                        // RatingScaleId, Score) keeps a score unique within its scale and is the
                        // target of CompetencyProficiencyLevel's PassingScore foreign key.
                        modelBuilder.Entity("Sky.WelleRio.Domain.RatingScales.RatingScaleScore", b =>
                            {
                                b.Property<int>("PropertyId")
                                    .HasColumnType("int");

                                b.Property<int>("RatingScaleId")
                                    .HasColumnType("int");

                                b.Property<int>("Score")
                                    .HasColumnType("int");

                                // Every score must carry a description of up to 50 characters; the
                                // alternate description is optional.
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

                        // Global lookup of rating scale types. RatingScale.RatingScaleTypeId
                        // refers to it through a required NoAction foreign key.
                        modelBuilder.Entity("Sky.WelleRio.Domain.RatingScales.RatingScaleType", b =>
                            {
                                b.Property<int>("ID")
                                    .HasColumnType("int")
                                    .HasColumnOrder(0)
                                    .HasColumnName("RatingScaleTypeId");

                                b.Property<string>("Name")
                                    .IsRequired()
                                    .HasMaxLength(20)
                                    .HasColumnType("nvarchar(20)")
                                    .HasColumnOrder(1)
                                    .HasColumnName("RatingScaleTypeName");

                                b.Property<string>("NameAlternate")
                                    .HasMaxLength(20)
                                    .HasColumnType("nvarchar(20)")
                                    .HasColumnOrder(2)
                                    .HasColumnName("RatingScaleTypeNameAlternate");

                                b.HasKey("ID");

                                b.ToTable("RatingScaleTypes", (string)null);
                            });

                        // Roles belong to a cluster, not a property. A role is enabled per
                        // property through RoleProperties, and only after that can it be limited
                        // to admin units or granted to users.
                        modelBuilder.Entity("Sky.WelleRio.Domain.Roles.Role", b =>
                            {
                                b.Property<int>("RoleId")
                                    .HasColumnType("int");

                                b.Property<int>("ClusterId")
                                    .HasColumnType("int");

                                // The only unbounded text column in this model, nvarchar(max).
                                // Every other string column has a length limit.
                                b.Property<string>("Description")
                                    .HasColumnType("nvarchar(max)");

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

                                b.HasIndex(new[] { "ClusterId" }).HasDatabaseName("IX_Cluster");

                                b.ToTable("Roles", (string)null);
                            });

                        // Limits a role within a property to certain admin units. PropertyId is
                        // shared between the two foreign keys, so the unit must belong to the same
                        // property for which the role is enabled in RoleProperties.
                        modelBuilder.Entity("Sky.WelleRio.Domain.Roles.RoleAdminUnit", b =>
                            {
                                b.Property<int>("RoleId")
                                    .HasColumnType("int");

                                b.Property<int>("PropertyId")
                                    .HasColumnType("int");

                                b.Property<int>("AdminUnitId")
                                    .HasColumnType("int");

                                b.HasKey("RoleId", "PropertyId", "AdminUnitId");

                                // Same column order as the AdminUnits foreign key, so the cascade
                                // from a deleted unit can find these rows by index.
                                b.HasIndex(new[] { "PropertyId", "AdminUnitId" }).HasDatabaseName("IX_AdminUnit");

                                b.ToTable("RoleAdminUnits", (string)null);
                            });

                        // Enables a role in a property. Its key (RoleId, PropertyId) is the
                        // principal for both RoleAdminUnits and UserRoles.
                        modelBuilder.Entity("Sky.WelleRio.Domain.Roles.RoleProperty", b =>
                            {
                                b.Property<int>("RoleId")
                                    .HasColumnType("int");

                                b.Property<int>("PropertyId")
                                    .HasColumnType("int");

                                b.HasKey("RoleId", "PropertyId");

                                // Lookups of roles by property, and the NoAction check when a
                                // property is deleted, use this single-column index.
                                b.HasIndex(new[] { "PropertyId" }).HasDatabaseName("IX_Property");

                                b.ToTable("RoleProperties", (string)null);
                            });

                        // A named collection inside a property, typed by the global
                        // SystemCollectionTypes table. Its members live in SystemCollectionGrades
                        // and SystemCollectionPositions. CompetencyRules can point at a collection
                        // through either GradeCollectionId or PositionCollectionId.
                        modelBuilder.Entity("Sky.WelleRio.Domain.SystemCollections.SystemCollection", b =>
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

                                b.Property<int>("CollectionTypeID")
                                    .HasColumnType("int");

                                b.HasKey("PropertyId", "CollectionId");

                                // Indexes the type column alone, because SystemCollectionTypes has
                                // a single-column key.
                                b.HasIndex(new[] { "CollectionTypeID" }).HasDatabaseName("IX_SystemCollectionType");

                                b.ToTable("SystemCollections", (string)null);
                            });

                        // A membership row placing a grade in a collection of the same property.
                        // Deleting the collection cascades here. Deleting a grade that is still a
                        // member fails, because the grade side uses NoAction.
                        modelBuilder.Entity("Sky.WelleRio.Domain.SystemCollections.SystemCollectionGrade", b =>
                            {
                                b.Property<int>("PropertyId")
                                    .HasColumnType("int");

                                b.Property<int>("CollectionId")
                                    .HasColumnType("int");

                                b.Property<int>("GradeId")
                                    .HasColumnType("int");

                                b.HasKey("PropertyId", "CollectionId", "GradeId");

                                // Supports the NoAction check when a grade is deleted, and lookups
                                // of which collections contain a grade.
                                b.HasIndex(new[] { "PropertyId", "GradeId" }).HasDatabaseName("IX_Grade");

                                b.ToTable("SystemCollectionGrades", (string)null);
                            });

                        // A membership row placing a position in a collection of the same
                        // property. It follows the same delete rules as the grade memberships: the
                        // collection cascades, and the position blocks.
                        modelBuilder.Entity("Sky.WelleRio.Domain.SystemCollections.SystemCollectionPosition", b =>
                            {
                                b.Property<int>("PropertyId")
                                    .HasColumnType("int");

                                b.Property<int>("CollectionId")
                                    .HasColumnType("int");

                                b.Property<int>("PositionId")
                                    .HasColumnType("int");

                                b.HasKey("PropertyId", "CollectionId", "PositionId");

                                b.HasIndex(new[] { "PropertyId", "PositionId" }).HasDatabaseName("IX_Position");

                                b.ToTable("SystemCollectionPositions", (string)null);
                            });

                        // Global lookup of collection types. SystemCollection.CollectionTypeID
                        // refers to it, and the lookup's ID is stored in a column of the same
                        // name.
                        modelBuilder.Entity("Sky.WelleRio.Domain.SystemCollections.SystemCollectionType", b =>
                            {
                                b.Property<int>("ID")
                                    .HasColumnType("int")
                                    .HasColumnOrder(0)
                                    .HasColumnName("CollectionTypeID");

                                b.Property<string>("Name")
                                    .IsRequired()
                                    .HasMaxLength(20)
                                    .HasColumnType("nvarchar(20)")
                                    .HasColumnOrder(1)
                                    .HasColumnName("CollectionTypeName");

                                b.Property<string>("NameAlternate")
                                    .HasMaxLength(20)
                                    .HasColumnType("nvarchar(20)")
                                    .HasColumnOrder(2)
                                    .HasColumnName("CollectionTypeNameAlternate");

                                b.HasKey("ID");

                                b.ToTable("SystemCollectionTypes", (string)null);
                            });

                        // Users belong to a cluster. Each has a required user type and an optional
                        // scope, and may be linked to one employee through the nullable pair
                        // (EmployeePropertyId, EmployeeNumber). UserId has no generation declared,
                        // so it is supplied on insert.
                        modelBuilder.Entity("Sky.WelleRio.Domain.Users.User", b =>
                            {
                                b.Property<int>("UserId")
                                    .HasColumnType("int");

                                b.Property<int>("ClusterId")
                                    .HasColumnType("int");

                                b.Property<string>("EmployeeNumber")
                                    .HasMaxLength(6)
                                    .HasColumnType("nvarchar(6)");

                                // Kept apart from anything else on the user, so the linked
                                // employee can be in any property. If either part of the pair is
                                // null, the Employees foreign key is not checked.
                                b.Property<int?>("EmployeePropertyId")
                                    .HasColumnType("int");

                                // Required, up to 20 characters. The display name below is
                                // optional and allows up to 50.
                                b.Property<string>("LoginId")
                                    .IsRequired()
                                    .HasMaxLength(20)
                                    .HasColumnType("nvarchar(20)");

                                b.Property<string>("UserName")
                                    .HasMaxLength(50)
                                    .HasColumnType("nvarchar(50)");

                                b.Property<int?>("UserScopeId")
                                    .HasColumnType("int");

                                b.Property<int>("UserTypeId")
                                    .HasColumnType("int");

                                b.HasKey("UserId");

                                b.HasIndex(new[] { "ClusterId" }).HasDatabaseName("IX_Cluster");

                                b.HasIndex(new[] { "UserScopeId" }).HasDatabaseName("IX_UserScope");

                                b.HasIndex(new[] { "UserTypeId" }).HasDatabaseName("IX_UserType");

                                // Same column order as the Employees foreign key, so the NoAction
                                // check when an employee is deleted can seek.
                                b.HasIndex(new[] { "EmployeePropertyId", "EmployeeNumber" }).HasDatabaseName("IX_Employee");

                                b.ToTable("Users", (string)null);
                            });

                        // Grants a role to a user in a property. The foreign key (RoleId,
                        // PropertyId) into RoleProperties only allows grants where the role is
                        // enabled for that property. Deleting the user removes these rows by
                        // cascade; deleting a RoleProperty row that still has grants fails.
                        modelBuilder.Entity("Sky.WelleRio.Domain.Users.UserRole", b =>
                            {
                                b.Property<int>("UserId")
                                    .HasColumnType("int");

                                b.Property<int>("RoleId")
                                    .HasColumnType("int");

                                b.Property<int>("PropertyId")
                                    .HasColumnType("int");

                                // StartDate is required and EndDate is nullable. Both are SQL date
                                // columns, so time of day is dropped, and this model adds no
                                // constraint ordering the two.
                                b.Property<DateTime?>("EndDate")
                                    .HasColumnType("date");

                                b.Property<DateTime>("StartDate")
                                    .HasColumnType("date");

                                b.HasKey("UserId", "RoleId", "PropertyId");

                                b.HasIndex(new[] { "RoleId", "PropertyId" }).HasDatabaseName("IX_RoleProperty");

                                b.ToTable("UserRoles", (string)null);
                            });

                        // Global lookup of user scopes. User.UserScopeId refers to it and may be
                        // null.
                        modelBuilder.Entity("Sky.WelleRio.Domain.Users.UserScope", b =>
                            {
                                b.Property<int>("ID")
                                    .HasColumnType("int")
                                    .HasColumnOrder(0)
                                    .HasColumnName("ScopeID");

                                b.Property<string>("Name")
                                    .IsRequired()
                                    .HasMaxLength(20)
                                    .HasColumnType("nvarchar(20)")
                                    .HasColumnOrder(1)
                                    .HasColumnName("ScopeName");

                                b.Property<string>("NameAlternate")
                                    .HasMaxLength(20)
                                    .HasColumnType("nvarchar(20)")
                                    .HasColumnOrder(2)
                                    .HasColumnName("ScopeNameAlternate");

                                b.HasKey("ID");

                                b.ToTable("UserScopes", (string)null);
                            });

                        // Global lookup of user types. Every user must refer to one through
                        // UserTypeId.
                        modelBuilder.Entity("Sky.WelleRio.Domain.Users.UserType", b =>
                            {
                                b.Property<int>("ID")
                                    .HasColumnType("int")
                                    .HasColumnOrder(0)
                                    .HasColumnName("UserTypeId");

                                b.Property<string>("Name")
                                    .IsRequired()
                                    .HasMaxLength(20)
                                    .HasColumnType("nvarchar(20)")
                                    .HasColumnOrder(1)
                                    .HasColumnName("UserTypeName");

                                b.Property<string>("NameAlternate")
                                    .HasMaxLength(20)
                                    .HasColumnType("nvarchar(20)")
                                    .HasColumnOrder(2)
                                    .HasColumnName("UserTypeNameAlternate");

                                b.HasKey("ID");

                                b.ToTable("UserTypes", (string)null);
                            });

                        // Second pass: relationships. Each block reopens, by name, an entity
                        // declared above. HasOne with a null navigation means the dependent has no
                        // reference property, and WithMany() without a name means the principal
                        // has no collection for that relationship.
                        modelBuilder.Entity("Sky.WelleRio.Domain.AdminUnits.AdminUnit", b =>
                            {
                                // Optional, since IsRequired is not called, so both columns may be
                                // null. With NoAction, an employee who still heads a unit cannot
                                // be deleted until the unit's head columns are cleared or the unit
                                // is removed.
                                b.HasOne("Sky.WelleRio.Domain.Employees.Employee", null)
                                    .WithMany()
                                    .HasForeignKey("AdminUnitHeadPropertyId", "AdminUnitHeadNumber")
                                    .OnDelete(DeleteBehavior.NoAction)
                                    .HasConstraintName("FK_AdminUnits_Employees_AdminUnitHeadNumber");

                                // Self-reference to the parent unit. With NoAction, deleting a
                                // unit that still has children fails, so the children must be
                                // re-parented or deleted first, working from the bottom up.
                                b.HasOne("Sky.WelleRio.Domain.AdminUnits.AdminUnit", null)
                                    .WithMany()
                                    .HasForeignKey("PropertyId", "ParentAdminUnitId")
                                    .OnDelete(DeleteBehavior.NoAction)
                                    .HasConstraintName("FK_AdminUnits_AdminUnits_ParentAdminUnit");

                                // NestedSet is an owned value type mapped into the AdminUnits
                                // table itself, adding LeftExtent, NodeLevel and RightExtent to
                                // each unit row. AdminUnitPropertyId and AdminUnitId are both its
                                // key and its link back to the owner. Since it shares the owner's
                                // table, no separate table or join is involved.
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

                                // Marks the owned NestedSet as required, so its columns are part
                                // of every unit row instead of forming an optional dependent with
                                // nullable columns.
                                b.Navigation("NestedSet")
                                    .IsRequired();
                            });

                        modelBuilder.Entity("Sky.WelleRio.Domain.AdminUnits.AdminUnitPosition", b =>
                            {
                                // Cascade: deleting an admin unit deletes its AdminUnitPositions
                                // rows. If an Employee still refers to one of those rows through
                                // its NoAction foreign key, the whole delete fails.
                                b.HasOne("Sky.WelleRio.Domain.AdminUnits.AdminUnit", null)
                                    .WithMany("AdminUnitPositions")
                                    .HasForeignKey("PropertyId", "AdminUnitId")
                                    .OnDelete(DeleteBehavior.Cascade)
                                    .IsRequired()
                                    .HasConstraintName("FK_AdminUnitPositions_AdminUnits");

                                // Deleting a position cascades to these rows as well, under the
                                // same Employee check. Both foreign keys share PropertyId, so the
                                // unit and the position must belong to the same property.
                                b.HasOne("Sky.WelleRio.Domain.Positions.Position", null)
                                    .WithMany()
                                    .HasForeignKey("PropertyId", "PositionId")
                                    .OnDelete(DeleteBehavior.Cascade)
                                    .IsRequired()
                                    .HasConstraintName("FK_AdminUnitPositions_Positions");
                            });

                        modelBuilder.Entity("Sky.WelleRio.Domain.Clusters.Cluster", b =>
                            {
                                // Required and NoAction, so a company cannot be deleted while any
                                // cluster still belongs to it.
                                b.HasOne("Sky.WelleRio.Domain.Companies.Company", null)
                                    .WithMany()
                                    .HasForeignKey("CompanyId")
                                    .OnDelete(DeleteBehavior.NoAction)
                                    .IsRequired()
                                    .HasConstraintName("FK_Clusters_Companies");
                            });

                        modelBuilder.Entity("Sky.WelleRio.Domain.Clusters.ClusterPreferences", b =>
                            {
                                // Optional link to the alternate language. NoAction means a
                                // language still used here cannot be deleted.
                                b.HasOne("Sky.WelleRio.Domain.Clusters.SystemLanguage", null)
                                    .WithMany()
                                    .HasForeignKey("AlternateLanguageCode")
                                    .OnDelete(DeleteBehavior.NoAction)
                                    .HasConstraintName("FK_ClusterPreferences_SystemLanguages_AlternateLanguage");

                                // WithOne names ClusterPreferences as the dependent, so it holds
                                // the foreign key. ClusterId is also its primary key, which makes
                                // the relationship strictly one-to-one. Cascade removes the
                                // preferences with the cluster.
                                b.HasOne("Sky.WelleRio.Domain.Clusters.Cluster", null)
                                    .WithOne("ClusterPreferences")
                                    .HasForeignKey("Sky.WelleRio.Domain.Clusters.ClusterPreferences", "ClusterId")
                                    .OnDelete(DeleteBehavior.Cascade)
                                    .IsRequired()
                                    .HasConstraintName("FK_ClusterPreferences_Clusters");

                                // Required link to the default language. Together with the ENG
                                // default, every preferences row points at an existing
                                // SystemLanguages row.
                                b.HasOne("Sky.WelleRio.Domain.Clusters.SystemLanguage", null)
                                    .WithMany()
                                    .HasForeignKey("DefaultLanguageCode")
                                    .OnDelete(DeleteBehavior.NoAction)
                                    .IsRequired()
                                    .HasConstraintName("FK_ClusterPreferences_SystemLanguages_DefaultLanguage");
                            });

                        modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.Competency", b =>
                            {
                                // Required and NoAction, so a property cannot be deleted while it
                                // still has competencies.
                                b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                                    .WithMany()
                                    .HasForeignKey("PropertyId")
                                    .OnDelete(DeleteBehavior.NoAction)
                                    .IsRequired()
                                    .HasConstraintName("FK_Competencies_Properties");
                            });

                        modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.CompetencyIndicator", b =>
                            {
                                // Indicators link to their competency level with NoAction, and so
                                // do levels to their competency. Removal has to go in order:
                                // indicators first, then levels, then the competency.
                                b.HasOne("Sky.WelleRio.Domain.Competencies.CompetencyProficiencyLevel", null)
                                    .WithMany("Indicators")
                                    .HasForeignKey("PropertyId", "CompetencyId", "ProficiencyLevelId")
                                    .OnDelete(DeleteBehavior.NoAction)
                                    .IsRequired()
                                    .HasConstraintName("FK_CompetencyIndicators_CompetencyProficiencyLevels");
                            });

                        modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.CompetencyProficiencyLevel", b =>
                            {
                                // Binds levels to the competency's CompetencyProficiencyLevels
                                // collection. The competency cannot be deleted while any level
                                // remains.
                                b.HasOne("Sky.WelleRio.Domain.Competencies.Competency", null)
                                    .WithMany("CompetencyProficiencyLevels")
                                    .HasForeignKey("PropertyId", "CompetencyId")
                                    .OnDelete(DeleteBehavior.NoAction)
                                    .IsRequired()
                                    .HasConstraintName("FK_CompetencyProficiencyLevels_Competencies");

                                // Levels must exist in ProficiencyLevels for the same property, so
                                // a competency can only use levels its own property defines.
                                b.HasOne("Sky.WelleRio.Domain.ProficiencyLevels.ProficiencyLevel", null)
                                    .WithMany()
                                    .HasForeignKey("PropertyId", "ProficiencyLevelId")
                                    .OnDelete(DeleteBehavior.NoAction)
                                    .IsRequired()
                                    .HasConstraintName("FK_CompetencyProficiencyLevels_ProficiencyLevels");

                                // The three-column key into RatingScaleScores: the passing score
                                // must be an actual score of the chosen scale in the same
                                // property.
                                b.HasOne("Sky.WelleRio.Domain.RatingScales.RatingScaleScore", null)
                                    .WithMany()
                                    .HasForeignKey("PropertyId", "RatingScaleId", "PassingScore")
                                    .OnDelete(DeleteBehavior.NoAction)
                                    .IsRequired()
                                    .HasConstraintName("FK_CompetencyProficiencyLevels_RatingScaleScores");
                            });

                        modelBuilder.Entity("Sky.WelleRio.Domain.CompetencyRules.CompetencyRule", b =>
                            {
                                // Optional link to the global PositionStates lookup; a null
                                // PositionStateId skips the check.
                                b.HasOne("Sky.WelleRio.Domain.Positions.PositionState", null)
                                    .WithMany()
                                    .HasForeignKey("PositionStateId")
                                    .OnDelete(DeleteBehavior.NoAction)
                                    .HasConstraintName("FK_CompetencyRules_PositionStates");

                                // The only required relationship on CompetencyRules; every other
                                // reference from a rule may be left null.
                                b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                                    .WithMany()
                                    .HasForeignKey("PropertyId")
                                    .OnDelete(DeleteBehavior.NoAction)
                                    .IsRequired()
                                    .HasConstraintName("FK_CompetencyRules_Properties");

                                // Optional composite link to AdminUnits in the same property. The
                                // unit cannot be deleted while a rule still names it.
                                b.HasOne("Sky.WelleRio.Domain.AdminUnits.AdminUnit", null)
                                    .WithMany()
                                    .HasForeignKey("PropertyId", "AdminUnitId")
                                    .OnDelete(DeleteBehavior.NoAction)
                                    .HasConstraintName("FK_CompetencyRules_AdminUnits");

                                // Two relationships to the same SystemCollections principal can
                                // exist side by side because each uses its own dependent column
                                // and its own constraint name. This one goes through
                                // GradeCollectionId.
                                b.HasOne("Sky.WelleRio.Domain.SystemCollections.SystemCollection", null)
                                    .WithMany()
                                    .HasForeignKey("PropertyId", "GradeCollectionId")
                                    .OnDelete(DeleteBehavior.NoAction)
                                    .HasConstraintName("FK_CompetencyRules_GradeSystemCollections");

                                // Optional composite link to a grade in the rule's property; the
                                // grade cannot be deleted while the rule names it.
                                b.HasOne("Sky.WelleRio.Domain.Grades.Grade", null)
                                    .WithMany()
                                    .HasForeignKey("PropertyId", "GradeId")
                                    .OnDelete(DeleteBehavior.NoAction)
                                    .HasConstraintName("FK_CompetencyRules_Grades");

                                // The second link into SystemCollections, through
                                // PositionCollectionId, with the same null and NoAction rules as
                                // the grade collection link.
                                b.HasOne("Sky.WelleRio.Domain.SystemCollections.SystemCollection", null)
                                    .WithMany()
                                    .HasForeignKey("PropertyId", "PositionCollectionId")
                                    .OnDelete(DeleteBehavior.NoAction)
                                    .HasConstraintName("FK_CompetencyRules_PositionSystemCollections");

                                // Optional composite link to a position in the rule's property; it
                                // blocks deleting that position while set.
                                b.HasOne("Sky.WelleRio.Domain.Positions.Position", null)
                                    .WithMany()
                                    .HasForeignKey("PropertyId", "PositionId")
                                    .OnDelete(DeleteBehavior.NoAction)
                                    .HasConstraintName("FK_CompetencyRules_Positions");
                            });

                        modelBuilder.Entity("Sky.WelleRio.Domain.CompetencyRules.CompetencyRuleOutcome", b =>
                            {
                                // Cascade: deleting a rule deletes all of its outcomes. The
                                // outcomes have no other dependents, so nothing can block this
                                // cascade.
                                b.HasOne("Sky.WelleRio.Domain.CompetencyRules.CompetencyRule", null)
                                    .WithMany("CompetencyRuleOutcomes")
                                    .HasForeignKey("PropertyId", "RuleId")
                                    .OnDelete(DeleteBehavior.Cascade)
                                    .IsRequired()
                                    .HasConstraintName("FK_CompetencyRuleOutcomes_CompetencyRules");

                                // Each outcome must name a competency and level pairing that
                                // exists in CompetencyProficiencyLevels. That pairing cannot be
                                // deleted while any outcome uses it.
                                b.HasOne("Sky.WelleRio.Domain.Competencies.CompetencyProficiencyLevel", null)
                                    .WithMany()
                                    .HasForeignKey("PropertyId", "CompetencyId", "ProficiencyLevelId")
                                    .OnDelete(DeleteBehavior.NoAction)
                                    .IsRequired()
                                    .HasConstraintName("FK_CompetencyRuleOutcomes_CompetencyProficiencyLevels");
                            });

                        modelBuilder.Entity("Sky.WelleRio.Domain.Employees.Employee", b =>
                            {
                                // Required link to the global EmployeeStates lookup; a state still
                                // used by an employee cannot be deleted.
                                b.HasOne("Sky.WelleRio.Domain.Employees.EmployeeState", null)
                                    .WithMany()
                                    .HasForeignKey("EmployeeStateId")
                                    .OnDelete(DeleteBehavior.NoAction)
                                    .IsRequired()
                                    .HasConstraintName("FK_Employees_EmployeeStates");

                                // Required link to the global PositionStates lookup, with the same
                                // NoAction rule.
                                b.HasOne("Sky.WelleRio.Domain.Positions.PositionState", null)
                                    .WithMany()
                                    .HasForeignKey("PositionStateId")
                                    .OnDelete(DeleteBehavior.NoAction)
                                    .IsRequired()
                                    .HasConstraintName("FK_Employees_PositionStates");

                                // A required composite key into AdminUnitPositions, so the three
                                // values must exist there together. For example, an employee in
                                // property 2 with AdminUnitId 10 and PositionId 7 needs the row
                                // (2, 10, 7) in AdminUnitPositions.
                                b.HasOne("Sky.WelleRio.Domain.AdminUnits.AdminUnitPosition", null)
                                    .WithMany()
                                    .HasForeignKey("PropertyId", "AdminUnitId", "PositionId")
                                    .OnDelete(DeleteBehavior.NoAction)
                                    .IsRequired()
                                    .HasConstraintName("FK_Employees_AdminUnitPositions");

                                // A second composite key that shares PositionId. Continuing the
                                // example, a GradeId of 3 needs the row (2, 7, 3) in
                                // PositionGrades, so the grade must be one allowed for that same
                                // position.
                                b.HasOne("Sky.WelleRio.Domain.Positions.PositionGrade", null)
                                    .WithMany()
                                    .HasForeignKey("PropertyId", "PositionId", "GradeId")
                                    .OnDelete(DeleteBehavior.NoAction)
                                    .IsRequired()
                                    .HasConstraintName("FK_Employees_PositionGrades");
                            });

                        modelBuilder.Entity("Sky.WelleRio.Domain.Forms.Form", b =>
                            {
                                // Required link to the global AppraisalTypes lookup; a type still
                                // used by a form cannot be deleted.
                                b.HasOne("Sky.WelleRio.Domain.Appraisals.AppraisalType", null)
                                    .WithMany()
                                    .HasForeignKey("AppraisalTypeId")
                                    .OnDelete(DeleteBehavior.NoAction)
                                    .IsRequired()
                                    .HasConstraintName("FK_Forms_AppraisalTypes");

                                // Required and NoAction, so a property cannot be deleted while it
                                // still owns forms.
                                b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                                    .WithMany()
                                    .HasForeignKey("PropertyId")
                                    .OnDelete(DeleteBehavior.NoAction)
                                    .IsRequired()
                                    .HasConstraintName("FK_Forms_Properties");
                            });

                        modelBuilder.Entity("Sky.WelleRio.Domain.Forms.FormSection", b =>
                            {
                                // Each section is tied to one global appraisal method; the method
                                // cannot be deleted while a section uses it.
                                b.HasOne("Sky.WelleRio.Domain.Appraisals.AppraisalMethod", null)
                                    .WithMany()
                                    .HasForeignKey("AppraisalMethodId")
                                    .OnDelete(DeleteBehavior.NoAction)
                                    .IsRequired()
                                    .HasConstraintName("FK_FormSections_AppraisalMethods");

                                // Binds sections to the form's FormSections collection. With
                                // NoAction, a form can only be deleted after its sections are
                                // gone.
                                b.HasOne("Sky.WelleRio.Domain.Forms.Form", null)
                                    .WithMany("FormSections")
                                    .HasForeignKey("PropertyId", "FormId")
                                    .OnDelete(DeleteBehavior.NoAction)
                                    .IsRequired()
                                    .HasConstraintName("FK_FormSections_Forms");
                            });

                        modelBuilder.Entity("Sky.WelleRio.Domain.Forms.FormSectionQuestion", b =>
                            {
                                // A question placed in a section cannot be deleted until it is
                                // removed from every section that uses it.
                                b.HasOne("Sky.WelleRio.Domain.Questions.Question", null)
                                    .WithMany()
                                    .HasForeignKey("PropertyId", "QuestionId")
                                    .OnDelete(DeleteBehavior.NoAction)
                                    .IsRequired()
                                    .HasConstraintName("FK_FormSectionQuestions_Questions");

                                // Binds placements to the section's FormSectionQuestions
                                // collection. Sections, like forms, are deleted from the bottom
                                // up: questions, then sections, then the form.
                                b.HasOne("Sky.WelleRio.Domain.Forms.FormSection", null)
                                    .WithMany("FormSectionQuestions")
                                    .HasForeignKey("PropertyId", "FormId", "SectionId")
                                    .OnDelete(DeleteBehavior.NoAction)
                                    .IsRequired()
                                    .HasConstraintName("FK_FormSectionQuestions_FormSections");
                            });

                        modelBuilder.Entity("Sky.WelleRio.Domain.Grades.Grade", b =>
                            {
                                // Required and NoAction, so a property cannot be deleted while it
                                // still has grades.
                                b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                                    .WithMany()
                                    .HasForeignKey("PropertyId")
                                    .OnDelete(DeleteBehavior.NoAction)
                                    .IsRequired()
                                    .HasConstraintName("FK_Grades_Properties");
                            });

                        modelBuilder.Entity("Sky.WelleRio.Domain.Positions.Position", b =>
                            {
                                // Required and NoAction, so a property cannot be deleted while it
                                // still has positions.
                                b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                                    .WithMany()
                                    .HasForeignKey("PropertyId")
                                    .OnDelete(DeleteBehavior.NoAction)
                                    .IsRequired()
                                    .HasConstraintName("FK_Positions_Properties");
                            });

                        modelBuilder.Entity("Sky.WelleRio.Domain.Positions.PositionGrade", b =>
                            {
                                // Cascade: deleting a grade deletes its PositionGrades rows, but
                                // fails while any employee uses one of them.
                                b.HasOne("Sky.WelleRio.Domain.Grades.Grade", null)
                                    .WithMany()
                                    .HasForeignKey("PropertyId", "GradeId")
                                    .OnDelete(DeleteBehavior.Cascade)
                                    .IsRequired()
                                    .HasConstraintName("FK_PositionGrades_Grades");

                                // Binds the rows to the position's PositionGrades collection and
                                // cascades from the position, under the same employee check.
                                b.HasOne("Sky.WelleRio.Domain.Positions.Position", null)
                                    .WithMany("PositionGrades")
                                    .HasForeignKey("PropertyId", "PositionId")
                                    .OnDelete(DeleteBehavior.Cascade)
                                    .IsRequired()
                                    .HasConstraintName("FK_PositionGrades_Positions");
                            });

                        modelBuilder.Entity("Sky.WelleRio.Domain.ProficiencyLevels.ProficiencyLevel", b =>
                            {
                                // Required and NoAction, so a property cannot be deleted while it
                                // still has proficiency levels.
                                b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                                    .WithMany()
                                    .HasForeignKey("PropertyId")
                                    .OnDelete(DeleteBehavior.NoAction)
                                    .IsRequired()
                                    .HasConstraintName("FK_ProficiencyLevels_Properties");

                                // Color is an owned value type stored in the ProficiencyLevels
                                // row. Its single HexCode member is saved in a required column
                                // named Color with a seven-character limit. The two key properties
                                // link back to the owning level and share its table.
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

                                // Marks the owned Color as required, so every level row carries a
                                // non-null Color value.
                                b.Navigation("Color")
                                    .IsRequired();
                            });

                        modelBuilder.Entity("Sky.WelleRio.Domain.Properties.Property", b =>
                            {
                                // Required and NoAction, so a cluster cannot be deleted while any
                                // property still belongs to it.
                                b.HasOne("Sky.WelleRio.Domain.Clusters.Cluster", null)
                                    .WithMany()
                                    .HasForeignKey("ClusterId")
                                    .OnDelete(DeleteBehavior.NoAction)
                                    .IsRequired()
                                    .HasConstraintName("FK_Properties_Clusters");
                            });

                        modelBuilder.Entity("Sky.WelleRio.Domain.Properties.PropertyPreferences", b =>
                            {
                                // One-to-one with Property, named from the dependent side. This is
                                // the only cascading foreign key into Properties in this model, so
                                // deleting a property removes its preferences row.
                                b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                                    .WithOne("PropertyPreferences")
                                    .HasForeignKey("Sky.WelleRio.Domain.Properties.PropertyPreferences", "PropertyId")
                                    .OnDelete(DeleteBehavior.Cascade)
                                    .IsRequired()
                                    .HasConstraintName("FK_PropertyPreferences_Properties");

                                // Required link to the global WeighingMethods lookup. Together
                                // with the database default of 1, the lookup must contain that id.
                                b.HasOne("Sky.WelleRio.Domain.Appraisals.WeighingMethod", null)
                                    .WithMany()
                                    .HasForeignKey("WeighingMethodId")
                                    .OnDelete(DeleteBehavior.NoAction)
                                    .IsRequired()
                                    .HasConstraintName("FK_PropertyPreferences_WeighingMethods");

                                // The rating scale must belong to the same property because
                                // PropertyId is shared. A scale still chosen in preferences cannot
                                // be deleted.
                                b.HasOne("Sky.WelleRio.Domain.RatingScales.RatingScale", null)
                                    .WithMany()
                                    .HasForeignKey("PropertyId", "CompetencyRatingScaleId")
                                    .OnDelete(DeleteBehavior.NoAction)
                                    .IsRequired()
                                    .HasConstraintName("FK_PropertyPreferences_RatingScales");
                            });

                        modelBuilder.Entity("Sky.WelleRio.Domain.Questions.Question", b =>
                            {
                                // Each question is tied to one global appraisal method; the method
                                // cannot be deleted while questions use it.
                                b.HasOne("Sky.WelleRio.Domain.Appraisals.AppraisalMethod", null)
                                    .WithMany()
                                    .HasForeignKey("AppraisalMethodId")
                                    .OnDelete(DeleteBehavior.NoAction)
                                    .IsRequired()
                                    .HasConstraintName("FK_Questions_AppraisalMethods");

                                // Required and NoAction, so a property cannot be deleted while it
                                // still has questions.
                                b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                                    .WithMany()
                                    .HasForeignKey("PropertyId")
                                    .OnDelete(DeleteBehavior.NoAction)
                                    .IsRequired()
                                    .HasConstraintName("FK_Questions_Properties");
                            });

                        modelBuilder.Entity("Sky.WelleRio.Domain.RatingScales.RatingScale", b =>
                            {
                                // Optional; a scale with a null EmojiSetId needs no EmojiSets row.
                                b.HasOne("Sky.WelleRio.Domain.RatingScales.EmojiSet", null)
                                    .WithMany()
                                    .HasForeignKey("EmojiSetId")
                                    .OnDelete(DeleteBehavior.NoAction)
                                    .HasConstraintName("FK_RatingScales_EmojiSets");

                                // Required and NoAction, so a property cannot be deleted while it
                                // still has rating scales.
                                b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                                    .WithMany()
                                    .HasForeignKey("PropertyId")
                                    .OnDelete(DeleteBehavior.NoAction)
                                    .IsRequired()
                                    .HasConstraintName("FK_RatingScales_Properties");

                                // Required link to the global RatingScaleTypes lookup; a type
                                // still used by a scale cannot be deleted.
                                b.HasOne("Sky.WelleRio.Domain.RatingScales.RatingScaleType", null)
                                    .WithMany()
                                    .HasForeignKey("RatingScaleTypeId")
                                    .OnDelete(DeleteBehavior.NoAction)
                                    .IsRequired()
                                    .HasConstraintName("FK_RatingScales_RatingScaleTypes");
                            });

                        modelBuilder.Entity("Sky.WelleRio.Domain.RatingScales.RatingScaleScore", b =>
                            {
                                // Scores refer to Properties directly as well as through their
                                // scale, so a property with scores also fails the delete check on
                                // this constraint.
                                b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                                    .WithMany()
                                    .HasForeignKey("PropertyId")
                                    .OnDelete(DeleteBehavior.NoAction)
                                    .IsRequired()
                                    .HasConstraintName("FK_RatingScaleScores_Properties");

                                // Binds scores to the scale's RatingScaleScores collection. A
                                // scale cannot be deleted while any of its scores remain, and a
                                // score cannot be deleted while a CompetencyProficiencyLevel uses
                                // it as PassingScore.
                                b.HasOne("Sky.WelleRio.Domain.RatingScales.RatingScale", null)
                                    .WithMany("RatingScaleScores")
                                    .HasForeignKey("PropertyId", "RatingScaleId")
                                    .OnDelete(DeleteBehavior.NoAction)
                                    .IsRequired()
                                    .HasConstraintName("FK_RatingScaleScores_RatingScales");
                            });

                        modelBuilder.Entity("Sky.WelleRio.Domain.Roles.Role", b =>
                            {
                                // Required and NoAction, so a cluster cannot be deleted while any
                                // role still belongs to it.
                                b.HasOne("Sky.WelleRio.Domain.Clusters.Cluster", null)
                                    .WithMany()
                                    .HasForeignKey("ClusterId")
                                    .OnDelete(DeleteBehavior.NoAction)
                                    .IsRequired()
                                    .HasConstraintName("FK_Roles_Clusters");
                            });

                        modelBuilder.Entity("Sky.WelleRio.Domain.Roles.RoleAdminUnit", b =>
                            {
                                // Cascade: deleting an admin unit removes it from every role's
                                // unit limits.
                                b.HasOne("Sky.WelleRio.Domain.AdminUnits.AdminUnit", null)
                                    .WithMany()
                                    .HasForeignKey("PropertyId", "AdminUnitId")
                                    .OnDelete(DeleteBehavior.Cascade)
                                    .IsRequired()
                                    .HasConstraintName("FK_RoleAdminUnits_AdminUnits");

                                // Binds the rows to RoleProperty's RoleAdminUnits collection.
                                // Disabling a role for a property, by deleting its RoleProperty
                                // row, fails until these unit limits are removed.
                                b.HasOne("Sky.WelleRio.Domain.Roles.RoleProperty", null)
                                    .WithMany("RoleAdminUnits")
                                    .HasForeignKey("RoleId", "PropertyId")
                                    .OnDelete(DeleteBehavior.NoAction)
                                    .IsRequired()
                                    .HasConstraintName("FK_RoleAdminUnits_RoleProperties");
                            });

                        modelBuilder.Entity("Sky.WelleRio.Domain.Roles.RoleProperty", b =>
                            {
                                // Required and NoAction, so a property cannot be deleted while any
                                // role is enabled for it.
                                b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                                    .WithMany()
                                    .HasForeignKey("PropertyId")
                                    .OnDelete(DeleteBehavior.NoAction)
                                    .IsRequired()
                                    .HasConstraintName("FK_RoleProperties_Properties");

                                // Binds the rows to Role's RoleProperties collection. A role
                                // cannot be deleted while it is enabled in any property.
                                b.HasOne("Sky.WelleRio.Domain.Roles.Role", null)
                                    .WithMany("RoleProperties")
                                    .HasForeignKey("RoleId")
                                    .OnDelete(DeleteBehavior.NoAction)
                                    .IsRequired()
                                    .HasConstraintName("FK_RoleProperties_Roles");
                            });

                        modelBuilder.Entity("Sky.WelleRio.Domain.SystemCollections.SystemCollection", b =>
                            {
                                // Required link to the global SystemCollectionTypes lookup; a type
                                // in use cannot be deleted.
                                b.HasOne("Sky.WelleRio.Domain.SystemCollections.SystemCollectionType", null)
                                    .WithMany()
                                    .HasForeignKey("CollectionTypeID")
                                    .OnDelete(DeleteBehavior.NoAction)
                                    .IsRequired()
                                    .HasConstraintName("FK_SystemCollections_SystemCollectionTypes");

                                // Required and NoAction, so a property cannot be deleted while it
                                // still owns collections.
                                b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                                    .WithMany()
                                    .HasForeignKey("PropertyId")
                                    .OnDelete(DeleteBehavior.NoAction)
                                    .IsRequired()
                                    .HasConstraintName("FK_SystemCollections_Properties");
                            });

                        modelBuilder.Entity("Sky.WelleRio.Domain.SystemCollections.SystemCollectionGrade", b =>
                            {
                                // Cascade: deleting a collection removes its grade memberships. No
                                // navigation is named on either side, so memberships are reached
                                // only through their own entity set.
                                b.HasOne("Sky.WelleRio.Domain.SystemCollections.SystemCollection", null)
                                    .WithMany()
                                    .HasForeignKey("PropertyId", "CollectionId")
                                    .OnDelete(DeleteBehavior.Cascade)
                                    .IsRequired()
                                    .HasConstraintName("FK_SystemCollectionGrades_SystemCollections");

                                // The grade must belong to the collection's property, and it
                                // cannot be deleted while it is a member.
                                b.HasOne("Sky.WelleRio.Domain.Grades.Grade", null)
                                    .WithMany()
                                    .HasForeignKey("PropertyId", "GradeId")
                                    .OnDelete(DeleteBehavior.NoAction)
                                    .IsRequired()
                                    .HasConstraintName("FK_SystemCollectionGrades_Grades");
                            });

                        modelBuilder.Entity("Sky.WelleRio.Domain.SystemCollections.SystemCollectionPosition", b =>
                            {
                                // Cascade: deleting a collection removes its position memberships,
                                // without a navigation on either side.
                                b.HasOne("Sky.WelleRio.Domain.SystemCollections.SystemCollection", null)
                                    .WithMany()
                                    .HasForeignKey("PropertyId", "CollectionId")
                                    .OnDelete(DeleteBehavior.Cascade)
                                    .IsRequired()
                                    .HasConstraintName("FK_SystemCollectionPositions_SystemCollections");

                                // The position must belong to the collection's property and cannot
                                // be deleted while it is a member. The constraint is created under
                                // the name given here.
                                b.HasOne("Sky.WelleRio.Domain.Positions.Position", null)
                                    .WithMany()
                                    .HasForeignKey("PropertyId", "PositionId")
                                    .OnDelete(DeleteBehavior.NoAction)
                                    .IsRequired()
                                    .HasConstraintName("FK_SystemCollectionGrades_Positions");
                            });

                        modelBuilder.Entity("Sky.WelleRio.Domain.Users.User", b =>
                            {
                                // Required and NoAction, so a cluster cannot be deleted while any
                                // user belongs to it.
                                b.HasOne("Sky.WelleRio.Domain.Clusters.Cluster", null)
                                    .WithMany()
                                    .HasForeignKey("ClusterId")
                                    .OnDelete(DeleteBehavior.NoAction)
                                    .IsRequired()
                                    .HasConstraintName("FK_Users_Clusters");

                                // Optional; a null UserScopeId skips the check.
                                b.HasOne("Sky.WelleRio.Domain.Users.UserScope", null)
                                    .WithMany()
                                    .HasForeignKey("UserScopeId")
                                    .OnDelete(DeleteBehavior.NoAction)
                                    .HasConstraintName("FK_Users_UserScopes");

                                // Required link to the global UserTypes lookup; a type still used
                                // by a user cannot be deleted.
                                b.HasOne("Sky.WelleRio.Domain.Users.UserType", null)
                                    .WithMany()
                                    .HasForeignKey("UserTypeId")
                                    .OnDelete(DeleteBehavior.NoAction)
                                    .IsRequired()
                                    .HasConstraintName("FK_Users_UserTypes");

                                // Optional link to an employee. An employee linked to a user
                                // cannot be deleted until the user's employee columns are cleared.
                                b.HasOne("Sky.WelleRio.Domain.Employees.Employee", null)
                                    .WithMany()
                                    .HasForeignKey("EmployeePropertyId", "EmployeeNumber")
                                    .OnDelete(DeleteBehavior.NoAction)
                                    .HasConstraintName("FK_Users_Employees");
                            });

                        modelBuilder.Entity("Sky.WelleRio.Domain.Users.UserRole", b =>
                            {
                                // Cascade: deleting a user removes all of that user's role grants.
                                b.HasOne("Sky.WelleRio.Domain.Users.User", null)
                                    .WithMany()
                                    .HasForeignKey("UserId")
                                    .OnDelete(DeleteBehavior.Cascade)
                                    .IsRequired()
                                    .HasConstraintName("FK_UserRoles_Users");

                                // A grant must match an enabled role and property pair, and that
                                // pair cannot be removed while grants refer to it.
                                b.HasOne("Sky.WelleRio.Domain.Roles.RoleProperty", null)
                                    .WithMany()
                                    .HasForeignKey("RoleId", "PropertyId")
                                    .OnDelete(DeleteBehavior.NoAction)
                                    .IsRequired()
                                    .HasConstraintName("FK_UserRoles_RoleProperties");
                            });

                        // Third pass: binds the navigation names used in the WithMany and WithOne
                        // calls above to members on the principal classes. None of these calls
                        // adds a column or a constraint.
                        modelBuilder.Entity("Sky.WelleRio.Domain.AdminUnits.AdminUnit", b =>
                            {
                                b.Navigation("AdminUnitPositions");
                            });

                        modelBuilder.Entity("Sky.WelleRio.Domain.Clusters.Cluster", b =>
                            {
                                // ClusterPreferences is a single reference here, not a collection,
                                // matching the one-to-one relationship set up with WithOne.
                                b.Navigation("ClusterPreferences");
                            });

                        modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.Competency", b =>
                            {
                                b.Navigation("CompetencyProficiencyLevels");
                            });

                        modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.CompetencyProficiencyLevel", b =>
                            {
                                // Indicators is the collection side of
                                // FK_CompetencyIndicators_CompetencyProficiencyLevels.
                                b.Navigation("Indicators");
                            });

                        modelBuilder.Entity("Sky.WelleRio.Domain.CompetencyRules.CompetencyRule", b =>
                            {
                                // CompetencyRuleOutcomes is the collection side of the cascading
                                // rule-to-outcome relationship.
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

                        modelBuilder.Entity("Sky.WelleRio.Domain.Positions.Position", b =>
                            {
                                b.Navigation("PositionGrades");
                            });

                        modelBuilder.Entity("Sky.WelleRio.Domain.Properties.Property", b =>
                            {
                                // PropertyPreferences is a single reference, matching the
                                // one-to-one relationship set up with WithOne.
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

                        modelBuilder.Entity("Sky.WelleRio.Domain.Roles.RoleProperty", b =>
                            {
                                // RoleProperty is a dependent of Role and at the same time the
                                // principal whose RoleAdminUnits collection this binds.
                                b.Navigation("RoleAdminUnits");
                            });
        #pragma warning restore 612, 618
        }
    }
}
