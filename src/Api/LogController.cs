/*
 * Serves paged application-log queries to authorized callers. The Pagination body goes through
 * LogApplication to AppLogService, and the count and rows come back in Data.
 */
using Jalrano.AdminApplication.Application;
using Jalrano.Models;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System.Threading.Tasks;
using VelteNo.Host.Controllers;

namespace Jalrano.AdminApplication.Api
{
    [Authorize]
    public class LogController : BaseAdminController
    {

        private readonly LogApplication logApplication;
        public LogController(LogApplication logApplication)
        {
            this.logApplication = logApplication;
        }

        /// <summary> 获取分页查询 </summary>
        [HttpPost("appLog/Pagination")]
        public async Task<ResultValue> PaginaList(Pagination pagination)
        {
            ResultValue result = ResultValue.Current;
            // Filtering by ConditionJson and newest-first ordering happen in AppLogService, not in
            // this action.
            result.Data = await logApplication.GetPaginaList(pagination);
            return result;
        }
         
    } 
}
