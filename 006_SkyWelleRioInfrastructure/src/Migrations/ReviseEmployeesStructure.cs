#nullable disable

using Microsoft.EntityFrameworkCore.Infrastructure;

namespace Sky.WelleRio.Infrastructure.Migrations
{
    [DbContext(typeof(DravelixDomainContext))]
    [Microsoft.EntityFrameworkCore.Migrations.Migration("20241201081020_ReviseEmployeesStructure")]
    public partial class ReviseEmployeesStructure : Microsoft.EntityFrameworkCore.Migrations.Migration
    {

    }
}
