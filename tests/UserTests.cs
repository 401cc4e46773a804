/*
 * Exercises users through both route sets and through the relation service. Users made by
 * CreateUser are read, paged, toggled, edited, reset and removed. Password effects are checked by
 * trying Login afterwards. The duplicate and reset tests send the same request to both route sets
 * and expect the same refusal. The relation test works on UserRelationService inside one scope.
 */
using System.Text.Json;
using Jalrano.AdminApplication.Entity;
using Jalrano.AdminApplication.Userrelation;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Jalrano.AdminApplication.Tests;

[Collection("app")]
public class UserTests(AppFactory app)
{
    /// <summary>
    /// Single throws unless exactly one listed user has the account, so every account used here
    /// must be unique.
    /// </summary>
    private static JsonElement Find(JsonElement list, string account)
    {
        return list.EnumerateArray().Single(u => u.GetProperty("account").GetString() == account);
    }

    [Fact]
    public async Task Users_are_read_listed_paged_toggled_edited_and_removed_through_api_admin_User()
    {
        var client = app.Client();
        var id = await app.CreateUser("mvc-user", "secret");
        await app.CreateUser("mvc-other", "secret");

        Assert.Equal("mvc-user name", (await client.Send(HttpMethod.Get, $"api/admin/User/{id}")).Data().GetProperty("fullName").GetString());

        // Filtering on the account counts one row even though mvc-other exists too.
        var page = (await client.Send(HttpMethod.Post, "api/admin/User/PaginaList", new { page = 1, rows = 10, conditionJson = "{\"account\":\"mvc-user\"}" })).Data();
        Assert.Equal(1, page.GetProperty("count").GetInt32());
        Assert.Equal(id, page.GetProperty("data")[0].GetProperty("id").GetString());

        // Each Enabled call flips the flag. The first call takes it from 1 to 0 and answers 1, and
        // the second brings it back to 1.
        Assert.Equal(1, (await client.Send(HttpMethod.Get, $"api/admin/User/Enabled/{id}")).Data().GetInt32());
        Assert.Equal(0, Find((await client.Send(HttpMethod.Get, "api/admin/User/List")).Data(), "mvc-user").GetProperty("enabled").GetInt32());
        await client.Send(HttpMethod.Get, $"api/admin/User/Enabled/{id}");
        Assert.Equal(1, Find((await client.Send(HttpMethod.Get, "api/admin/User/List")).Data(), "mvc-user").GetProperty("enabled").GetInt32());

        // The edit sends a password, yet afterwards the old one still logs in and the sent one
        // does not. So SaveForm on an existing user leaves the password alone.
        var edit = await client.Send(HttpMethod.Post, "api/admin/User/SaveForm", new { id, account = "mvc-user", fullName = "Renamed", password = "ignored", enabled = 1 });
        Assert.Equal(200, edit.Code());
        Assert.Equal("Renamed", (await client.Send(HttpMethod.Get, $"api/admin/User/{id}")).Data().GetProperty("fullName").GetString());
        Assert.NotNull(await app.Login("mvc-user", "secret"));
        Assert.Null(await app.Login("mvc-user", "ignored"));

        // Delete answers 1 as data, and the user then reads back as null.
        Assert.Equal(1, (await client.Send(HttpMethod.Delete, $"api/admin/User/{id}")).Data().GetInt32());
        Assert.Equal(JsonValueKind.Null, (await client.Send(HttpMethod.Get, $"api/admin/User/{id}")).Data().ValueKind);
    }

    [Fact]
    public async Task Users_are_saved_read_paged_toggled_reset_and_removed_through_the_Admin_Api()
    {
        var client = await app.SignedIn("api-admin");
        // The user is saved with realName and no password. The pagination filter below finds the
        // same value under fullName.
        var saved = await client.Send(HttpMethod.Post, "/.Admin/Api/user/SaveForm", new { account = "api-user", realName = "Real Name", mobile = "123" });
        Assert.Equal(200, saved.Code());
        var page = (await client.Send(HttpMethod.Post, "/.Admin/Api/user/pagination", new { page = 1, rows = 10, conditionJson = "{\"fullName\":\"Real Name\"}" })).Data();
        Assert.Equal(1, page.GetProperty("count").GetInt32());
        var id = page.GetProperty("data")[0].GetProperty("id").GetString();

        var user = (await client.Send(HttpMethod.Get, $"/.Admin/Api/user/user/{id}")).Data();
        Assert.Equal("Real Name", user.GetProperty("fullName").GetString());
        Assert.Equal("123", user.GetProperty("mobile").GetString());
        // The read right after this toggle gives enabled 1, so the user saved above did not start
        // with enabled set to 1.
        Assert.Equal(1, (await client.Send(HttpMethod.Get, $"/.Admin/Api/user/enabled/{id}")).Data().GetInt32());
        Assert.Equal(1, (await client.Send(HttpMethod.Get, $"/.Admin/Api/user/user/{id}")).Data().GetProperty("enabled").GetInt32());

        // With no password saved, an empty password does not log in. The reset below is what makes
        // login work.
        Assert.Null(await app.Login("api-user", ""));
        var reset = await client.Send(HttpMethod.Post, "/.Admin/Api/user/resetPassword", new { userId = id, password = "new-pw", confirmPassword = "new-pw" });
        Assert.Equal(200, reset.Code());
        Assert.NotNull(await app.Login("api-user", "new-pw"));

        await app.CreateUser("api-user-2", "pw");
        await app.CreateUser("api-user-3", "pw");
        var others = (await app.Client().Send(HttpMethod.Get, "api/admin/User/List")).Data();
        var ids = new[] { Find(others, "api-user-2"), Find(others, "api-user-3") }.Select(u => u.GetProperty("id").GetString()).ToList();
        // One user is deleted by the id in the path and the other two by an id array in the DELETE
        // body. None of the three accounts is listed afterwards.
        Assert.Equal(200, (await client.Send(HttpMethod.Delete, $"/.Admin/Api/user/user/{id}")).Code());
        Assert.Equal(200, (await client.Send(HttpMethod.Delete, "/.Admin/Api/user/user", ids)).Code());
        var left = (await app.Client().Send(HttpMethod.Get, "api/admin/User/List")).Data().EnumerateArray().Select(u => u.GetProperty("account").GetString());
        Assert.DoesNotContain("api-user", left);
        Assert.DoesNotContain("api-user-2", left);
        Assert.DoesNotContain("api-user-3", left);
    }

