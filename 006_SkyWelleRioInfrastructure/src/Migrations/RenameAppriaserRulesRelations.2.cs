using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Sky.WelleRio.Infrastructure.Migrations;

[DbContext(typeof(DravelixDomainContext))]
[Migration("20241203111409_RenameAppriaserRulesRelations")]
public partial class RenameAppriaserRulesRelations : Migration
{
    /// <summary>
    /// Empty constructor; EF Core instantiates migrations through a parameterless constructor when
    /// applying them.
    /// </summary>
    public RenameAppriaserRulesRelations()
    {
    }
}
