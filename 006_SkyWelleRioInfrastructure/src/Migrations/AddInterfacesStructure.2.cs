using Sky.WelleRio.Infrastructure.Context;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Sky.WelleRio.Infrastructure.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DravelixDomainContext))]
    [Migration("20241030125534_AddInterfacesStructure")]
    public partial class AddInterfacesStructure : Migration
    {
    }
}
