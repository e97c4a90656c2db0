/*
 * Gives the partial Entity Framework Core migration class an explicit empty parameterless
 * constructor.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Sky.WelleRio.Infrastructure.Migrations;

public partial class RenameAppriaserRulesRelations : Migration
{
    /// <summary>
    /// The body is empty, so constructing it runs only the base Migration constructor.
    /// </summary>
    public RenameAppriaserRulesRelations()
    {
    }
}
