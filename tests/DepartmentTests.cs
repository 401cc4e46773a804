/*
 * Drives the department routes in order through one client. Two departments are saved under
 * different organize ids, and one is read back by the id found in the list. The page route is
 * filtered to the other organize id, a partial edit is checked, and a delete is checked. Each step
 * uses ids or fields returned by an earlier call, so the calls must run in this order.
 */
using System.Text.Json;
using Xunit;

namespace Jalrano.AdminApplication.Tests;

[Collection("app")]
public class DepartmentTests(AppFactory app)
{
    [Fact]
    public async Task Departments_are_saved_read_paged_by_filter_edited_and_deleted()
    {
        var client = app.Client();
        Assert.Equal(200, (await client.Send(HttpMethod.Post, "api/admin/Department/SaveForm", new { fullName = "dept-a", enCode = "da", organizeId = "org-1" })).Code());
        await client.Send(HttpMethod.Post, "api/admin/Department/SaveForm", new { fullName = "dept-b", enCode = "db", organizeId = "org-2" });
        var id = await app.IdOf(client, "api/admin/Department/List", "dept-a");
        Assert.Equal("da", (await client.Send(HttpMethod.Get, $"api/admin/Department/{id}")).Data().GetProperty("enCode").GetString());

        // conditionJson is a JSON string nested inside the body. Filtering on org-2 gives a count
        // of 1 with dept-b first, so dept-a is left out.
        var page = (await client.Send(HttpMethod.Post, "api/admin/Department/PaginaList", new { page = 1, rows = 10, conditionJson = "{\"organizeId\":\"org-2\"}" })).Data();
        Assert.Equal(1, page.GetProperty("count").GetInt32());
        Assert.Equal("dept-b", page.GetProperty("data")[0].GetProperty("fullName").GetString());

        // Only id and fullName are posted, yet enCode still reads da afterwards, so saving with an
        // id keeps the fields not sent.
        await client.Send(HttpMethod.Post, "api/admin/Department/SaveForm", new { id, fullName = "dept-a2" });
        var edited = (await client.Send(HttpMethod.Get, $"api/admin/Department/{id}")).Data();
        Assert.Equal("dept-a2", edited.GetProperty("fullName").GetString());
        Assert.Equal("da", edited.GetProperty("enCode").GetString());

        // Delete answers 1 as data, and reading the same id afterwards gives null data rather than
        // an error.
        Assert.Equal(1, (await client.Send(HttpMethod.Delete, $"api/admin/Department/{id}")).Data().GetInt32());
        Assert.Equal(JsonValueKind.Null, (await client.Send(HttpMethod.Get, $"api/admin/Department/{id}")).Data().ValueKind);
    }
}
