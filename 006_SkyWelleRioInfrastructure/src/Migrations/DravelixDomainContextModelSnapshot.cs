/*
 * Holds the whole relational model of DravelixDomainContext as the existing migrations have built
 * it. EF Core's migrations tooling rebuilds this model and compares it with the live context
 * model, so the next migration contains only the differences. BuildModel works in three passes
 * over entities named by full type-name strings. The first pass sets each entity's columns, keys,
 * indexes and table. The second sets every foreign key, delete rule and owned value object. The
 * third records the navigations those relationships introduced. Most tenant tables lead their key
 * with PropertyId, and most foreign keys repeat that column, so references stay inside one
 * property.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Sky.NetCore.Model.ValueObjects;
#nullable disable
namespace Sky.WelleRio.Infrastructure.Migrations
{
    [DbContext(typeof(DravelixDomainContext))]
    partial class DravelixDomainContextModelSnapshot : ModelSnapshot
    {
        /// <summary>
        /// The migrations tooling calls BuildModel to rebuild the last recorded model. Entities are
        /// named by strings rather than CLR types, so the snapshot still builds after a domain
        /// class is renamed or removed. Later passes reopen an entity by the same string name and
        /// add to what the first pass declared, so each entity must already exist before its
        /// foreign keys and navigations are configured. Editing this method by hand changes what
        /// the next migration assumes the database already contains.
        /// </summary>
        protected override void BuildModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            // ProductVersion records the EF Core version that last wrote this snapshot.
            // MaxIdentifierLength of 128 matches SQL Server's identifier limit; EF shortens any
            // constraint or index name it derives that would be longer.
            modelBuilder
                .HasAnnotation("ProductVersion", "8.0.4")
                .HasAnnotation("Relational:MaxIdentifierLength", 128);
            // Makes identity columns the model-wide value-generation strategy for SQL Server.
            // However, no key property below is marked ValueGeneratedOnAdd, so no table here has
            // an identity key. Every key value, including each lookup-table ID, must be set by the
            // caller before insert, and two rows with the same key fail on the primary key.
            SqlServerModelBuilderExtensions.UseIdentityColumns(modelBuilder);
            // An AdminUnit is keyed by (PropertyId, AdminUnitId), so one AdminUnitId may repeat
            // across properties, and any table that refers to a unit must supply both parts. Its
            // LeftExtent, NodeLevel and RightExtent columns are not declared here. They come from
            // the owned NestedSet set up in the relationship pass, which maps them into this same
            // AdminUnits table.
            modelBuilder.Entity("Sky.WelleRio.Domain.AdminUnits.AdminUnit", b =>
            {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");
                    b.Property<int>("AdminUnitId")
                        .HasColumnType("int");
                    // AdminUnitHeadNumber pairs with AdminUnitHeadPropertyId to reference the
                    // Employee key (PropertyId, EmployeeNumber). The head's property is held in
                    // its own column rather than taken from the unit's PropertyId, so a unit's
                    // head may belong to a different property. Employee numbers are at most 6
                    // characters everywhere in this model, and SQL Server normally rejects a
                    // longer value rather than cutting it.
                    b.Property<string>("AdminUnitHeadNumber")
                        .HasMaxLength(6)
                        .HasColumnType("nvarchar(6)");
                    // AdminUnitHeadPropertyId is nullable. If it or AdminUnitHeadNumber is null,
                    // SQL Server does not check the head foreign key at all, so a unit with no
                    // head, or with only half of the pair set, is accepted.
                    b.Property<int?>("AdminUnitHeadPropertyId")
                        .HasColumnType("int");
                    // The name comes in a pair: AdminUnitName and AdminUnitNameAlternate, both
                    // nullable and both limited to 50 characters. Most entities below repeat this
                    // Name plus NameAlternate pattern with equal lengths on both columns.
                    b.Property<string>("AdminUnitName")
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");
                    b.Property<string>("AdminUnitNameAlternate")
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");
                    // IsActive has a database default of true and is ValueGeneratedOnAdd. EF
                    // therefore leaves the column out of the INSERT whenever the new entity still
                    // holds the CLR default, false. A unit created with IsActive = false is stored
                    // as true, and only a later update that sets false takes effect. Every bool
                    // with a true default in this model follows the same rule.
                    b.Property<bool>("IsActive")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(true);
                    // ParentAdminUnitId is nullable, and the self-reference is built from
                    // (PropertyId, ParentAdminUnitId), so a parent must lie in the same property
                    // as its child. When ParentAdminUnitId is null the composite foreign key is
                    // not checked, because SQL Server skips a composite key that has any null
                    // column; such units have no parent.
                    b.Property<int?>("ParentAdminUnitId")
                        .HasColumnType("int");
                    // SyncStateId is an optional link to the global SyncStates lookup. The same
                    // nullable column, with an unnamed index, appears on AdminUnitLevels,
                    // Employees, EmployeeTypes, Grades, Positions and Properties.
                    b.Property<int?>("SyncStateId")
                        .HasColumnType("int");
                    b.HasKey("PropertyId", "AdminUnitId");
                    // An index declared without HasDatabaseName takes EF's default name, built
                    // from the table and column names, here IX_AdminUnits_SyncStateId. If a later
                    // migration renames the table or the column, it also renames this index.
                    b.HasIndex("SyncStateId");
                    // IX_AdminUnitHead lists its columns in the same order as the head foreign
                    // key. Finding the units a given employee heads, and the check SQL Server
                    // makes when an employee row is deleted, can both seek on this index instead
                    // of scanning AdminUnits.
                    b.HasIndex("AdminUnitHeadPropertyId", "AdminUnitHeadNumber")
                        .HasDatabaseName("IX_AdminUnitHead");
                    // IX_ParentAdminUnit covers (PropertyId, ParentAdminUnitId), matching the
                    // self-referencing foreign key. Listing a unit's direct children is a seek on
                    // it, and so is the check that blocks deleting a unit that still has children.
                    b.HasIndex("PropertyId", "ParentAdminUnitId")
                        .HasDatabaseName("IX_ParentAdminUnit");
                    // AdminUnits is mapped without a schema argument, while most tables below pass
                    // (string)null. Both forms put the table in the model's default schema, and
                    // this model sets no default schema.
                    b.ToTable("AdminUnits");
            });
            // AdminUnitLevel is keyed by (PropertyId, LevelNumber), so each property numbers its
            // levels independently. AppraisalRules refer to a level through the pair (PropertyId,
            // AdminUnitLevelNumber). No column of AdminUnits refers to this table in the model.
            modelBuilder.Entity("Sky.WelleRio.Domain.AdminUnits.AdminUnitLevel", b =>
            {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");
                    b.Property<int>("LevelNumber")
                        .HasColumnType("int");
                    // LevelName and LevelNameAlternate are each limited to 25 characters and are
                    // nullable, so a level can exist with only its number set.
                    b.Property<string>("LevelName")
                        .HasMaxLength(25)
                        .HasColumnType("nvarchar(25)");
                    b.Property<string>("LevelNameAlternate")
                        .HasMaxLength(25)
                        .HasColumnType("nvarchar(25)");
                    b.Property<int?>("SyncStateId")
                        .HasColumnType("int");
                    // Because LevelNumber is part of the key, saving a second level with the same
                    // number in one property fails on the primary key, while the same number in
                    // another property is allowed.
                    b.HasKey("PropertyId", "LevelNumber");
                    b.HasIndex("SyncStateId");
                    b.ToTable("AdminUnitLevels", (string)null);
            });
            // AdminUnitPosition records which positions are offered in which admin unit, keyed by
            // (PropertyId, AdminUnitId, PositionId). Employees reference this table by the same
            // triple. When an employee has both AdminUnitId and PositionId set, this row must
            // exist. The IsActive column here is separate from the Position's own IsActive, and
            // its true default follows the insert rule described on AdminUnit.IsActive.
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
                    // Because the key is the full triple, a position can be linked to a unit once;
                    // adding the same (PropertyId, AdminUnitId, PositionId) again fails on the
                    // primary key.
                    b.HasKey("PropertyId", "AdminUnitId", "PositionId");
                    // IX_Position on (PropertyId, PositionId) backs the foreign key to Positions,
                    // whose column order differs from the primary key. Without it, finding the
                    // units that offer a position, or the cascade when a position is deleted,
                    // would scan this table. The name IX_Position also appears on other tables;
                    // SQL Server only needs index names to be unique within one table.
                    b.HasIndex("PropertyId", "PositionId")
                        .HasDatabaseName("IX_Position");
                    b.ToTable("AdminUnitPositions");
            });
            // An AppraisalRule holds a RuleNumber and a set of optional references: admin unit or
            // level, designation, grade or grade collection, position, position collection or
            // position state, appraisee or employee collection, and an appraiser employee. Every
            // one of them may be null. The model decides nothing about how these references
            // combine when a rule is applied. It only checks that each non-null reference points
            // at an existing row.
            modelBuilder.Entity("Sky.WelleRio.Domain.AppraisalRules.AppraisalRule", b =>
            {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");
                    b.Property<int>("RuleId")
                        .HasColumnType("int");
                    // AdminUnitId and AdminUnitLevelNumber are checked against AdminUnits and
                    // AdminUnitLevels together with the rule's own PropertyId, so a rule cannot
                    // point at a unit or a level in another property.
                    b.Property<int?>("AdminUnitId")
                        .HasColumnType("int");
                    b.Property<int?>("AdminUnitLevelNumber")
                        .HasColumnType("int");
                    // The appraisee is matched within the rule's own property through (PropertyId,
                    // AppraiseeEmployeeNumber). Only the employee number is stored for it; the
                    // property is taken from the rule's key.
                    b.Property<string>("AppraiseeEmployeeNumber")
                        .HasMaxLength(6)
                        .HasColumnType("nvarchar(6)");
                    // The appraiser, unlike the appraisee, is located by (AppraiserPropertyId,
                    // AppraiserEmployeeNumber), so a rule in one property may name an appraiser
                    // who is employed in another property.
                    b.Property<string>("AppraiserEmployeeNumber")
                        .HasMaxLength(6)
                        .HasColumnType("nvarchar(6)");
                    // If AppraiserPropertyId is null while AppraiserEmployeeNumber is set, or the
                    // other way round, SQL Server does not check the appraiser foreign key, and
                    // the half-filled pair is stored as it stands.
                    b.Property<int?>("AppraiserPropertyId")
                        .HasColumnType("int");
                    // DesignationId and PositionStateId point at global lookup tables keyed by a
                    // single ID. Unlike the other references on this rule, they carry no
                    // PropertyId and are shared by all properties.
                    b.Property<int?>("DesignationId")
                        .HasColumnType("int");
                    // EmployeeCollectionId, GradeCollectionId and PositionCollectionId name whole
                    // sets that are defined per property in their own collection and item tables.
                    // Each is checked together with the rule's PropertyId.
                    b.Property<int?>("EmployeeCollectionId")
                        .HasColumnType("int");
                    b.Property<int?>("GradeCollectionId")
                        .HasColumnType("int");
                    b.Property<int?>("GradeId")
                        .HasColumnType("int");
                    b.Property<int?>("PositionCollectionId")
                        .HasColumnType("int");
                    b.Property<int?>("PositionId")
                        .HasColumnType("int");
                    b.Property<int?>("PositionStateId")
                        .HasColumnType("int");
                    // RuleNumber is a plain int with no index or unique constraint recorded, so
                    // two rules of one property may carry the same number. The rule is identified
                    // only by (PropertyId, RuleId).
                    b.Property<int>("RuleNumber")
                        .HasColumnType("int");
                    b.HasKey("PropertyId", "RuleId");
                    b.HasIndex("DesignationId")
                        .HasDatabaseName("IX_Designation");
                    b.HasIndex("PositionStateId")
                        .HasDatabaseName("IX_PositionState");
                    b.HasIndex("AppraiserPropertyId", "AppraiserEmployeeNumber")
                        .HasDatabaseName("IX_AppraiserEmployee");
                    // Each composite index from here down starts with PropertyId and mirrors one
                    // composite foreign key in the relationship pass. With these indexes, deleting
                    // a referenced grade, position or collection can check AppraisalRules by
                    // seeking instead of scanning.
                    b.HasIndex("PropertyId", "AdminUnitId")
                        .HasDatabaseName("IX_AdminUnit");
                    b.HasIndex("PropertyId", "AdminUnitLevelNumber")
                        .HasDatabaseName("IX_AdminUnitLevel");
                    b.HasIndex("PropertyId", "AppraiseeEmployeeNumber")
                        .HasDatabaseName("IX_AppraiseeEmployee");
                    b.HasIndex("PropertyId", "EmployeeCollectionId")
                        .HasDatabaseName("IX_EmployeeCollection");
                    b.HasIndex("PropertyId", "GradeCollectionId")
                        .HasDatabaseName("IX_GradeCollection");
                    b.HasIndex("PropertyId", "GradeId")
                        .HasDatabaseName("IX_Grade");
                    b.HasIndex("PropertyId", "PositionCollectionId")
                        .HasDatabaseName("IX_PositionCollection");
                    b.HasIndex("PropertyId", "PositionId")
                        .HasDatabaseName("IX_Position");
                    b.ToTable("AppraisalRules", (string)null);
            });
            // Designation is one of several global lookup tables that share one shape. The CLR
            // properties ID, Name and NameAlternate are stored under table-specific column names,
            // here DesignationId, DesignationName and DesignationNameAlternate, in that column
            // order. LINQ queries use the property names, while raw SQL must use the column names.
            // Lookups of this shape are not scoped by property.
            modelBuilder.Entity("Sky.WelleRio.Domain.AppraisalRules.Designation", b =>
            {
                    // HasColumnOrder only takes effect when the table is created. It does not
                    // reorder an existing table and has no effect on queries or on which value
                    // lands in which column.
                    b.Property<int>("ID")
                        .HasColumnType("int")
                        .HasColumnName("DesignationId")
                        .HasColumnOrder(0);
                    b.Property<string>("Name")
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)")
                        .HasColumnName("DesignationName")
                        .HasColumnOrder(1);
                    b.Property<string>("NameAlternate")
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)")
                        .HasColumnName("DesignationNameAlternate")
                        .HasColumnOrder(2);
                    b.HasKey("ID");
                    b.ToTable("Designations", (string)null);
            });
            // An Appraisal is keyed by (PropertyId, AppraisalId). It references the appraised
            // employee, the form, the originating request and the state, and it names two users,
            // an appraiser and a reviewer. Its sections, and through them the answers, hang
            // beneath it with required foreign keys.
            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.Appraisal", b =>
            {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");
                    b.Property<int>("AppraisalId")
                        .HasColumnType("int");
                    // AppraiserUserId and ReviewerUserId both point at Users. The relationship
                    // pass therefore declares two separate foreign keys with distinct constraint
                    // names. Each is nullable and indexed on its own, because Users is not scoped
                    // by property.
                    b.Property<int?>("AppraiserUserId")
                        .HasColumnType("int");
                    // DueDate is stored as SQL date, so the time of day on the DateTime is
                    // dropped: a value at 17:30 is read back as midnight of the same day. It is
                    // not nullable, so every appraisal carries a due date.
                    b.Property<DateTime>("DueDate")
                        .HasColumnType("date");
                    b.Property<string>("EmployeeNumber")
                        .HasMaxLength(6)
                        .HasColumnType("nvarchar(6)");
                    b.Property<int?>("FormId")
                        .HasColumnType("int");
                    // OverallScore is decimal(19,1), which keeps one digit after the point. A
                    // computed value such as 3.46 cannot be stored exactly and is read back with a
                    // single decimal. The column is nullable, so an appraisal row can exist with
                    // no score.
                    b.Property<decimal?>("OverallScore")
                        .HasColumnType("decimal(19,1)");
                    b.Property<int?>("RequestId")
                        .HasColumnType("int");
                    b.Property<int?>("ReviewerUserId")
                        .HasColumnType("int");
                    b.Property<int?>("StateId")
                        .HasColumnType("int");
                    // Weight on Appraisal is an int, while answers, indicators and rule outcomes
                    // store their weights as decimals. Code that copies a fractional weight into
                    // this column loses the fraction.
                    b.Property<int>("Weight")
                        .HasColumnType("int");
                    b.HasKey("PropertyId", "AppraisalId");
                    b.HasIndex("AppraiserUserId")
                        .HasDatabaseName("IX_AppraiserUser");
                    b.HasIndex("ReviewerUserId")
                        .HasDatabaseName("IX_ReviewerUser");
                    // The index on StateId is named IX_AppraisalState. Index names in this model
                    // need not match their column names, so look for the index that backs a
                    // foreign key by its columns, not by its name.
                    b.HasIndex("StateId")
                        .HasDatabaseName("IX_AppraisalState");
                    b.HasIndex("PropertyId", "EmployeeNumber")
                        .HasDatabaseName("IX_Employee");
                    b.HasIndex("PropertyId", "FormId")
                        .HasDatabaseName("IX_Form");
                    // IX_AppraisalRequest on (PropertyId, RequestId) backs the foreign key through
                    // which an AppraisalRequest lists its Appraisals, so loading that collection
                    // is a seek on it.
                    b.HasIndex("PropertyId", "RequestId")
                        .HasDatabaseName("IX_AppraisalRequest");
                    b.ToTable("Appraisals", (string)null);
            });
            // AppraisalIndicatorAnswer stores one answer per competency indicator in an appraisal
            // section. Its key joins the section (PropertyId, AppraisalId, SectionNumber) with the
            // indicator (CompetencyId, ProficiencyLevelId, IndicatorId). Both parts are enforced
            // as foreign keys that share PropertyId, so section and indicator must belong to the
            // same property. For example, key (10, 5, 2, 7, 3, 1) needs section row (10, 5, 2) and
            // indicator row (10, 7, 3, 1).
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
                    // IndicatorNumber is stored beside the key but is not part of any key or
                    // foreign key, so the model does not keep it equal to the IndicatorNumber on
                    // the matching CompetencyIndicators row.
                    b.Property<int>("IndicatorNumber")
                        .HasColumnType("int");
                    // IsNA defaults to false in the database. False is also the CLR default, so
                    // leaving it unset and setting it to false give the same stored value.
                    b.Property<bool>("IsNA")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(false);
                    // Notes is nvarchar(max), so the database sets no length limit on it.
                    b.Property<string>("Notes")
                        .HasColumnType("nvarchar(max)");
                    // Score and ScoreScaleId, together with PropertyId, form a foreign key to
                    // RatingScaleScores, so a non-null score must be a value defined on that
                    // scale. For example, Score 4 with ScoreScaleId 2 in property 10 needs row
                    // (10, 2, 4). If either column is null the foreign key is not checked, so a
                    // score with no scale is accepted.
                    b.Property<int?>("Score")
                        .HasColumnType("int");
                    b.Property<int?>("ScoreScaleId")
                        .HasColumnType("int");
                    // Weight here is decimal(19,4), four digits after the point, while
                    // CompetencyIndicators.Weight is decimal(19,2). A weight of one third is kept
                    // as 0.3333 in this table but as 0.33 on an indicator, so the two may differ
                    // after being copied.
                    b.Property<decimal>("Weight")
                        .HasColumnType("decimal(19,4)");
                    b.HasKey("PropertyId", "AppraisalId", "SectionNumber", "CompetencyId", "ProficiencyLevelId", "IndicatorId");
                    // IX_RatingScaleScore orders its columns as (PropertyId, ScoreScaleId, Score)
                    // to match the RatingScaleScores key. Checking or joining a score is then a
                    // single seek, and so is the check that blocks deleting a score that answers
                    // still use.
                    b.HasIndex("PropertyId", "ScoreScaleId", "Score")
                        .HasDatabaseName("IX_RatingScaleScore");
                    // IX_CompetencyIndicator covers the indicator half of the key in the order of
                    // the CompetencyIndicators foreign key. The primary key starts with the
                    // section columns and cannot serve that lookup.
                    b.HasIndex("PropertyId", "CompetencyId", "ProficiencyLevelId", "IndicatorId")
                        .HasDatabaseName("IX_CompetencyIndicator");
                    b.ToTable("AppraisalIndicatorAnswers", (string)null);
            });
            // AppraisalMethod is a global lookup in the ID/Name/NameAlternate shape.
            // AppraisalSections, FormSections and Questions each reference it through a nullable
            // AppraisalMethodId that carries no PropertyId.
            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalMethod", b =>
            {
                    b.Property<int>("ID")
                        .HasColumnType("int")
                        .HasColumnName("MethodId")
                        .HasColumnOrder(0);
                    b.Property<string>("Name")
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
            // AppraisalQuestionAnswer is keyed by (PropertyId, AppraisalId, SectionNumber,
            // QuestionId). That allows one answer per question in each section, and the same
            // question may be answered again in another section of the same appraisal.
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
                    // EssayAnswer is nvarchar(max), so the database imposes no length limit.
                    // Question.AnswerMaximumCharactersCount is a separate column, and nothing in
                    // the model ties the answer's length to it.
                    b.Property<string>("EssayAnswer")
                        .HasColumnType("nvarchar(max)");
                    // Unlike IsNA on indicator answers, this IsNA has no database default, so EF
                    // always writes whatever value the entity holds.
                    b.Property<bool>("IsNA")
                        .HasColumnType("bit");
                    // QuestionNumber, like IndicatorNumber on indicator answers, sits outside
                    // every key and is not checked against FormSectionQuestions.QuestionNumber.
                    b.Property<int>("QuestionNumber")
                        .HasColumnType("int");
                    b.HasKey("PropertyId", "AppraisalId", "SectionNumber", "QuestionId");
                    b.HasIndex("PropertyId", "QuestionId")
                        .HasDatabaseName("IX_Question");
                    b.ToTable("AppraisalQuestionAnswers", (string)null);
            });
            // An AppraisalRequest is keyed by (PropertyId, RequestId). Appraisals point back at it
            // through the same pair, and the relationship pass records the Appraisals collection
            // navigation on this entity.
            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalRequest", b =>
            {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");
                    b.Property<int>("RequestId")
                        .HasColumnType("int");
                    // RequestReason is limited to 50 characters and is nullable.
                    b.Property<string>("RequestReason")
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");
                    b.Property<int?>("RequestedByUserId")
                        .HasColumnType("int");
                    // RequestedOn is a non-nullable DateTime stored as SQL datetime. That type's
                    // range begins far later than DateTime.MinValue, so an entity whose
                    // RequestedOn was never set makes the insert fail. Its precision is about
                    // three milliseconds, so a value read back may differ slightly from the one
                    // written.
                    b.Property<DateTime>("RequestedOn")
                        .HasColumnType("datetime");
                    b.HasKey("PropertyId", "RequestId");
                    b.HasIndex("RequestedByUserId")
                        .HasDatabaseName("IX_RequestedByUser");
                    b.ToTable("AppraisalRequests", (string)null);
            });
            // AppraisalSection is keyed by its SectionNumber within an appraisal. Both answer
            // tables hang from it through (PropertyId, AppraisalId, SectionNumber) with required
            // foreign keys that have no delete action.
            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalSection", b =>
            {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");
                    b.Property<int>("AppraisalId")
                        .HasColumnType("int");
                    b.Property<int>("SectionNumber")
                        .HasColumnType("int");
                    // AppraisalMethodId is a nullable reference to the global AppraisalMethods
                    // lookup, indexed on its own because it carries no PropertyId.
                    b.Property<int?>("AppraisalMethodId")
                        .HasColumnType("int");
                    // LastModifiedOn is SQL datetime, with the same range and precision limits as
                    // RequestedOn, but it is nullable, so an unset value is stored as null rather
                    // than failing.
                    b.Property<DateTime?>("LastModifiedOn")
                        .HasColumnType("datetime");
                    // SectionTitle and SectionTitleAlternate are limited to 50 characters, the
                    // same length as the title columns on FormSections.
                    b.Property<string>("SectionTitle")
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
            // AppraisalState is a global lookup, but unlike the ID/Name tables its CLR property
            // names match its column names: StateId, StateName and StateNameAlternate.
            // IsFinalState is a plain bit with no database default, so the entity's value is
            // always written.
            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalState", b =>
            {
                    b.Property<int>("StateId")
                        .HasColumnType("int");
                    b.Property<bool>("IsFinalState")
                        .HasColumnType("bit");
                    b.Property<string>("StateName")
                        .HasMaxLength(30)
                        .HasColumnType("nvarchar(30)");
                    b.Property<string>("StateNameAlternate")
                        .HasMaxLength(30)
                        .HasColumnType("nvarchar(30)");
                    b.HasKey("StateId");
                    b.ToTable("AppraisalStates", (string)null);
            });
            // AppraisalType is a global lookup in the ID/Name/NameAlternate shape, with
            // 30-character names. Forms.AppraisalTypeId references it.
            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalType", b =>
            {
                    b.Property<int>("ID")
                        .HasColumnType("int")
                        .HasColumnName("TypeId")
                        .HasColumnOrder(0);
                    b.Property<string>("Name")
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
            // WeighingMethod is a global lookup with 20-character names.
            // PropertyPreferences.WeighingMethodId is its only reference in the model.
            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.WeighingMethod", b =>
            {
                    b.Property<int>("ID")
                        .HasColumnType("int")
                        .HasColumnName("WeighingMethodId")
                        .HasColumnOrder(0);
                    b.Property<string>("Name")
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
            // A Cluster sits above properties: Property.ClusterId points at it, and it optionally
            // points at a Company through CompanyId. Interfaces, Roles and Users are also scoped
            // by ClusterId rather than PropertyId. Each cluster can have one ClusterPreferences
            // row sharing its key.
            modelBuilder.Entity("Sky.WelleRio.Domain.Clusters.Cluster", b =>
            {
                    b.Property<int>("ClusterId")
                        .HasColumnType("int");
                    // ClusterCode is limited to 5 characters. No unique index is recorded on it,
                    // so two clusters may share a code.
                    b.Property<string>("ClusterCode")
                        .HasMaxLength(5)
                        .HasColumnType("nvarchar(5)");
                    b.Property<string>("ClusterName")
                        .HasMaxLength(80)
                        .HasColumnType("nvarchar(80)");
                    b.Property<string>("ClusterNameAlternate")
                        .HasMaxLength(80)
                        .HasColumnType("nvarchar(80)");
                    b.Property<int?>("CompanyId")
                        .HasColumnType("int");
                    // LogoKey holds up to 512 characters. Property.LogoKey and the PhotoKey and
                    // SignatureKey columns on employees and users use the same length.
                    b.Property<string>("LogoKey")
                        .HasMaxLength(512)
                        .HasColumnType("nvarchar(512)");
                    b.HasKey("ClusterId");
                    b.HasIndex("CompanyId")
                        .HasDatabaseName("IX_Company");
                    b.ToTable("Clusters", (string)null);
            });
            // ClusterPreferences shares its primary key with Cluster: ClusterId is both the key
            // and the foreign key. Each cluster therefore has at most one preferences row, and the
            // relationship pass makes deleting the cluster delete that row by cascade.
            modelBuilder.Entity("Sky.WelleRio.Domain.Clusters.ClusterPreferences", b =>
            {
                    b.Property<int>("ClusterId")
                        .HasColumnType("int");
                    // AlternateLanguageCode is nullable and references SystemLanguages by its
                    // 3-character code. When it is null the foreign key is not checked.
                    b.Property<string>("AlternateLanguageCode")
                        .HasMaxLength(3)
                        .HasColumnType("nvarchar(3)");
                    // The default "ENG" is also a foreign key into SystemLanguages. A
                    // ClusterPreferences insert that relies on the default fails unless a language
                    // row with that exact code exists.
                    b.Property<string>("DefaultLanguageCode")
                        .ValueGeneratedOnAdd()
                        .HasMaxLength(3)
                        .HasColumnType("nvarchar(3)")
                        .HasDefaultValue("ENG");
                    // UseAlternateNames defaults to false, which is also the CLR default, so an
                    // unset value and an explicit false are stored the same way.
                    b.Property<bool>("UseAlternateNames")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(false);
                    b.HasKey("ClusterId");
                    b.HasIndex("AlternateLanguageCode")
                        .HasDatabaseName("IX_AlternateLanguage");
                    b.HasIndex("DefaultLanguageCode")
                        .HasDatabaseName("IX_DefaultLanguage");
                    b.ToTable("ClusterPreferences", (string)null);
            });
            // Country is keyed by its 3-character CountryCode. Employee.NationalityCode references
            // it, so an employee's nationality must be an existing country row; that constraint is
            // named FK_Employees_Nationalities rather than after the Countries table.
            modelBuilder.Entity("Sky.WelleRio.Domain.Clusters.Country", b =>
            {
                    b.Property<string>("CountryCode")
                        .HasMaxLength(3)
                        .HasColumnType("nvarchar(3)");
                    // Alpha2Code is limited to 2 characters and has no index or uniqueness
                    // recorded, so lookups by it scan the table.
                    b.Property<string>("Alpha2Code")
                        .HasMaxLength(2)
                        .HasColumnType("nvarchar(2)");
                    b.Property<string>("CountryName")
                        .HasMaxLength(100)
                        .HasColumnType("nvarchar(100)");
                    b.Property<string>("CountryNameAlternate")
                        .HasMaxLength(100)
                        .HasColumnType("nvarchar(100)");
                    // The nationality names allow 80 characters, while the country names allow
                    // 100.
                    b.Property<string>("NationalityName")
                        .HasMaxLength(80)
                        .HasColumnType("nvarchar(80)");
                    b.Property<string>("NationalityNameAlternate")
                        .HasMaxLength(80)
                        .HasColumnType("nvarchar(80)");
                    b.HasKey("CountryCode");
                    b.ToTable("Countries", (string)null);
            });
            // SystemLanguage is keyed by a 3-character LanguageCode. ClusterPreferences references
            // it twice, once for the default language and once for the alternate language.
            // IsRightToLeft defaults to false, the same as the CLR default.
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
                        .HasMaxLength(30)
                        .HasColumnType("nvarchar(30)");
                    b.Property<string>("LanguageNameAlternate")
                        .HasMaxLength(30)
                        .HasColumnType("nvarchar(30)");
                    // UICultureCode is limited to 2 characters and is nullable; no index or
                    // foreign key uses it.
                    b.Property<string>("UICultureCode")
                        .HasMaxLength(2)
                        .HasColumnType("nvarchar(2)");
                    b.HasKey("LanguageCode");
                    b.ToTable("SystemLanguages", (string)null);
            });
            // Company is keyed by CompanyId and is referenced only through Clusters.CompanyId. It
            // has no property-level data of its own.
            modelBuilder.Entity("Sky.WelleRio.Domain.Companies.Company", b =>
            {
                    b.Property<int>("CompanyId")
                        .HasColumnType("int");
                    // CompanyCode is limited to 3 characters and carries no unique index.
                    b.Property<string>("CompanyCode")
                        .HasMaxLength(3)
                        .HasColumnType("nvarchar(3)");
                    b.Property<string>("CompanyName")
                        .HasMaxLength(80)
                        .HasColumnType("nvarchar(80)");
                    b.Property<string>("CompanyNameAlternate")
                        .HasMaxLength(80)
                        .HasColumnType("nvarchar(80)");
                    b.HasKey("CompanyId");
                    b.ToTable("Companies", (string)null);
            });
            // A Competency is keyed per property by (PropertyId, CompetencyId). Its optional
            // CategoryId is checked together with PropertyId against CompetencyCategories. Its
            // proficiency levels, and through them its indicators, hang beneath it as the
            // CompetencyProficiencyLevels collection.
            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.Competency", b =>
            {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");
                    b.Property<int>("CompetencyId")
                        .HasColumnType("int");
                    b.Property<int?>("CategoryId")
                        .HasColumnType("int");
                    b.Property<string>("CompetencyName")
                        .HasMaxLength(80)
                        .HasColumnType("nvarchar(80)");
                    b.Property<string>("CompetencyNameAlternate")
                        .HasMaxLength(80)
                        .HasColumnType("nvarchar(80)");
                    // Description allows 250 characters, longer than the 80 allowed for the
                    // competency names.
                    b.Property<string>("Description")
                        .HasMaxLength(250)
                        .HasColumnType("nvarchar(250)");
                    // IsActive follows the true-default insert rule: a new competency saved with
                    // IsActive = false is stored as true.
                    b.Property<bool>("IsActive")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(true);
                    b.HasKey("PropertyId", "CompetencyId");
                    b.HasIndex("PropertyId", "CategoryId")
                        .HasDatabaseName("IX_CompetencyCategory");
                    b.ToTable("Competencies", (string)null);
            });
            // A CompetencyCategory is keyed per property. CategoryOrder is a plain int with no
            // unique index, so two categories in one property may share an order value, and any
            // sort on it needs a tie-breaker to be stable.
            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.CompetencyCategory", b =>
            {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");
                    b.Property<int>("CategoryId")
                        .HasColumnType("int");
                    b.Property<string>("CategoryName")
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
            // A CompetencyIndicator has a four-part key, (PropertyId, CompetencyId,
            // ProficiencyLevelId, IndicatorId). Its first three columns form the required foreign
            // key to CompetencyProficiencyLevels, so an indicator can exist only under a level
            // that is already linked to the competency. The explicit column order 0 to 3 places
            // the key columns first when the table is created.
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
                    // AcceptNAAnswer defaults to false in the database, the same as the CLR
                    // default, so indicators accept no N/A answer unless the entity sets it to
                    // true.
                    b.Property<bool>("AcceptNAAnswer")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(false);
                    // IndicatorName and its alternate allow 250 characters each.
                    b.Property<string>("IndicatorName")
                        .HasMaxLength(250)
                        .HasColumnType("nvarchar(250)");
                    b.Property<string>("IndicatorNameAlternate")
                        .HasMaxLength(250)
                        .HasColumnType("nvarchar(250)");
                    // IndicatorNumber is a plain int with no unique index, so two indicators under
                    // one level may share a number.
                    b.Property<int>("IndicatorNumber")
                        .HasColumnType("int");
                    // Weight is decimal(19,2), two digits after the point: 33.33 is kept as it
                    // stands, while 33.333 cannot be stored exactly.
                    b.Property<decimal>("Weight")
                        .HasColumnType("decimal(19,2)");
                    b.HasKey("PropertyId", "CompetencyId", "ProficiencyLevelId", "IndicatorId");
                    b.ToTable("CompetencyIndicators", (string)null);
            });
            // CompetencyProficiencyLevel links a competency to one of its property's proficiency
            // levels. Its key (PropertyId, CompetencyId, ProficiencyLevelId) feeds two required
            // foreign keys that share PropertyId. The ProficiencyLevels table calls its key column
            // LevelId, while this table names the same value ProficiencyLevelId.
            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.CompetencyProficiencyLevel", b =>
            {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");
                    b.Property<int>("CompetencyId")
                        .HasColumnType("int");
                    b.Property<int>("ProficiencyLevelId")
                        .HasColumnType("int");
                    // HasEqualWeightIndicators defaults to true and follows the true-default
                    // insert rule: a new level saved with false is stored as true until a later
                    // update.
                    b.Property<bool>("HasEqualWeightIndicators")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(true);
                    b.Property<bool>("IsActive")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(true);
                    // PassingScore and PassingScoreScaleId work like Score and ScoreScaleId on
                    // indicator answers. With PropertyId they must name an existing
                    // RatingScaleScores row, and if either is null the pair is not checked.
                    b.Property<int?>("PassingScore")
                        .HasColumnType("int");
                    b.Property<int?>("PassingScoreScaleId")
                        .HasColumnType("int");
                    b.HasKey("PropertyId", "CompetencyId", "ProficiencyLevelId");
                    // IX_ProficiencyLevel serves the foreign key to ProficiencyLevels, whose
                    // columns are not a leading part of this table's primary key.
                    b.HasIndex("PropertyId", "ProficiencyLevelId")
                        .HasDatabaseName("IX_ProficiencyLevel");
                    b.HasIndex("PropertyId", "PassingScoreScaleId", "PassingScore")
                        .HasDatabaseName("IX_PassingScore");
                    b.ToTable("CompetencyProficiencyLevels", (string)null);
            });
            // CompetencyRule has the same per-property key and optional-reference shape as
            // AppraisalRule, but with fewer references: admin unit, grade or grade collection,
            // position or position collection, and position state. Its outcomes are stored in
            // CompetencyRuleOutcomes and are deleted with it by cascade.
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
                    // HasEqualWeightCompetencies defaults to true and follows the true-default
                    // insert rule, so an explicit false on a new rule is stored as true.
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
                    // RuleNumber is a plain int with no unique index, as on AppraisalRules, so two
                    // rules of one property may share a number.
                    b.Property<int>("RuleNumber")
                        .HasColumnType("int");
                    b.HasKey("PropertyId", "RuleId");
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
            // CompetencyRuleOutcome is keyed within its rule by RuleOutcomeId. Its optional
            // (CompetencyId, ProficiencyLevelId) pair, together with PropertyId, must name an
            // existing CompetencyProficiencyLevels row when both are set.
            modelBuilder.Entity("Sky.WelleRio.Domain.CompetencyRules.CompetencyRuleOutcome", b =>
            {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");
                    b.Property<int>("RuleId")
                        .HasColumnType("int");
                    b.Property<int>("RuleOutcomeId")
                        .HasColumnType("int");
                    b.Property<int?>("CompetencyId")
                        .HasColumnType("int");
                    // MustPass and MustPassPreviousLevel both default to false, the same as the
                    // CLR default, so neither is set unless the entity says so.
                    b.Property<bool>("MustPass")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(false);
                    b.Property<bool>("MustPassPreviousLevel")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(false);
                    b.Property<int?>("ProficiencyLevelId")
                        .HasColumnType("int");
                    // Weight is decimal(19,2), matching CompetencyIndicators.Weight and not the
                    // four-digit weight on indicator answers.
                    b.Property<decimal>("Weight")
                        .HasColumnType("decimal(19,2)");
                    b.HasKey("PropertyId", "RuleId", "RuleOutcomeId");
                    // The index is named IX_ProficiencyLevels, plural, and covers the three
                    // columns of the optional foreign key to CompetencyProficiencyLevels.
                    b.HasIndex("PropertyId", "CompetencyId", "ProficiencyLevelId")
                        .HasDatabaseName("IX_ProficiencyLevels");
                    b.ToTable("CompetencyRuleOutcomes", (string)null);
            });
            // An Employee is keyed by (PropertyId, EmployeeNumber). Admin-unit heads, both sides
            // of AppraisalRules, Appraisals and EmployeeCollectionItems all reference that key.
            // The employee's AdminUnitId, PositionId and GradeId are never checked against units,
            // positions or grades on their own. They are checked only through two overlapping
            // composite foreign keys, to AdminUnitPositions and to PositionGrades.
            modelBuilder.Entity("Sky.WelleRio.Domain.Employees.Employee", b =>
            {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");
                    b.Property<string>("EmployeeNumber")
                        .HasMaxLength(6)
                        .HasColumnType("nvarchar(6)");
                    b.Property<int?>("AdminUnitId")
                        .HasColumnType("int");
                    // BusinessEmail is limited to 50 characters, the same as Users.Email, and has
                    // no index.
                    b.Property<string>("BusinessEmail")
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");
                    // All four name parts, and all the alternate-language parts, may be null.
                    b.Property<string>("EmployeeName1")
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
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)");
                    b.Property<string>("EmployeeName4Alternate")
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)");
                    // EmployeeStateId, GenderId and PositionStateId point at global lookups and
                    // carry no PropertyId. EmployeeTypeId is property-scoped and is checked
                    // together with PropertyId.
                    b.Property<int?>("EmployeeStateId")
                        .HasColumnType("int");
                    b.Property<int?>("EmployeeTypeId")
                        .HasColumnType("int");
                    b.Property<int?>("GenderId")
                        .HasColumnType("int");
                    b.Property<int?>("GradeId")
                        .HasColumnType("int");
                    // JoiningDate is a non-nullable SQL date, and TerminationDate is a nullable
                    // one. Any time of day is dropped from both, and the model records no
                    // constraint between the two dates.
                    b.Property<DateTime>("JoiningDate")
                        .HasColumnType("date");
                    // MobileNumber allows 15 characters, the same as Users.MobileNumber.
                    b.Property<string>("MobileNumber")
                        .HasMaxLength(15)
                        .HasColumnType("nvarchar(15)");
                    // NationalityCode must match a Countries.CountryCode when it is set; it is
                    // indexed as IX_Nationality.
                    b.Property<string>("NationalityCode")
                        .HasMaxLength(3)
                        .HasColumnType("nvarchar(3)");
                    b.Property<string>("PhotoKey")
                        .HasMaxLength(512)
                        .HasColumnType("nvarchar(512)");
                    // PositionId takes part in both composite foreign keys. For example, an
                    // employee in property 10 with AdminUnitId 4, PositionId 8 and GradeId 2 needs
                    // AdminUnitPositions row (10, 4, 8) and PositionGrades row (10, 8, 2). If
                    // AdminUnitId is null only the grade check applies, if GradeId is null only
                    // the unit check applies, and if PositionId is null neither is checked.
                    b.Property<int?>("PositionId")
                        .HasColumnType("int");
                    b.Property<int?>("PositionStateId")
                        .HasColumnType("int");
                    // SignatureKey, like PhotoKey, holds up to 512 characters and is nullable.
                    b.Property<string>("SignatureKey")
                        .HasMaxLength(512)
                        .HasColumnType("nvarchar(512)");
                    b.Property<int?>("SyncStateId")
                        .HasColumnType("int");
                    b.Property<DateTime?>("TerminationDate")
                        .HasColumnType("date");
                    // An employee may be linked to a Users row. UserId is nullable and is not
                    // unique here, so several employee rows may share one user.
                    b.Property<int?>("UserId")
                        .HasColumnType("int");
                    b.HasKey("PropertyId", "EmployeeNumber");
                    b.HasIndex("EmployeeStateId")
                        .HasDatabaseName("IX_EmployeeState");
                    b.HasIndex("GenderId")
                        .HasDatabaseName("IX_Gender");
                    b.HasIndex("NationalityCode")
                        .HasDatabaseName("IX_Nationality");
                    b.HasIndex("PositionStateId")
                        .HasDatabaseName("IX_PositionState");
                    b.HasIndex("SyncStateId");
                    b.HasIndex("UserId")
                        .HasDatabaseName("IX_User");
                    b.HasIndex("PropertyId", "EmployeeTypeId")
                        .HasDatabaseName("IX_EmployeeType");
                    // IX_AdminUnitPosition and IX_PositionGrade list their columns in the same
                    // order as the two composite foreign keys. Deleting an AdminUnitPositions or
                    // PositionGrades row can then find any employee still using it by a seek.
                    b.HasIndex("PropertyId", "AdminUnitId", "PositionId")
                        .HasDatabaseName("IX_AdminUnitPosition");
                    b.HasIndex("PropertyId", "PositionId", "GradeId")
                        .HasDatabaseName("IX_PositionGrade");
                    b.ToTable("Employees", (string)null);
            });
            // EmployeeState is a global lookup in the ID/Name/NameAlternate shape, with names of
            // only 15 characters.
            modelBuilder.Entity("Sky.WelleRio.Domain.Employees.EmployeeState", b =>
            {
                    b.Property<int>("ID")
                        .HasColumnType("int")
                        .HasColumnName("EmployeeStateId")
                        .HasColumnOrder(0);
                    b.Property<string>("Name")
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
            // EmployeeType is scoped per property by (PropertyId, EmployeeTypeId). Employees and
            // InterfaceEmployeeTypeMappings both reference it by that pair, and it carries an
            // optional SyncStateId like the other synchronised tables.
            modelBuilder.Entity("Sky.WelleRio.Domain.Employees.EmployeeType", b =>
            {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");
                    b.Property<int>("EmployeeTypeId")
                        .HasColumnType("int");
                    b.Property<string>("EmployeeTypeName")
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)");
                    b.Property<string>("EmployeeTypeNameAlternate")
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)");
                    b.Property<int?>("SyncStateId")
                        .HasColumnType("int");
                    b.HasKey("PropertyId", "EmployeeTypeId");
                    b.HasIndex("SyncStateId");
                    b.ToTable("EmployeeTypes", (string)null);
            });
            // Gender is a global lookup in the ID/Name/NameAlternate shape, with 15-character
            // names.
            modelBuilder.Entity("Sky.WelleRio.Domain.Employees.Gender", b =>
            {
                    b.Property<int>("ID")
                        .HasColumnType("int")
                        .HasColumnName("GenderId")
                        .HasColumnOrder(0);
                    b.Property<string>("Name")
                        .HasMaxLength(15)
                        .HasColumnType("nvarchar(15)")
                        .HasColumnName("GenderName")
                        .HasColumnOrder(1);
                    b.Property<string>("NameAlternate")
                        .HasMaxLength(15)
                        .HasColumnType("nvarchar(15)")
                        .HasColumnName("GenderNameAlternate")
                        .HasColumnOrder(2);
                    b.HasKey("ID");
                    b.ToTable("Genders", (string)null);
            });
            // A Form is keyed per property and optionally typed by the global AppraisalTypes
            // lookup. Its sections, and their questions beneath them, hang from it with required
            // foreign keys that have no delete action. Appraisals reference it by (PropertyId,
            // FormId).
            modelBuilder.Entity("Sky.WelleRio.Domain.Forms.Form", b =>
            {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");
                    b.Property<int>("FormId")
                        .HasColumnType("int");
                    b.Property<int?>("AppraisalTypeId")
                        .HasColumnType("int");
                    b.Property<string>("FormName")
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
            // A FormSection is keyed by SectionId within its form, and SectionNumber is a plain
            // column with no unique index, so two sections of one form may share a number.
            // AppraisalSections and the answer tables key on a section number instead, and nothing
            // in the model links the two section tables.
            modelBuilder.Entity("Sky.WelleRio.Domain.Forms.FormSection", b =>
            {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");
                    b.Property<int>("FormId")
                        .HasColumnType("int");
                    b.Property<int>("SectionId")
                        .HasColumnType("int");
                    b.Property<int?>("AppraisalMethodId")
                        .HasColumnType("int");
                    b.Property<int>("SectionNumber")
                        .HasColumnType("int");
                    b.Property<string>("SectionTitle")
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
            // FormSectionQuestion is keyed by (PropertyId, FormId, SectionId, QuestionId), so a
            // question appears at most once in a section. Its foreign keys to the section and to
            // Questions share PropertyId, so both must belong to the form's property.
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
                    // QuestionNumber is a plain int with no uniqueness recorded, so two questions
                    // in one section may carry the same number.
                    b.Property<int>("QuestionNumber")
                        .HasColumnType("int");
                    b.HasKey("PropertyId", "FormId", "SectionId", "QuestionId");
                    b.HasIndex("PropertyId", "QuestionId")
                        .HasDatabaseName("IX_Question");
                    b.ToTable("FormSectionQuestions", (string)null);
            });
            // A Grade is keyed per property. Its IsActive follows the true-default insert rule,
            // and it has an optional SyncStateId. Employees, PositionGrades, GradeCollectionItems,
            // both rule tables and InterfaceGradeMappings reference it.
            modelBuilder.Entity("Sky.WelleRio.Domain.Grades.Grade", b =>
            {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");
                    b.Property<int>("GradeId")
                        .HasColumnType("int");
                    b.Property<string>("GradeName")
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");
                    b.Property<string>("GradeNameAlternate")
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");
                    b.Property<bool>("IsActive")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(true);
                    b.Property<int?>("SyncStateId")
                        .HasColumnType("int");
                    b.HasKey("PropertyId", "GradeId");
                    b.HasIndex("SyncStateId");
                    b.ToTable("Grades", (string)null);
            });
            // GradeCollection is a named set of grades within one property. EmployeeCollection and
            // PositionCollection below have the same shape, and each set's members live in a
            // matching items table that is deleted with the set by cascade.
            modelBuilder.Entity("Sky.WelleRio.Domain.Grades.GradeCollection", b =>
            {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");
                    b.Property<int>("CollectionId")
                        .HasColumnType("int");
                    b.Property<string>("CollectionName")
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");
                    b.Property<string>("CollectionNameAlternate")
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");
                    b.HasKey("PropertyId", "CollectionId");
                    b.ToTable("GradeCollections", (string)null);
            });
            // GradeCollectionItem is keyed by (PropertyId, CollectionId, GradeId), so a grade
            // appears at most once in a collection. Deleting the collection removes its items by
            // cascade, while deleting a grade that still belongs to a collection fails.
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
            // An Interface is scoped by cluster, not by property. It links to properties through
            // InterfaceProperties, and four mapping tables hang from each InterfaceProperty row to
            // pair admin units, employee types, grades and positions with MappingCode strings.
            modelBuilder.Entity("Sky.WelleRio.Domain.Interfaces.Interface", b =>
            {
                    b.Property<int>("InterfaceId")
                        .HasColumnType("int");
                    b.Property<string>("AccessToken")
                        .HasMaxLength(200)
                        .HasColumnType("nvarchar(200)");
                    b.Property<int?>("ClusterId")
                        .HasColumnType("int");
                    // InterfaceConfiguration is nvarchar(max) with no structure recorded in the
                    // model; any format it follows is enforced outside this schema.
                    b.Property<string>("InterfaceConfiguration")
                        .HasColumnType("nvarchar(max)");
                    b.Property<string>("InterfaceName")
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");
                    b.Property<string>("InterfaceNameAlternate")
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");
                    b.Property<int?>("InterfaceTypeId")
                        .HasColumnType("int");
                    b.Property<bool>("IsActive")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(true);
                    // SyncStartedOn and SyncEndedOn are nullable SQL datetime columns, so they
                    // have datetime's range and precision limits and may both be null.
                    b.Property<DateTime?>("SyncEndedOn")
                        .HasColumnType("datetime");
                    b.Property<DateTime?>("SyncStartedOn")
                        .HasColumnType("datetime");
                    b.HasKey("InterfaceId");
                    // Both indexes use EF's default names, IX_Interfaces_ClusterId and
                    // IX_Interfaces_InterfaceTypeId, because no database name is given.
                    b.HasIndex("ClusterId");
                    b.HasIndex("InterfaceTypeId");
                    b.ToTable("Interfaces", (string)null);
            });
            // InterfaceAdminUnitMappings is keyed by (InterfaceId, PropertyId, AdminUnitId). Its
            // foreign key (InterfaceId, PropertyId) to InterfaceProperties means a unit can be
            // mapped only for a property already linked to that interface. MappingCode has no
            // unique index, so two units may share a code.
            modelBuilder.Entity("Sky.WelleRio.Domain.Interfaces.InterfaceAdminUnitMappings", b =>
            {
                    b.Property<int>("InterfaceId")
                        .HasColumnType("int");
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");
                    b.Property<int>("AdminUnitId")
                        .HasColumnType("int");
                    b.Property<string>("MappingCode")
                        .HasMaxLength(80)
                        .HasColumnType("nvarchar(80)");
                    b.HasKey("InterfaceId", "PropertyId", "AdminUnitId");
                    b.HasIndex("PropertyId", "AdminUnitId");
                    b.ToTable("InterfaceAdminUnitMappings", (string)null);
            });
            modelBuilder.Entity("Sky.WelleRio.Domain.Interfaces.InterfaceEmployeeTypeMappings", b =>
            {
                    b.Property<int>("InterfaceId")
                        .HasColumnType("int");
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");
                    b.Property<int>("EmployeeTypeId")
                        .HasColumnType("int");
                    b.Property<string>("MappingCode")
                        .HasMaxLength(80)
                        .HasColumnType("nvarchar(80)");
                    b.HasKey("InterfaceId", "PropertyId", "EmployeeTypeId");
                    b.HasIndex("PropertyId", "EmployeeTypeId")
                        .HasDatabaseName("IX_EmployeeType");
                    b.ToTable("InterfaceEmployeeTypeMappings", (string)null);
            });
            // InterfaceGradeMappings allows only 50 characters in MappingCode, while the admin
            // unit, employee type and position mappings allow 80.
            modelBuilder.Entity("Sky.WelleRio.Domain.Interfaces.InterfaceGradeMappings", b =>
            {
                    b.Property<int>("InterfaceId")
                        .HasColumnType("int");
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");
                    b.Property<int>("GradeId")
                        .HasColumnType("int");
                    b.Property<string>("MappingCode")
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");
                    b.HasKey("InterfaceId", "PropertyId", "GradeId");
                    b.HasIndex("PropertyId", "GradeId");
                    b.ToTable("InterfaceGradeMappings", (string)null);
            });
            // InterfacePositionMappings includes PositionStateId in its key, so the same position
            // can be mapped once for each position state. For example, position 8 under states 1
            // and 2 gives two rows, each with its own MappingCode.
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
                        .HasMaxLength(80)
                        .HasColumnType("nvarchar(80)");
                    b.HasKey("InterfaceId", "PropertyId", "PositionId", "PositionStateId");
                    b.HasIndex("PositionStateId");
                    b.HasIndex("PropertyId", "PositionId");
                    b.ToTable("InterfacePositionMappings", (string)null);
            });
            // InterfaceProperty links an interface to a property, keyed by (InterfaceId,
            // PropertyId). It carries its own IsActive, which follows the true-default insert
            // rule, and a MappingCode of at most 10 characters. It is the principal for all four
            // mapping tables.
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
                        .HasMaxLength(10)
                        .HasColumnType("nvarchar(10)");
                    b.HasKey("InterfaceId", "PropertyId");
                    b.HasIndex("PropertyId");
                    b.ToTable("InterfaceProperties", (string)null);
            });
            modelBuilder.Entity("Sky.WelleRio.Domain.Interfaces.InterfaceType", b =>
            {
                    b.Property<int>("ID")
                        .HasColumnType("int")
                        .HasColumnName("InterfaceTypeId")
                        .HasColumnOrder(0);
                    b.Property<string>("Name")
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
            // SyncState is the global lookup behind the SyncStateId column on seven tables.
            // Deleting a state fails while any of those rows still references it.
            modelBuilder.Entity("Sky.WelleRio.Domain.Interfaces.SyncState", b =>
            {
                    b.Property<int>("ID")
                        .HasColumnType("int")
                        .HasColumnName("SyncStateId")
                        .HasColumnOrder(0);
                    b.Property<string>("Name")
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)")
                        .HasColumnName("SyncStateName")
                        .HasColumnOrder(1);
                    b.Property<string>("NameAlternate")
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)")
                        .HasColumnName("SyncStateNameAlternate")
                        .HasColumnOrder(2);
                    b.HasKey("ID");
                    b.ToTable("SyncStates", (string)null);
            });
            // EmployeeCollection is a per-property named set of employees. Its items are
            // identified by employee number, not by a numeric id.
            modelBuilder.Entity("Sky.WelleRio.Domain.Positions.EmployeeCollection", b =>
            {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");
                    b.Property<int>("CollectionId")
                        .HasColumnType("int");
                    b.Property<string>("CollectionName")
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");
                    b.Property<string>("CollectionNameAlternate")
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");
                    b.HasKey("PropertyId", "CollectionId");
                    b.ToTable("EmployeeCollections", (string)null);
            });
            // EmployeeCollectionItem is keyed by (PropertyId, CollectionId, EmployeeNumber), so an
            // employee appears at most once in a collection. Deleting the collection removes its
            // items by cascade, while deleting an employee still in a collection fails.
            modelBuilder.Entity("Sky.WelleRio.Domain.Positions.EmployeeCollectionItem", b =>
            {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");
                    b.Property<int>("CollectionId")
                        .HasColumnType("int");
                    b.Property<string>("EmployeeNumber")
                        .HasMaxLength(6)
                        .HasColumnType("nvarchar(6)");
                    b.HasKey("PropertyId", "CollectionId", "EmployeeNumber");
                    b.HasIndex("PropertyId", "EmployeeNumber")
                        .HasDatabaseName("IX_Employee");
                    b.ToTable("EmployeeCollectionItems", (string)null);
            });
            // A Position is keyed per property. It is linked to units through AdminUnitPositions
            // and to grades through PositionGrades, and both link tables are deleted by cascade
            // with the position. Its IsActive follows the true-default insert rule.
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
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");
                    b.Property<string>("PositionNameAlternate")
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");
                    b.Property<int?>("SyncStateId")
                        .HasColumnType("int");
                    b.HasKey("PropertyId", "PositionId");
                    b.HasIndex("SyncStateId");
                    b.ToTable("Positions", (string)null);
            });
            // PositionCollection has the same shape as GradeCollection: a per-property named set
            // whose members sit in PositionCollectionItems.
            modelBuilder.Entity("Sky.WelleRio.Domain.Positions.PositionCollection", b =>
            {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");
                    b.Property<int>("CollectionId")
                        .HasColumnType("int");
                    b.Property<string>("CollectionName")
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");
                    b.Property<string>("CollectionNameAlternate")
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");
                    b.HasKey("PropertyId", "CollectionId");
                    b.ToTable("PositionCollections", (string)null);
            });
            // PositionCollectionItem is keyed by (PropertyId, CollectionId, PositionId). It is
            // deleted with its collection by cascade, but deleting a position that belongs to a
            // collection fails.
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
            // PositionGrade records which grades a position may hold, keyed by (PropertyId,
            // PositionId, GradeId). It is deleted by cascade from either the grade or the
            // position, but an employee referencing the row makes that cascade fail. Its IsActive
            // follows the true-default insert rule.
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
            // PositionState is a global lookup in the ID/Name/NameAlternate shape. It is used by
            // employees, both rule tables and, as part of the key, by InterfacePositionMappings.
            modelBuilder.Entity("Sky.WelleRio.Domain.Positions.PositionState", b =>
            {
                    b.Property<int>("ID")
                        .HasColumnType("int")
                        .HasColumnName("PositionStateId")
                        .HasColumnOrder(0);
                    b.Property<string>("Name")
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
            // ProficiencyLevel is keyed by (PropertyId, LevelId). LevelNumber is a plain int with
            // no uniqueness recorded. An owned Color value, set up in the relationship pass, adds
            // a Color column to this table.
            modelBuilder.Entity("Sky.WelleRio.Domain.ProficiencyLevels.ProficiencyLevel", b =>
            {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");
                    b.Property<int>("LevelId")
                        .HasColumnType("int");
                    b.Property<string>("LevelName")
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
            // Property is the tenant that most tables key on through PropertyId. It optionally
            // belongs to a Cluster and has at most one PropertyPreferences row sharing its key.
            // PropertyCode and PropertySymbol are limited to 3 and 5 characters and carry no
            // unique index.
            modelBuilder.Entity("Sky.WelleRio.Domain.Properties.Property", b =>
            {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");
                    b.Property<int?>("ClusterId")
                        .HasColumnType("int");
                    b.Property<string>("LogoKey")
                        .HasMaxLength(512)
                        .HasColumnType("nvarchar(512)");
                    b.Property<string>("PropertyCode")
                        .HasMaxLength(3)
                        .HasColumnType("nvarchar(3)");
                    b.Property<string>("PropertyName")
                        .HasMaxLength(80)
                        .HasColumnType("nvarchar(80)");
                    b.Property<string>("PropertyNameAlternate")
                        .HasMaxLength(80)
                        .HasColumnType("nvarchar(80)");
                    b.Property<string>("PropertySymbol")
                        .HasMaxLength(5)
                        .HasColumnType("nvarchar(5)");
                    b.Property<int?>("SyncStateId")
                        .HasColumnType("int");
                    b.HasKey("PropertyId");
                    b.HasIndex("ClusterId")
                        .HasDatabaseName("IX_Cluster");
                    b.HasIndex("SyncStateId");
                    b.ToTable("Properties", (string)null);
            });
            // PropertyPreferences shares its key with Property. It is the only table deleted by
            // cascade when a property is deleted; every other reference to Properties has no
            // delete action.
            modelBuilder.Entity("Sky.WelleRio.Domain.Properties.PropertyPreferences", b =>
            {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");
                    // AppraisalPostingRoleId, together with this row's PropertyId, must match a
                    // RoleProperties row (RoleId, PropertyId). The posting role must therefore be
                    // enabled for the same property: role 3 on property 10 needs RoleProperties
                    // row (3, 10). If AppraisalPostingRoleId is null the pair is not checked.
                    b.Property<int?>("AppraisalPostingRoleId")
                        .HasColumnType("int");
                    // AutoAcceptApprisal is a plain bit with no database default, so the entity's
                    // value is always written.
                    b.Property<bool>("AutoAcceptApprisal")
                        .HasColumnType("bit");
                    // CompetencyRatingScaleId is checked together with PropertyId against
                    // RatingScales, so the chosen scale must belong to the same property.
                    b.Property<int?>("CompetencyRatingScaleId")
                        .HasColumnType("int");
                    // DefaultPageSize has no database default, so a new row stores whatever the
                    // entity holds, which is 0 if it was never set.
                    b.Property<int>("DefaultPageSize")
                        .HasColumnType("int");
                    // Both OverallRatingModeId and WeighingMethodId default to 1 and are foreign
                    // keys. Inserts that leave them at 0 take the default, so lookup rows
                    // with ID 1 must exist in OverallRatingModes and WeighingMethods before any
                    // PropertyPreferences row is added.
                    b.Property<int?>("OverallRatingModeId")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int")
                        .HasDefaultValue(1);
                    // TimeZoneID is a free string of up to 100 characters; no lookup table or
                    // foreign key checks it.
                    b.Property<string>("TimeZoneID")
                        .HasMaxLength(100)
                        .HasColumnType("nvarchar(100)");
                    // UseCompetencyCategory defaults to false, the same as the CLR default, so it
                    // is off unless the entity sets it.
                    b.Property<bool>("UseCompetencyCategory")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(false);
                    b.Property<int?>("WeighingMethodId")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int")
                        .HasDefaultValue(1);
                    b.HasKey("PropertyId");
                    b.HasIndex("OverallRatingModeId")
                        .HasDatabaseName("IX_OverallRatingMode");
                    b.HasIndex("WeighingMethodId")
                        .HasDatabaseName("IX_WeighingMethod");
                    // IX_RoleProperty lists AppraisalPostingRoleId before PropertyId, matching the
                    // order of the foreign key to RoleProperties rather than the usual
                    // PropertyId-first order.
                    b.HasIndex("AppraisalPostingRoleId", "PropertyId")
                        .HasDatabaseName("IX_RoleProperty");
                    b.HasIndex("PropertyId", "CompetencyRatingScaleId")
                        .HasDatabaseName("IX_CompetencyRatingScale");
                    b.ToTable("PropertyPreferences", (string)null);
            });
            // A Question is keyed per property and optionally tied to an AppraisalMethod. Form
            // sections and appraisal answers reference it by (PropertyId, QuestionId), and both of
            // those references are required.
            modelBuilder.Entity("Sky.WelleRio.Domain.Questions.Question", b =>
            {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");
                    b.Property<int>("QuestionId")
                        .HasColumnType("int");
                    // AnswerMaximumCharactersCount is a nullable int stored on its own. The essay
                    // answer column it describes is nvarchar(max).
                    b.Property<int?>("AnswerMaximumCharactersCount")
                        .HasColumnType("int");
                    b.Property<int?>("AppraisalMethodId")
                        .HasColumnType("int");
                    // QuestionText and its alternate allow 150 characters each.
                    b.Property<string>("QuestionText")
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
            // EmojiSet is a global lookup in the ID/Name/NameAlternate shape.
            // RatingScales.EmojiSetId references it.
            modelBuilder.Entity("Sky.WelleRio.Domain.RatingScales.EmojiSet", b =>
            {
                    b.Property<int>("ID")
                        .HasColumnType("int")
                        .HasColumnName("EmojiSetId")
                        .HasColumnOrder(0);
                    b.Property<string>("Name")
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
            // OverallRating is keyed per property by OverallRatingId, with an int
            // OverallRatingLimit and an owned Color stored in a Color column. No uniqueness is
            // recorded on OverallRatingLimit.
            modelBuilder.Entity("Sky.WelleRio.Domain.RatingScales.OverallRating", b =>
            {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");
                    b.Property<int>("OverallRatingId")
                        .HasColumnType("int");
                    b.Property<int>("OverallRatingLimit")
                        .HasColumnType("int");
                    b.Property<string>("OverallRatingName")
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)");
                    b.Property<string>("OverallRatingNameAlternate")
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)");
                    b.HasKey("PropertyId", "OverallRatingId");
                    b.ToTable("OverallRatings", (string)null);
            });
            // OverallRatingMode is a global lookup in the ID/Name/NameAlternate shape.
            // PropertyPreferences.OverallRatingModeId references it.
            modelBuilder.Entity("Sky.WelleRio.Domain.RatingScales.OverallRatingMode", b =>
            {
                    b.Property<int>("ID")
                        .HasColumnType("int")
                        .HasColumnName("OverallRatingModeId")
                        .HasColumnOrder(0);
                    b.Property<string>("Name")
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
            // RatingScale is keyed per property. It optionally names a type and an emoji set,
            // carries an owned NumericScale whose columns live in this table, and is the principal
            // for its scores in RatingScaleScores.
            modelBuilder.Entity("Sky.WelleRio.Domain.RatingScales.RatingScale", b =>
            {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");
                    b.Property<int>("RatingScaleId")
                        .HasColumnType("int");
                    b.Property<int?>("EmojiSetId")
                        .HasColumnType("int");
                    // NumberOfScores is a nullable int stored on its own. The model does not tie
                    // it to the number of RatingScaleScores rows for the scale.
                    b.Property<int?>("NumberOfScores")
                        .HasColumnType("int");
                    b.Property<string>("RatingScaleName")
                        .HasMaxLength(30)
                        .HasColumnType("nvarchar(30)");
                    b.Property<string>("RatingScaleNameAlternate")
                        .HasMaxLength(30)
                        .HasColumnType("nvarchar(30)");
                    b.Property<int?>("RatingScaleTypeId")
                        .HasColumnType("int");
                    b.HasKey("PropertyId", "RatingScaleId");
                    b.HasIndex("EmojiSetId")
                        .HasDatabaseName("IX_EmojiSet");
                    b.HasIndex("RatingScaleTypeId")
                        .HasDatabaseName("IX_RatingScaleType");
                    b.ToTable("RatingScales", (string)null);
            });
            // RatingScaleScore is keyed by (PropertyId, RatingScaleId, Score), so each score value
            // appears once per scale. Indicator answers and proficiency-level passing scores
            // reference this exact triple.
            modelBuilder.Entity("Sky.WelleRio.Domain.RatingScales.RatingScaleScore", b =>
            {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");
                    b.Property<int>("RatingScaleId")
                        .HasColumnType("int");
                    b.Property<int>("Score")
                        .HasColumnType("int");
                    b.Property<string>("Description")
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");
                    b.Property<string>("DescriptionAlternate")
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");
                    b.HasKey("PropertyId", "RatingScaleId", "Score");
                    b.ToTable("RatingScaleScores", (string)null);
            });
            // RatingScaleType is a global lookup in the ID/Name/NameAlternate shape.
            // RatingScales.RatingScaleTypeId references it.
            modelBuilder.Entity("Sky.WelleRio.Domain.RatingScales.RatingScaleType", b =>
            {
                    b.Property<int>("ID")
                        .HasColumnType("int")
                        .HasColumnName("RatingScaleTypeId")
                        .HasColumnOrder(0);
                    b.Property<string>("Name")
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
            // A Role is scoped by cluster, not by property. It is enabled for individual
            // properties through RoleProperties, and users receive it per property through
            // UserRoles. Its IsActive follows the true-default insert rule.
            modelBuilder.Entity("Sky.WelleRio.Domain.Roles.Role", b =>
            {
                    b.Property<int>("RoleId")
                        .HasColumnType("int");
                    b.Property<int?>("ClusterId")
                        .HasColumnType("int");
                    b.Property<string>("Description")
                        .HasMaxLength(250)
                        .HasColumnType("nvarchar(250)");
                    b.Property<bool>("IsActive")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(true);
                    // MenuRights is a string of up to 200 characters; the model records nothing
                    // about its format.
                    b.Property<string>("MenuRights")
                        .HasMaxLength(200)
                        .HasColumnType("nvarchar(200)");
                    b.Property<string>("RoleName")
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
            // RoleAdminUnit is keyed by (RoleId, PropertyId, AdminUnitId). Its two foreign keys
            // share PropertyId, so the unit must belong to a property the role is enabled for. It
            // is deleted by cascade from either the unit or the RoleProperty.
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
            // RoleProperty enables a role for one property. RoleAdminUnits, UserRoles and the
            // posting role on PropertyPreferences all reference it by (RoleId, PropertyId).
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
            // A User is scoped by cluster. Employees, both user columns of Appraisals,
            // AppraisalRequests and UserRoles refer to it.
            modelBuilder.Entity("Sky.WelleRio.Domain.Users.User", b =>
            {
                    b.Property<int>("UserId")
                        .HasColumnType("int");
                    b.Property<int?>("ClusterId")
                        .HasColumnType("int");
                    b.Property<string>("Email")
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");
                    // LoginId is limited to 20 characters. No unique index is
                    // recorded on it.
                    b.Property<string>("LoginId")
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
                    // UserScopeId and UserTypeId are nullable references to global lookups, each
                    // indexed alone.
                    b.Property<int?>("UserScopeId")
                        .HasColumnType("int");
                    b.Property<int?>("UserTypeId")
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
            // UserRole is keyed by (UserId, RoleId, PropertyId), so a user holds a given role in a
            // given property once. Its foreign key (RoleId, PropertyId) to RoleProperties means a
            // role can be granted only in a property where it is enabled. The owned DatePeriod
            // adds StartDate and EndDate columns to this same row.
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
            // UserScope is a global lookup whose ID is stored in a column spelled ScopeID, unlike
            // the ...Id spelling used elsewhere; raw SQL must use that exact column name.
            modelBuilder.Entity("Sky.WelleRio.Domain.Users.UserScope", b =>
            {
                    b.Property<int>("ID")
                        .HasColumnType("int")
                        .HasColumnName("ScopeID")
                        .HasColumnOrder(0);
                    // UserScope and UserType are optional for a user, because UserScopeId and
                    // UserTypeId are nullable.
                    b.Property<string>("Name")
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
            // UserType is a global lookup in the ID/Name/NameAlternate shape.
            modelBuilder.Entity("Sky.WelleRio.Domain.Users.UserType", b =>
            {
                    b.Property<int>("ID")
                        .HasColumnType("int")
                        .HasColumnName("UserTypeId")
                        .HasColumnOrder(0);
                    b.Property<string>("Name")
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
            // From here the second pass configures relationships. HasOne(type, null) with an empty
            // WithMany() records a foreign key with no navigation on either side. WithMany("Name")
            // or WithOne("Name") records a navigation on the principal, which the third pass then
            // names. DeleteBehavior.NoAction gives the database constraint no ON DELETE action, so
            // deleting a row that is still referenced fails.
            modelBuilder.Entity("Sky.WelleRio.Domain.AdminUnits.AdminUnit", b =>
            {
                    // This foreign key has no IsRequired because SyncStateId is nullable. Deleting
                    // a SyncStates row still used by any admin unit fails.
                    b.HasOne("Sky.WelleRio.Domain.Interfaces.SyncState", null)
                        .WithMany()
                        .HasForeignKey("SyncStateId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_AdminUnits_SyncStates");
                    // Deleting an employee who heads a unit fails until that unit's
                    // AdminUnitHeadNumber or AdminUnitHeadPropertyId is cleared.
                    b.HasOne("Sky.WelleRio.Domain.Employees.Employee", null)
                        .WithMany()
                        .HasForeignKey("AdminUnitHeadPropertyId", "AdminUnitHeadNumber")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_AdminUnits_Employees_AdminUnitHeadNumber");
                    // The self-reference has no delete action, so a unit with children cannot be
                    // deleted until each child is deleted or re-parented first. SQL Server would
                    // also reject a cascading delete on a table that references itself.
                    b.HasOne("Sky.WelleRio.Domain.AdminUnits.AdminUnit", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "ParentAdminUnitId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_AdminUnits_AdminUnits_ParentAdminUnit");
                    // NestedSet is an owned value stored in the AdminUnits table itself. Its keys
                    // AdminUnitPropertyId and AdminUnitId are shadow properties that share the
                    // owner's key columns. HasColumnName gives its columns plain names; without
                    // it, EF's convention would prefix them with the navigation name, as
                    // NestedSet_LeftExtent.
                    b.OwnsOne("Sky.NetCore.Model.ValueObjects.NestedSet", "NestedSet", b1 =>
                        {
                            b1.Property<int>("AdminUnitPropertyId")
                                .HasColumnType("int");
                            b1.Property<int>("AdminUnitId")
                                .HasColumnType("int");
                            // LeftExtent, NodeLevel and RightExtent are ordinary int columns. No
                            // constraint in the model keeps them consistent with
                            // ParentAdminUnitId, so whatever code moves a unit in the tree has to
                            // update them too.
                            b1.Property<int>("LeftExtent")
                                .HasColumnName("LeftExtent")
                                .HasColumnType("int");
                            b1.Property<int>("NodeLevel")
                                .HasColumnName("NodeLevel")
                                .HasColumnType("int");
                            b1.Property<int>("RightExtent")
                                .HasColumnName("RightExtent")
                                .HasColumnType("int");
                            b1.HasKey("AdminUnitPropertyId", "AdminUnitId");
                            b1.ToTable("AdminUnits");
                            // WithOwner ties the owned NestedSet to its AdminUnit through the
                            // shared key. EF loads owned values together with their owner, so
                            // queries on AdminUnits fill NestedSet without an Include.
                            b1.WithOwner()
                                .HasForeignKey("AdminUnitPropertyId", "AdminUnitId");
                        });
                    // The owned NestedSet is optional. An AdminUnit saved without one has null
                    // extents and level.
                    b.Navigation("NestedSet");
            });
            modelBuilder.Entity("Sky.WelleRio.Domain.AdminUnits.AdminUnitLevel", b =>
            {
                    // Many tables reference Properties with a required foreign key and no delete
                    // action. Deleting a property therefore fails until its levels, rules,
                    // competencies, forms, grades, positions, questions, scales and the other
                    // dependents are removed; only PropertyPreferences goes by cascade.
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_AdminUnitLevels_Properties");
                    b.HasOne("Sky.WelleRio.Domain.Interfaces.SyncState", null)
                        .WithMany()
                        .HasForeignKey("SyncStateId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_AdminUnitLevels_SyncStates");
            });
            modelBuilder.Entity("Sky.WelleRio.Domain.AdminUnits.AdminUnitPosition", b =>
            {
                    // Deleting an admin unit deletes its AdminUnitPositions rows by cascade. The
                    // Employees foreign key to that table has no delete action, though, so if any
                    // employee holds one of those unit-position pairs, the whole delete fails.
                    b.HasOne("Sky.WelleRio.Domain.AdminUnits.AdminUnit", null)
                        .WithMany("AdminUnitPositions")
                        .HasForeignKey("PropertyId", "AdminUnitId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired()
                        .HasConstraintName("FK_AdminUnitPositions_AdminUnits");
                    // Deleting a position likewise removes its AdminUnitPositions rows by cascade,
                    // subject to the same employee check.
                    b.HasOne("Sky.WelleRio.Domain.Positions.Position", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "PositionId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired()
                        .HasConstraintName("FK_AdminUnitPositions_Positions");
            });
            modelBuilder.Entity("Sky.WelleRio.Domain.AppraisalRules.AppraisalRule", b =>
            {
                    // None of the AppraisalRule foreign keys has a delete action. Deleting a
                    // designation, position state, unit, level, employee, collection, grade or
                    // position that a rule still names fails until that rule is changed or
                    // deleted.
                    b.HasOne("Sky.WelleRio.Domain.AppraisalRules.Designation", null)
                        .WithMany()
                        .HasForeignKey("DesignationId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_AppraisalRules_Designations");
                    b.HasOne("Sky.WelleRio.Domain.Positions.PositionState", null)
                        .WithMany()
                        .HasForeignKey("PositionStateId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_AppraisalRules_PositionStates");
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_AppraisalRules_Properties");
                    // The appraiser foreign key starts from AppraiserPropertyId, not the rule's
                    // PropertyId, which is what lets the appraiser come from another property.
                    b.HasOne("Sky.WelleRio.Domain.Employees.Employee", null)
                        .WithMany()
                        .HasForeignKey("AppraiserPropertyId", "AppraiserEmployeeNumber")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_AppraisalRules_AppraiserEmployees");
                    b.HasOne("Sky.WelleRio.Domain.AdminUnits.AdminUnit", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "AdminUnitId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_AppraisalRules_AdminUnits");
                    b.HasOne("Sky.WelleRio.Domain.AdminUnits.AdminUnitLevel", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "AdminUnitLevelNumber")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_AppraisalRules_AdminUnitLevels");
                    // The appraisee foreign key reuses the rule's PropertyId, so the appraisee
                    // must be an employee of the rule's own property.
                    b.HasOne("Sky.WelleRio.Domain.Employees.Employee", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "AppraiseeEmployeeNumber")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_AppraisalRules_Employees");
                    b.HasOne("Sky.WelleRio.Domain.Positions.EmployeeCollection", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "EmployeeCollectionId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_AppraisalRules_EmployeeCollections");
                    b.HasOne("Sky.WelleRio.Domain.Grades.GradeCollection", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "GradeCollectionId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_AppraisalRules_GradeCollections");
                    b.HasOne("Sky.WelleRio.Domain.Grades.Grade", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "GradeId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_AppraisalRules_Grades");
                    b.HasOne("Sky.WelleRio.Domain.Positions.PositionCollection", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "PositionCollectionId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_AppraisalRules_PositionCollections");
                    b.HasOne("Sky.WelleRio.Domain.Positions.Position", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "PositionId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_AppraisalRules_Positions");
            });
            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.Appraisal", b =>
            {
                    // Both Users foreign keys have no delete action. Deleting a user who appraises
                    // or reviews any appraisal fails until those columns are cleared.
                    b.HasOne("Sky.WelleRio.Domain.Users.User", null)
                        .WithMany()
                        .HasForeignKey("AppraiserUserId")
                        .OnDelete(DeleteBehavior.NoAction)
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
                        .HasConstraintName("FK_Appraisals_AppraisalStates");
                    b.HasOne("Sky.WelleRio.Domain.Employees.Employee", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "EmployeeNumber")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_Appraisals_Employees");
                    b.HasOne("Sky.WelleRio.Domain.Forms.Form", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "FormId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_Appraisals_Forms");
                    // RequestId is nullable, so an appraisal need not come from a request, and the
                    // Appraisals collection on AppraisalRequest lists only the appraisals that do.
                    // Deleting a request that still has appraisals fails.
                    b.HasOne("Sky.WelleRio.Domain.Appraisals.AppraisalRequest", null)
                        .WithMany("Appraisals")
                        .HasForeignKey("PropertyId", "RequestId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_Appraisals_AppraisalRequests");
            });
            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalIndicatorAnswer", b =>
            {
                    // This foreign key is required and has no delete action. Deleting an appraisal
                    // therefore has to go in order: its indicator and question answers first, then
                    // its sections, then the appraisal itself. Any other order fails on a
                    // constraint.
                    b.HasOne("Sky.WelleRio.Domain.Appraisals.AppraisalSection", null)
                        .WithMany("AppraisalIndicatorAnswers")
                        .HasForeignKey("PropertyId", "AppraisalId", "SectionNumber")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_AppraisalIndicatorAnswers_AppraisalSections");
                    // The score foreign key is optional. Deleting a RatingScaleScores row that any
                    // answer still uses fails.
                    b.HasOne("Sky.WelleRio.Domain.RatingScales.RatingScaleScore", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "ScoreScaleId", "Score")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_AppraisalIndicatorAnswers_RatingScaleScores");
                    // The indicator foreign key is required. An indicator that has been answered
                    // in any appraisal cannot be deleted while those answers exist.
                    b.HasOne("Sky.WelleRio.Domain.Competencies.CompetencyIndicator", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "CompetencyId", "ProficiencyLevelId", "IndicatorId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_AppraisalIndicatorAnswers_CompetencyIndicators");
            });
            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalQuestionAnswer", b =>
            {
                    // A question answered in any appraisal cannot be deleted while its answers
                    // exist.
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
            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalRequest", b =>
            {
                    // A request must belong to an existing property. RequestedByUserId is
                    // optional, and deleting a user who made a request fails.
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
                        .HasConstraintName("FK_AppraisalRequests_Users");
            });
            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalSection", b =>
            {
                    b.HasOne("Sky.WelleRio.Domain.Appraisals.AppraisalMethod", null)
                        .WithMany()
                        .HasForeignKey("AppraisalMethodId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_AppraisalSections_AppraisalMethods");
                    // Sections are required children of an appraisal with no delete action, so the
                    // appraisal stays undeletable until its sections are gone.
                    b.HasOne("Sky.WelleRio.Domain.Appraisals.Appraisal", null)
                        .WithMany("AppraisalSections")
                        .HasForeignKey("PropertyId", "AppraisalId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_AppraisalSections_Appraisals");
            });
            modelBuilder.Entity("Sky.WelleRio.Domain.Clusters.Cluster", b =>
            {
                    // CompanyId is optional. Deleting a company fails while any cluster still
                    // references it.
                    b.HasOne("Sky.WelleRio.Domain.Companies.Company", null)
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_Clusters_Companies");
            });
            modelBuilder.Entity("Sky.WelleRio.Domain.Clusters.ClusterPreferences", b =>
            {
                    // The two SystemLanguages foreign keys on ClusterPreferences have separate
                    // constraint names because they point at the same table. Deleting a language
                    // that either column uses fails.
                    b.HasOne("Sky.WelleRio.Domain.Clusters.SystemLanguage", null)
                        .WithMany()
                        .HasForeignKey("AlternateLanguageCode")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_ClusterPreferences_SystemLanguages_AlternateLanguage");
                    // In a one-to-one, HasForeignKey names the dependent type to show which side
                    // holds the key. Here ClusterPreferences.ClusterId is the foreign key, and
                    // deleting a cluster deletes its preferences by cascade.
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
                        .HasConstraintName("FK_ClusterPreferences_SystemLanguages_DefaultLanguage");
            });
            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.Competency", b =>
            {
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_Competencies_Properties");
                    // CategoryId is optional. Deleting a category fails while any competency in
                    // its property still uses it.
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
            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.CompetencyIndicator", b =>
            {
                    // Indicators are required children of a competency level with no delete
                    // action. Removing a competency therefore has to go in order: its indicators,
                    // then its levels, then the competency.
                    b.HasOne("Sky.WelleRio.Domain.Competencies.CompetencyProficiencyLevel", null)
                        .WithMany("Indicators")
                        .HasForeignKey("PropertyId", "CompetencyId", "ProficiencyLevelId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_CompetencyIndicators_CompetencyProficiencyLevels");
            });
            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.CompetencyProficiencyLevel", b =>
            {
                    b.HasOne("Sky.WelleRio.Domain.Competencies.Competency", null)
                        .WithMany("CompetencyProficiencyLevels")
                        .HasForeignKey("PropertyId", "CompetencyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_CompetencyProficiencyLevels_Competencies");
                    // A competency level requires an existing ProficiencyLevels row in the same
                    // property, so a proficiency level used by any competency cannot be deleted.
                    b.HasOne("Sky.WelleRio.Domain.ProficiencyLevels.ProficiencyLevel", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "ProficiencyLevelId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_CompetencyProficiencyLevels_ProficiencyLevels");
                    // Like the answer score, a passing score must be an existing scale score when
                    // both columns are set, and that score cannot be deleted while it is in use.
                    b.HasOne("Sky.WelleRio.Domain.RatingScales.RatingScaleScore", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "PassingScoreScaleId", "PassingScore")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_CompetencyProficiencyLevels_RatingScaleScores");
            });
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
            modelBuilder.Entity("Sky.WelleRio.Domain.CompetencyRules.CompetencyRuleOutcome", b =>
            {
                    // This is the only cascade on the competency side: deleting a rule removes its
                    // outcomes in the same statement.
                    b.HasOne("Sky.WelleRio.Domain.CompetencyRules.CompetencyRule", null)
                        .WithMany("CompetencyRuleOutcomes")
                        .HasForeignKey("PropertyId", "RuleId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired()
                        .HasConstraintName("FK_CompetencyRuleOutcomes_CompetencyRules");
                    // The outcome's proficiency-level reference is optional. Deleting a competency
                    // level that an outcome names fails.
                    b.HasOne("Sky.WelleRio.Domain.Competencies.CompetencyProficiencyLevel", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "CompetencyId", "ProficiencyLevelId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_CompetencyRuleOutcomes_CompetencyProficiencyLevels");
            });
            modelBuilder.Entity("Sky.WelleRio.Domain.Employees.Employee", b =>
            {
                    // Deleting an employee state, gender, country, position state, sync state or
                    // user fails while any employee still references it.
                    b.HasOne("Sky.WelleRio.Domain.Employees.EmployeeState", null)
                        .WithMany()
                        .HasForeignKey("EmployeeStateId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_Employees_EmployeeStates");
                    b.HasOne("Sky.WelleRio.Domain.Employees.Gender", null)
                        .WithMany()
                        .HasForeignKey("GenderId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_Employees_Genders");
                    b.HasOne("Sky.WelleRio.Domain.Clusters.Country", null)
                        .WithMany()
                        .HasForeignKey("NationalityCode")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_Employees_Nationalities");
                    b.HasOne("Sky.WelleRio.Domain.Positions.PositionState", null)
                        .WithMany()
                        .HasForeignKey("PositionStateId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_Employees_PositionStates");
                    b.HasOne("Sky.WelleRio.Domain.Interfaces.SyncState", null)
                        .WithMany()
                        .HasForeignKey("SyncStateId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_Employees_SyncStates");
                    // UserId is optional, and the user side has no navigation to employees.
                    b.HasOne("Sky.WelleRio.Domain.Users.User", null)
                        .WithMany()
                        .HasForeignKey("UserId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_Employees_Users");
                    b.HasOne("Sky.WelleRio.Domain.Employees.EmployeeType", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "EmployeeTypeId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_Employees_EmployeeTypes");
                    // This foreign key checks the unit and position pair as one, so an employee
                    // cannot be placed in a unit that does not offer the position.
                    b.HasOne("Sky.WelleRio.Domain.AdminUnits.AdminUnitPosition", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "AdminUnitId", "PositionId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_Employees_AdminUnitPositions");
                    // This foreign key checks the position and grade pair as one, so an employee's
                    // grade must be one allowed for the employee's position.
                    b.HasOne("Sky.WelleRio.Domain.Positions.PositionGrade", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "PositionId", "GradeId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_Employees_PositionGrades");
            });
            modelBuilder.Entity("Sky.WelleRio.Domain.Employees.EmployeeType", b =>
            {
                    b.HasOne("Sky.WelleRio.Domain.Interfaces.SyncState", null)
                        .WithMany()
                        .HasForeignKey("SyncStateId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_EmployeeTypes_SyncStates");
            });
            modelBuilder.Entity("Sky.WelleRio.Domain.Forms.Form", b =>
            {
                    b.HasOne("Sky.WelleRio.Domain.Appraisals.AppraisalType", null)
                        .WithMany()
                        .HasForeignKey("AppraisalTypeId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_Forms_AppraisalTypes");
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_Forms_Properties");
            });
            modelBuilder.Entity("Sky.WelleRio.Domain.Forms.FormSection", b =>
            {
                    b.HasOne("Sky.WelleRio.Domain.Appraisals.AppraisalMethod", null)
                        .WithMany()
                        .HasForeignKey("AppraisalMethodId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_FormSections_AppraisalMethods");
                    // Sections are required children of a form with no delete action. Removing a
                    // form therefore has to go in order: its section questions, then its sections,
                    // then the form. An appraisal that still references the form also blocks the
                    // delete.
                    b.HasOne("Sky.WelleRio.Domain.Forms.Form", null)
                        .WithMany("FormSections")
                        .HasForeignKey("PropertyId", "FormId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_FormSections_Forms");
            });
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
                    b.HasOne("Sky.WelleRio.Domain.Interfaces.SyncState", null)
                        .WithMany()
                        .HasForeignKey("SyncStateId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_Grades_SyncStates");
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
            modelBuilder.Entity("Sky.WelleRio.Domain.Grades.GradeCollectionItem", b =>
            {
                    // Grade collection items are removed by cascade with their collection. The
                    // grade side has no delete action, so a grade used in any collection cannot be
                    // deleted.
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
                    b.HasOne("Sky.WelleRio.Domain.Clusters.Cluster", null)
                        .WithMany()
                        .HasForeignKey("ClusterId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_Interfaces_Clusters");
                    // InterfaceTypeId is optional. Deleting an interface type fails while any
                    // interface uses it.
                    b.HasOne("Sky.WelleRio.Domain.Interfaces.InterfaceType", null)
                        .WithMany()
                        .HasForeignKey("InterfaceTypeId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_Interfaces_InterfaceTypes");
            });
            modelBuilder.Entity("Sky.WelleRio.Domain.Interfaces.InterfaceAdminUnitMappings", b =>
            {
                    // Each mapping table's foreign key to InterfaceProperties is required with no
                    // delete action. Unlinking a property from an interface therefore fails until
                    // all four mapping tables have been cleared for that pair.
                    b.HasOne("Sky.WelleRio.Domain.Interfaces.InterfaceProperty", null)
                        .WithMany("InterfaceAdminUnits")
                        .HasForeignKey("InterfaceId", "PropertyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_InterfaceAdminUnitMappings_InterfaceProperties");
                    b.HasOne("Sky.WelleRio.Domain.AdminUnits.AdminUnit", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "AdminUnitId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_InterfaceAdminUnitMappings_AdminUnits");
            });
            modelBuilder.Entity("Sky.WelleRio.Domain.Interfaces.InterfaceEmployeeTypeMappings", b =>
            {
                    b.HasOne("Sky.WelleRio.Domain.Interfaces.InterfaceProperty", null)
                        .WithMany("InterfaceEmployeeTypes")
                        .HasForeignKey("InterfaceId", "PropertyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_InterfaceEmployeeTypes_InterfaceProperties");
                    b.HasOne("Sky.WelleRio.Domain.Employees.EmployeeType", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "EmployeeTypeId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_InterfaceEmployeeTypes_EmployeeTypes");
            });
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
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_InterfaceGradeMappings_Grades");
            });
            modelBuilder.Entity("Sky.WelleRio.Domain.Interfaces.InterfacePositionMappings", b =>
            {
                    // Here PositionStateId is part of the key, so this reference to PositionStates
                    // is required, while on employees and rules it is optional.
                    b.HasOne("Sky.WelleRio.Domain.Positions.PositionState", null)
                        .WithMany()
                        .HasForeignKey("PositionStateId")
                        .OnDelete(DeleteBehavior.NoAction)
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
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_InterfacePositionMappings_Positions");
            });
            modelBuilder.Entity("Sky.WelleRio.Domain.Interfaces.InterfaceProperty", b =>
            {
                    // Deleting an interface fails until its InterfaceProperties rows, and the
                    // mappings beneath them, have been removed.
                    b.HasOne("Sky.WelleRio.Domain.Interfaces.Interface", null)
                        .WithMany("InterfaceProperties")
                        .HasForeignKey("InterfaceId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_InterfaceProperties_Interfaces");
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_InterfaceProperties_Properties");
            });
            modelBuilder.Entity("Sky.WelleRio.Domain.Positions.EmployeeCollection", b =>
            {
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_EmployeeCollections_Properties");
            });
            modelBuilder.Entity("Sky.WelleRio.Domain.Positions.EmployeeCollectionItem", b =>
            {
                    // Collection items go by cascade with their collection. An employee who is
                    // still a member of any collection cannot be deleted.
                    b.HasOne("Sky.WelleRio.Domain.Positions.EmployeeCollection", null)
                        .WithMany("EmployeeCollectionItems")
                        .HasForeignKey("PropertyId", "CollectionId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired()
                        .HasConstraintName("FK_EmployeeCollectionItems_EmployeeCollections");
                    b.HasOne("Sky.WelleRio.Domain.Employees.Employee", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "EmployeeNumber")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_EmployeeCollectionItems_Employees");
            });
            modelBuilder.Entity("Sky.WelleRio.Domain.Positions.Position", b =>
            {
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_Positions_Properties");
                    b.HasOne("Sky.WelleRio.Domain.Interfaces.SyncState", null)
                        .WithMany()
                        .HasForeignKey("SyncStateId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_Positions_SyncStates");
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
                    // Position collection items go by cascade with the collection, and a position
                    // that is still in any collection cannot be deleted.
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
            modelBuilder.Entity("Sky.WelleRio.Domain.Positions.PositionGrade", b =>
            {
                    // PositionGrades rows are deleted by cascade from the grade as well as from
                    // the position. The Employees foreign key to this table has no delete action,
                    // so either delete fails if an employee holds the affected position and grade
                    // pair.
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
                    // The owned Color stores its HexCode property in a column named Color on
                    // ProficiencyLevels, limited to 7 characters. Its shadow keys share the
                    // owner's key columns, so no separate table exists.
                    b.OwnsOne("Sky.NetCore.Model.ValueObjects.Color", "Color", b1 =>
                        {
                            b1.Property<int>("ProficiencyLevelPropertyId")
                                .HasColumnType("int");
                            b1.Property<int>("ProficiencyLevelLevelId")
                                .HasColumnType("int");
                            b1.Property<string>("HexCode")
                                .HasMaxLength(7)
                                .HasColumnType("nvarchar(7)")
                                .HasColumnName("Color");
                            b1.HasKey("ProficiencyLevelPropertyId", "ProficiencyLevelLevelId");
                            b1.ToTable("ProficiencyLevels");
                            b1.WithOwner()
                                .HasForeignKey("ProficiencyLevelPropertyId", "ProficiencyLevelLevelId");
                        });
                    // The colour is optional, so a proficiency level can be saved without one.
                    b.Navigation("Color");
            });
            // ClusterId is optional. Deleting a cluster fails while any property still belongs to
            // it.
            modelBuilder.Entity("Sky.WelleRio.Domain.Properties.Property", b =>
            {
                    b.HasOne("Sky.WelleRio.Domain.Clusters.Cluster", null)
                        .WithMany()
                        .HasForeignKey("ClusterId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_Properties_Clusters");
                    b.HasOne("Sky.WelleRio.Domain.Interfaces.SyncState", null)
                        .WithMany()
                        .HasForeignKey("SyncStateId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_Properties_SyncStates");
            });
            modelBuilder.Entity("Sky.WelleRio.Domain.Properties.PropertyPreferences", b =>
            {
                    b.HasOne("Sky.WelleRio.Domain.RatingScales.OverallRatingMode", null)
                        .WithMany()
                        .HasForeignKey("OverallRatingModeId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_PropertyPreferences_OverallRatingModes");
                    // The only cascade from Properties: deleting a property removes its
                    // preferences row, though the other dependents listed on the AdminUnitLevel
                    // relationship still block that delete.
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithOne("PropertyPreferences")
                        .HasForeignKey("Sky.WelleRio.Domain.Properties.PropertyPreferences", "PropertyId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired()
                        .HasConstraintName("FK_PropertyPreferences_Properties");
                    b.HasOne("Sky.WelleRio.Domain.Appraisals.WeighingMethod", null)
                        .WithMany()
                        .HasForeignKey("WeighingMethodId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_PropertyPreferences_WeighingMethods");
                    // Deleting a role cascades to its RoleProperties rows. This foreign key has no
                    // delete action, so if any of those rows is a property's posting role, the
                    // whole role delete fails until AppraisalPostingRoleId is cleared.
                    b.HasOne("Sky.WelleRio.Domain.Roles.RoleProperty", null)
                        .WithMany()
                        .HasForeignKey("AppraisalPostingRoleId", "PropertyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_PropertyPreferences_RoleProperties");
                    // A property's chosen competency rating scale cannot be deleted while the
                    // preferences row still names it.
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
                    // OverallRating's Color is stored the same way as the proficiency level's, in
                    // a 7-character Color column on OverallRatings.
                    b.OwnsOne("Sky.NetCore.Model.ValueObjects.Color", "Color", b1 =>
                        {
                            b1.Property<int>("OverallRatingPropertyId")
                                .HasColumnType("int");
                            b1.Property<int>("OverallRatingId")
                                .HasColumnType("int");
                            b1.Property<string>("HexCode")
                                .HasMaxLength(7)
                                .HasColumnType("nvarchar(7)")
                                .HasColumnName("Color");
                            b1.HasKey("OverallRatingPropertyId", "OverallRatingId");
                            b1.ToTable("OverallRatings");
                            b1.WithOwner()
                                .HasForeignKey("OverallRatingPropertyId", "OverallRatingId");
                        });
                    // The overall rating's colour is optional in the same way.
                    b.Navigation("Color");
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
                        .HasConstraintName("FK_RatingScales_RatingScaleTypes");
                    // NumericScale is stored in the RatingScales table. Its LabelAnchorsFrom and
                    // LabelAnchorsTo properties are stored in columns named AnchorLabelFrom and
                    // AnchorLabelTo, so raw SQL must use the column names. RangeFrom, RangeTo and
                    // StepSize are nullable ints, and the model records no rule linking them.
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
                    b.Navigation("NumericScale");
            });
            modelBuilder.Entity("Sky.WelleRio.Domain.RatingScales.RatingScaleScore", b =>
            {
                    // RatingScaleScores references Properties on PropertyId alone and also
                    // references RatingScales through (PropertyId, RatingScaleId), so there are
                    // two constraints on the same PropertyId column.
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_RatingScaleScores_Properties");
                    // Scores are required children of a scale with no delete action. Deleting a
                    // scale means deleting its scores first, and any score still used by answers
                    // or passing scores blocks that.
                    b.HasOne("Sky.WelleRio.Domain.RatingScales.RatingScale", null)
                        .WithMany("RatingScaleScores")
                        .HasForeignKey("PropertyId", "RatingScaleId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_RatingScaleScores_RatingScales");
            });
            modelBuilder.Entity("Sky.WelleRio.Domain.Roles.Role", b =>
            {
                    b.HasOne("Sky.WelleRio.Domain.Clusters.Cluster", null)
                        .WithMany()
                        .HasForeignKey("ClusterId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .HasConstraintName("FK_Roles_Clusters");
            });
            modelBuilder.Entity("Sky.WelleRio.Domain.Roles.RoleAdminUnit", b =>
            {
                    // Role admin units go by cascade when their unit is deleted, and also through
                    // the RoleProperty relationship configured next.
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
            modelBuilder.Entity("Sky.WelleRio.Domain.Roles.RoleProperty", b =>
            {
                    // Deleting a property fails while any role is enabled for it, because this
                    // reference has no delete action.
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired()
                        .HasConstraintName("FK_RoleProperties_Properties");
                    // Deleting a role removes its RoleProperties rows by cascade, which in turn
                    // removes their RoleAdminUnits and UserRoles rows. The chain stops only if a
                    // property's preferences still use one of those rows as the posting role.
                    b.HasOne("Sky.WelleRio.Domain.Roles.Role", null)
                        .WithMany("RoleProperties")
                        .HasForeignKey("RoleId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired()
                        .HasConstraintName("FK_RoleProperties_Roles");
            });
            modelBuilder.Entity("Sky.WelleRio.Domain.Users.User", b =>
            {
                    b.HasOne("Sky.WelleRio.Domain.Clusters.Cluster", null)
                        .WithMany()
                        .HasForeignKey("ClusterId")
                        .OnDelete(DeleteBehavior.NoAction)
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
                        .HasConstraintName("FK_Users_UserTypes");
            });
            modelBuilder.Entity("Sky.WelleRio.Domain.Users.UserRole", b =>
            {
                    // Deleting a user removes that user's role assignments by cascade. Employee
                    // links and appraisal user columns have no delete action and still block the
                    // delete.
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
                    // DatePeriod is stored in the UserRoles table. StartDate is a required SQL
                    // date and EndDate a nullable one, and the time of day is dropped from both.
                    // The model records no constraint that EndDate falls on or after StartDate.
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

                    b.Navigation("DatePeriod");
            });
            // The third pass names the collection and reference navigations introduced by the
            // WithMany and WithOne calls above. Navigation throws if no navigation with that name
            // exists, so these calls must stay after the relationship pass.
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

            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalSection", b =>
            {
                b.Navigation("AppraisalIndicatorAnswers");

                b.Navigation("AppraisalQuestionAnswers");
            });

            modelBuilder.Entity("Sky.WelleRio.Domain.Clusters.Cluster", b =>
            {
                // ClusterPreferences is a reference navigation from the one-to-one relationship;
                // the other navigations recorded in this pass are collections.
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

            // InterfaceProperty carries four collections, one for each mapping table, all filled
            // through the shared (InterfaceId, PropertyId) foreign key.
            modelBuilder.Entity("Sky.WelleRio.Domain.Interfaces.InterfaceProperty", b =>
            {
                b.Navigation("InterfaceAdminUnits");

                b.Navigation("InterfaceEmployeeTypes");

                b.Navigation("InterfaceGrades");

                b.Navigation("InterfacePositions");
            });

            modelBuilder.Entity("Sky.WelleRio.Domain.Positions.EmployeeCollection", b =>
            {
                b.Navigation("EmployeeCollectionItems");
            });

            modelBuilder.Entity("Sky.WelleRio.Domain.Positions.Position", b =>
            {
                b.Navigation("PositionGrades");
            });

            modelBuilder.Entity("Sky.WelleRio.Domain.Positions.PositionCollection", b =>
            {
                b.Navigation("PositionCollectionItems");
            });

            modelBuilder.Entity("Sky.WelleRio.Domain.Properties.Property", b =>
            {
                // PropertyPreferences is the reference navigation of the Property one-to-one, the
                // counterpart of ClusterPreferences on Cluster.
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

            // RoleProperty exposes both the admin units and the user roles that hang from it. Both
            // collections are deleted by cascade when the RoleProperty row is deleted.
            modelBuilder.Entity("Sky.WelleRio.Domain.Roles.RoleProperty", b =>
            {
                b.Navigation("RoleAdminUnits");

                b.Navigation("UserRoles");
            });
#pragma warning restore 612, 618
        }
    }
}
