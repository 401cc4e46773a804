// Stand-in for the maker's unpublished framework (Jalrano): a module's service registration.
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace Jalrano.Models;

public interface IAppStartup
{
    void ConfigureServices(IServiceCollection services, IConfiguration configuration);
}
