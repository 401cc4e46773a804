using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text.Json;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using MySqlConnector;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Jalrano.AdminApplication.Tests;

[CollectionDefinition("app")]
public class AppCollection : ICollectionFixture<AppFactory>
{
}

/// <summary>
/// Starts the real program on a MariaDB database of its own, dropped and created anew first.
/// </summary>
public class AppFactory : WebApplicationFactory<Program>
{
    private readonly string connectionString;

    public AppFactory() : this("jalrano_test")
    {
    }

    internal AppFactory(string database)
    {
        var server = "Server=127.0.0.1;Port=3306;User=jalrano;Password=jalrano;";
        using (var connection = new MySqlConnection(server))
        {
            connection.Open();
            using var command = connection.CreateCommand();
            command.CommandText = $"DROP DATABASE IF EXISTS `{database}`; CREATE DATABASE `{database}` CHARACTER SET utf8mb4;";
            command.ExecuteNonQuery();
        }
        connectionString = server + "Database=" + database + ";";
    }

    protected override void ConfigureWebHost(IWebHostBuilder builder)
    {
        builder.UseSetting("ConnectionStrings:DefaultConnection", connectionString);
    }

    /// <summary> A client that sends the token of a signed-in account, or none. </summary>
    public HttpClient Client(string token = null)
    {
        var client = CreateClient();
        if (token != null)
        {
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
        }
        return client;
    }

    /// <summary> Makes a user through POST api/admin/User/SaveForm and returns its Id. </summary>
    public async Task<string> CreateUser(string account, string password, string roleId = null)
    {
        var saved = await Client().Send(HttpMethod.Post, "api/admin/User/SaveForm", new { account, password, fullName = account + " name", roleId, enabled = 1 });
        Assert.Equal(200, saved.GetProperty("code").GetInt32());
        return await IdOf(Client(), "api/admin/User/List", account, "account");
    }

    /// <summary> The Id of the row that a list route answers with the given value in the given field. </summary>
    public async Task<string> IdOf(HttpClient client, string listPath, string value, string field = "fullName")
    {
        var list = await client.Send(HttpMethod.Get, listPath);
        return list.Data().EnumerateArray().Single(r => r.GetProperty(field).GetString() == value).GetProperty("id").GetString();
    }

    /// <summary> Signs in through POST api/admin/Account/Login and returns the token, or null when refused. </summary>
    public async Task<string> Login(string account, string password)
    {
        var result = await Client().Send(HttpMethod.Post, "api/admin/Account/Login", new { fullName = account, password });
        return result.GetProperty("code").GetInt32() == 200 ? result.GetProperty("data").GetProperty("token").GetProperty("token").GetString() : null;
    }

    /// <summary> A client signed in as a new user of its own. </summary>
    public async Task<HttpClient> SignedIn(string account, string roleId = null)
    {
        await CreateUser(account, "pw", roleId);
        return Client(await Login(account, "pw"));
    }
}

public static class HttpClientExtensions
{
    /// <summary> Sends a request, with body as JSON when given, and reads the ResultValue it answers. </summary>
    public static async Task<JsonElement> Send(this HttpClient client, HttpMethod method, string path, object body = null)
    {
        var request = new HttpRequestMessage(method, path);
        if (body != null)
        {
            request.Content = JsonContent.Create(body);
        }
        var response = await client.SendAsync(request);
        Assert.Equal(System.Net.HttpStatusCode.OK, response.StatusCode);
        return await response.Content.ReadFromJsonAsync<JsonElement>();
    }

    /// <summary> The HTTP status of a GET, for the routes that a refused token must not open. </summary>
    public static async Task<System.Net.HttpStatusCode> StatusOf(this HttpClient client, string path)
    {
        return (await client.GetAsync(path)).StatusCode;
    }

    public static int Code(this JsonElement result) => result.GetProperty("code").GetInt32();

    public static JsonElement Data(this JsonElement result) => result.GetProperty("data");
}
