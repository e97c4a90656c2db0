/*
 * Declares the keys for the Competencies and Grades tables: each method takes that table's
 * builder, typed by its generated column class, and adds a composite primary key and a foreign key
 * to Properties.PropertyId.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

#nullable disable

namespace Sky.WelleRio.Infrastructure.Migrations;

/// <inheritdoc />
public partial class InitialModel : Migration
{
    [System.Serializable]
    private sealed partial class TableConstraints
    {
        internal void CompetenciesConstraints(CreateTableBuilder<CompetenciesColumns<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>> table)
        {
            // PropertyId comes first, so the same CompetencyId may appear under different
            // properties but only once per property.
            table.PrimaryKey("PK_Competencies", x => new { x.PropertyId, x.CompetencyId });
            // No onDelete is given, so EF Core's default NoAction applies and the database rejects
            // deleting a property that still has competencies.
            table.ForeignKey("FK_Competencies_Properties", x => x.PropertyId, "Properties", "PropertyId");
        }

        internal void GradesConstraints(CreateTableBuilder<GradesColumns<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>> table)
        {
            // Grades follows the same pattern, with GradeId unique per property.
            table.PrimaryKey("PK_Grades", x => new { x.PropertyId, x.GradeId });
            table.ForeignKey("FK_Grades_Properties", x => x.PropertyId, "Properties", "PropertyId");
        }
    }
}
