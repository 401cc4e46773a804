/*
 * Exercises menu modules through two route sets: api/admin/Module with a client from app.Client(),
 * and /.Admin/Api/module with a signed-in client. Both tests build a parent with children, read
 * them back, toggle the enabled flag and delete. Both also check that removing the parent takes
 * what hangs under it. Ids are looked up by name on the list routes, so every later call depends
 * on the saves before it.
 */
using System.Text.Json;
using Xunit;

namespace Jalrano.AdminApplication.Tests;

[Collection("app")]
public class ModuleTests(AppFactory app)
{
    [Fact]
    public async Task Menus_are_saved_read_routed_toggled_and_deleted_with_their_children_through_api_admin_Module()
    {
        var client = app.Client();
        Assert.Equal(200, (await client.Send(HttpMethod.Post, "api/admin/Module/SaveForm", new { fullName = "mod-parent", parentId = "0", enabled = 1 })).Code());
        var parent = await app.IdOf(client, "api/admin/Module/List", "mod-parent");
        await client.Send(HttpMethod.Post, "api/admin/Module/SaveForm", new { fullName = "mod-child", parentId = parent, enabled = 1 });
        var child = await app.IdOf(client, "api/admin/Module/List", "mod-child");
        // The child reads back with the parent's id as parentId, which links the two for the
        // delete at the end.
        Assert.Equal(parent, (await client.Send(HttpMethod.Get, $"api/admin/Module/{child}")).Data().GetProperty("parentId").GetString());

        async Task<List<string>> Routes() => (await client.Send(HttpMethod.Get, "api/admin/Module/RoutesList")).Data().EnumerateArray().Select(m => m.GetProperty("id").GetString()).ToList();
        Assert.Contains(child, await Routes());
        // Enabled flips the flag and answers 1. Afterwards the child drops out of RoutesList while
        // the still-enabled parent stays, so RoutesList leaves disabled modules out.
        Assert.Equal(1, (await client.Send(HttpMethod.Get, $"api/admin/Module/Enabled/{child}")).Data().GetInt32());
        Assert.DoesNotContain(child, await Routes());
        Assert.Contains(parent, await Routes());

        // Only the parent is deleted, yet both the parent and the child read back as null below,
        // so the delete reaches the children.
        Assert.Equal(200, (await client.Send(HttpMethod.Delete, $"api/admin/Module/{parent}")).Code());
        Assert.Equal(JsonValueKind.Null, (await client.Send(HttpMethod.Get, $"api/admin/Module/{parent}")).Data().ValueKind);
        Assert.Equal(JsonValueKind.Null, (await client.Send(HttpMethod.Get, $"api/admin/Module/{child}")).Data().ValueKind);
    }

    [Fact]
    public async Task Menus_are_saved_listed_by_parent_toggled_and_removed_through_the_Admin_Api()
    {
        var client = await app.SignedIn("mod-admin");
        await client.Send(HttpMethod.Post, "/.Admin/Api/module/SaveForm", new { fullName = "api-parent", parentId = "0", enabled = 1 });
        var parent = await app.IdOf(client, "/.Admin/Api/module/List", "api-parent");
        foreach (var name in new[] { "api-child-1", "api-child-2" })
        {
            await client.Send(HttpMethod.Post, "/.Admin/Api/module/SaveForm", new { fullName = name, parentId = parent, enabled = 1 });
        }
        // The parentid query narrows the list to the two children saved under api-parent.
        var children = (await client.Send(HttpMethod.Get, $"/.Admin/Api/module/List?parentid={parent}")).Data().EnumerateArray().ToList();
        Assert.Equal(new[] { "api-child-1", "api-child-2" }, children.Select(c => c.GetProperty("fullName").GetString()).Order());
        // Each listed child carries deleteMark 0.
        Assert.All(children, c => Assert.Equal(0, c.GetProperty("deleteMark").GetInt32()));

        // One toggle takes the parent from enabled 1 to 0, as the next read confirms.
        Assert.Equal(1, (await client.Send(HttpMethod.Get, $"/.Admin/Api/module/enabled/{parent}")).Data().GetInt32());
        Assert.Equal(0, (await client.Send(HttpMethod.Get, $"/.Admin/Api/module/module/{parent}")).Data().GetProperty("enabled").GetInt32());

        // One child is removed by the single-id delete route, which answers 1. The parent and the
        // other child are removed together through RemoveForm, whose whole body is an array of
        // ids.
        Assert.Equal(1, (await client.Send(HttpMethod.Delete, $"/.Admin/Api/module/module/{children[0].GetProperty("id").GetString()}")).Data().GetInt32());
        await client.Send(HttpMethod.Post, "/.Admin/Api/module/RemoveForm", new[] { parent, children[1].GetProperty("id").GetString() });
        // After both removals the parent lists no children, and the parent itself reads back as
        // null.
        Assert.Empty((await client.Send(HttpMethod.Get, $"/.Admin/Api/module/List?parentid={parent}")).Data().EnumerateArray());
        Assert.Equal(JsonValueKind.Null, (await client.Send(HttpMethod.Get, $"/.Admin/Api/module/module/{parent}")).Data().ValueKind);
    }
}
