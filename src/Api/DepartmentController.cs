/*
 * Serves department records over HTTP by passing each request to the injected DepartmentService
 * and placing its result in the Data of a ResultValue. Get, Delete, List and PaginaList return the
 * service's result unchanged. Only SaveForm turns the service's affected-row count into a status
 * code and a message.
 */
using Jalrano.AdminApplication.Department;
using Jalrano.AdminApplication.Entity;
using Jalrano.Models;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using System.Threading.Tasks;
using VelteNo.Host.Controllers;

namespace Jalrano.AdminApplication.Api
{

    public class DepartmentController : BaseAdminController
    {
        private readonly DepartmentService service;
        public DepartmentController(DepartmentService service)
        {
            this.service = service;
        }

        [HttpGet("{id}")]
        public async Task<ResultValue> Get(string id)
        {
            ResultValue result = ResultValue.Current;
            result.Data = await service.GetEntity(id);
            return result;
        } 
        [HttpDelete("{id}")]
        public async Task<ResultValue> Delete(string id)
        {
            ResultValue result = ResultValue.Current;
            // Whatever Remove returns is placed in Data without being checked, so the caller sees
            // the service's result directly.
            result.Data = await service.Remove(id);
            return result;
        }

        [HttpGet("List")]
        public async Task<ResultValue> List()
        {
            ResultValue result = ResultValue.Current;
            // Ordering by SortCode is part of the query, so sorting runs before ToListAsync loads
            // the rows.
            result.Data = await service.Find().OrderBy(t => t.SortCode).ToListAsync();
            return result;
        }

        [HttpPost("SaveForm")]
        public async Task<ResultValue> SaveFormAsync(DepartmentEntity entity)
        {
           ResultValue result = ResultValue.Current;
            var state = await service.SaveForm(entity);
            // Only a positive row count from SaveForm counts as success. Zero or a negative value
            // gives Fail and the "save failed" message.
            result.Code = state > 0 ? CodeStatus.Success : CodeStatus.Fail;
            result.Msg = state > 0 ? "保存成功" : "保存失败";
            return result;
        }

        /// <summary> 获取分页查询 </summary>
        [HttpPost("PaginaList")]
        public async Task<ResultValue> PaginaList(Pagination pagination)
        {
            ResultValue result = ResultValue.Current;
            result.Data = await service.GetPaginaList(pagination);
            return result;
        }
    }
}
