using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Sky.WelleRio.Infrastructure;

#nullable disable

namespace Sky.WelleRio.Infrastructure.Migrations
{
    [DbContext(typeof(DravelixDomainContext))]
    [Migration("20241125103051_AddFirstSyncMissingFields")]
    public partial class AddFirstSyncMissingFields : Migration
    {
    }
}
