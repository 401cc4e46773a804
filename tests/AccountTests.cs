/*
 * Exercises sign-in, sign-out and token replacement against the real program; each test makes its
 * own account because the "app" collection shares one database.
 */
using System.Net;
using Xunit;

namespace Jalrano.AdminApplication.Tests;

[Collection("app")]
public class AccountTests(AppFactory app)
{
    [Fact]
    public async Task Sign_in_gives_user_info_and_a_token_that_opens_the_signed_in_routes()
    {
        var id = await app.CreateUser("acc-in", "secret");
        var login = await app.Client().Send(HttpMethod.Post, "api/admin/Account/Login", new { fullName = "acc-in", password = "secret" });
        Assert.Equal(200, login.Code());
        Assert.Equal(id, login.Data().GetProperty("userInfo").GetProperty("userId").GetString());
        var token = login.Data().GetProperty("token").GetProperty("token").GetString();

        // Without a token, the signed-in route answers 401 rather than a ResultValue.
        Assert.Equal(HttpStatusCode.Unauthorized, await app.Client().StatusOf("api/admin"));
        // One token opens both the controller routes and the /.Admin/Api group.
        Assert.Equal(200, (await app.Client(token).Send(HttpMethod.Get, "api/admin")).Code());
        Assert.Equal(200, (await app.Client(token).Send(HttpMethod.Get, "/.Admin/Api/role/list")).Code());
    }

    [Fact]
    public async Task Sign_out_ends_the_token_on_every_signed_in_route()
    {
        await app.CreateUser("acc-out", "secret");
        var token = await app.Login("acc-out", "secret");
        Assert.Equal(200, (await app.Client(token).Send(HttpMethod.Get, "api/admin/Account/Logout")).Code());

        // The token still carries a valid signature here, so this refusal shows that validation
        // checks more than the signature and lifetime.
        Assert.Equal(HttpStatusCode.Unauthorized, await app.Client(token).StatusOf("api/admin"));
        Assert.Equal(HttpStatusCode.Unauthorized, await app.Client(token).StatusOf("/.Admin/Api/role/list"));
        // The log page route takes POST, which StatusOf cannot send, so the request is made
        // directly.
        var log = await app.Client(token).PostAsync("api/admin/Log/appLog/Pagination", System.Net.Http.Json.JsonContent.Create(new { page = 1, rows = 10 }));
        Assert.Equal(HttpStatusCode.Unauthorized, log.StatusCode);
    }

    [Fact]
    public async Task A_newer_sign_in_ends_the_older_token()
    {
        await app.CreateUser("acc-twice", "secret");
        var first = await app.Login("acc-twice", "secret");
        var second = await app.Login("acc-twice", "secret");

        // Signing in again makes the earlier token refused while the new one works.
        Assert.Equal(HttpStatusCode.Unauthorized, await app.Client(first).StatusOf("api/admin"));
        Assert.Equal(HttpStatusCode.OK, await app.Client(second).StatusOf("api/admin"));
    }

    [Fact]
    public async Task A_wrong_password_and_an_unknown_account_are_refused_with_the_service_message()
    {
        await app.CreateUser("acc-wrong", "secret");
        foreach (var (account, password) in new[] { ("acc-wrong", "not-it"), ("acc-nobody", "secret") })
        {
            var login = await app.Client().Send(HttpMethod.Post, "api/admin/Account/Login", new { fullName = account, password });
            // Failure arrives as Code 500 inside an HTTP 200 answer, with one message for a wrong
            // password and for an unknown account alike.
            Assert.Equal(500, login.Code());
            Assert.Equal("账号或者密码错误", login.GetProperty("msg").GetString());
        }
    }
}
