/*
 * Describes, through EF Core's ModelBuilder, the relational model of the organisation, appraisal,
 * competency, interface and user tables as it stands after the AddAutoAcceptApprisal migration:
 * columns with their SQL Server types and lengths, keys, named indexes, foreign keys with their
 * delete rules, and owned value objects kept inside their owner's row. BuildTargetModel makes
 * three passes over the same entity names: first columns, keys and indexes, then relationships and
 * owned types, then the principal-side navigations that the relationship pass named. Many tables
 * use a composite key led by PropertyId, and their foreign keys reuse that column, so linked rows
 * must share one property. EF Core builds the migration's TargetModel from this method, which
 * records the target shape and runs no SQL itself.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore;
using Sky.WelleRio.Infrastructure;

#nullable disable

namespace Sky.WelleRio.Infrastructure.Migrations
{
    public partial class AddAutoAcceptApprisal : Migration
    {
        /// <summary>
        /// Only records metadata. The column names, types, lengths and constraint names here have
        /// to agree with the schema that the migrations produce, because EF Core treats this model
        /// as the post-migration shape and does not inspect the database to confirm it.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // MaxIdentifierLength 128 matches SQL Server's limit on identifier length. EF Core
            // shortens any key, index or constraint name it derives itself that would exceed it.
            // The explicit names given below through HasDatabaseName and HasConstraintName are all
            // well under that limit.
            modelBuilder.HasAnnotation("ProductVersion", "8.0.4")
                .HasAnnotation("Relational:MaxIdentifierLength", 128);

            // Sets SQL Server IDENTITY as the model's value-generation strategy. No key property
            // below carries ValueGeneratedOnAdd or an identity setting, so this model marks no key
            // as an identity column. The application therefore supplies every key value, whether a
            // single ClusterId or a composite such as PropertyId plus AdminUnitId.
            SqlServerModelBuilderExtensions.UseIdentityColumns(modelBuilder);

            // Admin units are keyed by (PropertyId, AdminUnitId), so the same AdminUnitId can
            // recur under different properties. Any reference to a unit has to carry both columns,
            // which is why AdminUnitPositions, RoleAdminUnits, the rule tables and the interface
            // mappings all pair AdminUnitId with PropertyId.
            modelBuilder.Entity("Sky.WelleRio.Domain.AdminUnits.AdminUnit", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("AdminUnitId")
                        .HasColumnType("int");

                    // Nullable nvarchar(6) that is paired with AdminUnitHeadPropertyId as a
                    // foreign key to Employees (PropertyId, EmployeeNumber). Its type and length
                    // must stay identical to Employees.EmployeeNumber for the constraint to be
                    // valid. Because the pair has its own property column, the head employee may
                    // belong to a different property than the unit.
                    b.Property<string>("AdminUnitHeadNumber")
                        .HasMaxLength(6)
                        .HasColumnType("nvarchar(6)");

                    b.Property<int?>("AdminUnitHeadPropertyId")
                        .HasColumnType("int");

                    // Required names become NOT NULL columns. The Alternate column beside each
                    // name is nullable, and many named entities in this model repeat that
                    // required-name plus optional-alternate pair with the same length on both.
                    b.Property<string>("AdminUnitName")
                        .IsRequired()
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    b.Property<string>("AdminUnitNameAlternate")
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    // ValueGeneratedOnAdd with a database default of true. On insert, EF Core
                    // leaves the column out while the property still holds the CLR default false,
                    // so the database stores true. An AdminUnit added with IsActive = false is
                    // therefore saved as active, and making it inactive takes a later update,
                    // which does send false.
                    b.Property<bool>("IsActive")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(true);

                    // Together with PropertyId this forms a self-referencing foreign key, so a
                    // parent has to be another unit of the same property. A null value gives a
                    // unit with no parent, and the database does not check the pair in that case.
                    b.Property<int?>("ParentAdminUnitId")
                        .HasColumnType("int");

                    // Optional link to the SyncStates lookup. AdminUnits, AdminUnitLevels,
                    // Employees, Grades, Positions and Properties each carry this same nullable
                    // SyncStateId column and index.
                    b.Property<int?>("SyncStateId")
                        .HasColumnType("int");

                    // Composite primary key. Both columns are part of every foreign key that
                    // points at an admin unit, so changing either value on a referenced unit
                    // breaks those links.
                    b.HasKey("PropertyId", "AdminUnitId");

                    // No explicit name is given, so EF Core derives the index name from the table
                    // and column by its default convention instead of using an IX_ name chosen
                    // here.
                    b.HasIndex("SyncStateId");

                    // Column order matches the head-employee foreign key (property first, then
                    // employee number), so finding the units a given employee heads, or checking
                    // that employee's deletion, can use an index seek.
                    b.HasIndex("AdminUnitHeadPropertyId", "AdminUnitHeadNumber")
                        .HasDatabaseName("IX_AdminUnitHead");

                    // Leads with PropertyId and then ParentAdminUnitId, matching the
                    // self-reference. Listing a unit's direct children, or checking that a unit
                    // has none before deleting it, can use this index.
                    b.HasIndex("PropertyId", "ParentAdminUnitId")
                        .HasDatabaseName("IX_ParentAdminUnit");

                    // The second argument is the schema. Null leaves the table in the database's
                    // default schema. The owned NestedSet configured in the relationship pass maps
                    // its columns into this same table.
                    b.ToTable("AdminUnits", (string)null);
                });

            // Levels are keyed by (PropertyId, LevelNumber), so the level number itself is the
            // identifier within a property. AppraiserRules refer to a level through
            // AdminUnitLevelNumber, so renumbering a level that a rule uses would leave that rule
            // pointing at a missing key.
            modelBuilder.Entity("Sky.WelleRio.Domain.AdminUnits.AdminUnitLevel", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("LevelNumber")
                        .HasColumnType("int");

                    b.Property<string>("LevelName")
                        .IsRequired()
                        .HasMaxLength(25)
                        .HasColumnType("nvarchar(25)");

                    b.Property<string>("LevelNameAlternate")
                        .HasMaxLength(25)
                        .HasColumnType("nvarchar(25)");

                    // Optional sync-state link, with the same shape as AdminUnits.SyncStateId. The
                    // relationship pass gives it a NoAction constraint.
                    b.Property<int?>("SyncStateId")
                        .HasColumnType("int");

                    // The key has no separate surrogate id: a property cannot hold two levels with
                    // the same number.
                    b.HasKey("PropertyId", "LevelNumber");

                    b.HasIndex("SyncStateId");

                    b.ToTable("AdminUnitLevels", (string)null);
                });

            // Join table that links admin units to positions. The three-part key makes each
            // unit–position pair unique within a property. Employees point at this pair, so an
            // employee can only hold a position that has been attached to their unit.
            modelBuilder.Entity("Sky.WelleRio.Domain.AdminUnits.AdminUnitPosition", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("AdminUnitId")
                        .HasColumnType("int");

                    b.Property<int>("PositionId")
                        .HasColumnType("int");

                    // Same database default of true as AdminUnit.IsActive, so an insert with false
                    // is stored as true. An inactive link row is still present in the table, which
                    // means the employee foreign keys that point at it remain satisfied.
                    b.Property<bool>("IsActive")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(true);

                    // Listing PropertyId in each of the two foreign keys of this table means that
                    // the unit and the position must both belong to the row's property.
                    b.HasKey("PropertyId", "AdminUnitId", "PositionId");

                    // Serves lookups from a position back to its units and the foreign key to
                    // Positions. The name IX_Position is also used on AppraiserRules,
                    // CompetencyRules and PositionCollectionItems; SQL Server allows this because
                    // index names only have to be unique within a table.
                    b.HasIndex("PropertyId", "PositionId")
                        .HasDatabaseName("IX_Position");

                    b.ToTable("AdminUnitPositions", (string)null);
                });

            // An appraisal is keyed by (PropertyId, AppraisalId). It ties together an appraisee
            // (PropertyId, EmployeeNumber), a form and a request from the same property, an
            // appraiser user, an optional reviewer user and a state. All of these foreign keys are
            // declared with NoAction in the relationship pass.
            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.Appraisal", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("AppraisalId")
                        .HasColumnType("int");

                    // Refers to Users.UserId. Users are keyed by UserId alone rather than per
                    // property, so the appraiser is identified by a user account and not by an
                    // employee number.
                    b.Property<int>("AppraiserUserId")
                        .HasColumnType("int");

                    // Stored as SQL date, so any time-of-day part of the DateTime is dropped. A
                    // due date set to 14:30 reads back as midnight of the same day.
                    b.Property<DateTime>("DueDate")
                        .HasColumnType("date");

                    // Required six-character number. With PropertyId it must match an Employees
                    // key, so the appraisee always comes from the appraisal's own property.
                    b.Property<string>("EmployeeNumber")
                        .IsRequired()
                        .HasMaxLength(6)
                        .HasColumnType("nvarchar(6)");

                    b.Property<int>("FormId")
                        .HasColumnType("int");

                    // decimal(19,1) keeps one digit after the point, so a computed score such as
                    // 87.46 cannot keep its second decimal. The column is nullable, so an
                    // appraisal row can exist without an overall score.
                    b.Property<decimal?>("OverallScore")
                        .HasColumnType("decimal(19,1)");

                    b.Property<int>("RequestId")
                        .HasColumnType("int");

                    // Nullable, unlike AppraiserUserId. An appraisal can be saved without a
                    // reviewer, and the database checks the Users reference only when a value is
                    // present.
                    b.Property<int?>("ReviewerUserId")
                        .HasColumnType("int");

                    // Required link to the AppraisalStates lookup. Whether a state is final is
                    // held by the IsFinalState flag on the state row, not on the appraisal.
                    b.Property<int>("StateId")
                        .HasColumnType("int");

                    // Stored as a whole-number int. By contrast, CompetencyIndicators,
                    // CompetencyRuleOutcomes and AppraisalIndicatorAnswers keep their weights as
                    // decimals.
                    b.Property<int>("Weight")
                        .HasColumnType("int");

                    b.HasKey("PropertyId", "AppraisalId");

                    // The two single-column user indexes and the state index mirror the three
                    // lookup foreign keys. The PropertyId-led indexes that follow mirror the
                    // employee, form and request keys, so queries such as "all appraisals of this
                    // employee" or "of this request" can seek instead of scan.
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

            // Holds one row per indicator answered in a section of an appraisal. The six-column
            // key lets the same competency indicator be answered once per section, so an indicator
            // that appears in two sections produces two rows. The first three key columns reach
            // the owning AppraisalSection, and the last four (sharing PropertyId) reach the
            // CompetencyIndicator.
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

                    // Kept outside the key, so changing it does not alter the row's identity or
                    // either of its foreign keys.
                    b.Property<int>("IndicatorNumber")
                        .HasColumnType("int");

                    // Database default false. Because false is also the CLR default, leaving IsNA
                    // unset and setting it to false both store false, while true is sent
                    // explicitly. AppraisalQuestionAnswer.IsNA, by contrast, has no database
                    // default.
                    b.Property<bool>("IsNA")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(false);

                    b.Property<string>("Notes")
                        .HasColumnType("nvarchar(max)");

                    // Score and ScoreScaleId are a nullable pair that, with PropertyId, forms a
                    // foreign key into RatingScaleScores. SQL Server checks a multi-column foreign
                    // key only when none of its columns is null, so an answer with no Score skips
                    // the check. A given Score must exist on that scale: Score 4 on a scale whose
                    // scores are 1 to 3 is rejected.
                    b.Property<int?>("Score")
                        .HasColumnType("int");

                    b.Property<int?>("ScoreScaleId")
                        .HasColumnType("int");

                    // Four decimal places, two more than CompetencyIndicators.Weight and
                    // CompetencyRuleOutcomes.Weight. A share of one third is held here as 0.3333,
                    // but in those tables it could only be 0.33.
                    b.Property<decimal>("Weight")
                        .HasColumnType("decimal(19,4)");

                    b.HasKey("PropertyId", "AppraisalId", "SectionNumber", "CompetencyId", "ProficiencyLevelId", "IndicatorId");

                    // Column order matches the foreign key to RatingScaleScores (PropertyId,
                    // RatingScaleId, Score), so the database can find the answers that use a given
                    // score when that score row is deleted or its key is checked.
                    b.HasIndex("PropertyId", "ScoreScaleId", "Score")
                        .HasDatabaseName("IX_RatingScaleScore");

                    // Matches the four-column foreign key to CompetencyIndicators. This lets the
                    // database find the answers recorded against an indicator without scanning the
                    // table.
                    b.HasIndex("PropertyId", "CompetencyId", "ProficiencyLevelId", "IndicatorId")
                        .HasDatabaseName("IX_CompetencyIndicator");

                    b.ToTable("AppraisalIndicatorAnswers", (string)null);
                });

            // A global lookup keyed by a single ID, not per property. The CLR property ID is
            // stored in column MethodId, Name in MethodName and NameAlternate in
            // MethodNameAlternate. HasColumnOrder makes them the first, second and third columns
            // when the table is created. Raw SQL has to use the column names, not the property
            // names.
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

            // Holds answers to questions within an appraisal section. The key allows each question
            // once per section. Its (PropertyId, QuestionId) part also links to Questions, so only
            // questions of the appraisal's own property can be answered.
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

                    // Unbounded nvarchar(max). Questions.AnswerMaximumCharactersCount lives on a
                    // different table, and this column does not enforce it.
                    b.Property<string>("EssayAnswer")
                        .HasColumnType("nvarchar(max)");

                    // A plain bit with no database default and no ValueGeneratedOnAdd. EF Core
                    // sends whatever the property holds on each insert, so false is stored as
                    // false.
                    b.Property<bool>("IsNA")
                        .HasColumnType("bit");

                    b.Property<int>("QuestionNumber")
                        .HasColumnType("int");

                    // Unlike the indicator-answer key, this one contains no competency or level
                    // columns. The question id alone identifies what was answered within the
                    // section.
                    b.HasKey("PropertyId", "AppraisalId", "SectionNumber", "QuestionId");

                    b.HasIndex("PropertyId", "QuestionId")
                        .HasDatabaseName("IX_Question");

                    b.ToTable("AppraisalQuestionAnswers", (string)null);
                });

            // Groups appraisals under one (PropertyId, RequestId). Appraisals reference it through
            // the same two columns, and the requesting user is a required Users link.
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

                    // SQL datetime rather than datetime2. Values are rounded to increments of
                    // about three milliseconds, and the type's lower range limit excludes
                    // DateTime.MinValue, so an unset RequestedOn cannot be saved.
                    b.Property<DateTime>("RequestedOn")
                        .HasColumnType("datetime");

                    b.HasKey("PropertyId", "RequestId");

                    // Supports the required foreign key to Users. A user who has raised requests
                    // cannot be deleted, and this index makes that check a seek.
                    b.HasIndex("RequestedByUserId")
                        .HasDatabaseName("IX_RequestedByUser");

                    b.ToTable("AppraisalRequests", (string)null);
                });

            // Sections of one appraisal are keyed by SectionNumber within (PropertyId,
            // AppraisalId). Both answer tables reference this three-column key with NoAction, so a
            // section that already has answers cannot have its number changed in place.
            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalSection", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("AppraisalId")
                        .HasColumnType("int");

                    b.Property<int>("SectionNumber")
                        .HasColumnType("int");

                    // Global AppraisalMethods id, not scoped by property. The same column, with an
                    // index named IX_AppraisalMethod, also appears on FormSections and Questions.
                    b.Property<int>("AppraisalMethodId")
                        .HasColumnType("int");

                    // Nullable SQL datetime, with the same rounding and range as
                    // AppraisalRequests.RequestedOn. A section can exist without a value.
                    b.Property<DateTime?>("LastModifiedOn")
                        .HasColumnType("datetime");

                    // The title is stored on the appraisal section itself. Its length and NOT NULL
                    // rule are the same as FormSections.SectionTitle, so a form section's title
                    // fits here unchanged.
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

            // A global lookup keyed by StateId alone. Unlike the ID/Name lookups, its properties
            // map to columns that carry their own names, so no HasColumnName or column order is
            // set.
            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalState", b =>
                {
                    b.Property<int>("StateId")
                        .HasColumnType("int");

                    // A plain bit with no default. EF Core writes the property's value on insert,
                    // so an unset flag is stored as false.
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

            // Follows the same ID/Name/NameAlternate lookup pattern as AppraisalMethods, mapped to
            // TypeId, TypeName and TypeNameAlternate. Forms point to it through their required
            // AppraisalTypeId.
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

            // Lookup referenced by PropertyPreferences.WeighingMethodId, whose database default is
            // 1. A row with ID 1 must exist here before preferences can be inserted without an
            // explicit method.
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

            // Rule rows keyed by (PropertyId, RuleId), with RuleNumber held outside the key and a
            // set of nullable criteria. Each nullable column that names a property-scoped entity
            // is paired with PropertyId in its foreign key, so when set it must point at an entity
            // of the rule's own property. AppraiserPropertyId is the exception: it lets the
            // appraiser employee come from another property.
            modelBuilder.Entity("Sky.WelleRio.Domain.AppraiserRules.AppraiserRule", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("RuleId")
                        .HasColumnType("int");

                    b.Property<int?>("AdminUnitId")
                        .HasColumnType("int");

                    b.Property<int?>("AdminUnitLevelNumber")
                        .HasColumnType("int");

                    // Same nvarchar(6) shape as Employees.EmployeeNumber. With the rule's
                    // PropertyId it must name an employee of that property when it is set.
                    b.Property<string>("AppraiseeEmployeeNumber")
                        .HasMaxLength(6)
                        .HasColumnType("nvarchar(6)");

                    b.Property<string>("AppraiserEmployeeNumber")
                        .HasMaxLength(6)
                        .HasColumnType("nvarchar(6)");

                    // Nullable property column used only by the appraiser-employee foreign key.
                    // When it and AppraiserEmployeeNumber are both set they must name an existing
                    // employee; if either is null the database does not check the pair.
                    b.Property<int?>("AppraiserPropertyId")
                        .HasColumnType("int");

                    // Global Designations id, optional. It has no PropertyId pairing because
                    // Designations are keyed by a single ID.
                    b.Property<int?>("DesignationId")
                        .HasColumnType("int");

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

                    // Global PositionStates id, optional. The same nullable column and
                    // IX_PositionState index appear on CompetencyRules.
                    b.Property<int?>("PositionStateId")
                        .HasColumnType("int");

                    // A required int that is not part of the key and has no unique index. A rule
                    // inserted without a number stores 0, and the database accepts two rules of
                    // one property with the same number.
                    b.Property<int>("RuleNumber")
                        .HasColumnType("int");

                    b.HasKey("PropertyId", "RuleId");

                    // One index per foreign key in the relationship pass. The property-scoped ones
                    // lead with PropertyId to match their composite keys, while
                    // IX_AppraiserEmployee leads with AppraiserPropertyId because that foreign key
                    // does not use the rule's own PropertyId.
                    b.HasIndex("DesignationId")
                        .HasDatabaseName("IX_Designation");

                    b.HasIndex("PositionStateId")
                        .HasDatabaseName("IX_PositionState");

                    b.HasIndex("AppraiserPropertyId", "AppraiserEmployeeNumber")
                        .HasDatabaseName("IX_AppraiserEmployee");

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

                    b.ToTable("AppraiserRules", (string)null);
                });

            // ID/Name lookup mapped to DesignationId, DesignationName and
            // DesignationNameAlternate. In this model only AppraiserRules refer to it.
            modelBuilder.Entity("Sky.WelleRio.Domain.AppraiserRules.Designation", b =>
                {
                    b.Property<int>("ID")
                        .HasColumnType("int")
                        .HasColumnName("DesignationId")
                        .HasColumnOrder(0);

                    b.Property<string>("Name")
                        .IsRequired()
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

            // Keyed by a single ClusterId and belonging to a Company. Properties, Users, Roles and
            // Interfaces all reference ClusterId, and ClusterPreferences holds the cluster's
            // one-to-one settings row.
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

                    // Required company link, indexed as IX_Company. A company that still has
                    // clusters cannot be deleted because the constraint is NoAction.
                    b.Property<int>("CompanyId")
                        .HasColumnType("int");

                    // A nullable key of up to 512 characters. The same width is used for LogoKey
                    // on Properties and for the PhotoKey and SignatureKey columns on Employees and
                    // Users.
                    b.Property<string>("LogoKey")
                        .HasMaxLength(512)
                        .HasColumnType("nvarchar(512)");

                    b.HasKey("ClusterId");

                    b.HasIndex("CompanyId")
                        .HasDatabaseName("IX_Company");

                    b.ToTable("Clusters", (string)null);
                });

            // Keyed by ClusterId, which is also the foreign key to Clusters. This makes a strict
            // one-to-one: a cluster has at most one preferences row, and deleting the cluster
            // cascades to it.
            modelBuilder.Entity("Sky.WelleRio.Domain.Clusters.ClusterPreferences", b =>
                {
                    b.Property<int>("ClusterId")
                        .HasColumnType("int");

                    b.Property<string>("AlternateLanguageCode")
                        .HasMaxLength(3)
                        .HasColumnType("nvarchar(3)");

                    // Required, with database default 'ENG' and ValueGeneratedOnAdd. If the
                    // property is null on insert, EF Core omits the column and the database fills
                    // in 'ENG'. Because the column is also a required foreign key to
                    // SystemLanguages, that insert only succeeds when a SystemLanguages row with
                    // LanguageCode 'ENG' exists.
                    b.Property<string>("DefaultLanguageCode")
                        .IsRequired()
                        .ValueGeneratedOnAdd()
                        .HasColumnType("nvarchar(3)")
                        .HasMaxLength(3)
                        .HasDefaultValue("ENG");

                    // Database default false, so an unset value and false give the same result on
                    // insert.
                    b.Property<bool>("UseAlternateNames")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(false);

                    b.HasKey("ClusterId");

                    // Both language columns are indexed for their foreign keys to SystemLanguages,
                    // so deleting a language can check both references without a scan.
                    b.HasIndex("AlternateLanguageCode")
                        .HasDatabaseName("IX_AlternateLanguage");

                    b.HasIndex("DefaultLanguageCode")
                        .HasDatabaseName("IX_DefaultLanguage");

                    b.ToTable("ClusterPreferences", (string)null);
                });

            // Keyed by a three-character CountryCode string rather than an int.
            // Employees.NationalityCode (nvarchar(3)) is the foreign key into it, so the two
            // columns must keep the same type and length.
            modelBuilder.Entity("Sky.WelleRio.Domain.Clusters.Country", b =>
                {
                    b.Property<string>("CountryCode")
                        .HasMaxLength(3)
                        .HasColumnType("nvarchar(3)");

                    // Required two-character code, kept beside the three-character key. This model
                    // puts no index or uniqueness rule on it.
                    b.Property<string>("Alpha2Code")
                        .IsRequired()
                        .HasMaxLength(2)
                        .HasColumnType("nvarchar(2)");

                    b.Property<string>("CountryName")
                        .IsRequired()
                        .HasMaxLength(100)
                        .HasColumnType("nvarchar(100)");

                    b.Property<string>("CountryNameAlternate")
                        .HasMaxLength(100)
                        .HasColumnType("nvarchar(100)");

                    // Each country row also carries nationality wording. This is the text that
                    // Employees reach through NationalityCode.
                    b.Property<string>("NationalityName")
                        .IsRequired()
                        .HasMaxLength(80)
                        .HasColumnType("nvarchar(80)");

                    b.Property<string>("NationalityNameAlternate")
                        .HasMaxLength(80)
                        .HasColumnType("nvarchar(80)");

                    b.HasKey("CountryCode");

                    b.ToTable("Countries", (string)null);
                });

            // Keyed by a three-character LanguageCode. ClusterPreferences references it twice,
            // through a required default language and an optional alternate language.
            modelBuilder.Entity("Sky.WelleRio.Domain.Clusters.SystemLanguage", b =>
                {
                    b.Property<string>("LanguageCode")
                        .HasMaxLength(3)
                        .HasColumnType("nvarchar(3)");

                    // Database default false, so a language saved without the flag is stored as
                    // left-to-right.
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

                    // A required two-character code, separate from the three-character key. The
                    // model places no foreign key or index on it.
                    b.Property<string>("UICultureCode")
                        .IsRequired()
                        .HasMaxLength(2)
                        .HasColumnType("nvarchar(2)");

                    b.HasKey("LanguageCode");

                    b.ToTable("SystemLanguages", (string)null);
                });

            // Top of the ownership chain: it has no outgoing foreign keys, and Clusters refer to
            // it through a required CompanyId.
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

            // Competencies belong to a property and may have an optional category. CategoryId is
            // joined with PropertyId, so the category must come from the same property, and a null
            // CategoryId leaves the competency without one.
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

                    // Database default true with ValueGeneratedOnAdd, so a competency inserted
                    // with IsActive false is stored as active, in the same way as
                    // AdminUnit.IsActive.
                    b.Property<bool>("IsActive")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(true);

                    b.HasKey("PropertyId", "CompetencyId");

                    // Matches the optional category foreign key (PropertyId, CategoryId). A
                    // category still in use cannot be deleted, because that link is NoAction.
                    b.HasIndex("PropertyId", "CategoryId")
                        .HasDatabaseName("IX_CompetencyCategory");

                    b.ToTable("Competencies", (string)null);
                });

            // Per-property categories. CategoryOrder is a required int with no default and no
            // uniqueness rule, so an unset order is stored as 0.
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

            // Indicators belong to one competency at one proficiency level. The four-column key
            // includes the parent's three key columns, and HasColumnOrder 0 to 3 makes those four
            // the leading columns of the table, in key order.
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

                    // Database default false, so leaving it unset stores false.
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

                    // A required int outside the key. Changing it does not affect the answers,
                    // which reference the indicator by IndicatorId.
                    b.Property<int>("IndicatorNumber")
                        .HasColumnType("int");

                    // Two decimal places, so a weight of 12.345 cannot keep its third digit. This
                    // model places no constraint on how the weights of one level's indicators add
                    // up.
                    b.Property<decimal>("Weight")
                        .HasColumnType("decimal(19,2)");

                    b.HasKey("PropertyId", "CompetencyId", "ProficiencyLevelId", "IndicatorId");

                    b.ToTable("CompetencyIndicators", (string)null);
                });

            // Pairs a competency with a proficiency level of the same property. Indicators and
            // competency rule outcomes both refer to this three-column key.
            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.CompetencyProficiencyLevel", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("CompetencyId")
                        .HasColumnType("int");

                    b.Property<int>("ProficiencyLevelId")
                        .HasColumnType("int");

                    // Database default true with ValueGeneratedOnAdd: an insert with false is
                    // stored as true, and false only sticks through a later update.
                    b.Property<bool>("HasEqualWeightIndicators")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(true);

                    b.Property<bool>("IsActive")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(true);

                    // PassingScore and PassingScoreScaleId form, with PropertyId, an optional
                    // foreign key to RatingScaleScores. The passing score must be a score defined
                    // on that scale, and leaving either of them null skips the check.
                    b.Property<int?>("PassingScore")
                        .HasColumnType("int");

                    b.Property<int?>("PassingScoreScaleId")
                        .HasColumnType("int");

                    b.HasKey("PropertyId", "CompetencyId", "ProficiencyLevelId");

                    // Leads with PropertyId and ProficiencyLevelId, matching the foreign key to
                    // ProficiencyLevels, so a level that competencies use can be found without a
                    // scan when someone tries to delete it.
                    b.HasIndex("PropertyId", "ProficiencyLevelId")
                        .HasDatabaseName("IX_ProficiencyLevel");

                    b.HasIndex("PropertyId", "PassingScoreScaleId", "PassingScore")
                        .HasDatabaseName("IX_PassingScore");

                    b.ToTable("CompetencyProficiencyLevels", (string)null);
                });

            // Like AppraiserRules, a per-property rule with nullable criteria (admin unit, grade
            // or grade collection, position or position collection, position state) and a
            // RuleNumber outside the key. Its outcomes live in CompetencyRuleOutcomes and are
            // deleted with it.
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

                    // Database default true with ValueGeneratedOnAdd, so false is replaced by true
                    // on insert.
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

            // Outcomes are keyed by RuleOutcomeId within a rule. CompetencyId and
            // ProficiencyLevelId, together with PropertyId, must name an existing
            // CompetencyProficiencyLevel, so an outcome can only name a level that has been set up
            // for that competency.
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

                    // Both must-pass flags default to false in the database, so unset and false
                    // both store false.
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

                    // Two decimal places, matching CompetencyIndicators.Weight.
                    b.Property<decimal>("Weight")
                        .HasColumnType("decimal(19,2)");

                    b.HasKey("PropertyId", "RuleId", "RuleOutcomeId");

                    // Matches the required foreign key to CompetencyProficiencyLevels, so a level
                    // referenced by outcomes can be found quickly when its deletion is checked.
                    b.HasIndex("PropertyId", "CompetencyId", "ProficiencyLevelId")
                        .HasDatabaseName("IX_ProficiencyLevels");

                    b.ToTable("CompetencyRuleOutcomes", (string)null);
                });

            // Employees are keyed by (PropertyId, EmployeeNumber), with a six-character number.
            // Each row requires a user account, a state, a gender, a position state, an employee
            // type of the same property, an admin-unit/position pair and a position/grade pair;
            // nationality and sync state are optional.
            modelBuilder.Entity("Sky.WelleRio.Domain.Employees.Employee", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    // Part of the primary key, so the column is NOT NULL even without IsRequired.
                    // Other tables store this value as nvarchar(6) in their foreign keys.
                    b.Property<string>("EmployeeNumber")
                        .HasMaxLength(6)
                        .HasColumnType("nvarchar(6)");

                    b.Property<int>("AdminUnitId")
                        .HasColumnType("int");

                    b.Property<string>("BusinessEmail")
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    // Four name parts of up to 20 characters each. Parts 1 and 4 are NOT NULL and
                    // parts 2 and 3 may be null, and each part has its own nullable alternate.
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

                    // Global EmployeeStates id, required. It has no PropertyId pairing because
                    // that lookup is keyed by a single ID.
                    b.Property<int>("EmployeeStateId")
                        .HasColumnType("int");

                    // Combined with PropertyId in the foreign key to EmployeeTypes, so the type
                    // must be one defined for the employee's own property.
                    b.Property<int>("EmployeeTypeId")
                        .HasColumnType("int");

                    b.Property<int>("GenderId")
                        .HasColumnType("int");

                    // Used only in the required foreign key (PropertyId, PositionId, GradeId) into
                    // PositionGrades. There is no separate foreign key from Employees straight to
                    // Grades, so a grade is only valid if it is allowed for the employee's
                    // position.
                    b.Property<int>("GradeId")
                        .HasColumnType("int");

                    // SQL date, so any time of day is dropped. TerminationDate below uses the same
                    // type but is nullable.
                    b.Property<DateTime>("JoiningDate")
                        .HasColumnType("date");

                    b.Property<string>("MobileNumber")
                        .HasMaxLength(15)
                        .HasColumnType("nvarchar(15)");

                    b.Property<string>("NationalityCode")
                        .HasMaxLength(3)
                        .HasColumnType("nvarchar(3)");

                    b.Property<string>("PhotoKey")
                        .HasMaxLength(512)
                        .HasColumnType("nvarchar(512)");

                    // Shared by two foreign keys: (PropertyId, AdminUnitId, PositionId) into
                    // AdminUnitPositions and (PropertyId, PositionId, GradeId) into
                    // PositionGrades. Moving an employee on property p to position 7 in unit u
                    // with grade g therefore needs both rows (p, u, 7) and (p, 7, g) to exist.
                    b.Property<int>("PositionId")
                        .HasColumnType("int");

                    // Global PositionStates id, required. It is independent of the position
                    // itself, which is checked through the composite keys.
                    b.Property<int>("PositionStateId")
                        .HasColumnType("int");

                    b.Property<string>("SignatureKey")
                        .HasMaxLength(512)
                        .HasColumnType("nvarchar(512)");

                    b.Property<int?>("SyncStateId")
                        .HasColumnType("int");

                    b.Property<DateTime?>("TerminationDate")
                        .HasColumnType("date");

                    // Required, and IX_User is not unique, so several employee rows can point at
                    // the same user. A user referenced by employees cannot be deleted, because the
                    // link is NoAction.
                    b.Property<int>("UserId")
                        .HasColumnType("int");

                    b.HasKey("PropertyId", "EmployeeNumber");

                    // Each index below mirrors one foreign key. The composite ones lead with
                    // PropertyId in the same column order as the keys they support.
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

                    // Column order (PropertyId, AdminUnitId, PositionId) matches the
                    // AdminUnitPositions key, so deleting a unit–position pair can find occupying
                    // employees by seek.
                    b.HasIndex("PropertyId", "AdminUnitId", "PositionId")
                        .HasDatabaseName("IX_AdminUnitPosition");

                    b.HasIndex("PropertyId", "PositionId", "GradeId")
                        .HasDatabaseName("IX_PositionGrade");

                    b.ToTable("Employees", (string)null);
                });

            // ID/Name lookup mapped to EmployeeStateId, EmployeeStateName and
            // EmployeeStateNameAlternate, with names of up to 15 characters.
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

            // Unlike most lookups here, employee types are per property: the key is (PropertyId,
            // EmployeeTypeId), and both Employees and InterfaceEmployeeTypeMappings reference the
            // pair.
            modelBuilder.Entity("Sky.WelleRio.Domain.Employees.EmployeeType", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("EmployeeTypeId")
                        .HasColumnType("int");

                    b.Property<string>("EmployeeTypeName")
                        .IsRequired()
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)");

                    b.Property<string>("EmployeeTypeNameAlternate")
                        .HasMaxLength(20)
                        .HasColumnType("nvarchar(20)");

                    b.HasKey("PropertyId", "EmployeeTypeId");

                    b.ToTable("EmployeeTypes", (string)null);
                });

            // ID/Name lookup mapped to GenderId, GenderName and GenderNameAlternate. It is
            // referenced by Employees through a required GenderId.
            modelBuilder.Entity("Sky.WelleRio.Domain.Employees.Gender", b =>
                {
                    b.Property<int>("ID")
                        .HasColumnType("int")
                        .HasColumnName("GenderId")
                        .HasColumnOrder(0);

                    b.Property<string>("Name")
                        .IsRequired()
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

            // Forms belong to a property and are typed by a global AppraisalTypeId. Their sections
            // and section questions are stored in FormSections and FormSectionQuestions, and
            // appraisals reference a form of their own property.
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

            // Keyed by SectionId within the form, with SectionNumber as a separate required
            // column. AppraisalSections, by contrast, key by SectionNumber.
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

                    // A required int outside the key with no uniqueness rule, so two sections of
                    // one form can share a number at the database level.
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
            // and (PropertyId, QuestionId) must name a question of the same property.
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

            // Per-property grades with the usual active flag (database default true) and an
            // optional sync state.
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

                    b.Property<int?>("SyncStateId")
                        .HasColumnType("int");

                    b.HasKey("PropertyId", "GradeId");

                    b.HasIndex("SyncStateId");

                    b.ToTable("Grades", (string)null);
                });

            // Named sets of grades within a property. The members are held in
            // GradeCollectionItems.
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

            // Records which grades belong to a collection. The three-column key stops a grade
            // being listed twice in one collection. Deleting a collection cascades to these rows,
            // but deleting a grade that is still listed fails because that link is NoAction.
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

            // Interfaces belong to a cluster and have a global InterfaceTypeId. They are linked to
            // properties through InterfaceProperties, and each linked property then holds its own
            // mapping codes for admin units, employee types, grades and positions.
            modelBuilder.Entity("Sky.WelleRio.Domain.Interfaces.Interface", b =>
                {
                    b.Property<int>("InterfaceId")
                        .HasColumnType("int");

                    // Nullable, up to 200 characters. InterfaceConfiguration below is unbounded
                    // nvarchar(max) text and is also nullable.
                    b.Property<string>("AccessToken")
                        .HasMaxLength(200)
                        .HasColumnType("nvarchar(200)");

                    b.Property<int>("ClusterId")
                        .HasColumnType("int");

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

                    // Database default true with ValueGeneratedOnAdd, so an interface inserted as
                    // inactive is stored as active.
                    b.Property<bool>("IsActive")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(true);

                    // Nullable SQL datetime pair with datetime's rounding and range. Either one
                    // can be empty independently of the other.
                    b.Property<DateTime?>("SyncEndedOn")
                        .HasColumnType("datetime");

                    b.Property<DateTime?>("SyncStartedOn")
                        .HasColumnType("datetime");

                    b.HasKey("InterfaceId");

                    // Unnamed indexes, so EF Core derives their names by convention.
                    b.HasIndex("ClusterId");

                    b.HasIndex("InterfaceTypeId");

                    b.ToTable("Interfaces", (string)null);
                });

            // Assigns a MappingCode to an admin unit for one interface. PropertyId is shared by
            // both foreign keys, so the admin unit must belong to the same property that the
            // interface is linked to in InterfaceProperties.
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
                        .HasMaxLength(80)
                        .HasColumnType("nvarchar(80)");

                    b.HasKey("InterfaceId", "PropertyId", "AdminUnitId");

                    b.HasIndex("PropertyId", "AdminUnitId");

                    // Passing no schema here has the same effect as the (string)null form used on
                    // other tables: the default schema applies.
                    b.ToTable("InterfaceAdminUnitMappings");
                });

            // Same pattern as the admin-unit mappings, but for employee types. The shared
            // PropertyId ties the type to the interface's linked property.
            modelBuilder.Entity("Sky.WelleRio.Domain.Interfaces.InterfaceEmployeeTypeMappings", b =>
                {
                    b.Property<int>("InterfaceId")
                        .HasColumnType("int");

                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("EmployeeTypeId")
                        .HasColumnType("int");

                    b.Property<string>("MappingCode")
                        .IsRequired()
                        .HasMaxLength(80)
                        .HasColumnType("nvarchar(80)");

                    b.HasKey("InterfaceId", "PropertyId", "EmployeeTypeId");

                    b.HasIndex("PropertyId", "EmployeeTypeId")
                        .HasDatabaseName("IX_EmployeeType");

                    b.ToTable("InterfaceEmployeeTypeMappings");
                });

            // Grade mappings allow codes of up to 50 characters, whereas the admin-unit,
            // employee-type and position mapping codes allow 80.
            modelBuilder.Entity("Sky.WelleRio.Domain.Interfaces.InterfaceGradeMappings", b =>
                {
                    b.Property<int>("InterfaceId")
                        .HasColumnType("int");

                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("GradeId")
                        .HasColumnType("int");

                    b.Property<string>("MappingCode")
                        .IsRequired()
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    b.HasKey("InterfaceId", "PropertyId", "GradeId");

                    b.HasIndex("PropertyId", "GradeId");

                    b.ToTable("InterfaceGradeMappings");
                });

            // Position mappings. PositionStateId is part of the key, so a position can carry a
            // different mapping code for each position state: one position with two states gives
            // two rows.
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

            // Links an interface to a property. Its (InterfaceId, PropertyId) key is the principal
            // for all four mapping tables, and none of those links cascade, so a link cannot be
            // removed while mappings for it remain.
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

                    // Nullable and limited to 10 characters, shorter than the codes in the mapping
                    // tables.
                    b.Property<string>("MappingCode")
                        .HasMaxLength(10)
                        .HasColumnType("nvarchar(10)");

                    b.HasKey("InterfaceId", "PropertyId");

                    b.HasIndex("PropertyId");

                    b.ToTable("InterfaceProperties");
                });

            // ID/Name lookup mapped to InterfaceTypeId, InterfaceTypeName and
            // InterfaceTypeNameAlternate.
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

            // ID/Name lookup mapped to SyncStateId, SyncStateName and SyncStateNameAlternate.
            // Several synced tables reference it through a nullable SyncStateId.
            modelBuilder.Entity("Sky.WelleRio.Domain.Interfaces.SyncState", b =>
                {
                    b.Property<int>("ID")
                        .HasColumnType("int")
                        .HasColumnName("SyncStateId")
                        .HasColumnOrder(0);

                    b.Property<string>("Name")
                        .IsRequired()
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

            // Named sets of employees within a property. Their members live in
            // EmployeeCollectionItems, and AppraiserRules can reference a collection.
            modelBuilder.Entity("Sky.WelleRio.Domain.Positions.EmployeeCollection", b =>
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

                    b.ToTable("EmployeeCollections", (string)null);
                });

            // EmployeeNumber is part of the key and, with PropertyId, a foreign key to Employees.
            // A collection therefore holds employees of its own property only, each at most once.
            // Deleting the collection cascades here, while deleting an employee who is still
            // listed is blocked.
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

            // Per-property positions. Their allowed grades live in PositionGrades and their unit
            // placements in AdminUnitPositions.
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

                    b.Property<int?>("SyncStateId")
                        .HasColumnType("int");

                    b.HasKey("PropertyId", "PositionId");

                    b.HasIndex("SyncStateId");

                    b.ToTable("Positions", (string)null);
                });

            // Named sets of positions within a property, referenced by both rule tables.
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

            // Membership of positions in a collection, with the same cascade-from-collection and
            // NoAction-from-member pattern as GradeCollectionItems.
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

            // The grades allowed for a position. The row cascades from both Position and Grade,
            // but Employees reference this pair with NoAction, so deleting a position or a grade
            // that an employee still uses fails as a whole rather than removing the employee.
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

            // ID/Name lookup mapped to PositionStateId, PositionStateName and
            // PositionStateNameAlternate. It is referenced by Employees, both rule tables and
            // position mappings.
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

            // Per-property levels keyed by LevelId, with LevelNumber as a separate required int.
            // Each level also carries a required Color value that is stored in this same table.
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

            // A property belongs to a cluster. Its PropertyId leads the key of many
            // property-scoped tables and is the key of the one-to-one PropertyPreferences row.
            modelBuilder.Entity("Sky.WelleRio.Domain.Properties.Property", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("ClusterId")
                        .HasColumnType("int");

                    b.Property<string>("LogoKey")
                        .HasMaxLength(512)
                        .HasColumnType("nvarchar(512)");

                    // Both are required short codes (3 and 5 characters). This model places no
                    // index or uniqueness rule on either of them.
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

                    b.Property<int?>("SyncStateId")
                        .HasColumnType("int");

                    b.HasKey("PropertyId");

                    b.HasIndex("ClusterId")
                        .HasDatabaseName("IX_Cluster");

                    b.HasIndex("SyncStateId");

                    b.ToTable("Properties", (string)null);
                });

            // Settings for one property, keyed and linked by PropertyId. There is at most one row
            // per property, and deleting the property deletes it.
            modelBuilder.Entity("Sky.WelleRio.Domain.Properties.PropertyPreferences", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    // Nullable role id that, together with the row's PropertyId, must match a
                    // RoleProperties row. Role 5 on property 2 is accepted only if (RoleId 5,
                    // PropertyId 2) exists in RoleProperties.
                    b.Property<int?>("AppraisalPostingRoleId")
                        .HasColumnType("int");

                    // A plain non-nullable bit with no database default and no
                    // ValueGeneratedOnAdd. EF Core writes whatever the property holds on each
                    // insert, so an unset value is stored as false. Unlike UseCompetencyCategory
                    // below, false here is written as false rather than left to a database
                    // default.
                    b.Property<bool>("AutoAcceptApprisal")
                        .HasColumnType("bit");

                    // Nullable scale id that, with PropertyId, must name a rating scale of the
                    // same property. When it is null, the database does not check it.
                    b.Property<int?>("CompetencyRatingScaleId")
                        .HasColumnType("int");

                    // Required int with no default, so a row inserted without a page size stores
                    // 0.
                    b.Property<int>("DefaultPageSize")
                        .HasColumnType("int");

                    // Database default 1 with ValueGeneratedOnAdd. An insert holding the CLR
                    // default 0 omits the column and stores 1, so 0 cannot be written on insert,
                    // and OverallRatingModes must contain ID 1 for the required foreign key to
                    // hold.
                    b.Property<int>("OverallRatingModeId")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int")
                        .HasDefaultValue(1);

                    // Nullable text of up to 100 characters, with no foreign key or check in this
                    // model.
                    b.Property<string>("TimeZoneID")
                        .HasMaxLength(100)
                        .HasColumnType("nvarchar(100)");

                    // Database default false, so an unset value and false give the same stored
                    // result.
                    b.Property<bool>("UseCompetencyCategory")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("bit")
                        .HasDefaultValue(false);

                    // Same default-1 behaviour as OverallRatingModeId: an insert with 0 becomes 1,
                    // which must exist in WeighingMethods.
                    b.Property<int>("WeighingMethodId")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int")
                        .HasDefaultValue(1);

                    b.HasKey("PropertyId");

                    b.HasIndex("OverallRatingModeId")
                        .HasDatabaseName("IX_OverallRatingMode");

                    b.HasIndex("WeighingMethodId")
                        .HasDatabaseName("IX_WeighingMethod");

                    // Ordered (AppraisalPostingRoleId, PropertyId) to match the RoleProperties key
                    // order (RoleId, PropertyId) that this foreign key targets.
                    b.HasIndex("AppraisalPostingRoleId", "PropertyId")
                        .HasDatabaseName("IX_RoleProperty");

                    b.HasIndex("PropertyId", "CompetencyRatingScaleId")
                        .HasDatabaseName("IX_CompetencyRatingScale");

                    b.ToTable("PropertyPreferences", (string)null);
                });

            // Per-property questions tied to a global appraisal method.
            // AnswerMaximumCharactersCount is nullable, so a question can be saved without a
            // stated limit.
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

            // ID/Name lookup mapped to EmojiSetId, EmojiSetName and EmojiSetNameAlternate.
            // RatingScales reference it optionally.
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

            // Per-property overall ratings, each with a required int limit and a required Color
            // stored in the same table.
            modelBuilder.Entity("Sky.WelleRio.Domain.RatingScales.OverallRating", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("OverallRatingId")
                        .HasColumnType("int");

                    // A required int with no default and no uniqueness rule, so two ratings of a
                    // property can share a limit at the database level.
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

            // ID/Name lookup mapped to OverallRatingModeId, OverallRatingModeName and
            // OverallRatingModeNameAlternate, and referenced by PropertyPreferences.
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

            // A per-property scale with a required global type and an optional emoji set. Its
            // scores live in RatingScaleScores, and an optional NumericScale value shares this
            // row.
            modelBuilder.Entity("Sky.WelleRio.Domain.RatingScales.RatingScale", b =>
                {
                    b.Property<int>("PropertyId")
                        .HasColumnType("int");

                    b.Property<int>("RatingScaleId")
                        .HasColumnType("int");

                    b.Property<int?>("EmojiSetId")
                        .HasColumnType("int");

                    // Nullable and not tied by any constraint to the number of rows in
                    // RatingScaleScores.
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

            // The score value itself is the last key column, so a scale cannot list the same score
            // twice. Answers and passing scores reference a score by (PropertyId, RatingScaleId,
            // Score).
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

            // ID/Name lookup mapped to RatingScaleTypeId, RatingScaleTypeName and
            // RatingScaleTypeNameAlternate. RatingScales require it.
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

            // Roles are cluster-wide, with a single RoleId key. RoleProperties assigns a role to
            // properties, and user assignments and admin-unit scopes reference that assignment
            // rather than the role directly.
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

                    // Nullable text of up to 200 characters. The model gives it no further
                    // structure.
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

            // Restricts a role-on-property assignment to admin units. PropertyId is shared by both
            // foreign keys, so the units must belong to the property of the assignment.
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

            // Assigns a role to a property. The (RoleId, PropertyId) key is the principal for
            // RoleAdminUnits, UserRoles and the posting role in PropertyPreferences.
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

            // Users belong to a cluster and are keyed by a single UserId. They are referenced by
            // Employees, Appraisals, AppraisalRequests and UserRoles.
            modelBuilder.Entity("Sky.WelleRio.Domain.Users.User", b =>
                {
                    b.Property<int>("UserId")
                        .HasColumnType("int");

                    b.Property<int>("ClusterId")
                        .HasColumnType("int");

                    b.Property<string>("Email")
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    // Required, with up to 20 characters. The model declares no index on LoginId,
                    // unique or otherwise.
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

                    // Optional scope, so a user can exist without one; UserTypeId, in contrast, is
                    // required.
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

            // Assigns a user a role on a property. The (RoleId, PropertyId) part must exist in
            // RoleProperties, so a user can only receive a role on a property that the role is
            // assigned to. The date period is not in the key, so a user has one row per role and
            // property.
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

            // ID/Name lookup whose key column is named ScopeID, with ScopeName and
            // ScopeNameAlternate.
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

            // ID/Name lookup mapped to UserTypeId, UserTypeName and UserTypeNameAlternate. Users
            // require it.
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
#pragma warning disable 612, 618
            // The relationship pass starts here. It runs inside a block that silences the C#
            // obsolete-member warnings CS0612 and CS0618. Each HasOne(..., null) has no navigation
            // on the dependent side, so the relationship exists as a foreign key and, where
            // WithMany or WithOne names one, as a navigation on the principal.
            modelBuilder.Entity("Sky.WelleRio.Domain.AdminUnits.AdminUnit", b =>
                {
                    // Optional sync-state link with a NoAction constraint, so a SyncStates row
                    // cannot be deleted while an admin unit still refers to it.
                    b.HasOne("Sky.WelleRio.Domain.Interfaces.SyncState", null)
                        .WithMany()
                        .HasForeignKey("SyncStateId")
                        .HasConstraintName("FK_AdminUnits_SyncStates")
                        .OnDelete(DeleteBehavior.NoAction);

                    // Optional composite link to the head employee. Employees need an
                    // AdminUnitPositions row of an existing unit, so if the head is to be an
                    // employee placed in this same unit, the unit has to be saved without a head
                    // first and updated once that employee exists.
                    b.HasOne("Sky.WelleRio.Domain.Employees.Employee", null)
                        .WithMany()
                        .HasForeignKey("AdminUnitHeadPropertyId", "AdminUnitHeadNumber")
                        .HasConstraintName("FK_AdminUnits_Employees_AdminUnitHeadNumber")
                        .OnDelete(DeleteBehavior.NoAction);

                    // Self-reference within one property: ParentAdminUnitId must name a unit with
                    // the same PropertyId. Because it is NoAction, deleting a unit that still has
                    // children fails, so children have to be moved or deleted first, from the
                    // bottom up.
                    b.HasOne("Sky.WelleRio.Domain.AdminUnits.AdminUnit", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "ParentAdminUnitId")
                        .HasConstraintName("FK_AdminUnits_AdminUnits_ParentAdminUnit")
                        .OnDelete(DeleteBehavior.NoAction);

                    // Owned NestedSet value stored in the AdminUnits table itself. Its key
                    // AdminUnitPropertyId/AdminUnitId maps onto the owner's PropertyId/AdminUnitId
                    // columns, so there is no separate table or join. LeftExtent, NodeLevel and
                    // RightExtent become non-nullable int columns of AdminUnits with those names.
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

                    // Marked required, so EF Core treats NestedSet as always present with its
                    // owner rather than as an optional dependent that may come back null.
                    b.Navigation("NestedSet")
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.AdminUnits.AdminUnitLevel", b =>
                {
                    // Required link to Properties with NoAction. A property that has admin unit
                    // levels cannot be deleted until they are removed.
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .HasConstraintName("FK_AdminUnitLevels_Properties")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();

                    b.HasOne("Sky.WelleRio.Domain.Interfaces.SyncState", null)
                        .WithMany()
                        .HasForeignKey("SyncStateId")
                        .HasConstraintName("FK_AdminUnitLevels_SyncStates")
                        .OnDelete(DeleteBehavior.NoAction);
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.AdminUnits.AdminUnitPosition", b =>
                {
                    // Both links cascade, so deleting an admin unit or a position deletes its
                    // AdminUnitPositions rows. Employees reference those rows with NoAction, so
                    // the cascade, and with it the whole delete, fails while any employee is
                    // placed in an affected unit–position pair.
                    b.HasOne("Sky.WelleRio.Domain.AdminUnits.AdminUnit", null)
                        .WithMany("AdminUnitPositions")
                        .HasForeignKey("PropertyId", "AdminUnitId")
                        .HasConstraintName("FK_AdminUnitPositions_AdminUnits")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Sky.WelleRio.Domain.Positions.Position", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "PositionId")
                        .HasConstraintName("FK_AdminUnitPositions_Positions")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            // All six appraisal links are NoAction. An appraisal has to be deleted, after its
            // answers and sections, before its request, form, employee, state or users can be
            // removed.
            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.Appraisal", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Users.User", null)
                        .WithMany()
                        .HasForeignKey("AppraiserUserId")
                        .HasConstraintName("FK_Appraisal_Users_AppraiserUserId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();

                    // Optional reviewer. A null ReviewerUserId is not checked, and a set one must
                    // name an existing user.
                    b.HasOne("Sky.WelleRio.Domain.Users.User", null)
                        .WithMany()
                        .HasForeignKey("ReviewerUserId")
                        .HasConstraintName("FK_Appraisal_Users_ReviewerUserId")
                        .OnDelete(DeleteBehavior.NoAction);

                    b.HasOne("Sky.WelleRio.Domain.Appraisals.AppraisalState", null)
                        .WithMany()
                        .HasForeignKey("StateId")
                        .HasConstraintName("FK_Appraisals_AppraisalStates")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();

                    // The appraisee link uses the appraisal's own PropertyId, so an appraisal
                    // cannot refer to an employee of another property.
                    b.HasOne("Sky.WelleRio.Domain.Employees.Employee", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "EmployeeNumber")
                        .HasConstraintName("FK_Appraisals_Employees")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();

                    b.HasOne("Sky.WelleRio.Domain.Forms.Form", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "FormId")
                        .HasConstraintName("FK_Appraisals_Forms")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();

                    // Fills the principal's Appraisals collection. It is NoAction, so a request
                    // that has appraisals cannot be deleted first.
                    b.HasOne("Sky.WelleRio.Domain.Appraisals.AppraisalRequest", null)
                        .WithMany("Appraisals")
                        .HasForeignKey("PropertyId", "RequestId")
                        .HasConstraintName("FK_Appraisals_AppraisalRequests")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalIndicatorAnswer", b =>
                {
                    // Fills AppraisalSection.AppraisalIndicatorAnswers. Nothing cascades along the
                    // chain from appraisal to sections to answers, so deletion has to run answers
                    // first, then sections, then the appraisal.
                    b.HasOne("Sky.WelleRio.Domain.Appraisals.AppraisalSection", null)
                        .WithMany("AppraisalIndicatorAnswers")
                        .HasForeignKey("PropertyId", "AppraisalId", "SectionNumber")
                        .HasConstraintName("FK_AppraisalIndicatorAnswers_AppraisalSections")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();

                    // Optional score link. A null Score or ScoreScaleId skips the check, and a
                    // score row that an answer uses cannot be deleted.
                    b.HasOne("Sky.WelleRio.Domain.RatingScales.RatingScaleScore", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "ScoreScaleId", "Score")
                        .HasConstraintName("FK_AppraisalIndicatorAnswers_RatingScaleScores")
                        .OnDelete(DeleteBehavior.NoAction);

                    // Required and NoAction, so a competency indicator with recorded answers
                    // cannot be deleted.
                    b.HasOne("Sky.WelleRio.Domain.Competencies.CompetencyIndicator", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "CompetencyId", "ProficiencyLevelId", "IndicatorId")
                        .HasConstraintName("FK_AppraisalIndicatorAnswers_CompetencyIndicators")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalQuestionAnswer", b =>
                {
                    // Required link to the answered question. A question that has answers cannot
                    // be deleted.
                    b.HasOne("Sky.WelleRio.Domain.Questions.Question", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "QuestionId")
                        .HasConstraintName("FK_AppraisalQuestionAnswers_Questions")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();

                    // Fills AppraisalSection.AppraisalQuestionAnswers. Like the indicator answers,
                    // these must be removed before their section.
                    b.HasOne("Sky.WelleRio.Domain.Appraisals.AppraisalSection", null)
                        .WithMany("AppraisalQuestionAnswers")
                        .HasForeignKey("PropertyId", "AppraisalId", "SectionNumber")
                        .HasConstraintName("FK_AppraisalQuestionAnswers_AppraisalSections")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalRequest", b =>
                {
                    // Requests need an existing property and requesting user; both links block
                    // deletion while requests exist.
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .HasConstraintName("FK_AppraisalRequests_Properties")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();

                    b.HasOne("Sky.WelleRio.Domain.Users.User", null)
                        .WithMany()
                        .HasForeignKey("RequestedByUserId")
                        .HasConstraintName("FK_AppraisalRequests_Users")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalSection", b =>
                {
                    // The section's method is a global lookup, while its owning appraisal is
                    // matched on (PropertyId, AppraisalId) and fills Appraisal.AppraisalSections.
                    b.HasOne("Sky.WelleRio.Domain.Appraisals.AppraisalMethod", null)
                        .WithMany()
                        .HasForeignKey("AppraisalMethodId")
                        .HasConstraintName("FK_AppraisalSections_AppraisalMethods")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();

                    b.HasOne("Sky.WelleRio.Domain.Appraisals.Appraisal", null)
                        .WithMany("AppraisalSections")
                        .HasForeignKey("PropertyId", "AppraisalId")
                        .HasConstraintName("FK_AppraisalSections_Appraisals")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.AppraiserRules.AppraiserRule", b =>
                {
                    // Optional designation link. Like every other AppraiserRule link it is
                    // NoAction and nullable, except the required PropertyId link to Properties.
                    b.HasOne("Sky.WelleRio.Domain.AppraiserRules.Designation", null)
                        .WithMany()
                        .HasForeignKey("DesignationId")
                        .HasConstraintName("FK_AppraiserRules_Designations")
                        .OnDelete(DeleteBehavior.NoAction);

                    b.HasOne("Sky.WelleRio.Domain.Positions.PositionState", null)
                        .WithMany()
                        .HasForeignKey("PositionStateId")
                        .HasConstraintName("FK_AppraiserRules_PositionStates")
                        .OnDelete(DeleteBehavior.NoAction);

                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .HasConstraintName("FK_AppraiserRules_Properties")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();

                    // Uses AppraiserPropertyId rather than PropertyId, which lets the appraiser
                    // employee belong to another property than the rule.
                    b.HasOne("Sky.WelleRio.Domain.Employees.Employee", null)
                        .WithMany()
                        .HasForeignKey("AppraiserPropertyId", "AppraiserEmployeeNumber")
                        .HasConstraintName("FK_AppraiserRules_AppraiserEmployees")
                        .OnDelete(DeleteBehavior.NoAction);

                    b.HasOne("Sky.WelleRio.Domain.AdminUnits.AdminUnit", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "AdminUnitId")
                        .HasConstraintName("FK_AppraiserRules_AdminUnits")
                        .OnDelete(DeleteBehavior.NoAction);

                    // Targets the AdminUnitLevels key (PropertyId, LevelNumber), so
                    // AdminUnitLevelNumber holds a level number, not a separate id.
                    b.HasOne("Sky.WelleRio.Domain.AdminUnits.AdminUnitLevel", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "AdminUnitLevelNumber")
                        .HasConstraintName("FK_AppraiserRules_AdminUnitLevels")
                        .OnDelete(DeleteBehavior.NoAction);

                    // Uses the rule's own PropertyId, so the appraisee employee must belong to the
                    // rule's property.
                    b.HasOne("Sky.WelleRio.Domain.Employees.Employee", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "AppraiseeEmployeeNumber")
                        .HasConstraintName("FK_AppraiserRules_Employees")
                        .OnDelete(DeleteBehavior.NoAction);

                    b.HasOne("Sky.WelleRio.Domain.Positions.EmployeeCollection", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "EmployeeCollectionId")
                        .HasConstraintName("FK_AppraiserRules_EmployeeCollections")
                        .OnDelete(DeleteBehavior.NoAction);

                    b.HasOne("Sky.WelleRio.Domain.Grades.GradeCollection", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "GradeCollectionId")
                        .HasConstraintName("FK_AppraiserRules_GradeCollections")
                        .OnDelete(DeleteBehavior.NoAction);

                    b.HasOne("Sky.WelleRio.Domain.Grades.Grade", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "GradeId")
                        .HasConstraintName("FK_AppraiserRules_Grades")
                        .OnDelete(DeleteBehavior.NoAction);

                    b.HasOne("Sky.WelleRio.Domain.Positions.PositionCollection", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "PositionCollectionId")
                        .HasConstraintName("FK_AppraiserRules_PositionCollections")
                        .OnDelete(DeleteBehavior.NoAction);

                    b.HasOne("Sky.WelleRio.Domain.Positions.Position", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "PositionId")
                        .HasConstraintName("FK_AppraiserRules_Positions")
                        .OnDelete(DeleteBehavior.NoAction);
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Clusters.Cluster", b =>
                {
                    // Required company link. A company with clusters cannot be deleted.
                    b.HasOne("Sky.WelleRio.Domain.Companies.Company", null)
                        .WithMany()
                        .HasForeignKey("CompanyId")
                        .HasConstraintName("FK_Clusters_Companies")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Clusters.ClusterPreferences", b =>
                {
                    // Optional alternate language. A null AlternateLanguageCode skips the check.
                    b.HasOne("Sky.WelleRio.Domain.Clusters.SystemLanguage", null)
                        .WithMany()
                        .HasForeignKey("AlternateLanguageCode")
                        .HasConstraintName("FK_ClusterPreferences_SystemLanguages_AlternateLanguage")
                        .OnDelete(DeleteBehavior.NoAction);

                    // WithOne plus a HasForeignKey that names the dependent type makes
                    // ClusterPreferences the dependent. Its ClusterId is both primary key and
                    // foreign key, and Cascade removes the preferences row together with its
                    // cluster.
                    b.HasOne("Sky.WelleRio.Domain.Clusters.Cluster", null)
                        .WithOne("ClusterPreferences")
                        .HasForeignKey("Sky.WelleRio.Domain.Clusters.ClusterPreferences", "ClusterId")
                        .HasConstraintName("FK_ClusterPreferences_Clusters")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // Required default language. Combined with the 'ENG' database default, the row
                    // for that code must exist before preferences are inserted without a language.
                    b.HasOne("Sky.WelleRio.Domain.Clusters.SystemLanguage", null)
                        .WithMany()
                        .HasForeignKey("DefaultLanguageCode")
                        .HasConstraintName("FK_ClusterPreferences_SystemLanguages_DefaultLanguage")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.Competency", b =>
                {
                    // Required property link, plus an optional category that reuses PropertyId so
                    // the category comes from the same property.
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .HasConstraintName("FK_Competencies_Properties")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();

                    b.HasOne("Sky.WelleRio.Domain.Competencies.CompetencyCategory", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "CategoryId")
                        .HasConstraintName("FK_Competencies_CompetencyCategories")
                        .OnDelete(DeleteBehavior.NoAction);
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.CompetencyCategory", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .HasConstraintName("FK_CompetencyCategories_Properties")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.CompetencyIndicator", b =>
                {
                    // Fills CompetencyProficiencyLevel.Indicators. It is NoAction, so a competency
                    // level that has indicators cannot be deleted before them.
                    b.HasOne("Sky.WelleRio.Domain.Competencies.CompetencyProficiencyLevel", null)
                        .WithMany("Indicators")
                        .HasForeignKey("PropertyId", "CompetencyId", "ProficiencyLevelId")
                        .HasConstraintName("FK_CompetencyIndicators_CompetencyProficiencyLevels")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.CompetencyProficiencyLevel", b =>
                {
                    // Fills Competency.CompetencyProficiencyLevels. The level and the optional
                    // passing score both reuse PropertyId, keeping all three in one property.
                    b.HasOne("Sky.WelleRio.Domain.Competencies.Competency", null)
                        .WithMany("CompetencyProficiencyLevels")
                        .HasForeignKey("PropertyId", "CompetencyId")
                        .HasConstraintName("FK_CompetencyProficiencyLevels_Competencies")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();

                    b.HasOne("Sky.WelleRio.Domain.ProficiencyLevels.ProficiencyLevel", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "ProficiencyLevelId")
                        .HasConstraintName("FK_CompetencyProficiencyLevels_ProficiencyLevels")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();

                    // Optional passing-score link into RatingScaleScores. It is checked only when
                    // both PassingScoreScaleId and PassingScore are set.
                    b.HasOne("Sky.WelleRio.Domain.RatingScales.RatingScaleScore", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "PassingScoreScaleId", "PassingScore")
                        .HasConstraintName("FK_CompetencyProficiencyLevels_RatingScaleScores")
                        .OnDelete(DeleteBehavior.NoAction);
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.CompetencyRules.CompetencyRule", b =>
                {
                    // Optional position-state link. The other criteria below all reuse the rule's
                    // PropertyId.
                    b.HasOne("Sky.WelleRio.Domain.Positions.PositionState", null)
                        .WithMany()
                        .HasForeignKey("PositionStateId")
                        .HasConstraintName("FK_CompetencyRules_PositionStates")
                        .OnDelete(DeleteBehavior.NoAction);

                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .HasConstraintName("FK_CompetencyRules_Properties")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();

                    b.HasOne("Sky.WelleRio.Domain.AdminUnits.AdminUnit", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "AdminUnitId")
                        .HasConstraintName("FK_CompetencyRules_AdminUnits")
                        .OnDelete(DeleteBehavior.NoAction);

                    b.HasOne("Sky.WelleRio.Domain.Grades.GradeCollection", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "GradeCollectionId")
                        .HasConstraintName("FK_CompetencyRules_GradeCollections")
                        .OnDelete(DeleteBehavior.NoAction);

                    b.HasOne("Sky.WelleRio.Domain.Grades.Grade", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "GradeId")
                        .HasConstraintName("FK_CompetencyRules_Grades")
                        .OnDelete(DeleteBehavior.NoAction);

                    b.HasOne("Sky.WelleRio.Domain.Positions.PositionCollection", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "PositionCollectionId")
                        .HasConstraintName("FK_CompetencyRules_PositionCollections")
                        .OnDelete(DeleteBehavior.NoAction);

                    b.HasOne("Sky.WelleRio.Domain.Positions.Position", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "PositionId")
                        .HasConstraintName("FK_CompetencyRules_Positions")
                        .OnDelete(DeleteBehavior.NoAction);
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.CompetencyRules.CompetencyRuleOutcome", b =>
                {
                    // Fills CompetencyRule.CompetencyRuleOutcomes and cascades, so deleting a rule
                    // deletes its outcomes.
                    b.HasOne("Sky.WelleRio.Domain.CompetencyRules.CompetencyRule", null)
                        .WithMany("CompetencyRuleOutcomes")
                        .HasForeignKey("PropertyId", "RuleId")
                        .HasConstraintName("FK_CompetencyRuleOutcomes_CompetencyRules")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // NoAction, so a competency level named by any rule outcome cannot be deleted.
                    b.HasOne("Sky.WelleRio.Domain.Competencies.CompetencyProficiencyLevel", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "CompetencyId", "ProficiencyLevelId")
                        .HasConstraintName("FK_CompetencyRuleOutcomes_CompetencyProficiencyLevels")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Employees.Employee", b =>
                {
                    // Required global lookups (state and gender) with NoAction, so a state or
                    // gender still assigned to an employee cannot be deleted.
                    b.HasOne("Sky.WelleRio.Domain.Employees.EmployeeState", null)
                        .WithMany()
                        .HasForeignKey("EmployeeStateId")
                        .HasConstraintName("FK_Employees_EmployeeStates")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();

                    b.HasOne("Sky.WelleRio.Domain.Employees.Gender", null)
                        .WithMany()
                        .HasForeignKey("GenderId")
                        .HasConstraintName("FK_Employees_Genders")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();

                    // Optional nationality link to Countries. A null NationalityCode is accepted.
                    b.HasOne("Sky.WelleRio.Domain.Clusters.Country", null)
                        .WithMany()
                        .HasForeignKey("NationalityCode")
                        .HasConstraintName("FK_Employees_Nationalities")
                        .OnDelete(DeleteBehavior.NoAction);

                    b.HasOne("Sky.WelleRio.Domain.Positions.PositionState", null)
                        .WithMany()
                        .HasForeignKey("PositionStateId")
                        .HasConstraintName("FK_Employees_PositionStates")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();

                    b.HasOne("Sky.WelleRio.Domain.Interfaces.SyncState", null)
                        .WithMany()
                        .HasForeignKey("SyncStateId")
                        .HasConstraintName("FK_Employees_SyncStates")
                        .OnDelete(DeleteBehavior.NoAction);

                    // Required user link. The user row must exist before the employee is inserted.
                    b.HasOne("Sky.WelleRio.Domain.Users.User", null)
                        .WithMany()
                        .HasForeignKey("UserId")
                        .HasConstraintName("FK_Employees_Users")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();

                    b.HasOne("Sky.WelleRio.Domain.Employees.EmployeeType", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "EmployeeTypeId")
                        .HasConstraintName("FK_Employees_EmployeeTypes")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();

                    // Required unit–position link. The admin unit, position and their
                    // AdminUnitPositions row must all exist before the employee is inserted.
                    b.HasOne("Sky.WelleRio.Domain.AdminUnits.AdminUnitPosition", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "AdminUnitId", "PositionId")
                        .HasConstraintName("FK_Employees_AdminUnitPositions")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();

                    // Required position–grade link. The chosen grade must appear in PositionGrades
                    // for the employee's position.
                    b.HasOne("Sky.WelleRio.Domain.Positions.PositionGrade", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "PositionId", "GradeId")
                        .HasConstraintName("FK_Employees_PositionGrades")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Forms.Form", b =>
                {
                    // Required global appraisal type and required property. Both block deletion
                    // while forms use them.
                    b.HasOne("Sky.WelleRio.Domain.Appraisals.AppraisalType", null)
                        .WithMany()
                        .HasForeignKey("AppraisalTypeId")
                        .HasConstraintName("FK_Forms_AppraisalTypes")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();

                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .HasConstraintName("FK_Forms_Properties")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Forms.FormSection", b =>
                {
                    // Required global method, plus the owning form, which fills Form.FormSections
                    // without cascade.
                    b.HasOne("Sky.WelleRio.Domain.Appraisals.AppraisalMethod", null)
                        .WithMany()
                        .HasForeignKey("AppraisalMethodId")
                        .HasConstraintName("FK_FormSections_AppraisalMethods")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();

                    b.HasOne("Sky.WelleRio.Domain.Forms.Form", null)
                        .WithMany("FormSections")
                        .HasForeignKey("PropertyId", "FormId")
                        .HasConstraintName("FK_FormSections_Forms")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Forms.FormSectionQuestion", b =>
                {
                    // Required question of the same property, plus the owning section, which fills
                    // FormSection.FormSectionQuestions; deleting a form means removing its section
                    // questions and sections first.
                    b.HasOne("Sky.WelleRio.Domain.Questions.Question", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "QuestionId")
                        .HasConstraintName("FK_FormSectionQuestions_Questions")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();

                    b.HasOne("Sky.WelleRio.Domain.Forms.FormSection", null)
                        .WithMany("FormSectionQuestions")
                        .HasForeignKey("PropertyId", "FormId", "SectionId")
                        .HasConstraintName("FK_FormSectionQuestions_FormSections")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Grades.Grade", b =>
                {
                    // Required property and optional sync state, with the same pattern as
                    // Positions and AdminUnitLevels.
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .HasConstraintName("FK_Grades_Properties")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();

                    b.HasOne("Sky.WelleRio.Domain.Interfaces.SyncState", null)
                        .WithMany()
                        .HasForeignKey("SyncStateId")
                        .HasConstraintName("FK_Grades_SyncStates")
                        .OnDelete(DeleteBehavior.NoAction);
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Grades.GradeCollection", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .HasConstraintName("FK_GradeCollections_Properties")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Grades.GradeCollectionItem", b =>
                {
                    // Fills GradeCollection.GradeCollectionItems and cascades, so deleting a
                    // collection removes its membership rows.
                    b.HasOne("Sky.WelleRio.Domain.Grades.GradeCollection", null)
                        .WithMany("GradeCollectionItems")
                        .HasForeignKey("PropertyId", "CollectionId")
                        .HasConstraintName("FK_GradeCollectionItems_GradeCollections")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Sky.WelleRio.Domain.Grades.Grade", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "GradeId")
                        .HasConstraintName("FK_GradeCollectionItems_Grades")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Interfaces.Interface", b =>
                {
                    // Required cluster and interface type, both NoAction.
                    b.HasOne("Sky.WelleRio.Domain.Clusters.Cluster", null)
                        .WithMany()
                        .HasForeignKey("ClusterId")
                        .HasConstraintName("FK_Interfaces_Clusters")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();

                    b.HasOne("Sky.WelleRio.Domain.Interfaces.InterfaceType", null)
                        .WithMany()
                        .HasForeignKey("InterfaceTypeId")
                        .HasConstraintName("FK_Interfaces_InterfaceTypes")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Interfaces.InterfaceAdminUnitMappings", b =>
                {
                    // Fills InterfaceProperty.InterfaceAdminUnits. It is NoAction, so mappings
                    // must be removed before their interface–property link.
                    b.HasOne("Sky.WelleRio.Domain.Interfaces.InterfaceProperty", null)
                        .WithMany("InterfaceAdminUnits")
                        .HasForeignKey("InterfaceId", "PropertyId")
                        .HasConstraintName("FK_InterfaceAdminUnitMappings_InterfaceProperties")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();

                    // The mapped unit shares the mapping's PropertyId. An admin unit with
                    // interface mappings cannot be deleted.
                    b.HasOne("Sky.WelleRio.Domain.AdminUnits.AdminUnit", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "AdminUnitId")
                        .HasConstraintName("FK_InterfaceAdminUnitMappings_AdminUnits")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Interfaces.InterfaceEmployeeTypeMappings", b =>
                {
                    // Fills InterfaceProperty.InterfaceEmployeeTypes. The type link below reuses
                    // PropertyId.
                    b.HasOne("Sky.WelleRio.Domain.Interfaces.InterfaceProperty", null)
                        .WithMany("InterfaceEmployeeTypes")
                        .HasForeignKey("InterfaceId", "PropertyId")
                        .HasConstraintName("FK_InterfaceEmployeeTypes_InterfaceProperties")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();

                    b.HasOne("Sky.WelleRio.Domain.Employees.EmployeeType", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "EmployeeTypeId")
                        .HasConstraintName("FK_InterfaceEmployeeTypes_EmployeeTypes")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Interfaces.InterfaceGradeMappings", b =>
                {
                    // Fills InterfaceProperty.InterfaceGrades. The grade link below reuses
                    // PropertyId.
                    b.HasOne("Sky.WelleRio.Domain.Interfaces.InterfaceProperty", null)
                        .WithMany("InterfaceGrades")
                        .HasForeignKey("InterfaceId", "PropertyId")
                        .HasConstraintName("FK_InterfaceGradeMappings_InterfaceProperties")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();

                    b.HasOne("Sky.WelleRio.Domain.Grades.Grade", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "GradeId")
                        .HasConstraintName("FK_InterfaceGradeMappings_Grades")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Interfaces.InterfacePositionMappings", b =>
                {
                    // Required position state. Together with the key, this lets one position have
                    // a different code for each state.
                    b.HasOne("Sky.WelleRio.Domain.Positions.PositionState", null)
                        .WithMany()
                        .HasForeignKey("PositionStateId")
                        .HasConstraintName("FK_InterfacePositionMappings_PositionStates")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();

                    // Fills InterfaceProperty.InterfacePositions.
                    b.HasOne("Sky.WelleRio.Domain.Interfaces.InterfaceProperty", null)
                        .WithMany("InterfacePositions")
                        .HasForeignKey("InterfaceId", "PropertyId")
                        .HasConstraintName("FK_InterfacePositionMappings_InterfaceProperties")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();

                    b.HasOne("Sky.WelleRio.Domain.Positions.Position", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "PositionId")
                        .HasConstraintName("FK_InterfacePositionMappings_Positions")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Interfaces.InterfaceProperty", b =>
                {
                    // Fills Interface.InterfaceProperties. It is NoAction, so an interface with
                    // linked properties cannot be deleted before those links.
                    b.HasOne("Sky.WelleRio.Domain.Interfaces.Interface", null)
                        .WithMany("InterfaceProperties")
                        .HasForeignKey("InterfaceId")
                        .HasConstraintName("FK_InterfaceProperties_Interfaces")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();

                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .HasConstraintName("FK_InterfaceProperties_Properties")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Positions.EmployeeCollection", b =>
                {
                    // Required property link with NoAction.
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .HasConstraintName("FK_EmployeeCollections_Properties")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Positions.EmployeeCollectionItem", b =>
                {
                    // Fills EmployeeCollection.EmployeeCollectionItems and cascades on collection
                    // delete. The employee link below does not cascade.
                    b.HasOne("Sky.WelleRio.Domain.Positions.EmployeeCollection", null)
                        .WithMany("EmployeeCollectionItems")
                        .HasForeignKey("PropertyId", "CollectionId")
                        .HasConstraintName("FK_EmployeeCollectionItems_EmployeeCollections")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Sky.WelleRio.Domain.Employees.Employee", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "EmployeeNumber")
                        .HasConstraintName("FK_EmployeeCollectionItems_Employees")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Positions.Position", b =>
                {
                    // Required property and optional sync state for positions.
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .HasConstraintName("FK_Positions_Properties")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();

                    b.HasOne("Sky.WelleRio.Domain.Interfaces.SyncState", null)
                        .WithMany()
                        .HasForeignKey("SyncStateId")
                        .HasConstraintName("FK_Positions_SyncStates")
                        .OnDelete(DeleteBehavior.NoAction);
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Positions.PositionCollection", b =>
                {
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .HasConstraintName("FK_PositionCollections_Properties")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Positions.PositionCollectionItem", b =>
                {
                    // Fills PositionCollection.PositionCollectionItems and cascades. Deleting a
                    // listed position is blocked by the NoAction link below.
                    b.HasOne("Sky.WelleRio.Domain.Positions.PositionCollection", null)
                        .WithMany("PositionCollectionItems")
                        .HasForeignKey("PropertyId", "CollectionId")
                        .HasConstraintName("FK_PositionCollectionItems_PositionCollections")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Sky.WelleRio.Domain.Positions.Position", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "PositionId")
                        .HasConstraintName("FK_PositionCollectionItems_Positions")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Positions.PositionGrade", b =>
                {
                    // Cascades from Grade. An unused PositionGrades row is removed with its grade,
                    // while one used by an employee blocks the delete.
                    b.HasOne("Sky.WelleRio.Domain.Grades.Grade", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "GradeId")
                        .HasConstraintName("FK_PositionGrades_Grades")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // Fills Position.PositionGrades and cascades on position delete, subject to
                    // the same employee check.
                    b.HasOne("Sky.WelleRio.Domain.Positions.Position", null)
                        .WithMany("PositionGrades")
                        .HasForeignKey("PropertyId", "PositionId")
                        .HasConstraintName("FK_PositionGrades_Positions")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.ProficiencyLevels.ProficiencyLevel", b =>
                {
                    // Required property link for proficiency levels.
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .HasConstraintName("FK_ProficiencyLevels_Properties")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();

                    // Required Color value stored in the ProficiencyLevels table. Its HexCode
                    // property maps to a column named Color, nvarchar(7) NOT NULL, so a code
                    // longer than seven characters does not fit the column.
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

                    // Required owned navigation: EF Core treats Color as always present on a
                    // ProficiencyLevel.
                    b.Navigation("Color")
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Properties.Property", b =>
                {
                    // Required cluster link and optional sync state for properties.
                    b.HasOne("Sky.WelleRio.Domain.Clusters.Cluster", null)
                        .WithMany()
                        .HasForeignKey("ClusterId")
                        .HasConstraintName("FK_Properties_Clusters")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();

                    b.HasOne("Sky.WelleRio.Domain.Interfaces.SyncState", null)
                        .WithMany()
                        .HasForeignKey("SyncStateId")
                        .HasConstraintName("FK_Properties_SyncStates")
                        .OnDelete(DeleteBehavior.NoAction);
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Properties.PropertyPreferences", b =>
                {
                    // Required overall rating mode, which works with the default of 1 set on the
                    // column.
                    b.HasOne("Sky.WelleRio.Domain.RatingScales.OverallRatingMode", null)
                        .WithMany()
                        .HasForeignKey("OverallRatingModeId")
                        .HasConstraintName("FK_PropertyPreferences_OverallRatingModes")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();

                    // One-to-one with Property, keyed by PropertyId, filling
                    // Property.PropertyPreferences. Cascade removes preferences with the property.
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithOne("PropertyPreferences")
                        .HasForeignKey("Sky.WelleRio.Domain.Properties.PropertyPreferences", "PropertyId")
                        .HasConstraintName("FK_PropertyPreferences_Properties")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // Required weighing method, backed by the column default of 1.
                    b.HasOne("Sky.WelleRio.Domain.Appraisals.WeighingMethod", null)
                        .WithMany()
                        .HasForeignKey("WeighingMethodId")
                        .HasConstraintName("FK_PropertyPreferences_WeighingMethods")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();

                    // Optional link to the posting role's assignment. While it is set, the
                    // RoleProperties row cannot be deleted, which also blocks the cascade from
                    // deleting that role.
                    b.HasOne("Sky.WelleRio.Domain.Roles.RoleProperty", null)
                        .WithMany()
                        .HasForeignKey("AppraisalPostingRoleId", "PropertyId")
                        .HasConstraintName("FK_PropertyPreferences_RoleProperties")
                        .OnDelete(DeleteBehavior.NoAction);

                    // Optional competency rating scale of the same property.
                    b.HasOne("Sky.WelleRio.Domain.RatingScales.RatingScale", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "CompetencyRatingScaleId")
                        .HasConstraintName("FK_PropertyPreferences_RatingScales")
                        .OnDelete(DeleteBehavior.NoAction);
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Questions.Question", b =>
                {
                    // Required method and property for questions, both NoAction.
                    b.HasOne("Sky.WelleRio.Domain.Appraisals.AppraisalMethod", null)
                        .WithMany()
                        .HasForeignKey("AppraisalMethodId")
                        .HasConstraintName("FK_Questions_AppraisalMethods")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();

                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .HasConstraintName("FK_Questions_Properties")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.RatingScales.OverallRating", b =>
                {
                    // Required property link for overall ratings.
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .HasConstraintName("FK_OverallRatings_Properties")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();

                    // Same owned Color shape as on ProficiencyLevels, stored in column Color of
                    // OverallRatings.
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
                    // Optional emoji set. The type and property below are required.
                    b.HasOne("Sky.WelleRio.Domain.RatingScales.EmojiSet", null)
                        .WithMany()
                        .HasForeignKey("EmojiSetId")
                        .HasConstraintName("FK_RatingScales_EmojiSets")
                        .OnDelete(DeleteBehavior.NoAction);

                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .HasConstraintName("FK_RatingScales_Properties")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();

                    b.HasOne("Sky.WelleRio.Domain.RatingScales.RatingScaleType", null)
                        .WithMany()
                        .HasForeignKey("RatingScaleTypeId")
                        .HasConstraintName("FK_RatingScales_RatingScaleTypes")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();

                    // Optional owned NumericScale stored in RatingScales. All five of its columns
                    // are nullable, and for an optional dependent EF Core returns NumericScale as
                    // null when every one of them is null, so a scale with no range, step or
                    // labels reads back without a NumericScale.
                    b.OwnsOne("Sky.WelleRio.Domain.RatingScales.NumericScale", "NumericScale", b1 =>
                        {
                            b1.Property<int>("RatingScalePropertyId")
                                .HasColumnType("int");

                            b1.Property<int>("RatingScaleId")
                                .HasColumnType("int");

                            // The property names differ from the column names: LabelAnchorsFrom
                            // maps to AnchorLabelFrom and LabelAnchorsTo to AnchorLabelTo, so raw
                            // SQL must use the column names.
                            b1.Property<string>("LabelAnchorsFrom")
                                .HasMaxLength(20)
                                .HasColumnType("nvarchar(20)")
                                .HasColumnName("AnchorLabelFrom");

                            b1.Property<string>("LabelAnchorsTo")
                                .HasMaxLength(20)
                                .HasColumnType("nvarchar(20)")
                                .HasColumnName("AnchorLabelTo");

                            // RangeFrom, RangeTo and StepSize are independent nullable ints. No
                            // constraint here relates them to each other or to the rows in
                            // RatingScaleScores.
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

                    // Not marked required, unlike the Color and NestedSet navigations, which is
                    // what allows NumericScale to be null.
                    b.Navigation("NumericScale");
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.RatingScales.RatingScaleScore", b =>
                {
                    // Both links are NoAction. A scale cannot be deleted while it has scores, and
                    // a score used by an answer or a passing score cannot be deleted either.
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .HasConstraintName("FK_RatingScaleScores_Properties")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();

                    b.HasOne("Sky.WelleRio.Domain.RatingScales.RatingScale", null)
                        .WithMany("RatingScaleScores")
                        .HasForeignKey("PropertyId", "RatingScaleId")
                        .HasConstraintName("FK_RatingScaleScores_RatingScales")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Roles.Role", b =>
                {
                    // Required cluster link for roles.
                    b.HasOne("Sky.WelleRio.Domain.Clusters.Cluster", null)
                        .WithMany()
                        .HasForeignKey("ClusterId")
                        .HasConstraintName("FK_Roles_Clusters")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Roles.RoleAdminUnit", b =>
                {
                    // Cascades from both the admin unit and the role assignment, so deleting
                    // either removes these scope rows.
                    b.HasOne("Sky.WelleRio.Domain.AdminUnits.AdminUnit", null)
                        .WithMany()
                        .HasForeignKey("PropertyId", "AdminUnitId")
                        .HasConstraintName("FK_RoleAdminUnits_AdminUnits")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // Fills RoleProperty.RoleAdminUnits.
                    b.HasOne("Sky.WelleRio.Domain.Roles.RoleProperty", null)
                        .WithMany("RoleAdminUnits")
                        .HasForeignKey("RoleId", "PropertyId")
                        .HasConstraintName("FK_RoleAdminUnits_RoleProperties")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Roles.RoleProperty", b =>
                {
                    // The property link is NoAction, while the role link below cascades. Deleting
                    // a role removes its RoleProperties and, through them, its RoleAdminUnits and
                    // UserRoles, unless PropertyPreferences names one of those assignments as its
                    // posting role.
                    b.HasOne("Sky.WelleRio.Domain.Properties.Property", null)
                        .WithMany()
                        .HasForeignKey("PropertyId")
                        .HasConstraintName("FK_RoleProperties_Properties")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();

                    b.HasOne("Sky.WelleRio.Domain.Roles.Role", null)
                        .WithMany("RoleProperties")
                        .HasForeignKey("RoleId")
                        .HasConstraintName("FK_RoleProperties_Roles")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Users.User", b =>
                {
                    // Required cluster and user type, and optional user scope.
                    b.HasOne("Sky.WelleRio.Domain.Clusters.Cluster", null)
                        .WithMany()
                        .HasForeignKey("ClusterId")
                        .HasConstraintName("FK_Users_Clusters")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();

                    b.HasOne("Sky.WelleRio.Domain.Users.UserScope", null)
                        .WithMany()
                        .HasForeignKey("UserScopeId")
                        .HasConstraintName("FK_Users_UserScopes")
                        .OnDelete(DeleteBehavior.NoAction);

                    b.HasOne("Sky.WelleRio.Domain.Users.UserType", null)
                        .WithMany()
                        .HasForeignKey("UserTypeId")
                        .HasConstraintName("FK_Users_UserTypes")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();
                });

            modelBuilder.Entity("Sky.WelleRio.Domain.Users.UserRole", b =>
                {
                    // Cascades from the user, so deleting a user removes that user's role
                    // assignments.
                    b.HasOne("Sky.WelleRio.Domain.Users.User", null)
                        .WithMany()
                        .HasForeignKey("UserId")
                        .HasConstraintName("FK_UserRoles_Users")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // Fills RoleProperty.UserRoles and cascades when the role assignment is
                    // deleted.
                    b.HasOne("Sky.WelleRio.Domain.Roles.RoleProperty", null)
                        .WithMany("UserRoles")
                        .HasForeignKey("RoleId", "PropertyId")
                        .HasConstraintName("FK_UserRoles_RoleProperties")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // Required owned period stored in UserRoles. StartDate is a NOT NULL date and
                    // EndDate a nullable date, both with any time part dropped. The owner's three
                    // key columns become the owned key and map onto UserId, RoleId and PropertyId
                    // of the same row.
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

                    // Required, so EF Core treats a DatePeriod as always present on a UserRole.
                    b.Navigation("DatePeriod")
                        .IsRequired();
                });

            // The third pass names the navigations on principals that the relationship pass
            // attached through WithMany or WithOne. EF Core fills them when the related rows are
            // loaded, for example through Include.
            modelBuilder.Entity("Sky.WelleRio.Domain.AdminUnits.AdminUnit", b =>
                {
                    b.Navigation("AdminUnitPositions");
                });

            // Collection of sections filled by the (PropertyId, AppraisalId) link on
            // AppraisalSections.
            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.Appraisal", b =>
                {
                    b.Navigation("AppraisalSections");
                });

            // Collection of the appraisals raised under the request.
            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalRequest", b =>
                {
                    b.Navigation("Appraisals");
                });

            // Both answer tables attach to a section, so a section exposes two collections.
            modelBuilder.Entity("Sky.WelleRio.Domain.Appraisals.AppraisalSection", b =>
                {
                    b.Navigation("AppraisalIndicatorAnswers");

                    b.Navigation("AppraisalQuestionAnswers");
                });

            // A reference navigation rather than a collection, reflecting the one-to-one link
            // declared with WithOne.
            modelBuilder.Entity("Sky.WelleRio.Domain.Clusters.Cluster", b =>
                {
                    b.Navigation("ClusterPreferences");
                });

            // The levels configured for the competency.
            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.Competency", b =>
                {
                    b.Navigation("CompetencyProficiencyLevels");
                });

            // The indicators under one competency level.
            modelBuilder.Entity("Sky.WelleRio.Domain.Competencies.CompetencyProficiencyLevel", b =>
                {
                    b.Navigation("Indicators");
                });

            // Outcomes that are deleted together with the rule.
            modelBuilder.Entity("Sky.WelleRio.Domain.CompetencyRules.CompetencyRule", b =>
                {
                    b.Navigation("CompetencyRuleOutcomes");
                });

            // The sections of a form.
            modelBuilder.Entity("Sky.WelleRio.Domain.Forms.Form", b =>
                {
                    b.Navigation("FormSections");
                });

            // The questions placed in a form section.
            modelBuilder.Entity("Sky.WelleRio.Domain.Forms.FormSection", b =>
                {
                    b.Navigation("FormSectionQuestions");
                });

            // Membership rows of a grade collection.
            modelBuilder.Entity("Sky.WelleRio.Domain.Grades.GradeCollection", b =>
                {
                    b.Navigation("GradeCollectionItems");
                });

            // Property links of an interface.
            modelBuilder.Entity("Sky.WelleRio.Domain.Interfaces.Interface", b =>
                {
                    b.Navigation("InterfaceProperties");
                });

            // The four mapping collections, all keyed through the same (InterfaceId, PropertyId)
            // pair.
            modelBuilder.Entity("Sky.WelleRio.Domain.Interfaces.InterfaceProperty", b =>
                {
                    b.Navigation("InterfaceAdminUnits");

                    b.Navigation("InterfaceEmployeeTypes");

                    b.Navigation("InterfaceGrades");

                    b.Navigation("InterfacePositions");
                });

            // Membership rows of an employee collection.
            modelBuilder.Entity("Sky.WelleRio.Domain.Positions.EmployeeCollection", b =>
                {
                    b.Navigation("EmployeeCollectionItems");
                });

            // The grades allowed for a position.
            modelBuilder.Entity("Sky.WelleRio.Domain.Positions.Position", b =>
                {
                    b.Navigation("PositionGrades");
                });

            // Membership rows of a position collection.
            modelBuilder.Entity("Sky.WelleRio.Domain.Positions.PositionCollection", b =>
                {
                    b.Navigation("PositionCollectionItems");
                });

            // Reference navigation to the one-to-one preferences row.
            modelBuilder.Entity("Sky.WelleRio.Domain.Properties.Property", b =>
                {
                    b.Navigation("PropertyPreferences");
                });

            // The score rows defined for a scale.
            modelBuilder.Entity("Sky.WelleRio.Domain.RatingScales.RatingScale", b =>
                {
                    b.Navigation("RatingScaleScores");
                });

            // The property assignments of a role.
            modelBuilder.Entity("Sky.WelleRio.Domain.Roles.Role", b =>
                {
                    b.Navigation("RoleProperties");
                });

            // Both the admin-unit scopes and the user assignments hang off a role-on-property
            // assignment.
            modelBuilder.Entity("Sky.WelleRio.Domain.Roles.RoleProperty", b =>
                {
                    b.Navigation("RoleAdminUnits");

                    b.Navigation("UserRoles");
                });
#pragma warning restore 612, 618
        }
    }
}
