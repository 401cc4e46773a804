using Jalrano.AdminApplication.Entity;
using Jalrano.AdminApplication.Infrastructure.Cache;
using Jalrano.AdminApplication.Infrastructure.Interface;
using Jalrano.AdminApplication.Json;
using Jalrano.Enum;
using Jalrano.Model;
using Jalrano.Offices;
using Microsoft.EntityFrameworkCore;

namespace Jalrano.AdminApplication.Infrastructure.Service
{
    public class BConfigService : BaseEntityService<BConfigEntity>, IService
    {
        public BConfigService(AdminDbContext dbContext) : base(dbContext)
        {
        }
    }
}
