using FluentValidation;
using Sky.NetCore.Dispatcher;
using Sky.NetCore.Dispatcher.Interfaces;
using Sky.NetCore.Repository;
using Sky.NetCore.Repository.Interfaces;
using Sky.WelleRio.Application.Clusters.Queries.Common;
using Sky.WelleRio.Application.Interfaces.Daltedex.SyncCommon;
using Sky.WelleRio.Application.Interfaces.Daltedex.SyncMessages;
using Sky.WelleRio.Application.Properties.Queries.Common;
using Microsoft.EntityFrameworkCore;
using Sky.NetCore.Database;
using Sky.WelleRio.Infrastructure;
using Sky.WelleRio.Infrastructure.Providers;

var builder = WebApplication.CreateBuilder(args);
builder.Services.AddControllers();
builder.Services.AddLocalization();
// Order -2001 runs it ahead of [ApiController]'s automatic 400 (order -2000), so binding errors come back as its envelope.
builder.Services.Configure<Microsoft.AspNetCore.Mvc.MvcOptions>(options => options.Filters.Add<Sky.NetCore.Web.Api.ModelStateActionFilter<Program>>(-2001));

// One context per scope, built by the factory for the configured engine and connection string,
// which the provider reads from the settings.
builder.Services.AddScoped<IConnectionStringProvider, ConnectionStringProvider>();
builder.Services.AddScoped(sp =>
{
    var configuration = sp.GetRequiredService<IConfiguration>();
    var provider = sp.GetRequiredService<IConnectionStringProvider>();
    provider.SetConnectionString(configuration.GetConnectionString("DBConnection"), configuration["DatabaseProvider"]);
    return new ApplicationDbContextFactory(provider, configuration).CreateDbContext(provider.ConnectionString, provider.DatabaseEngine);
});

// The request's unit of work on that one context: repositories, IUnitOfWork, the dispatcher,
// the MediatR handlers of the Application assembly with the behavior that saves after a
// successful command, the services the handlers take in, and the request validators.
var application = typeof(HRProfileMessageHandler).Assembly;
builder.Services.AddScoped(typeof(IReadOnlyRepository<>), typeof(ReadOnlyRepository<>));
builder.Services.AddScoped(typeof(IRepository<>), typeof(Repository<>));
builder.Services.AddScoped<IUnitOfWork, UnitOfWork>();
builder.Services.AddScoped<IDispatcher, Dispatcher>();
builder.Services.AddMediatR(cfg => cfg.RegisterServicesFromAssembly(application).AddOpenBehavior(typeof(CommandEnvelopeSaveBehavior<,>)));
builder.Services.AddScoped<GetClusterPreferences>();
builder.Services.AddScoped<GetPropertyPreferences>();
builder.Services.AddScoped<Sky.WelleRio.Application.Appraisals.Queries.Common.GetOverallScore>();
builder.Services.AddScoped<HRProfileMessageHandler>();
foreach (var syncService in application.GetTypes().Where(t => t.Namespace == typeof(AddProperty).Namespace && t.IsClass && !t.IsAbstract && !t.IsNested))
    builder.Services.AddScoped(syncService);
builder.Services.AddValidatorsFromAssembly(application);

var app = builder.Build();
// Brings the configured database to the model. The migration chain was generated for SQL Server,
// so only SQL Server applies it; MySQL/MariaDB gets its schema from the model. A database created
// here gets every system table rebuilt from the resources, an existing one only what a newly
// applied migration asks for. The Migrator flags are static, hence the lock.
using (var scope = app.Services.CreateScope())
lock (typeof(Migrator))
{
    var context = scope.ServiceProvider.GetRequiredService<DravelixDomainContext>();
    Migrator.SystemTablesToRebuild.Clear();
    if (context.DatabaseEngine == DatabaseEngine.MSSQL_SERVER)
    {
        Migrator.RebuildAllSystemTables = !context.Database.GetAppliedMigrations().Any();
        context.Database.Migrate();
    }
    else
        Migrator.RebuildAllSystemTables = context.Database.EnsureCreated();
    new Migrator(context, context.DatabaseEngine).RunMigrations();
}
// Ahead of the controllers, so an exception thrown while handling a request comes back as a 500 envelope.
app.UseMiddleware<Sky.NetCore.Web.Api.ErrorHandlerMiddleware>(1, app.Services.GetRequiredService<Microsoft.Extensions.Localization.IStringLocalizer<Program>>());
app.MapControllers();
app.Run();

public partial class Program { }
