/*
 * Writes three log rows straight into the database, then pages them through the log route as a
 * signed-in user and compares the returned messages in order. The rows go in through a scope of
 * their own. That scope is disposed before any request is sent, so the rows are already saved when
 * the route reads them.
 */
using Jalrano.AdminApplication.Entity;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Jalrano.AdminApplication.Tests;

[Collection("app")]
public class LogTests(AppFactory app)
{
    [Fact]
    public async Task The_log_pages_its_rows_newest_first_by_application_key_logger_and_date()
    {
        using (var scope = app.Services.CreateScope())
        {
            var db = scope.ServiceProvider.GetRequiredService<BaseDbContext>();
            db.AddRange(
                new AppLogEntity { Application = "log-app", Logger = "log.Orders", Message = "order saved", Logged = new DateTime(2026, 3, 1, 10, 0, 0) },
                new AppLogEntity { Application = "log-app", Logger = "log.Users", Message = "user saved", Logged = new DateTime(2026, 3, 2, 23, 30, 0) },
                new AppLogEntity { Application = "log-other", Logger = "log.Orders", Message = "order failed", Logged = new DateTime(2026, 3, 5, 8, 0, 0) });
            db.SaveChanges();
        }
        var client = await app.SignedIn("log-admin");

        async Task<List<string>> Messages(string condition)
        {
            var page = (await client.Send(HttpMethod.Post, "api/admin/Log/appLog/Pagination", new { page = 1, rows = 10, conditionJson = condition })).Data();
            return page.GetProperty("data").EnumerateArray().Select(r => r.GetProperty("message").GetString()).ToList();
        }
        // Only the two log-app rows match, and the one logged later comes first, so the page is
        // sorted by Logged, newest first.
        Assert.Equal(new[] { "user saved", "order saved" }, await Messages("{\"application\":\"log-app\"}"));
        // key matches part of the message and logger matches part of the logger name. Both order
        // rows match across the two applications, newest first, while the user row is left out.
        Assert.Equal(new[] { "order failed", "order saved" }, await Messages("{\"key\":\"order\",\"logger\":\"log.Ord\"}"));
        // The range takes both rows of its two days, including the late-evening one, so its upper
        // bound covers all of its last day. The later order failed row falls outside it.
        Assert.Equal(new[] { "user saved", "order saved" }, await Messages("{\"logged\":[\"2026-03-01\",\"2026-03-02\"]}"));
    }
}
