/*
 * Tests key-value settings. One test posts through api/admin/BConfig and reads the stored JSON
 * value back as an object by its key. The others call BConfigApplication and
 * ClientsDataApplication directly, each call in a scope of its own as one request would be. They
 * cover reading by name and by group, refusing a duplicate, saving from dictionaries as upserts,
 * and the Init payload built from settings and the current user's claim.
 */
using System.Security.Claims;
using Jalrano.AdminApplication.Application;
using Jalrano.AdminApplication.Entity;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Jalrano.AdminApplication.Tests;

[Collection("app")]
public class SettingsTests(AppFactory app)
{
    [Fact]
    public async Task A_setting_posted_to_api_admin_BConfig_reads_back_as_json_by_its_key()
    {
        var client = app.Client();
        Assert.Equal(200, (await client.Send(HttpMethod.Post, "api/admin/BConfig", new { bName = "cfg-site", bValues = "{\"title\":\"Site\"}" })).Code());
        Assert.Equal("Site", (await client.Send(HttpMethod.Get, "api/admin/BConfig/cfg-site")).Data().GetProperty("title").GetString());
        // An unknown key gives an empty JSON object rather than null or an error.
        Assert.Empty((await client.Send(HttpMethod.Get, "api/admin/BConfig/cfg-missing")).Data().EnumerateObject());
    }

    /// <summary> Runs one call on BConfigApplication in a scope of its own, as one request does. </summary>
    private async Task<T> Config<T>(Func<BConfigApplication, Task<T>> call)
    {
        using var scope = app.Services.CreateScope();
        return await call(scope.ServiceProvider.GetRequiredService<BConfigApplication>());
    }

    [Fact]
    public async Task BConfigApplication_reads_by_name_and_group_refuses_a_new_duplicate_and_upserts_dictionaries()
    {
        await Config(c => c.SaveForm(new BConfigEntity { BName = "app-a", BValues = "1", BGroup = "app-g" }));
        await Config(c => c.SaveForm(new List<BConfigEntity> { new() { BName = "app-b", BValues = "2", BGroup = "app-g" } }));
        // Saving one new entity under an existing BName throws. GetValue below still reads 1, so
        // that save does not overwrite, unlike the dictionary saves further down.
        await Assert.ThrowsAsync<Exception>(() => Config(c => c.SaveForm(new BConfigEntity { BName = "app-a", BValues = "x" })));

        Assert.Equal("1", await Config(c => c.GetValue("app-a")));
        // A missing name gives an empty string, not null.
        Assert.Equal("", await Config(c => c.GetValue("app-missing")));
        // Both app-a and app-b carry the group app-g, even though they were saved through
        // different overloads.
        Assert.Equal(new[] { "1", "2" }, (await Config(c => c.GetGroupValue("app-g"))).Order());
        Assert.Empty(await Config(c => c.GetGroupValue("app-missing")));

        // app-a goes from 1 to 10 and app-c is added, so SaveFormDictionary inserts or updates by
        // name.
        await Config(c => c.SaveFormDictionary(new Dictionary<string, string> { ["app-a"] = "10", ["app-c"] = "3" }));
        Assert.Equal("10", await Config(c => c.GetValue("app-a")));
        Assert.Equal("3", await Config(c => c.GetValue("app-c")));
        await Config(c => c.SaveFormGroupDictionary("app-h", new Dictionary<string, string> { ["app-d"] = "4" }));
        // Saving app-d again under the same group replaces its value. FindGroup reads 5 and the
        // group holds one row, not two.
        await Config(c => c.SaveFormGroupDictionary("app-h", new Dictionary<string, string> { ["app-d"] = "5" }));
        // FindGroup gives the group's values as a JSON object keyed by name.
        Assert.Equal("5", (await Config(c => c.FindGroup("app-h")))["app-d"].GetValue<string>());
        Assert.Single(await Config(c => c.GetGroupEntity("app-h")));

        // Names with no row are left out of the result rather than mapped to empty values.
        var found = await Config(c => c.FindComEntity(new List<string> { "app-a", "app-c", "app-missing" }));
        Assert.Equal(new Dictionary<string, string> { ["app-a"] = "10", ["app-c"] = "3" }, found);
    }

    [Fact]
    public async Task ClientsData_Init_gives_the_site_settings_and_the_signed_in_operator()
    {
        var userId = await app.CreateUser("init-user", "pw");
        // Init reads the site title and logo from the webName and webLogo settings saved here.
        await Config(c => c.SaveFormDictionary(new Dictionary<string, string> { ["webName"] = "Back end", ["webLogo"] = "/logo.png" }));
        using var scope = app.Services.CreateScope();
        // Init takes the operator from the current HTTP context, so the test plants a context
        // whose user carries a single Id claim with the new user's id.
        scope.ServiceProvider.GetRequiredService<IHttpContextAccessor>().HttpContext = new DefaultHttpContext
        {
            User = new ClaimsPrincipal(new ClaimsIdentity(new[] { new Claim("Id", userId) }, "test"))
        };

        // The result is serialised to JSON so that its nested properties can be read by name, as
        // in a response.
        var init = System.Text.Json.JsonSerializer.SerializeToElement(await scope.ServiceProvider.GetRequiredService<ClientsDataApplication>().Init());
        Assert.Equal("Back end", init.GetProperty("logoInfo").GetProperty("title").GetString());
        Assert.Equal("/logo.png", init.GetProperty("logoInfo").GetProperty("image").GetString());
        // The full name is the account followed by " name", as the api tests also see for users
        // made by CreateUser.
        Assert.Equal("init-user name", init.GetProperty("userInfo").GetProperty("userName").GetString());
    }
}
