/*
 * Sits between LogController and AppLogService and forwards paged log queries unchanged, so the
 * filtering and ordering rules live in AppLogService.
 */
using Jalrano.AdminApplication.Entity;
using Jalrano.Models;
using System.Threading.Tasks;

namespace Jalrano.AdminApplication.Application
{
    public class LogApplication : IService
    {
        private readonly AdminApplication.AppLog.AppLogService appLogService;
        public LogApplication(AdminApplication.AppLog.AppLogService appLogService)
        {
            this.appLogService = appLogService;
        }

        /// <summary> 分页 </summary>
        /// <param name="pagination"></param>
        /// <returns></returns>
        public async Task<QueryResult> GetPaginaList(Pagination pagination)
        {
            // The QueryResult comes back as is, with Count holding all matches and Data the
            // current page.
            return await appLogService.GetPaginaList(pagination);
        }
    }
}
