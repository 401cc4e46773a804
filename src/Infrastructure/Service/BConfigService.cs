/*
 * Gives BConfigEntity records all of the base service's create, read, update, delete and enable
 * operations without adding any members of its own.
 */
using Jalrano.AdminApplication.Entity;
using Jalrano.AdminApplication.Infrastructure.Interface;
using Jalrano.AdminApplication.Json;
using Jalrano.Models;
using Microsoft.EntityFrameworkCore;

namespace Jalrano.AdminApplication.Infrastructure.Service
{
    public class BConfigService : BaseEntityService<BConfigEntity>, IService
    {
        public BConfigService(BaseDbContext dbContext) : base(dbContext)
        {
        }
    }
}
