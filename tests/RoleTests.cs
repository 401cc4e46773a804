/*
 * Exercises roles through both route sets. Roles are saved, and the Admin API refuses a duplicate
 * on either fullName or enCode. Roles are paged with filters built by Condition, then deleted. One
 * check covers a single delete, which removes the role and its authorisation rows; another covers
 * a multi-id delete, which only flags the rows.
 */
using System.Text.Json;
using Xunit;

namespace Jalrano.AdminApplication.Tests;

[Collection("app")]
public class RoleTests(AppFactory app)
{
    /// <summary>
    /// Serialises an anonymous object into the JSON string that conditionJson carries, so filters
    /// need no hand escaping.
    /// </summary>
    private static string Condition(object filter) => JsonSerializer.Serialize(filter);

    [Fact]
    public async Task Roles_are_saved_read_listed_by_organisation_paged_and_deleted_through_api_admin_Role()
    {
        var client = app.Client();
        Assert.Equal(200, (await client.Send(HttpMethod.Post, "api/admin/Role/SaveForm", new { fullName = "role-mvc", enCode = "rm", organizeId = "role-org" })).Code());
        var id = await app.IdOf(client, "api/admin/Role/List", "role-mvc");
        Assert.Equal("rm", (await client.Send(HttpMethod.Get, $"api/admin/Role/{id}")).Data().GetProperty("enCode").GetString());
        // RolebyOrgId returns the roles whose organizeId matches, which here is exactly the one
        // role just saved.
        Assert.Equal(id, Assert.Single((await client.Send(HttpMethod.Get, "api/admin/Role/RolebyOrgId/role-org")).Data().EnumerateArray()).GetProperty("id").GetString());

        var page = (await client.Send(HttpMethod.Post, "api/admin/Role/PaginaList", new { page = 1, rows = 10, conditionJson = Condition(new { organizeId = "role-org" }) })).Data();
        Assert.Equal(1, page.GetProperty("count").GetInt32());

        Assert.Equal(1, (await client.Send(HttpMethod.Delete, $"api/admin/Role/{id}")).Data().GetInt32());
        Assert.Equal(JsonValueKind.Null, (await client.Send(HttpMethod.Get, $"api/admin/Role/{id}")).Data().ValueKind);
    }

    [Fact]
    public async Task Roles_are_saved_paged_by_filters_and_deleted_through_the_Admin_Api()
    {
        var client = await app.SignedIn("role-admin");
        Assert.Equal(200, (await client.Send(HttpMethod.Post, "/.Admin/Api/role/SaveForm", new { fullName = "role-api", enCode = "ra-code" })).Code());
        var refused = await client.Send(HttpMethod.Post, "/.Admin/Api/role/SaveForm", new { fullName = "role-api", enCode = "other" });
        // A repeated fullName is refused with the duplicate message. The next line shows that a
        // repeated enCode under a new fullName is refused too, with code 500.
        Assert.Equal("该角色已存在,不可重复添加!", refused.GetProperty("msg").GetString());
        Assert.Equal(500, (await client.Send(HttpMethod.Post, "/.Admin/Api/role/SaveForm", new { fullName = "role-api-2", enCode = "ra-code" })).Code());
        var id = await app.IdOf(client, "/.Admin/Api/role/list", "role-api");
        Assert.Equal("ra-code", (await client.Send(HttpMethod.Get, $"/.Admin/Api/role/role/{id}")).Data().GetProperty("enCode").GetString());

        // createDate is filtered by yyyy-MM-dd day strings from the local clock, so the role saved
        // moments ago falls in today's range.
        var today = DateTime.Now.ToString("yyyy-MM-dd");
        // encode matches part of enCode and fullName matches part of the name. Each of the three
        // filters, with or without today's range, finds role-api as its single row.
        foreach (var filter in new object[] { new { encode = "ra-co" }, new { fullName = "role-ap" }, new { fullName = "role-api", createDate = new[] { today, today } } })
        {
            var page = (await client.Send(HttpMethod.Post, "/.Admin/Api/role/pagination", new { page = 1, rows = 10, conditionJson = Condition(filter) })).Data();
            Assert.Equal(1, page.GetProperty("count").GetInt32());
            Assert.Equal(id, page.GetProperty("data")[0].GetProperty("id").GetString());
        }
        var yesterday = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd");
        // A range from yesterday to yesterday must exclude a role created today, which shows the
        // date filter is applied.
        var none = (await client.Send(HttpMethod.Post, "/.Admin/Api/role/pagination", new { page = 1, rows = 10, conditionJson = Condition(new { fullName = "role-api", createDate = new[] { yesterday, yesterday } }) })).Data();
        Assert.Equal(0, none.GetProperty("count").GetInt32());

        // An authorisation is saved first so that the empty author list after the delete shows the
        // role's authorisation rows were removed with it.
        await client.Send(HttpMethod.Post, "/.Admin/Api/role/author", new { roleId = id, moduleIds = new[] { "m1" } });
        Assert.Equal(200, (await client.Send(HttpMethod.Delete, $"/.Admin/Api/role/role/{id}")).Code());
        Assert.Equal(JsonValueKind.Null, (await client.Send(HttpMethod.Get, $"/.Admin/Api/role/role/{id}")).Data().ValueKind);
        Assert.Empty((await client.Send(HttpMethod.Get, $"/.Admin/Api/role/author/{id}")).Data().EnumerateArray());
    }

    [Fact]
    public async Task Deleting_several_roles_flags_them_and_keeps_the_rows()
    {
        var client = await app.SignedIn("role-flag-admin");
        await client.Send(HttpMethod.Post, "/.Admin/Api/role/SaveForm", new { fullName = "role-flag-1" });
        await client.Send(HttpMethod.Post, "/.Admin/Api/role/SaveForm", new { fullName = "role-flag-2" });
        var ids = new[] { await app.IdOf(client, "/.Admin/Api/role/list", "role-flag-1"), await app.IdOf(client, "/.Admin/Api/role/list", "role-flag-2") };

        // The multi-id delete sends the id array as the DELETE body.
        Assert.Equal(200, (await client.Send(HttpMethod.Delete, "/.Admin/Api/role/role", ids)).Code());
        foreach (var id in ids)
        {
            // After this delete both roles still read back, with deleteFlag as the string "1". The
            // single delete above, by contrast, leaves null.
            Assert.Equal("1", (await client.Send(HttpMethod.Get, $"/.Admin/Api/role/role/{id}")).Data().GetProperty("deleteFlag").GetString());
        }
    }
}
