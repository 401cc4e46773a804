/*
 * Handles app-client records over HTTP through AppClientService: fetch and delete by id, a paged
 * list, and two ways of producing credentials. Generate only returns a new key and secret without
 * storing them. Create builds an entity with a fresh pair and saves it. Both build the key the
 * same way: the letter Y, the local year and month as yyyyMM, then RandomCode.CreateCode(16, 1).
 */
using Jalrano.AdminApplication.Entity;
using Jalrano.AdminApplication.Extensions;
using Jalrano.AdminApplication.Service.AppClient;
using Jalrano.Models;
using Microsoft.AspNetCore.Mvc;
using System.Threading.Tasks;
using VelteNo.Host.Controllers;

namespace Jalrano.AdminApplication.Controller
{
    /// <summary> 应用客户端 </summary>
    public class AppClientController : BaseAdminController
    {
        private readonly AppClientService appClientService;

        public AppClientController(AppClientService appClientService)
        {
            this.appClientService = appClientService;
        }

        [HttpGet("{id}")]
        public async Task<ResultValue> Get(string id)
        {
            ResultValue result = ResultValue.Current;
            result.Data = await appClientService.GetEntity(id);
            return result;
        }

        [HttpDelete("{id}")]
        public async Task<ResultValue> Delete(string id)
        {
            ResultValue result = ResultValue.Current;
            // Remove throws when no client has this id, so a missing id fails the request instead
            // of returning 0.
            result.Data = await appClientService.Remove(id);
            return result;
        }

        /// <summary> 生成AppKey和AppSecret </summary>
        /// <returns></returns>
        [HttpGet("generate")]
        public ResultValue Generate()
        {
            ResultValue result = ResultValue.Current;
            //AppKey前缀是Y+年月
            result.Data = new
            {
                AppKey = "Y" + DateTime.Now.ToString("yyyyMM") + RandomCode.CreateCode(16, 1),   //生成一个16位的随机数
                AppSecret = RandomCode.CreateCode(32, 2),                                        //生成一个32位的随机数
            };
            return result;
        }

        /// <summary> 新建对象 </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        [HttpGet("Create/{name}")]
        public async Task<ResultValue> Create(string name)
        {
            ResultValue result = ResultValue.Current;
            var entity = new AppClientEntity();
            entity.Name = name;
            entity.AppKey = "Y" + DateTime.Now.ToString("yyyyMM") + RandomCode.CreateCode(16,1);
            entity.AppSecret = RandomCode.CreateCode(32, 2);
            // The new entity has no Id, so SaveForm inserts it and stamps CreateDate. Success
            // means at least one row was written.
            var state = await appClientService.SaveForm(entity);
            result.Code = state > 0 ? CodeStatus.Success : CodeStatus.Fail;
            return result;
        }

        [HttpPost("Pagination")]
        public async Task<ResultValue> PaginaList(Pagination pagination)
        {
            ResultValue result = ResultValue.Current;
            // The service applies no filter from ConditionJson and no explicit ordering, only Skip
            // and Take.
            result.Data = await appClientService.GetPaginaList(pagination);
            return result;

        }

    }
}
