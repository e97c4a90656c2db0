using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Sky.WelleRio.Infrastructure;

#nullable disable

namespace Sky.WelleRio.Infrastructure.Migrations
{
    [Microsoft.EntityFrameworkCore.Infrastructure.DbContext(typeof(DravelixDomainContext))]
    [Microsoft.EntityFrameworkCore.Migrations.Migration("20240829111655_RenameCollectionLinkToCollectionItemTables")]
    /// <inheritdoc />
    public partial class RenameCollectionLinkToCollectionItemTables : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
    }
}
