using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Sky.WelleRio.Infrastructure.Migrations
{
    /// <inheritdoc />
    public partial class RenameCollectionLinkToCollectionItemTables : Migration
    {
    }
}
