/*
 * Makes a long list of existing columns accept null while keeping each column's SQL type, length
 * and any existing default as they were, and Down makes them required again. Up and Down alter the
 * same columns in the same order, with table names running from WeighingMethods back to
 * AdminUnitLevels. Each call's old* arguments describe the column as it stands before that step,
 * and the migration builder compares them with the new values to work out what to alter. Down
 * pairs NOT NULL with a default: empty text for strings, 0 for ints and 0001-01-01 for the one
 * date column. The three columns that already had a default keep it on both sides: 1 on the two
 * PropertyPreferences ids and "ENG" on ClusterPreferences.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Sky.WelleRio.Infrastructure.Migrations
{
    /// <inheritdoc />
    public partial class ReviseNullableColumns : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Only nullability changes: type and length match the old* values, so nvarchar(20)
            // still caps WeighingMethodName at 20 characters.
            migrationBuilder.AlterColumn<string>(
                name: "WeighingMethodName",
                table: "WeighingMethods",
                type: "nvarchar(20)",
                maxLength: 20,
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(20)",
                oldMaxLength: 20);

            // UserTypeName may now hold null, and no default is set, so an insert that leaves it
            // out stores null.
            migrationBuilder.AlterColumn<string>(
                name: "UserTypeName",
                table: "UserTypes",
                type: "nvarchar(20)",
                maxLength: 20,
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(20)",
                oldMaxLength: 20);

            // This is the same change as the two name columns above: nvarchar(20) kept, null
            // allowed, no default added.
            migrationBuilder.AlterColumn<string>(
                name: "ScopeName",
                table: "UserScopes",
                type: "nvarchar(20)",
                maxLength: 20,
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(20)",
                oldMaxLength: 20);

            // UserTypeId keeps its int type but turns nullable, so reads of this column must now
            // be ready for null instead of a number.
            migrationBuilder.AlterColumn<int>(
                name: "UserTypeId",
                table: "Users",
                type: "int",
                nullable: true,
                oldClrType: typeof(int),
                oldType: "int");

            // Users rows can now be stored without a LoginId; the 20-character limit still applies
            // to any value that is given.
            migrationBuilder.AlterColumn<string>(
                name: "LoginId",
                table: "Users",
                type: "nvarchar(20)",
                maxLength: 20,
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(20)",
                oldMaxLength: 20);

            // ClusterId is relaxed here on Users and, further down, on Roles, Properties and
            // Interfaces as well.
            migrationBuilder.AlterColumn<int>(
                name: "ClusterId",
                table: "Users",
                type: "int",
                nullable: true,
                oldClrType: typeof(int),
                oldType: "int");

            // StartDate is the only date-typed column in the list; on the way back, Down pairs NOT
            // NULL with a 0001-01-01 default.
            migrationBuilder.AlterColumn<DateTime>(
                name: "StartDate",
                table: "UserRoles",
                type: "date",
                nullable: true,
                oldClrType: typeof(DateTime),
                oldType: "date");

            // The culture code still holds two characters at most, as before; a row may now leave
            // it null instead.
            migrationBuilder.AlterColumn<string>(
                name: "UICultureCode",
                table: "SystemLanguages",
                type: "nvarchar(2)",
                maxLength: 2,
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(2)",
                oldMaxLength: 2);

            // Both altered SystemLanguages columns become nullable, so a language row may now hold
            // neither a culture code nor a name.
            migrationBuilder.AlterColumn<string>(
                name: "LanguageName",
                table: "SystemLanguages",
                type: "nvarchar(30)",
                maxLength: 30,
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(30)",
                oldMaxLength: 30);

            // SyncStates keeps its 20-character name column but no longer rejects null.
            migrationBuilder.AlterColumn<string>(
                name: "SyncStateName",
                table: "SyncStates",
                type: "nvarchar(20)",
                maxLength: 20,
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(20)",
                oldMaxLength: 20);

            // RoleName keeps its 100-character limit; a role row may now be saved without a name.
            migrationBuilder.AlterColumn<string>(
                name: "RoleName",
                table: "Roles",
                type: "nvarchar(100)",
                maxLength: 100,
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(100)",
                oldMaxLength: 100);

            // This is the second of the four ClusterId columns relaxed here; a role row may now
            // carry no cluster id.
            migrationBuilder.AlterColumn<int>(
                name: "ClusterId",
                table: "Roles",
                type: "int",
                nullable: true,
                oldClrType: typeof(int),
                oldType: "int");

            // nvarchar(20) is unchanged, because the old* arguments restate the current
            // definition, so only the null flag differs.
            migrationBuilder.AlterColumn<string>(
                name: "RatingScaleTypeName",
                table: "RatingScaleTypes",
                type: "nvarchar(20)",
                maxLength: 20,
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(20)",
                oldMaxLength: 20);

            // Score rows may now lack a description; RatingScalePKSpecificationWithScores puts no
            // filter on the scores, so such rows still come with their scale.
            migrationBuilder.AlterColumn<string>(
                name: "Description",
                table: "RatingScaleScores",
                type: "nvarchar(50)",
                maxLength: 50,
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(50)",
                oldMaxLength: 50);

            // A rating scale row may now carry no type id, and readers get null rather than an
            // int.
            migrationBuilder.AlterColumn<int>(
                name: "RatingScaleTypeId",
                table: "RatingScales",
                type: "int",
                nullable: true,
                oldClrType: typeof(int),
                oldType: "int");

            // Both altered RatingScales columns, the type id above and this 30-character name,
            // become optional at once.
            migrationBuilder.AlterColumn<string>(
                name: "RatingScaleName",
                table: "RatingScales",
                type: "nvarchar(30)",
                maxLength: 30,
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(30)",
                oldMaxLength: 30);

            // Question text keeps its 150-character limit, second only to IndicatorName's 250 in
            // this list.
            migrationBuilder.AlterColumn<string>(
                name: "QuestionText",
                table: "Questions",
                type: "nvarchar(150)",
                maxLength: 150,
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(150)",
                oldMaxLength: 150);

            // AppraisalMethodId turns nullable here on Questions, and later on FormSections and
            // AppraisalSections too.
            migrationBuilder.AlterColumn<int>(
                name: "AppraisalMethodId",
                table: "Questions",
                type: "int",
                nullable: true,
                oldClrType: typeof(int),
                oldType: "int");

            // defaultValue and oldDefaultValue are both 1, so the default stays. An insert that
            // leaves this column out still stores 1, and null appears only when written
            // explicitly.
            migrationBuilder.AlterColumn<int>(
                name: "WeighingMethodId",
                table: "PropertyPreferences",
                type: "int",
                nullable: true,
                defaultValue: 1,
                oldClrType: typeof(int),
                oldType: "int",
                oldDefaultValue: 1);

            // This is the same as WeighingMethodId above: the default of 1 is kept while null
            // becomes allowed.
            migrationBuilder.AlterColumn<int>(
                name: "OverallRatingModeId",
                table: "PropertyPreferences",
                type: "int",
                nullable: true,
                defaultValue: 1,
                oldClrType: typeof(int),
                oldType: "int",
                oldDefaultValue: 1);

            // Properties has four columns relaxed here, and this 5-character symbol is the first
            // of them.
            migrationBuilder.AlterColumn<string>(
                name: "PropertySymbol",
                table: "Properties",
                type: "nvarchar(5)",
                maxLength: 5,
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(5)",
                oldMaxLength: 5);

            // PropertyName keeps its 80-character limit; a property row may now be stored without
            // a name.
            migrationBuilder.AlterColumn<string>(
                name: "PropertyName",
                table: "Properties",
                type: "nvarchar(80)",
                maxLength: 80,
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(80)",
                oldMaxLength: 80);

            // A code still fits in 3 characters; the only difference is that null is now accepted.
            migrationBuilder.AlterColumn<string>(
                name: "PropertyCode",
                table: "Properties",
                type: "nvarchar(3)",
                maxLength: 3,
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(3)",
                oldMaxLength: 3);

            // This is the third ClusterId column relaxed, after Users and Roles; a property row
            // may now hold null there.
            migrationBuilder.AlterColumn<int>(
                name: "ClusterId",
                table: "Properties",
                type: "int",
                nullable: true,
                oldClrType: typeof(int),
                oldType: "int");

            // Two ProficiencyLevels columns change: this 20-character name and the 7-character
            // Color below.
            migrationBuilder.AlterColumn<string>(
                name: "LevelName",
                table: "ProficiencyLevels",
                type: "nvarchar(20)",
                maxLength: 20,
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(20)",
                oldMaxLength: 20);

            // Color stays at 7 characters and may now be null; OverallRatings.Color gets the same
            // change further down.
            migrationBuilder.AlterColumn<string>(
                name: "Color",
                table: "ProficiencyLevels",
                type: "nvarchar(7)",
                maxLength: 7,
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(7)",
                oldMaxLength: 7);

            // The 20-character state name may now be null, and no default is given, so values left
            // out of an insert stay null.
            migrationBuilder.AlterColumn<string>(
                name: "PositionStateName",
                table: "PositionStates",
                type: "nvarchar(20)",
                maxLength: 20,
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(20)",
                oldMaxLength: 20);

            // Positions rows may now omit the 50-character name; PositionPKSpecification and the
            // other position filters match on ids, not names, so they still find such rows.
            migrationBuilder.AlterColumn<string>(
                name: "PositionName",
                table: "Positions",
                type: "nvarchar(50)",
                maxLength: 50,
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(50)",
                oldMaxLength: 50);

            // CollectionName, at 50 characters, is relaxed on PositionCollections here and on
            // GradeCollections and EmployeeCollections further down.
            migrationBuilder.AlterColumn<string>(
                name: "CollectionName",
                table: "PositionCollections",
                type: "nvarchar(50)",
                maxLength: 50,
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(50)",
                oldMaxLength: 50);

            // OverallRatings has two altered columns: this 20-character name and the Color below.
            migrationBuilder.AlterColumn<string>(
                name: "OverallRatingName",
                table: "OverallRatings",
                type: "nvarchar(20)",
                maxLength: 20,
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(20)",
                oldMaxLength: 20);

            // This is the same 7-character Color column as on ProficiencyLevels, made nullable the
            // same way.
            migrationBuilder.AlterColumn<string>(
                name: "Color",
                table: "OverallRatings",
                type: "nvarchar(7)",
                maxLength: 7,
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(7)",
                oldMaxLength: 7);

            // Mode names stay at 20 characters but may now be null.
            migrationBuilder.AlterColumn<string>(
                name: "OverallRatingModeName",
                table: "OverallRatingModes",
                type: "nvarchar(20)",
                maxLength: 20,
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(20)",
                oldMaxLength: 20);

            // The 20-character type name may be null from here on;
            // ActiveInterfaceByTypeWithPropertiesSpecification filters on the type's ID, not its
            // name, so it is not affected.
            migrationBuilder.AlterColumn<string>(
                name: "InterfaceTypeName",
                table: "InterfaceTypes",
                type: "nvarchar(20)",
                maxLength: 20,
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(20)",
                oldMaxLength: 20);

            // When the specification runs as a database filter, a row with null InterfaceTypeId
            // matches no non-null type ID, so such an interface is never returned by type.
            migrationBuilder.AlterColumn<int>(
                name: "InterfaceTypeId",
                table: "Interfaces",
                type: "int",
                nullable: true,
                oldClrType: typeof(int),
                oldType: "int");

            // Interface names keep the 50-character cap but may now be null.
            migrationBuilder.AlterColumn<string>(
                name: "InterfaceName",
                table: "Interfaces",
                type: "nvarchar(50)",
                maxLength: 50,
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(50)",
                oldMaxLength: 50);

            // This is the last of the four ClusterId columns; after this, Users, Roles, Properties
            // and Interfaces all accept null there.
            migrationBuilder.AlterColumn<int>(
                name: "ClusterId",
                table: "Interfaces",
                type: "int",
                nullable: true,
                oldClrType: typeof(int),
                oldType: "int");

            // MappingCode is relaxed on all four mapping tables; the position, employee type and
            // admin unit codes keep 80 characters, and the grade code keeps 50.
            migrationBuilder.AlterColumn<string>(
                name: "MappingCode",
                table: "InterfacePositionMappings",
                type: "nvarchar(80)",
                maxLength: 80,
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(80)",
                oldMaxLength: 80);

            // The grade mapping code is the one MappingCode at 50 rather than 80 characters, and
            // its length is kept as is.
            migrationBuilder.AlterColumn<string>(
                name: "MappingCode",
                table: "InterfaceGradeMappings",
                type: "nvarchar(50)",
                maxLength: 50,
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(50)",
                oldMaxLength: 50);

            // The code keeps its 80 characters, and a mapping row may now hold a null code.
            migrationBuilder.AlterColumn<string>(
                name: "MappingCode",
                table: "InterfaceEmployeeTypeMappings",
                type: "nvarchar(80)",
                maxLength: 80,
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(80)",
                oldMaxLength: 80);

            // This is the fourth MappingCode column, with the same 80-character limit and the same
            // change to nullability.
            migrationBuilder.AlterColumn<string>(
                name: "MappingCode",
                table: "InterfaceAdminUnitMappings",
                type: "nvarchar(80)",
                maxLength: 80,
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(80)",
                oldMaxLength: 80);

            // Grade rows may now lack a name; GradePKSpecification selects by PropertyId and
            // GradeId only, so such rows are still found.
            migrationBuilder.AlterColumn<string>(
                name: "GradeName",
                table: "Grades",
                type: "nvarchar(50)",
                maxLength: 50,
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(50)",
                oldMaxLength: 50);

            // This is the second CollectionName column, again nvarchar(50), matching
            // PositionCollections above.
            migrationBuilder.AlterColumn<string>(
                name: "CollectionName",
                table: "GradeCollections",
                type: "nvarchar(50)",
                maxLength: 50,
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(50)",
                oldMaxLength: 50);

            // GenderName is a 15-character column, as is EmployeeStateName further down; only the
            // null rule changes.
            migrationBuilder.AlterColumn<string>(
                name: "GenderName",
                table: "Genders",
                type: "nvarchar(15)",
                maxLength: 15,
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(15)",
                oldMaxLength: 15);

            // SectionTitle is relaxed on FormSections here and on AppraisalSections later, both at
            // 50 characters.
            migrationBuilder.AlterColumn<string>(
                name: "SectionTitle",
                table: "FormSections",
                type: "nvarchar(50)",
                maxLength: 50,
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(50)",
                oldMaxLength: 50);

            // This is the second AppraisalMethodId column, after Questions; a form section may now
            // carry null there.
            migrationBuilder.AlterColumn<int>(
                name: "AppraisalMethodId",
                table: "FormSections",
                type: "int",
                nullable: true,
                oldClrType: typeof(int),
                oldType: "int");

            // Form names keep 50 characters; FormPKSpecification matches on ids, so forms whose
            // name is null are still found.
            migrationBuilder.AlterColumn<string>(
                name: "FormName",
                table: "Forms",
                type: "nvarchar(50)",
                maxLength: 50,
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(50)",
                oldMaxLength: 50);

            // A form row may now store no appraisal type id, and readers see null instead of an
            // int.
            migrationBuilder.AlterColumn<int>(
                name: "AppraisalTypeId",
                table: "Forms",
                type: "int",
                nullable: true,
                oldClrType: typeof(int),
                oldType: "int");

            // The 20-character type name becomes optional; EmployeeTypesPKSpecification filters
            // only on PropertyId and EmployeeTypeId, so it is not affected.
            migrationBuilder.AlterColumn<string>(
                name: "EmployeeTypeName",
                table: "EmployeeTypes",
                type: "nvarchar(20)",
                maxLength: 20,
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(20)",
                oldMaxLength: 20);

            // This column holds 15 characters, like GenderName, and null is now allowed.
            migrationBuilder.AlterColumn<string>(
                name: "EmployeeStateName",
                table: "EmployeeStates",
                type: "nvarchar(15)",
                maxLength: 15,
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(15)",
                oldMaxLength: 15);

            // Employees has ten columns relaxed here, starting with UserId; an employee row may
            // now hold no user id.
            migrationBuilder.AlterColumn<int>(
                name: "UserId",
                table: "Employees",
                type: "int",
                nullable: true,
                oldClrType: typeof(int),
                oldType: "int");

            // PositionStateId may now be null; the int columns of Employees all change in this
            // same way.
            migrationBuilder.AlterColumn<int>(
                name: "PositionStateId",
                table: "Employees",
                type: "int",
                nullable: true,
                oldClrType: typeof(int),
                oldType: "int");

            // With PositionId null, an employee row holds no position id at all.
            migrationBuilder.AlterColumn<int>(
                name: "PositionId",
                table: "Employees",
                type: "int",
                nullable: true,
                oldClrType: typeof(int),
                oldType: "int");

            // GradeId may likewise be null after Up; Down gives it 0 as its default.
            migrationBuilder.AlterColumn<int>(
                name: "GradeId",
                table: "Employees",
                type: "int",
                nullable: true,
                oldClrType: typeof(int),
                oldType: "int");

            // GenderId becomes optional; the name column of Genders was relaxed separately above.
            migrationBuilder.AlterColumn<int>(
                name: "GenderId",
                table: "Employees",
                type: "int",
                nullable: true,
                oldClrType: typeof(int),
                oldType: "int");

            // EmployeeTypeId may now be null, so an employee row can carry no type id.
            migrationBuilder.AlterColumn<int>(
                name: "EmployeeTypeId",
                table: "Employees",
                type: "int",
                nullable: true,
                oldClrType: typeof(int),
                oldType: "int");

            // EmployeeStateId follows the other Employees ints: the int type is kept and NOT NULL
            // is dropped.
            migrationBuilder.AlterColumn<int>(
                name: "EmployeeStateId",
                table: "Employees",
                type: "int",
                nullable: true,
                oldClrType: typeof(int),
                oldType: "int");

            // Of the numbered employee name columns, only EmployeeName4 and EmployeeName1 are
            // altered, and both keep 20 characters.
            migrationBuilder.AlterColumn<string>(
                name: "EmployeeName4",
                table: "Employees",
                type: "nvarchar(20)",
                maxLength: 20,
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(20)",
                oldMaxLength: 20);

            // EmployeeName1 gets the same change as EmployeeName4 just above.
            migrationBuilder.AlterColumn<string>(
                name: "EmployeeName1",
                table: "Employees",
                type: "nvarchar(20)",
                maxLength: 20,
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(20)",
                oldMaxLength: 20);

            // AdminUnitId is the last Employees column in Up; an employee row may now hold a null
            // admin unit id.
            migrationBuilder.AlterColumn<int>(
                name: "AdminUnitId",
                table: "Employees",
                type: "int",
                nullable: true,
                oldClrType: typeof(int),
                oldType: "int");

            // This is the third and last CollectionName column, after PositionCollections and
            // GradeCollections, all at 50 characters.
            migrationBuilder.AlterColumn<string>(
                name: "CollectionName",
                table: "EmployeeCollections",
                type: "nvarchar(50)",
                maxLength: 50,
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(50)",
                oldMaxLength: 50);

            // The 20-character set name may now be null, and no default is added.
            migrationBuilder.AlterColumn<string>(
                name: "EmojiSetName",
                table: "EmojiSets",
                type: "nvarchar(20)",
                maxLength: 20,
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(20)",
                oldMaxLength: 20);

            // DesignationPKSpecification matches on ID alone, so designations with a null name are
            // still found by it.
            migrationBuilder.AlterColumn<string>(
                name: "DesignationName",
                table: "Designations",
                type: "nvarchar(50)",
                maxLength: 50,
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(50)",
                oldMaxLength: 50);

            // Countries has three columns relaxed: this 80-character name, CountryName and
            // Alpha2Code.
            migrationBuilder.AlterColumn<string>(
                name: "NationalityName",
                table: "Countries",
                type: "nvarchar(80)",
                maxLength: 80,
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(80)",
                oldMaxLength: 80);

            // CountryName keeps its 100-character limit, the same size as RoleName.
            migrationBuilder.AlterColumn<string>(
                name: "CountryName",
                table: "Countries",
                type: "nvarchar(100)",
                maxLength: 100,
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(100)",
                oldMaxLength: 100);

            // Alpha2Code holds two characters at most, like UICultureCode; a country row may now
            // store null instead.
            migrationBuilder.AlterColumn<string>(
                name: "Alpha2Code",
                table: "Countries",
                type: "nvarchar(2)",
                maxLength: 2,
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(2)",
                oldMaxLength: 2);

            // Both ids on CompetencyRuleOutcomes become nullable, so an outcome row may carry
            // neither a level id nor a competency id.
            migrationBuilder.AlterColumn<int>(
                name: "ProficiencyLevelId",
                table: "CompetencyRuleOutcomes",
                type: "int",
                nullable: true,
                oldClrType: typeof(int),
                oldType: "int");

            // This second CompetencyRuleOutcomes column is relaxed the same way as
            // ProficiencyLevelId above.
            migrationBuilder.AlterColumn<int>(
                name: "CompetencyId",
                table: "CompetencyRuleOutcomes",
                type: "int",
                nullable: true,
                oldClrType: typeof(int),
                oldType: "int");

            // IndicatorName is the longest column in the list at 250 characters; its length is
            // kept as is while null becomes allowed.
            migrationBuilder.AlterColumn<string>(
                name: "IndicatorName",
                table: "CompetencyIndicators",
                type: "nvarchar(250)",
                maxLength: 250,
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(250)",
                oldMaxLength: 250);

            // CompetencyCategoryPKSpecification matches PropertyId and CategoryId, so a category
            // whose name is null still matches.
            migrationBuilder.AlterColumn<string>(
                name: "CategoryName",
                table: "CompetencyCategories",
                type: "nvarchar(50)",
                maxLength: 50,
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(50)",
                oldMaxLength: 50);

            // Competency names keep 80 characters; a competency row may now be stored with a null
            // name.
            migrationBuilder.AlterColumn<string>(
                name: "CompetencyName",
                table: "Competencies",
                type: "nvarchar(80)",
                maxLength: 80,
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(80)",
                oldMaxLength: 80);

            // Companies has two columns relaxed: this 80-character name and the 3-character code
            // below.
            migrationBuilder.AlterColumn<string>(
                name: "CompanyName",
                table: "Companies",
                type: "nvarchar(80)",
                maxLength: 80,
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(80)",
                oldMaxLength: 80);

            // CompanyCode is the same 3-character size as PropertyCode; only the null rule
            // changes.
            migrationBuilder.AlterColumn<string>(
                name: "CompanyCode",
                table: "Companies",
                type: "nvarchar(3)",
                maxLength: 3,
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(3)",
                oldMaxLength: 3);

            // A cluster row may now hold no company id; Clusters gets three changes in all.
            migrationBuilder.AlterColumn<int>(
                name: "CompanyId",
                table: "Clusters",
                type: "int",
                nullable: true,
                oldClrType: typeof(int),
                oldType: "int");

            // ClusterName keeps 80 characters, like CompanyName and PropertyName.
            migrationBuilder.AlterColumn<string>(
                name: "ClusterName",
                table: "Clusters",
                type: "nvarchar(80)",
                maxLength: 80,
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(80)",
                oldMaxLength: 80);

            // ClusterCode holds five characters at most, the same size as PropertySymbol.
            migrationBuilder.AlterColumn<string>(
                name: "ClusterCode",
                table: "Clusters",
                type: "nvarchar(5)",
                maxLength: 5,
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(5)",
                oldMaxLength: 5);

            // The default "ENG" is kept on both sides, so inserts that leave the code out still
            // get those 3 characters, which fit nvarchar(3); only an explicit null is new.
            migrationBuilder.AlterColumn<string>(
                name: "DefaultLanguageCode",
                table: "ClusterPreferences",
                type: "nvarchar(3)",
                maxLength: 3,
                nullable: true,
                defaultValue: "ENG",
                oldClrType: typeof(string),
                oldType: "nvarchar(3)",
                oldMaxLength: 3,
                oldDefaultValue: "ENG");

            // Appraisal type names keep 30 characters, the size that RatingScaleName and
            // LanguageName also use.
            migrationBuilder.AlterColumn<string>(
                name: "TypeName",
                table: "AppraisalTypes",
                type: "nvarchar(30)",
                maxLength: 30,
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(30)",
                oldMaxLength: 30);

            // The 30-character state name may now be null; Appraisals.StateId is relaxed further
            // down too.
            migrationBuilder.AlterColumn<string>(
                name: "StateName",
                table: "AppraisalStates",
                type: "nvarchar(30)",
                maxLength: 30,
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(30)",
                oldMaxLength: 30);

            // This is the second SectionTitle column, matching FormSections.SectionTitle at 50
            // characters.
            migrationBuilder.AlterColumn<string>(
                name: "SectionTitle",
                table: "AppraisalSections",
                type: "nvarchar(50)",
                maxLength: 50,
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(50)",
                oldMaxLength: 50);

            // This is the third and last AppraisalMethodId column; Questions, FormSections and
            // AppraisalSections now all accept null there.
            migrationBuilder.AlterColumn<int>(
                name: "AppraisalMethodId",
                table: "AppraisalSections",
                type: "int",
                nullable: true,
                oldClrType: typeof(int),
                oldType: "int");

            // Appraisals has five columns relaxed, starting with StateId; an appraisal row may now
            // hold no state id.
            migrationBuilder.AlterColumn<int>(
                name: "StateId",
                table: "Appraisals",
                type: "int",
                nullable: true,
                oldClrType: typeof(int),
                oldType: "int");

            // An appraisal row may now have no request id at all.
            migrationBuilder.AlterColumn<int>(
                name: "RequestId",
                table: "Appraisals",
                type: "int",
                nullable: true,
                oldClrType: typeof(int),
                oldType: "int");

            // FormId becomes optional in the same way, with its int type unchanged.
            migrationBuilder.AlterColumn<int>(
                name: "FormId",
                table: "Appraisals",
                type: "int",
                nullable: true,
                oldClrType: typeof(int),
                oldType: "int");

            // EmployeeNumber still holds six characters at most. In SQL, a null value equals no
            // non-null number, so AppraisalByEmployeeSpecification skips such rows when given a
            // number.
            migrationBuilder.AlterColumn<string>(
                name: "EmployeeNumber",
                table: "Appraisals",
                type: "nvarchar(6)",
                maxLength: 6,
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(6)",
                oldMaxLength: 6);

            // AppraiserUserId is the last of the five Appraisals columns; an appraisal may now
            // store no appraiser user id.
            migrationBuilder.AlterColumn<int>(
                name: "AppraiserUserId",
                table: "Appraisals",
                type: "int",
                nullable: true,
                oldClrType: typeof(int),
                oldType: "int");

            // AppraisalRequests has two columns relaxed: this user id and the 50-character reason
            // below.
            migrationBuilder.AlterColumn<int>(
                name: "RequestedByUserId",
                table: "AppraisalRequests",
                type: "int",
                nullable: true,
                oldClrType: typeof(int),
                oldType: "int");

            // RequestReason keeps 50 characters but may now be null.
            migrationBuilder.AlterColumn<string>(
                name: "RequestReason",
                table: "AppraisalRequests",
                type: "nvarchar(50)",
                maxLength: 50,
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(50)",
                oldMaxLength: 50);

            // Method names keep 50 characters; the three AppraisalMethodId columns above were
            // relaxed separately.
            migrationBuilder.AlterColumn<string>(
                name: "MethodName",
                table: "AppraisalMethods",
                type: "nvarchar(50)",
                maxLength: 50,
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(50)",
                oldMaxLength: 50);

            // AdminUnits has four columns relaxed. RightExtent, NodeLevel and LeftExtent are ints
            // that change independently, so any mix of them may be null in a row.
            migrationBuilder.AlterColumn<int>(
                name: "RightExtent",
                table: "AdminUnits",
                type: "int",
                nullable: true,
                oldClrType: typeof(int),
                oldType: "int");

            // NodeLevel keeps its int type; only NOT NULL is dropped.
            migrationBuilder.AlterColumn<int>(
                name: "NodeLevel",
                table: "AdminUnits",
                type: "int",
                nullable: true,
                oldClrType: typeof(int),
                oldType: "int");

            // LeftExtent gets the same change as RightExtent above.
            migrationBuilder.AlterColumn<int>(
                name: "LeftExtent",
                table: "AdminUnits",
                type: "int",
                nullable: true,
                oldClrType: typeof(int),
                oldType: "int");

            // Unit names keep 50 characters; AdminUnitByPropertyAdminUnitIdSpecification matches
            // on ids only, so units whose name is null are still found.
            migrationBuilder.AlterColumn<string>(
                name: "AdminUnitName",
                table: "AdminUnits",
                type: "nvarchar(50)",
                maxLength: 50,
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(50)",
                oldMaxLength: 50);

            // This is the last column of Up: level names stay at 25 characters, the only
            // nvarchar(25) in the list.
            migrationBuilder.AlterColumn<string>(
                name: "LevelName",
                table: "AdminUnitLevels",
                type: "nvarchar(25)",
                maxLength: 25,
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(25)",
                oldMaxLength: 25);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Down walks the same columns in the same order as Up. Each string column goes back to
            // NOT NULL with an empty-text default, which at length 0 fits any maxLength.
            migrationBuilder.AlterColumn<string>(
                name: "WeighingMethodName",
                table: "WeighingMethods",
                type: "nvarchar(20)",
                maxLength: 20,
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(20)",
                oldMaxLength: 20,
                oldNullable: true);

            // oldNullable: true tells the builder that the column currently allows null, the state
            // Up left it in.
            migrationBuilder.AlterColumn<string>(
                name: "UserTypeName",
                table: "UserTypes",
                type: "nvarchar(20)",
                maxLength: 20,
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(20)",
                oldMaxLength: 20,
                oldNullable: true);

            // ScopeName goes back to required, and the default it gets is empty text, of length 0.
            migrationBuilder.AlterColumn<string>(
                name: "ScopeName",
                table: "UserScopes",
                type: "nvarchar(20)",
                maxLength: 20,
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(20)",
                oldMaxLength: 20,
                oldNullable: true);

            // Int columns return to NOT NULL with default 0, the CLR default for int.
            migrationBuilder.AlterColumn<int>(
                name: "UserTypeId",
                table: "Users",
                type: "int",
                nullable: false,
                defaultValue: 0,
                oldClrType: typeof(int),
                oldType: "int",
                oldNullable: true);

            // LoginId becomes required again; a row inserted without it gets empty text from the
            // default.
            migrationBuilder.AlterColumn<string>(
                name: "LoginId",
                table: "Users",
                type: "nvarchar(20)",
                maxLength: 20,
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(20)",
                oldMaxLength: 20,
                oldNullable: true);

            // This is the first of the four ClusterId columns made required again, each with
            // default 0.
            migrationBuilder.AlterColumn<int>(
                name: "ClusterId",
                table: "Users",
                type: "int",
                nullable: false,
                defaultValue: 0,
                oldClrType: typeof(int),
                oldType: "int",
                oldNullable: true);

            // The default new DateTime(1, 1, 1) is 0001-01-01, the lowest value the SQL Server
            // date type holds.
            migrationBuilder.AlterColumn<DateTime>(
                name: "StartDate",
                table: "UserRoles",
                type: "date",
                nullable: false,
                defaultValue: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified),
                oldClrType: typeof(DateTime),
                oldType: "date",
                oldNullable: true);

            // Empty text fits the 2-character limit, so the default never breaks the length rule.
            migrationBuilder.AlterColumn<string>(
                name: "UICultureCode",
                table: "SystemLanguages",
                type: "nvarchar(2)",
                maxLength: 2,
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(2)",
                oldMaxLength: 2,
                oldNullable: true);

            // SystemLanguages gets both of its columns back to NOT NULL, each defaulting to empty
            // text.
            migrationBuilder.AlterColumn<string>(
                name: "LanguageName",
                table: "SystemLanguages",
                type: "nvarchar(30)",
                maxLength: 30,
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(30)",
                oldMaxLength: 30,
                oldNullable: true);

            // This follows the same string pattern: nvarchar(20) kept, null disallowed, empty-text
            // default.
            migrationBuilder.AlterColumn<string>(
                name: "SyncStateName",
                table: "SyncStates",
                type: "nvarchar(20)",
                maxLength: 20,
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(20)",
                oldMaxLength: 20,
                oldNullable: true);

            // RoleName becomes required again within its 100-character limit, defaulting to empty
            // text.
            migrationBuilder.AlterColumn<string>(
                name: "RoleName",
                table: "Roles",
                type: "nvarchar(100)",
                maxLength: 100,
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(100)",
                oldMaxLength: 100,
                oldNullable: true);

            // Roles.ClusterId goes back to required; rows saved without it take 0 from the
            // default.
            migrationBuilder.AlterColumn<int>(
                name: "ClusterId",
                table: "Roles",
                type: "int",
                nullable: false,
                defaultValue: 0,
                oldClrType: typeof(int),
                oldType: "int",
                oldNullable: true);

            // The type name becomes required with an empty-text default, and its length of 20
            // stays.
            migrationBuilder.AlterColumn<string>(
                name: "RatingScaleTypeName",
                table: "RatingScaleTypes",
                type: "nvarchar(20)",
                maxLength: 20,
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(20)",
                oldMaxLength: 20,
                oldNullable: true);

            // Score descriptions become required again, defaulting to empty text within 50
            // characters.
            migrationBuilder.AlterColumn<string>(
                name: "Description",
                table: "RatingScaleScores",
                type: "nvarchar(50)",
                maxLength: 50,
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(50)",
                oldMaxLength: 50,
                oldNullable: true);

            // The scale's type id returns to a required int with default 0.
            migrationBuilder.AlterColumn<int>(
                name: "RatingScaleTypeId",
                table: "RatingScales",
                type: "int",
                nullable: false,
                defaultValue: 0,
                oldClrType: typeof(int),
                oldType: "int",
                oldNullable: true);

            // RatingScaleName is required again, with empty text as its default.
            migrationBuilder.AlterColumn<string>(
                name: "RatingScaleName",
                table: "RatingScales",
                type: "nvarchar(30)",
                maxLength: 30,
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(30)",
                oldMaxLength: 30,
                oldNullable: true);

            // Question text becomes required again; its default, empty text, uses 0 of the 150
            // allowed characters.
            migrationBuilder.AlterColumn<string>(
                name: "QuestionText",
                table: "Questions",
                type: "nvarchar(150)",
                maxLength: 150,
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(150)",
                oldMaxLength: 150,
                oldNullable: true);

            // AppraisalMethodId returns to NOT NULL here first, then on FormSections and
            // AppraisalSections, each with default 0.
            migrationBuilder.AlterColumn<int>(
                name: "AppraisalMethodId",
                table: "Questions",
                type: "int",
                nullable: false,
                defaultValue: 0,
                oldClrType: typeof(int),
                oldType: "int",
                oldNullable: true);

            // Unlike the other int columns, which get 0, this one keeps its default of 1, so
            // oldDefaultValue and defaultValue agree.
            migrationBuilder.AlterColumn<int>(
                name: "WeighingMethodId",
                table: "PropertyPreferences",
                type: "int",
                nullable: false,
                defaultValue: 1,
                oldClrType: typeof(int),
                oldType: "int",
                oldNullable: true,
                oldDefaultValue: 1);

            // OverallRatingModeId also keeps default 1 while becoming required, the same as
            // WeighingMethodId above.
            migrationBuilder.AlterColumn<int>(
                name: "OverallRatingModeId",
                table: "PropertyPreferences",
                type: "int",
                nullable: false,
                defaultValue: 1,
                oldClrType: typeof(int),
                oldType: "int",
                oldNullable: true,
                oldDefaultValue: 1);

            // PropertySymbol is required again, and the empty-text default fits within 5
            // characters.
            migrationBuilder.AlterColumn<string>(
                name: "PropertySymbol",
                table: "Properties",
                type: "nvarchar(5)",
                maxLength: 5,
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(5)",
                oldMaxLength: 5,
                oldNullable: true);

            // PropertyName returns to NOT NULL with empty text as its default.
            migrationBuilder.AlterColumn<string>(
                name: "PropertyName",
                table: "Properties",
                type: "nvarchar(80)",
                maxLength: 80,
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(80)",
                oldMaxLength: 80,
                oldNullable: true);

            // PropertyCode is required again, defaulting to empty text within 3 characters.
            migrationBuilder.AlterColumn<string>(
                name: "PropertyCode",
                table: "Properties",
                type: "nvarchar(3)",
                maxLength: 3,
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(3)",
                oldMaxLength: 3,
                oldNullable: true);

            // This is the third ClusterId column made required, with default 0 like the others.
            migrationBuilder.AlterColumn<int>(
                name: "ClusterId",
                table: "Properties",
                type: "int",
                nullable: false,
                defaultValue: 0,
                oldClrType: typeof(int),
                oldType: "int",
                oldNullable: true);

            // Level names become required again with an empty-text default.
            migrationBuilder.AlterColumn<string>(
                name: "LevelName",
                table: "ProficiencyLevels",
                type: "nvarchar(20)",
                maxLength: 20,
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(20)",
                oldMaxLength: 20,
                oldNullable: true);

            // Color is required again, and its default of empty text uses none of the 7
            // characters.
            migrationBuilder.AlterColumn<string>(
                name: "Color",
                table: "ProficiencyLevels",
                type: "nvarchar(7)",
                maxLength: 7,
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(7)",
                oldMaxLength: 7,
                oldNullable: true);

            // The state name returns to NOT NULL, defaulting to empty text.
            migrationBuilder.AlterColumn<string>(
                name: "PositionStateName",
                table: "PositionStates",
                type: "nvarchar(20)",
                maxLength: 20,
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(20)",
                oldMaxLength: 20,
                oldNullable: true);

            // Position names become required again; values left out of an insert take empty text
            // from the default.
            migrationBuilder.AlterColumn<string>(
                name: "PositionName",
                table: "Positions",
                type: "nvarchar(50)",
                maxLength: 50,
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(50)",
                oldMaxLength: 50,
                oldNullable: true);

            // This is the first of the three CollectionName columns restored to NOT NULL with an
            // empty-text default.
            migrationBuilder.AlterColumn<string>(
                name: "CollectionName",
                table: "PositionCollections",
                type: "nvarchar(50)",
                maxLength: 50,
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(50)",
                oldMaxLength: 50,
                oldNullable: true);

            // OverallRatingName is required again, defaulting to empty text.
            migrationBuilder.AlterColumn<string>(
                name: "OverallRatingName",
                table: "OverallRatings",
                type: "nvarchar(20)",
                maxLength: 20,
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(20)",
                oldMaxLength: 20,
                oldNullable: true);

            // The second Color column follows ProficiencyLevels.Color: required, with an
            // empty-text default.
            migrationBuilder.AlterColumn<string>(
                name: "Color",
                table: "OverallRatings",
                type: "nvarchar(7)",
                maxLength: 7,
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(7)",
                oldMaxLength: 7,
                oldNullable: true);

            // Mode names become required again within 20 characters.
            migrationBuilder.AlterColumn<string>(
                name: "OverallRatingModeName",
                table: "OverallRatingModes",
                type: "nvarchar(20)",
                maxLength: 20,
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(20)",
                oldMaxLength: 20,
                oldNullable: true);

            // Interface type names return to NOT NULL with empty text as their default.
            migrationBuilder.AlterColumn<string>(
                name: "InterfaceTypeName",
                table: "InterfaceTypes",
                type: "nvarchar(20)",
                maxLength: 20,
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(20)",
                oldMaxLength: 20,
                oldNullable: true);

            // InterfaceTypeId becomes required; rows inserted without it take 0 from the default.
            migrationBuilder.AlterColumn<int>(
                name: "InterfaceTypeId",
                table: "Interfaces",
                type: "int",
                nullable: false,
                defaultValue: 0,
                oldClrType: typeof(int),
                oldType: "int",
                oldNullable: true);

            // InterfaceName is required again, defaulting to empty text.
            migrationBuilder.AlterColumn<string>(
                name: "InterfaceName",
                table: "Interfaces",
                type: "nvarchar(50)",
                maxLength: 50,
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(50)",
                oldMaxLength: 50,
                oldNullable: true);

            // This is the last of the four ClusterId columns made required, each with default 0.
            migrationBuilder.AlterColumn<int>(
                name: "ClusterId",
                table: "Interfaces",
                type: "int",
                nullable: false,
                defaultValue: 0,
                oldClrType: typeof(int),
                oldType: "int",
                oldNullable: true);

            // All four MappingCode columns go back to NOT NULL with empty-text defaults, each
            // keeping its own length.
            migrationBuilder.AlterColumn<string>(
                name: "MappingCode",
                table: "InterfacePositionMappings",
                type: "nvarchar(80)",
                maxLength: 80,
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(80)",
                oldMaxLength: 80,
                oldNullable: true);

            // The grade mapping code keeps its 50-character size, while the other three keep 80.
            migrationBuilder.AlterColumn<string>(
                name: "MappingCode",
                table: "InterfaceGradeMappings",
                type: "nvarchar(50)",
                maxLength: 50,
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(50)",
                oldMaxLength: 50,
                oldNullable: true);

            // Employee type mapping codes are required again within 80 characters.
            migrationBuilder.AlterColumn<string>(
                name: "MappingCode",
                table: "InterfaceEmployeeTypeMappings",
                type: "nvarchar(80)",
                maxLength: 80,
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(80)",
                oldMaxLength: 80,
                oldNullable: true);

            // This is the fourth MappingCode column restored, the same as the position and
            // employee type ones.
            migrationBuilder.AlterColumn<string>(
                name: "MappingCode",
                table: "InterfaceAdminUnitMappings",
                type: "nvarchar(80)",
                maxLength: 80,
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(80)",
                oldMaxLength: 80,
                oldNullable: true);

            // Grade names become required again, defaulting to empty text.
            migrationBuilder.AlterColumn<string>(
                name: "GradeName",
                table: "Grades",
                type: "nvarchar(50)",
                maxLength: 50,
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(50)",
                oldMaxLength: 50,
                oldNullable: true);

            // This is the second CollectionName column, back to NOT NULL within 50 characters.
            migrationBuilder.AlterColumn<string>(
                name: "CollectionName",
                table: "GradeCollections",
                type: "nvarchar(50)",
                maxLength: 50,
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(50)",
                oldMaxLength: 50,
                oldNullable: true);

            // Gender names are required again, and empty text fits the 15-character limit.
            migrationBuilder.AlterColumn<string>(
                name: "GenderName",
                table: "Genders",
                type: "nvarchar(15)",
                maxLength: 15,
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(15)",
                oldMaxLength: 15,
                oldNullable: true);

            // Form section titles return to NOT NULL, defaulting to empty text.
            migrationBuilder.AlterColumn<string>(
                name: "SectionTitle",
                table: "FormSections",
                type: "nvarchar(50)",
                maxLength: 50,
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(50)",
                oldMaxLength: 50,
                oldNullable: true);

            // This is the second AppraisalMethodId column made required, with default 0.
            migrationBuilder.AlterColumn<int>(
                name: "AppraisalMethodId",
                table: "FormSections",
                type: "int",
                nullable: false,
                defaultValue: 0,
                oldClrType: typeof(int),
                oldType: "int",
                oldNullable: true);

            // Form names are required again, defaulting to empty text.
            migrationBuilder.AlterColumn<string>(
                name: "FormName",
                table: "Forms",
                type: "nvarchar(50)",
                maxLength: 50,
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(50)",
                oldMaxLength: 50,
                oldNullable: true);

            // A form's appraisal type id becomes required again, with default 0.
            migrationBuilder.AlterColumn<int>(
                name: "AppraisalTypeId",
                table: "Forms",
                type: "int",
                nullable: false,
                defaultValue: 0,
                oldClrType: typeof(int),
                oldType: "int",
                oldNullable: true);

            // Employee type names return to NOT NULL within 20 characters.
            migrationBuilder.AlterColumn<string>(
                name: "EmployeeTypeName",
                table: "EmployeeTypes",
                type: "nvarchar(20)",
                maxLength: 20,
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(20)",
                oldMaxLength: 20,
                oldNullable: true);

            // Employee state names are required again, and empty text fits in 15 characters.
            migrationBuilder.AlterColumn<string>(
                name: "EmployeeStateName",
                table: "EmployeeStates",
                type: "nvarchar(15)",
                maxLength: 15,
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(15)",
                oldMaxLength: 15,
                oldNullable: true);

            // The ten Employees columns that Up relaxed are restored here in the same order, the
            // ints with 0 and the names with empty text.
            migrationBuilder.AlterColumn<int>(
                name: "UserId",
                table: "Employees",
                type: "int",
                nullable: false,
                defaultValue: 0,
                oldClrType: typeof(int),
                oldType: "int",
                oldNullable: true);

            // PositionStateId becomes required again with default 0.
            migrationBuilder.AlterColumn<int>(
                name: "PositionStateId",
                table: "Employees",
                type: "int",
                nullable: false,
                defaultValue: 0,
                oldClrType: typeof(int),
                oldType: "int",
                oldNullable: true);

            // PositionId returns to NOT NULL, defaulting to 0.
            migrationBuilder.AlterColumn<int>(
                name: "PositionId",
                table: "Employees",
                type: "int",
                nullable: false,
                defaultValue: 0,
                oldClrType: typeof(int),
                oldType: "int",
                oldNullable: true);

            // GradeId is required again and gets 0 when an insert leaves it out.
            migrationBuilder.AlterColumn<int>(
                name: "GradeId",
                table: "Employees",
                type: "int",
                nullable: false,
                defaultValue: 0,
                oldClrType: typeof(int),
                oldType: "int",
                oldNullable: true);

            // GenderId returns to required with default 0.
            migrationBuilder.AlterColumn<int>(
                name: "GenderId",
                table: "Employees",
                type: "int",
                nullable: false,
                defaultValue: 0,
                oldClrType: typeof(int),
                oldType: "int",
                oldNullable: true);

            // EmployeeTypeId becomes required, with default 0.
            migrationBuilder.AlterColumn<int>(
                name: "EmployeeTypeId",
                table: "Employees",
                type: "int",
                nullable: false,
                defaultValue: 0,
                oldClrType: typeof(int),
                oldType: "int",
                oldNullable: true);

            // EmployeeStateId is required again with default 0, the last int of Employees before
            // the two names.
            migrationBuilder.AlterColumn<int>(
                name: "EmployeeStateId",
                table: "Employees",
                type: "int",
                nullable: false,
                defaultValue: 0,
                oldClrType: typeof(int),
                oldType: "int",
                oldNullable: true);

            // EmployeeName4 becomes required with empty text as its default.
            migrationBuilder.AlterColumn<string>(
                name: "EmployeeName4",
                table: "Employees",
                type: "nvarchar(20)",
                maxLength: 20,
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(20)",
                oldMaxLength: 20,
                oldNullable: true);

            // EmployeeName1 gets the same treatment as EmployeeName4 above.
            migrationBuilder.AlterColumn<string>(
                name: "EmployeeName1",
                table: "Employees",
                type: "nvarchar(20)",
                maxLength: 20,
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(20)",
                oldMaxLength: 20,
                oldNullable: true);

            // AdminUnitId closes the Employees group, required again with default 0.
            migrationBuilder.AlterColumn<int>(
                name: "AdminUnitId",
                table: "Employees",
                type: "int",
                nullable: false,
                defaultValue: 0,
                oldClrType: typeof(int),
                oldType: "int",
                oldNullable: true);

            // This is the last CollectionName column restored to NOT NULL with an empty-text
            // default.
            migrationBuilder.AlterColumn<string>(
                name: "CollectionName",
                table: "EmployeeCollections",
                type: "nvarchar(50)",
                maxLength: 50,
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(50)",
                oldMaxLength: 50,
                oldNullable: true);

            // Emoji set names are required again within 20 characters.
            migrationBuilder.AlterColumn<string>(
                name: "EmojiSetName",
                table: "EmojiSets",
                type: "nvarchar(20)",
                maxLength: 20,
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(20)",
                oldMaxLength: 20,
                oldNullable: true);

            // Designation names return to NOT NULL, defaulting to empty text.
            migrationBuilder.AlterColumn<string>(
                name: "DesignationName",
                table: "Designations",
                type: "nvarchar(50)",
                maxLength: 50,
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(50)",
                oldMaxLength: 50,
                oldNullable: true);

            // The three Countries columns become required again, each with an empty-text default.
            migrationBuilder.AlterColumn<string>(
                name: "NationalityName",
                table: "Countries",
                type: "nvarchar(80)",
                maxLength: 80,
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(80)",
                oldMaxLength: 80,
                oldNullable: true);

            // CountryName is required again within 100 characters.
            migrationBuilder.AlterColumn<string>(
                name: "CountryName",
                table: "Countries",
                type: "nvarchar(100)",
                maxLength: 100,
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(100)",
                oldMaxLength: 100,
                oldNullable: true);

            // Alpha2Code returns to NOT NULL, and empty text fits its 2-character size.
            migrationBuilder.AlterColumn<string>(
                name: "Alpha2Code",
                table: "Countries",
                type: "nvarchar(2)",
                maxLength: 2,
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(2)",
                oldMaxLength: 2,
                oldNullable: true);

            // Both outcome ids become required again with default 0.
            migrationBuilder.AlterColumn<int>(
                name: "ProficiencyLevelId",
                table: "CompetencyRuleOutcomes",
                type: "int",
                nullable: false,
                defaultValue: 0,
                oldClrType: typeof(int),
                oldType: "int",
                oldNullable: true);

            // CompetencyId on outcomes mirrors ProficiencyLevelId above.
            migrationBuilder.AlterColumn<int>(
                name: "CompetencyId",
                table: "CompetencyRuleOutcomes",
                type: "int",
                nullable: false,
                defaultValue: 0,
                oldClrType: typeof(int),
                oldType: "int",
                oldNullable: true);

            // Indicator names, the 250-character column, become required with an empty-text
            // default.
            migrationBuilder.AlterColumn<string>(
                name: "IndicatorName",
                table: "CompetencyIndicators",
                type: "nvarchar(250)",
                maxLength: 250,
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(250)",
                oldMaxLength: 250,
                oldNullable: true);

            // Category names return to NOT NULL, defaulting to empty text.
            migrationBuilder.AlterColumn<string>(
                name: "CategoryName",
                table: "CompetencyCategories",
                type: "nvarchar(50)",
                maxLength: 50,
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(50)",
                oldMaxLength: 50,
                oldNullable: true);

            // Competency names are required again within 80 characters.
            migrationBuilder.AlterColumn<string>(
                name: "CompetencyName",
                table: "Competencies",
                type: "nvarchar(80)",
                maxLength: 80,
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(80)",
                oldMaxLength: 80,
                oldNullable: true);

            // Company names become required again with empty text as their default.
            migrationBuilder.AlterColumn<string>(
                name: "CompanyName",
                table: "Companies",
                type: "nvarchar(80)",
                maxLength: 80,
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(80)",
                oldMaxLength: 80,
                oldNullable: true);

            // Company codes are required again, and empty text fits in 3 characters.
            migrationBuilder.AlterColumn<string>(
                name: "CompanyCode",
                table: "Companies",
                type: "nvarchar(3)",
                maxLength: 3,
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(3)",
                oldMaxLength: 3,
                oldNullable: true);

            // A cluster's company id becomes required again, with default 0.
            migrationBuilder.AlterColumn<int>(
                name: "CompanyId",
                table: "Clusters",
                type: "int",
                nullable: false,
                defaultValue: 0,
                oldClrType: typeof(int),
                oldType: "int",
                oldNullable: true);

            // Cluster names return to NOT NULL, defaulting to empty text.
            migrationBuilder.AlterColumn<string>(
                name: "ClusterName",
                table: "Clusters",
                type: "nvarchar(80)",
                maxLength: 80,
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(80)",
                oldMaxLength: 80,
                oldNullable: true);

            // Cluster codes are required again within 5 characters.
            migrationBuilder.AlterColumn<string>(
                name: "ClusterCode",
                table: "Clusters",
                type: "nvarchar(5)",
                maxLength: 5,
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(5)",
                oldMaxLength: 5,
                oldNullable: true);

            // The default stays "ENG" rather than empty text, so rows inserted without a code
            // still get that value once the column is required again.
            migrationBuilder.AlterColumn<string>(
                name: "DefaultLanguageCode",
                table: "ClusterPreferences",
                type: "nvarchar(3)",
                maxLength: 3,
                nullable: false,
                defaultValue: "ENG",
                oldClrType: typeof(string),
                oldType: "nvarchar(3)",
                oldMaxLength: 3,
                oldNullable: true,
                oldDefaultValue: "ENG");

            // Appraisal type names become required with an empty-text default.
            migrationBuilder.AlterColumn<string>(
                name: "TypeName",
                table: "AppraisalTypes",
                type: "nvarchar(30)",
                maxLength: 30,
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(30)",
                oldMaxLength: 30,
                oldNullable: true);

            // Appraisal state names return to NOT NULL within 30 characters.
            migrationBuilder.AlterColumn<string>(
                name: "StateName",
                table: "AppraisalStates",
                type: "nvarchar(30)",
                maxLength: 30,
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(30)",
                oldMaxLength: 30,
                oldNullable: true);

            // This is the second SectionTitle column restored, matching FormSections above.
            migrationBuilder.AlterColumn<string>(
                name: "SectionTitle",
                table: "AppraisalSections",
                type: "nvarchar(50)",
                maxLength: 50,
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(50)",
                oldMaxLength: 50,
                oldNullable: true);

            // This is the last AppraisalMethodId column made required, with default 0.
            migrationBuilder.AlterColumn<int>(
                name: "AppraisalMethodId",
                table: "AppraisalSections",
                type: "int",
                nullable: false,
                defaultValue: 0,
                oldClrType: typeof(int),
                oldType: "int",
                oldNullable: true);

            // The five Appraisals columns become required again in Up's order, starting with
            // StateId.
            migrationBuilder.AlterColumn<int>(
                name: "StateId",
                table: "Appraisals",
                type: "int",
                nullable: false,
                defaultValue: 0,
                oldClrType: typeof(int),
                oldType: "int",
                oldNullable: true);

            // RequestId is required again; an insert that leaves it out gets 0.
            migrationBuilder.AlterColumn<int>(
                name: "RequestId",
                table: "Appraisals",
                type: "int",
                nullable: false,
                defaultValue: 0,
                oldClrType: typeof(int),
                oldType: "int",
                oldNullable: true);

            // FormId returns to NOT NULL, with default 0.
            migrationBuilder.AlterColumn<int>(
                name: "FormId",
                table: "Appraisals",
                type: "int",
                nullable: false,
                defaultValue: 0,
                oldClrType: typeof(int),
                oldType: "int",
                oldNullable: true);

            // EmployeeNumber is required again, defaulting to empty text within 6 characters.
            migrationBuilder.AlterColumn<string>(
                name: "EmployeeNumber",
                table: "Appraisals",
                type: "nvarchar(6)",
                maxLength: 6,
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(6)",
                oldMaxLength: 6,
                oldNullable: true);

            // AppraiserUserId closes the Appraisals group, required with default 0.
            migrationBuilder.AlterColumn<int>(
                name: "AppraiserUserId",
                table: "Appraisals",
                type: "int",
                nullable: false,
                defaultValue: 0,
                oldClrType: typeof(int),
                oldType: "int",
                oldNullable: true);

            // AppraisalRequests gets its requester id back to NOT NULL with default 0.
            migrationBuilder.AlterColumn<int>(
                name: "RequestedByUserId",
                table: "AppraisalRequests",
                type: "int",
                nullable: false,
                defaultValue: 0,
                oldClrType: typeof(int),
                oldType: "int",
                oldNullable: true);

            // The request reason is required again, defaulting to empty text.
            migrationBuilder.AlterColumn<string>(
                name: "RequestReason",
                table: "AppraisalRequests",
                type: "nvarchar(50)",
                maxLength: 50,
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(50)",
                oldMaxLength: 50,
                oldNullable: true);

            // Appraisal method names return to NOT NULL within 50 characters.
            migrationBuilder.AlterColumn<string>(
                name: "MethodName",
                table: "AppraisalMethods",
                type: "nvarchar(50)",
                maxLength: 50,
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(50)",
                oldMaxLength: 50,
                oldNullable: true);

            // The three AdminUnits ints become required again, each defaulting to 0.
            migrationBuilder.AlterColumn<int>(
                name: "RightExtent",
                table: "AdminUnits",
                type: "int",
                nullable: false,
                defaultValue: 0,
                oldClrType: typeof(int),
                oldType: "int",
                oldNullable: true);

            // NodeLevel is required again with default 0.
            migrationBuilder.AlterColumn<int>(
                name: "NodeLevel",
                table: "AdminUnits",
                type: "int",
                nullable: false,
                defaultValue: 0,
                oldClrType: typeof(int),
                oldType: "int",
                oldNullable: true);

            // LeftExtent mirrors RightExtent above.
            migrationBuilder.AlterColumn<int>(
                name: "LeftExtent",
                table: "AdminUnits",
                type: "int",
                nullable: false,
                defaultValue: 0,
                oldClrType: typeof(int),
                oldType: "int",
                oldNullable: true);

            // Unit names become required again, defaulting to empty text.
            migrationBuilder.AlterColumn<string>(
                name: "AdminUnitName",
                table: "AdminUnits",
                type: "nvarchar(50)",
                maxLength: 50,
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(50)",
                oldMaxLength: 50,
                oldNullable: true);

            // This is the last step of Down: admin unit level names are required again within 25
            // characters.
            migrationBuilder.AlterColumn<string>(
                name: "LevelName",
                table: "AdminUnitLevels",
                type: "nvarchar(25)",
                maxLength: 25,
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "nvarchar(25)",
                oldMaxLength: 25,
                oldNullable: true);
        }
    }
}
