/*
 * Tests the AppClient controller from key generation to deletion. It then checks request
 * signatures by calling AppClientApplication.Verify straight from the container with signs made by
 * CryptoUnit.GetSign.
 */
using System.Text.Json;
using System.Text.RegularExpressions;
using Jalrano.AdminApplication.Application;
using Jalrano.AdminApplication.Extensions;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Jalrano.AdminApplication.Tests;

[Collection("app")]
public class AppClientTests(AppFactory app)
{
    /// <summary>
    /// Creates a client by name and finds it on the first page of 100 rows; Single fails if the
    /// name is missing or repeated, so each test uses a name of its own.
    /// </summary>
    private async Task<JsonElement> Created(HttpClient client, string name)
    {
        Assert.Equal(200, (await client.Send(HttpMethod.Get, $"api/admin/AppClient/Create/{name}")).Code());
        var page = (await client.Send(HttpMethod.Post, "api/admin/AppClient/Pagination", new { page = 1, rows = 100 })).Data();
        return page.GetProperty("data").EnumerateArray().Single(c => c.GetProperty("name").GetString() == name);
    }

    [Fact]
    public async Task Clients_are_generated_created_paged_read_and_deleted()
    {
        var client = app.Client();
        var generated = (await client.Send(HttpMethod.Get, "api/admin/AppClient/generate")).Data();
        // A generated key is "Y", the current yyyyMM and 16 more digits; 6 + 16 gives the 22
        // digits that a created key is checked for below.
        Assert.Matches("^Y" + DateTime.Now.ToString("yyyyMM") + "[0-9]{16}$", generated.GetProperty("appKey").GetString());
        Assert.Matches("^[0-9A-Za-z]{32}$", generated.GetProperty("appSecret").GetString());

        var created = await Created(client, "client-a");
        var id = created.GetProperty("id").GetString();
        Assert.Matches("^Y[0-9]{22}$", created.GetProperty("appKey").GetString());
        Assert.Equal("client-a", (await client.Send(HttpMethod.Get, $"api/admin/AppClient/{id}")).Data().GetProperty("name").GetString());
        Assert.Equal(1, (await client.Send(HttpMethod.Delete, $"api/admin/AppClient/{id}")).Data().GetInt32());
        // After deletion, the read still answers 200 but with null data.
        Assert.Equal(JsonValueKind.Null, (await client.Send(HttpMethod.Get, $"api/admin/AppClient/{id}")).Data().ValueKind);
    }

    [Fact]
    public async Task Verify_accepts_a_fresh_signature_of_the_secret_and_refuses_a_wrong_or_stale_one()
    {
        var created = await Created(app.Client(), "client-sign");
        var appKey = created.GetProperty("appKey").GetString();
        var secret = created.GetProperty("appSecret").GetString();
        var data = new Dictionary<string, object> { ["order"] = "42", ["amount"] = 7 };
        var now = UnixTimeUtil.DtToUnix(DateTime.Now);
        // A timestamp 11 minutes old must be refused, so the accepted window is shorter than that.
        var stale = UnixTimeUtil.DtToUnix(DateTime.Now.AddMinutes(-11));

        using var scope = app.Services.CreateScope();
        // Resolved inside a scope because the program registers its services as scoped.
        var verifier = scope.ServiceProvider.GetRequiredService<AppClientApplication>();
        Assert.True(await verifier.Verify(CryptoUnit.GetSign(data, secret, now), appKey, now, data));
        Assert.False(await verifier.Verify(CryptoUnit.GetSign(data, "not-the-secret", now), appKey, now, data));
        Assert.False(await verifier.Verify(CryptoUnit.GetSign(data, secret, stale), appKey, stale, data));
    }
}
