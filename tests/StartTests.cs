/*
 * Starts its own app on a fresh database, outside the shared collection, and expects the
 * department list to answer 200 with no rows.
 */
using Xunit;

namespace Jalrano.AdminApplication.Tests;

public class StartTests
{
    [Fact]
    public async Task A_new_database_gets_every_table_and_lists_no_department()
    {
        using var factory = new AppFactory("jalrano_test_start");
        var result = await factory.Client().Send(HttpMethod.Get, "api/admin/Department/List");
        Assert.Equal(200, result.Code());
        Assert.Empty(result.Data().EnumerateArray());
    }
}
