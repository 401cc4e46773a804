/*
 * Covers data items and their details through two surfaces: the api/admin/DataItem controller,
 * answered here without a token, and the /.Admin/Api/dataItem group, which needs a signed-in
 * client. Each test uses its own names because the shared database keeps rows from the other
 * tests.
 */
using System.Text.Json;
using Xunit;

namespace Jalrano.AdminApplication.Tests;

[Collection("app")]
public class DataItemTests(AppFactory app)
{
    [Fact]
    public async Task Items_and_details_are_saved_read_toggled_and_removed_through_api_admin_DataItem()
    {
        var client = app.Client();
        // SaveForm answers the count of saved rows in Data, so 1 here means one new item.
        Assert.Equal(1, (await client.Send(HttpMethod.Post, "api/admin/DataItem/SaveForm", new { itemName = "mvc-item", itemCode = "mvc-item", parentId = "0" })).Data().GetInt32());
        // The save answers no Id, so the Id is read back from the list by name.
        var item = await app.IdOf(client, "api/admin/DataItem/List", "mvc-item", "itemName");
        Assert.Equal("mvc-item", (await client.Send(HttpMethod.Get, $"api/admin/DataItem/{item}")).Data().GetProperty("itemCode").GetString());

        foreach (var value in new[] { "1", "2" })
        {
            await client.Send(HttpMethod.Post, "api/admin/DataItem/Detail/SaveForm", new { itemId = item, itemCode = "mvc-item", itemName = "name-" + value, itemValue = value, enabled = 1 });
        }
        // The controller lists details by the item's Id, while the /.Admin/Api group below lists
        // them by item code.
        var details = (await client.Send(HttpMethod.Get, $"api/admin/DataItem/Detail/List/{item}")).Data().EnumerateArray().ToList();
        Assert.Equal(2, details.Count);
        var detail = details[0].GetProperty("id").GetString();
        Assert.Equal(item, (await client.Send(HttpMethod.Get, $"api/admin/DataItem/Detail/{detail}")).Data().GetProperty("itemId").GetString());

        // EnabledMark flips the flag: the detail saved with enabled 1 reads 0 after one call and 1
        // after the second, and the call answers 1 as its count of changed rows.
        Assert.Equal(1, (await client.Send(HttpMethod.Get, $"api/admin/DataItem/Detail/EnabledMark/{detail}")).Data().GetInt32());
        Assert.Equal(0, (await client.Send(HttpMethod.Get, $"api/admin/DataItem/Detail/{detail}")).Data().GetProperty("enabled").GetInt32());
        await client.Send(HttpMethod.Get, $"api/admin/DataItem/Detail/EnabledMark/{detail}");
        Assert.Equal(1, (await client.Send(HttpMethod.Get, $"api/admin/DataItem/Detail/{detail}")).Data().GetProperty("enabled").GetInt32());

        // Delete answers the removed count; one of the two details remains.
        Assert.Equal(1, (await client.Send(HttpMethod.Delete, $"api/admin/DataItem/Detail/{detail}")).Data().GetInt32());
        Assert.Single((await client.Send(HttpMethod.Get, $"api/admin/DataItem/Detail/List/{item}")).Data().EnumerateArray());
    }

    [Fact]
    public async Task Duplicate_items_and_details_are_refused()
    {
        var client = app.Client();
        await client.Send(HttpMethod.Post, "api/admin/DataItem/SaveForm", new { itemName = "dup-item", itemCode = "dup-code", parentId = "0" });
        // An item is refused when either its name or its code is already taken, and the message
        // starts with the save-failed text.
        foreach (var duplicate in new[] { new { itemName = "dup-item", itemCode = "other" }, new { itemName = "other", itemCode = "dup-code" } })
        {
            var refused = await client.Send(HttpMethod.Post, "api/admin/DataItem/SaveForm", duplicate);
            // A refusal is Code 500 in an HTTP 200 answer, since Send asserts the status.
            Assert.Equal(500, refused.Code());
            Assert.StartsWith("保存失败", refused.GetProperty("msg").GetString());
        }
        var item = await app.IdOf(client, "api/admin/DataItem/List", "dup-item", "itemName");
        await client.Send(HttpMethod.Post, "api/admin/DataItem/Detail/SaveForm", new { itemId = item, itemCode = "dup-code", itemName = "d", itemValue = "v" });
        // Within one item a detail code may not repeat, while a repeated detail name with a new
        // code is accepted.
        Assert.Equal(500, (await client.Send(HttpMethod.Post, "api/admin/DataItem/Detail/SaveForm", new { itemId = item, itemCode = "dup-code", itemName = "d2", itemValue = "v" })).Code());
        Assert.Equal(200, (await client.Send(HttpMethod.Post, "api/admin/DataItem/Detail/SaveForm", new { itemId = item, itemCode = "other-code", itemName = "d", itemValue = "v" })).Code());
        // A detail with no itemId is refused with the invalid-data message.
        var invalid = await client.Send(HttpMethod.Post, "api/admin/DataItem/Detail/SaveForm", new { itemName = "no-owner" });
        Assert.Equal("数据不合法", invalid.GetProperty("msg").GetString());
    }

