/*
 * Builds the web host, registers every IService class as scoped and runs the installer once. It
 * then serves MVC controllers and a minimal-API group under /.Admin/Api that needs a signed-in
 * user, and thrown exceptions reach clients as ResultValue bodies.
 */
using Jalrano;
using Jalrano.AdminApplication;
using Jalrano.AdminApplication.Api;
using Jalrano.AdminApplication.Application;
using Jalrano.AdminApplication.Infrastructure;
using Jalrano.AdminApplication.Infrastructure.Interface;
using Microsoft.AspNetCore.Diagnostics;

var builder = WebApplication.CreateBuilder(args);
new Startup().ConfigureServices(builder.Services, builder.Configuration);
builder.Services.AddControllers();
builder.Services.AddHttpContextAccessor();
builder.Services.AddAuthorization();
// 注册全部服务：按自身，以及按它继承IService的接口
foreach (var type in typeof(Program).Assembly.GetTypes().Where(t => t.IsClass && !t.IsAbstract && !t.IsGenericTypeDefinition && typeof(IService).IsAssignableFrom(t)))
{
    builder.Services.AddScoped(type);
    // A class reached both as itself and through an IService-derived interface gets two separate
    // scoped registrations, so each route of resolution yields its own instance within a scope.
    foreach (var face in type.GetInterfaces().Where(i => i != typeof(IService) && typeof(IService).IsAssignableFrom(i)))
    {
        builder.Services.AddScoped(face, type);
    }
}
// OperatorHandler implements no IService, so the scan above misses it.
builder.Services.AddScoped<IOperatorHandler, OperatorHandler>();

var app = builder.Build();
// The installer gets a scope of its own so its scoped services are disposed before requests
// arrive.
using (var scope = app.Services.CreateScope())
{
    new InstallApplication(scope.ServiceProvider).Install();
}

// 抛出的异常以ResultValue返回，Msg为异常信息
app.UseExceptionHandler(error => error.Run(async context =>
{
    var result = ResultValue.Current;
    result.Code = CodeStatus.Error;
    result.Msg = context.Features.Get<IExceptionHandlerFeature>()?.Error.Message;
    // HTTP 200 is kept so clients read the failure from Code 500 and Msg.
    context.Response.StatusCode = StatusCodes.Status200OK;
    await context.Response.WriteAsJsonAsync(result);
}));
app.UseAuthentication();
app.UseAuthorization();
app.MapControllers();

var api = app.MapGroup("/.Admin/Api").RequireAuthorization();
api.DataItemExtent();
api.InstallExtent();
api.ModuleExtent();
api.OrganizeExtent();
api.PermissionExtent();
api.RoleExtent();
api.UserExtent();

app.Run();
