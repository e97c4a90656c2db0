using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore;


#nullable disable

namespace Sky.WelleRio.Infrastructure.Migrations
{
    /// <inheritdoc />
    [DbContextAttribute(typeof(DravelixDomainContext))]
    [Migration("20241203093801_AddAutoAcceptApprisal")]
    public partial class AddAutoAcceptApprisal : Migration
    {
    }
}
