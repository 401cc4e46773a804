/*
 * Handles module reads and writes by building queries over the module service's FindNoTracking set
 * and passing saves, removals and enabling on to that service.
 */
using Jalrano.AdminApplication.Entity;
using Jalrano.AdminApplication.Infrastructure.Interface;
using Jalrano.AdminApplication.Infrastructure.Service;
using Microsoft.EntityFrameworkCore;
using System.Threading.Tasks;

namespace Jalrano.AdminApplication.Application
{
	public class ModuleApplication : IService
	{
		private readonly ModuleService moduleService;
		private readonly ModuleButtonService moduleButtonService;

		public ModuleApplication(ModuleService moduleService, ModuleButtonService moduleButtonService)
		{
			this.moduleService = moduleService;
			this.moduleButtonService = moduleButtonService;
		}
		public async Task<ModuleEntity> GetEntity(string id)
		{
			// Yields null when no module has this id, since FirstOrDefaultAsync returns the
			// default for a reference type.
			return await moduleService.FindNoTracking().FirstOrDefaultAsync(x => x.Id == id);
		}
		/// <summary> 获取模块列表 </summary>
		public async Task<List<ModuleEntity>> GetList(string parentid = "")
		{
			// Sorts by ascending SortCode, with ties ordered newest ModifyDate first; the query
			// runs only when one of the ToListAsync calls below executes it.
			var _data = moduleService.FindNoTracking().OrderBy(o => o.SortCode).ThenByDescending(o => o.ModifyDate);
			// A null or empty parentid skips the filter, so the default call lists every module at
			// all levels.
			if (!string.IsNullOrEmpty(parentid))
			{
				return await _data.Where(t => t.ParentId == parentid).ToListAsync();
			}
			return await _data.ToListAsync();
		}

		/// <summary> 保存 </summary>
		public async Task<int> SaveForm(ModuleEntity entity)
		{
			// An empty Id marks a new record, which starts with DeleteMark 0; an existing record
			// keeps its current value.
			if (string.IsNullOrEmpty(entity.Id))
			{
				entity.DeleteMark = 0;
			}
			return await moduleService.SaveForm(entity);
		}
		/// <summary> 删除 </summary>
		public async Task<int> Remove(string id)
		{
			return await moduleService.Remove(id);
		}
		/// <summary> 删除 </summary>
		public async Task<int> Remove(List<string> ids)
		{
			return await moduleService.Remove(ids);
		}
		internal async Task<object> Enabled(string id)
		{
			return await moduleService.Enabled(id);
		}
	}
}