    [Fact]
    public async Task A_duplicate_account_is_refused_on_both_routes()
    {
        await app.CreateUser("dup-user", "pw");
        var client = await app.SignedIn("dup-admin");
        foreach (var path in new[] { "api/admin/User/SaveForm", "/.Admin/Api/user/SaveForm" })
        {
            // dup-user already exists from CreateUser, so both SaveForm routes refuse it with code
            // 500 and the same message.
            var result = await client.Send(HttpMethod.Post, path, new { account = "dup-user", password = "pw" });
            Assert.Equal(500, result.Code());
            Assert.Equal("该账户已存在,不可重复添加!", result.GetProperty("msg").GetString());
        }
    }

    [Fact]
    public async Task A_reset_with_an_empty_or_unconfirmed_password_is_refused_and_keeps_the_old_one()
    {
        var id = await app.CreateUser("reset-user", "old");
        var client = await app.SignedIn("reset-admin");
        // An empty pair and a mismatched pair are each tried on both routes. Every attempt is
        // refused, and the old password still logs in afterwards.
        foreach (var (password, confirm) in new[] { ("", ""), ("new", "other") })
        {
            Assert.Equal(500, (await client.Send(HttpMethod.Post, "/.Admin/Api/user/resetPassword", new { userId = id, password, confirmPassword = confirm })).Code());
            var refused = await client.Send(HttpMethod.Post, "api/admin/User/resetPassword", new { userId = id, password, confirmPassword = confirm });
            Assert.Equal(500, refused.Code());
            Assert.Equal("重置失败", refused.GetProperty("msg").GetString());
        }
        Assert.NotNull(await app.Login("reset-user", "old"));

        // A matching pair succeeds. After it the new password logs in and the old one no longer
        // does.
        Assert.Equal("修改成功", (await client.Send(HttpMethod.Post, "api/admin/User/resetPassword", new { userId = id, password = "new", confirmPassword = "new" })).GetProperty("msg").GetString());
        Assert.NotNull(await app.Login("reset-user", "new"));
        Assert.Null(await app.Login("reset-user", "old"));
    }

    [Fact]
    public async Task The_operator_modifies_its_own_password_only_with_the_right_old_one()
    {
        await app.CreateUser("self-user", "old");
        // The client is built from self-user's login result, and the body names no user, so
        // modifyPassword acts on the signed-in user.
        var client = app.Client(await app.Login("self-user", "old"));

        var wrong = await client.Send(HttpMethod.Post, "api/admin/User/modifyPassword", new { oldPassword = "not-it", newPassword = "new" });
        Assert.Equal(500, wrong.Code());
        Assert.Equal("修改失败", wrong.GetProperty("msg").GetString());
        // A wrong old password gives code 500 with a general message in msg and the specific
        // reason as data.
        Assert.Equal("原密码错误", wrong.Data().GetString());

        var right = await client.Send(HttpMethod.Post, "api/admin/User/modifyPassword", new { oldPassword = "old", newPassword = "new" });
        Assert.Equal(200, right.Code());
        Assert.Equal("修改成功", right.GetProperty("msg").GetString());
        Assert.NotNull(await app.Login("self-user", "new"));
        Assert.Null(await app.Login("self-user", "old"));
    }

    [Fact]
    public async Task User_relations_are_saved_as_relations_and_removed_by_their_own_keys()
    {
        using var scope = app.Services.CreateScope();
        var relations = scope.ServiceProvider.GetRequiredService<UserRelationService>();
        // All three relations belong to rel-user. SaveForm answers the number saved, 3, and the
        // entities' Ids are then used for removal below.
        var list = new List<UserRelationEntity> { new() { UserId = "rel-user", ObjectId = "role-a" }, new() { UserId = "rel-user", ObjectId = "role-b" }, new() { UserId = "rel-user", ObjectId = "role-c" } };
        Assert.Equal(3, await relations.SaveForm(list));

        // Remove accepts either one id or a list of ids, and each call answers the number removed,
        // 1 here. After both calls, role-c is the only relation left for rel-user.
        Assert.Equal(1, await relations.Remove(list[0].Id));
        Assert.Equal(1, await relations.Remove(new List<string> { list[1].Id }));
        Assert.Equal("role-c", Assert.Single(relations.Find().Where(r => r.UserId == "rel-user").ToList()).ObjectId);
    }
}