    [Fact]
    public async Task The_Admin_Api_serves_the_tree_the_details_by_code_and_removes_an_item_with_its_children_and_details()
    {
        // This group requires authorization, so the client signs in as a fresh user.
        var client = await app.SignedIn("item-admin");
        Assert.Equal(200, (await client.Send(HttpMethod.Post, "/.Admin/Api/dataItem/SaveForm", new { itemName = "api-root", itemCode = "api-root", parentId = "0" })).Code());
        var root = await app.IdOf(client, "/.Admin/Api/dataItem/list", "api-root", "itemName");
        await client.Send(HttpMethod.Post, "/.Admin/Api/dataItem/SaveForm", new { itemName = "api-sub", itemCode = "api-sub", parentId = root });
        // GetNode answers the items saved under the given parent, here only api-sub.
        var sub = Assert.Single((await client.Send(HttpMethod.Get, $"/.Admin/Api/dataItem/GetNode/{root}")).Data().EnumerateArray());
        Assert.Equal("api-sub", sub.GetProperty("itemName").GetString());
        Assert.Equal("api-root", (await client.Send(HttpMethod.Get, $"/.Admin/Api/dataItem/dataItem/{root}")).Data().GetProperty("itemCode").GetString());

        foreach (var value in new[] { "a", "b", "c" })
        {
            Assert.Equal(200, (await client.Send(HttpMethod.Post, "/.Admin/Api/dataItem/detail/SaveForm", new { itemId = root, itemCode = "api-root", itemName = value, itemValue = value, parentId = "0" })).Code());
        }
        // This list is keyed by the item code, not by its Id.
        var details = (await client.Send(HttpMethod.Get, "/.Admin/Api/dataItem/detail/list/api-root")).Data().EnumerateArray().Select(d => d.GetProperty("id").GetString()).ToList();
        Assert.Equal(3, details.Count);
        // After one call to Enabled the detail reads enabled 1; these details were saved without
        // an enabled value.
        Assert.Equal(200, (await client.Send(HttpMethod.Get, $"/.Admin/Api/dataItem/detail/Enabled/{details[0]}")).Code());
        Assert.Equal(1, (await client.Send(HttpMethod.Get, $"/.Admin/Api/dataItem/detail/{details[0]}")).Data().GetProperty("enabled").GetInt32());
        await client.Send(HttpMethod.Delete, $"/.Admin/Api/dataItem/detail/{details[0]}");
        // RemoveForm takes a JSON array of detail Ids in the body, so together with the Delete
        // above, two of the three details go.
        await client.Send(HttpMethod.Post, "/.Admin/Api/dataItem/detail/RemoveForm", new[] { details[1] });
        Assert.Single((await client.Send(HttpMethod.Get, "/.Admin/Api/dataItem/detail/list/api-root")).Data().EnumerateArray());

        // Deleting the root also removes its child item and the details under its code, as the
        // three checks after it show.
        Assert.Equal(200, (await client.Send(HttpMethod.Delete, $"/.Admin/Api/dataItem/dataItem/{root}")).Code());
        Assert.Equal(JsonValueKind.Null, (await client.Send(HttpMethod.Get, $"/.Admin/Api/dataItem/dataItem/{root}")).Data().ValueKind);
        Assert.Equal(JsonValueKind.Null, (await client.Send(HttpMethod.Get, $"/.Admin/Api/dataItem/dataItem/{sub.GetProperty("id").GetString()}")).Data().ValueKind);
        Assert.Empty((await client.Send(HttpMethod.Get, "/.Admin/Api/dataItem/detail/list/api-root")).Data().EnumerateArray());
    }
}
