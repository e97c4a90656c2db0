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
        /// <summary>
        /// Shared constraint setup for the Forms table; the three lambdas pick columns from the
        /// anonymous column type the table builder produces, so one helper works without naming
        /// that type.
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
            // Neither foreign key sets onDelete, so EF Core's default referential action applies
            // to deleting a property or appraisal type.
            table.ForeignKey(
                name: "FK_Forms_Properties",
                column: propertyId,
                principalTable: "Properties",
                principalColumn: "PropertyId");
        }
    }
}
