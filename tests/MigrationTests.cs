/*
 * Builds the app's services with the mssql database type and asks EF Core's migrator for the
 * migration script. The script is produced without connecting, so the connection string only has
 * to be well formed. The test then checks that every mapped entity table carries the Base_ prefix
 * and has a CREATE TABLE statement in the script. It also checks that the script contains no
 * longtext or datetime(6) column type.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Jalrano.AdminApplication.Tests;

public class MigrationTests
{
    [Fact]
    public void The_migration_script_for_SQL_Server_creates_every_table_with_no_MySQL_type()
    {
        var configuration = new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string>
        {
            ["ConnectionStrings:DBType"] = "mssql",
            ["ConnectionStrings:DefaultConnection"] = "Server=127.0.0.1,1;Database=none;User Id=none;Password=none;"
        }).Build();
        var services = new ServiceCollection();
        new Startup().ConfigureServices(services, configuration);
        using var provider = services.BuildServiceProvider();
        var context = provider.GetRequiredService<BaseDbContext>();

        // GenerateScript with no arguments covers every migration, starting from an empty
        // database.
        var script = context.GetService<IMigrator>().GenerateScript();

        var tables = context.Model.GetEntityTypes().Select(e => e.GetTableName()).ToList();
        Assert.All(tables, table => Assert.StartsWith("Base_", table));
        Assert.All(tables, table => Assert.Contains("CREATE TABLE [" + table + "]", script));
        Assert.DoesNotContain("longtext", script);
        Assert.DoesNotContain("datetime(6)", script);
    }
}
