/*
 * Tests organisations on both route sets. The first test ties a role to an organisation and checks
 * that renaming the organisation also rewrites the organizeName stored on that role; it then
 * deletes the organisation. The second test checks that a new organisation matching an existing
 * one on either fullName or enCode is refused with code 500 and a fixed message. It then toggles
 * the organisation and removes it.
 */
using System.Text.Json;
using Xunit;

namespace Jalrano.AdminApplication.Tests;

[Collection("app")]
public class OrganizeTests(AppFactory app)
{
    [Fact]
    public async Task Organisations_are_saved_read_renamed_on_their_roles_and_deleted_through_api_admin_Organize()
    {
        var client = app.Client();
        Assert.Equal(200, (await client.Send(HttpMethod.Post, "api/admin/Organize/SaveForm", new { fullName = "org-mvc", enCode = "org-mvc", parentId = "0", enabled = 1 })).Code());
        var id = await app.IdOf(client, "api/admin/Organize/List", "org-mvc");
        Assert.Equal("org-mvc", (await client.Send(HttpMethod.Get, $"api/admin/Organize/{id}")).Data().GetProperty("enCode").GetString());

        // The role stores both the organisation id and its name, org-mvc. The rename below must
        // update that stored name.
        await client.Send(HttpMethod.Post, "api/admin/Role/SaveForm", new { fullName = "org-mvc-role", organizeId = id, organizeName = "org-mvc" });
        // Only id and fullName are sent. The single role under this organisation must come back
        // with organizeName org-mvc-renamed, so a rename is carried into the organisation's roles.
        Assert.Equal(200, (await client.Send(HttpMethod.Post, "api/admin/Organize/SaveForm", new { id, fullName = "org-mvc-renamed" })).Code());
        Assert.Equal("org-mvc-renamed", (await client.Send(HttpMethod.Get, $"api/admin/Organize/{id}")).Data().GetProperty("fullName").GetString());
        var role = Assert.Single((await client.Send(HttpMethod.Get, $"api/admin/Role/RolebyOrgId/{id}")).Data().EnumerateArray());
        Assert.Equal("org-mvc-renamed", role.GetProperty("organizeName").GetString());

        Assert.Equal(1, (await client.Send(HttpMethod.Delete, $"api/admin/Organize/{id}")).Data().GetInt32());
        Assert.Equal(JsonValueKind.Null, (await client.Send(HttpMethod.Get, $"api/admin/Organize/{id}")).Data().ValueKind);
    }

    [Fact]
    public async Task Organisations_are_saved_read_toggled_and_removed_through_the_Admin_Api_and_a_duplicate_is_refused()
    {
        var client = await app.SignedIn("org-admin");
        Assert.Equal(200, (await client.Send(HttpMethod.Post, "/.Admin/Api/organize/SaveForm", new { fullName = "org-api", enCode = "org-api", enabled = 1 })).Code());
        // Each duplicate shares one field with org-api and differs in the other, so a match on
        // either fullName or enCode is enough to be refused.
        foreach (var duplicate in new[] { new { fullName = "org-api", enCode = "other" }, new { fullName = "other", enCode = "org-api" } })
        {
            var refused = await client.Send(HttpMethod.Post, "/.Admin/Api/organize/SaveForm", duplicate);
            Assert.Equal(500, refused.Code());
            Assert.Equal("该组织已存在,不可重复添加!", refused.GetProperty("msg").GetString());
        }
        var id = await app.IdOf(client, "/.Admin/Api/organize/list", "org-api");
        Assert.Equal("org-api", (await client.Send(HttpMethod.Get, $"/.Admin/Api/organize/organize/{id}")).Data().GetProperty("fullName").GetString());

        // The toggle's answer is not checked. The read below shows that enabled went from 1 to 0.
        await client.Send(HttpMethod.Get, $"/.Admin/Api/organize/enabled/{id}");
        Assert.Equal(0, (await client.Send(HttpMethod.Get, $"/.Admin/Api/organize/organize/{id}")).Data().GetProperty("enabled").GetInt32());

        // RemoveForm takes a bare array of ids as its whole body.
        Assert.Equal(200, (await client.Send(HttpMethod.Post, "/.Admin/Api/organize/RemoveForm", new[] { id })).Code());
        Assert.Equal(JsonValueKind.Null, (await client.Send(HttpMethod.Get, $"/.Admin/Api/organize/organize/{id}")).Data().ValueKind);
    }
}
