/*
 * Covers role permissions. Helpers create modules and roles through the api/admin routes and write
 * module buttons straight to the database. The tests save a role's choice through SaveAuthorize or
 * /.Admin/Api/role/author. They read it back as a tree, as a flat id list, and as the menus a user
 * holding the role receives. Each helper returns the new row's id, so a module must exist before a
 * child, button or authorisation can refer to it.
 */
using System.Text.Json;
using Jalrano.AdminApplication.Entity;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Jalrano.AdminApplication.Tests;

[Collection("app")]
public class PermissionTests(AppFactory app)
{
    /// <summary> Makes a module through api/admin/Module/SaveForm and returns its Id. </summary>
    private async Task<string> Module(string name, string parentId = "0", int enabled = 1, int sortCode = 1)
    {
        // menuType is always sent as 0. enabled and sortCode default to 1, so callers pass only
        // what differs.
        await app.Client().Send(HttpMethod.Post, "api/admin/Module/SaveForm", new { fullName = name, parentId, enabled, sortCode, menuType = 0 });
        return await app.IdOf(app.Client(), "api/admin/Module/List", name);
    }

    /// <summary> No route makes a module button, so the test writes it to the database. </summary>
    private string Button(string moduleId, string name)
    {
        using var scope = app.Services.CreateScope();
        var db = scope.ServiceProvider.GetRequiredService<BaseDbContext>();
        // The button is tied to its module by ModuleId and is written enabled, with ParentId "0".
        var button = new ModuleButtonEntity { ModuleId = moduleId, FullName = name, ParentId = "0", Enabled = 1 };
        db.Add(button);
        db.SaveChanges();
        // Id is read only after SaveChanges has stored the row.
        return button.Id;
    }

    private async Task<string> Role(string name)
    {
        await app.Client().Send(HttpMethod.Post, "api/admin/Role/SaveForm", new { fullName = name, enabled = 1 });
        return await app.IdOf(app.Client(), "api/admin/Role/List", name);
    }

    private static JsonElement Node(JsonElement nodes, string text)
    {
        // Single throws if no node or more than one node carries the text, so names must be unique
        // within the level searched.
        return nodes.EnumerateArray().Single(n => n.GetProperty("text").GetString() == text);
    }

    /// <summary>
    /// Sorting makes comparisons independent of the order in which the server returns ids.
    /// </summary>
    private static List<string> Strings(JsonElement list) => list.EnumerateArray().Select(e => e.GetString()).Order().ToList();

    [Fact]
    public async Task The_tree_holds_the_enabled_modules_with_their_buttons_and_a_saved_choice_reads_back()
    {
        var parent = await Module("tree-parent");
        var child = await Module("tree-child", parent);
        // tree-off is disabled, so it must be missing from tree-parent's children in the tree read
        // below.
        await Module("tree-off", parent, enabled: 0);
        var button = Button(child, "tree-button");
        var role = await Role("tree-role");
        var client = await app.SignedIn("tree-admin");

        // These id lists are comma-separated strings, unlike the arrays that role/author takes. c1
        // is a column id that none of these tests creates.
        var saved = await client.Send(HttpMethod.Post, "api/admin/Permission/role/SaveAuthorize", new { roleId = role, moduleIds = $"{parent},{child}", moduleButtonIds = button, moduleColumnIds = "c1", authorizeDataJson = "[]" });
        Assert.Equal(200, saved.Code());

        var answer = (await client.Send(HttpMethod.Get, $"api/admin/Permission/role/ModuleButtonTreeJson/{role}")).Data();
        var node = Node(answer.GetProperty("tree"), "tree-parent");
        // Only tree-child hangs under tree-parent, because tree-off is disabled.
        var leaf = Assert.Single(node.GetProperty("children").EnumerateArray());
        Assert.Equal("tree-child", leaf.GetProperty("text").GetString());
        // The saved button hangs under its module as that module's only child and comes back with
        // attributes "1".
        var buttonNode = Assert.Single(leaf.GetProperty("children").EnumerateArray());
        Assert.Equal(button, buttonNode.GetProperty("id").GetString());
        Assert.Equal("1", buttonNode.GetProperty("attributes").GetString());
        // The button list holds the two module ids and the button id together, three in all, and
        // not tree-off.
        Assert.Equal(new[] { parent, child, button }.Order(), Strings(answer.GetProperty("button")));

        // The /.Admin/Api route returns the same ids as a plain list under data, not split into
        // tree and button.
        Assert.Equal(Strings(answer.GetProperty("button")), Strings((await client.Send(HttpMethod.Get, $"/.Admin/Api/permission/role/ModuleButtonTreeJson/{role}")).Data()));
        var rows = (await client.Send(HttpMethod.Get, $"/.Admin/Api/role/author/{role}")).Data();
        // The save sent four ids (two modules, one button and c1), and role/author lists three
        // rows for the role.
        Assert.Equal(3, rows.GetArrayLength());
    }

