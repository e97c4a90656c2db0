using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Sky.WelleRio.Infrastructure;

#nullable disable

namespace Sky.WelleRio.Infrastructure.Migrations
{
    [DbContext(typeof(DravelixDomainContext))]
    [Migration("20240829111655_RenameCollectionLinkToCollectionItemTables")]
    public partial class RenameCollectionLinkToCollectionItemTables : Migration
    {
    }
}