    [Fact]
    public async Task Saving_a_roles_menus_keeps_its_organize_permissions()
    {
        var role = await Role("org-keep-role");
        using (var scope = app.Services.CreateScope())
        {
            var db = scope.ServiceProvider.GetRequiredService<BaseDbContext>();
            // The test expects role/author to leave this row in place: an authorisation with
            // Category 6 and ItemType 5, written straight to the database.
            db.Add(new AuthorizeEntity { ObjectId = role, Category = 6, ItemType = 5, ItemId = "org-1" });
            db.SaveChanges();
        }
        var client = await app.SignedIn("org-keep-admin");
        // The save names only m1. Afterwards the role holds both m1 and org-1, so saving menus
        // does not wipe the organize row.
        await client.Send(HttpMethod.Post, "/.Admin/Api/role/author", new { roleId = role, moduleIds = new[] { "m1" } });

        using (var scope = app.Services.CreateScope())
        {
            var db = scope.ServiceProvider.GetRequiredService<BaseDbContext>();
            Assert.Equal(new[] { "m1", "org-1" }, db.Set<AuthorizeEntity>().Where(a => a.ObjectId == role).Select(a => a.ItemId).OrderBy(i => i).ToList());
        }
    }

    [Fact]
    public async Task Role_author_replaces_the_choice_and_the_role_user_sees_only_its_enabled_menus()
    {
        var kept = await Module("menu-kept");
        var off = await Module("menu-off", enabled: 0);
        var dropped = await Module("menu-dropped");
        var other = await Module("menu-other");
        var role = await Role("menu-role");
        var admin = await app.SignedIn("menu-admin");

        // The first save picks dropped. The second save must replace it rather than add to it, so
        // dropped is missing from the list read below.
        await admin.Send(HttpMethod.Post, "/.Admin/Api/role/author", new { roleId = role, moduleIds = new[] { dropped } });
        var answer = await admin.Send(HttpMethod.Post, "/.Admin/Api/role/author", new { roleId = role, moduleIds = new[] { kept, off } });
        Assert.Equal(1, answer.Data().GetInt32());
        // The disabled module off still counts as part of the role's saved choice. Being disabled
        // only affects the menus a user sees.
        Assert.Equal(new[] { kept, off }.Order(), Strings((await admin.Send(HttpMethod.Get, $"/.Admin/Api/permission/role/ModuleButtonTreeJson/{role}")).Data()));

        // A user signed in with this role gets kept as its only route. off is disabled and dropped
        // was replaced.
        var user = await app.SignedIn("menu-user", role);
        var routes = (await user.Send(HttpMethod.Get, "api/admin")).Data().GetProperty("routes");
        Assert.Equal(new[] { kept }, routes.EnumerateArray().Select(r => r.GetProperty("id").GetString()));

        // The System account sees kept, dropped and other even where no role holds them, but it
        // still does not see the disabled off.
        var system = await app.SignedIn("System");
        var all = (await system.Send(HttpMethod.Get, "api/admin")).Data().GetProperty("routes").EnumerateArray().Select(r => r.GetProperty("id").GetString()).ToList();
        Assert.Contains(kept, all);
        Assert.Contains(dropped, all);
        Assert.Contains(other, all);
        Assert.DoesNotContain(off, all);
    }

    [Fact]
    public async Task SaveAuthorize_without_a_role_is_refused()
    {
        var client = await app.SignedIn("norole-admin");
        // No roleId is sent, so the route answers code 500 with a refusal message.
        var result = await client.Send(HttpMethod.Post, "api/admin/Permission/role/SaveAuthorize", new { moduleIds = "x" });
        Assert.Equal(500, result.Code());
        Assert.Equal("数据不合法", result.GetProperty("msg").GetString());
    }
}
