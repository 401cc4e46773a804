/*
 * Checks new organizations for duplicates before handing them to the organize service to save, and
 * passes batch removals to that service unchanged.
 */
using Jalrano.AdminApplication.Entity;
using Jalrano.AdminApplication.Infrastructure.Interface;
using Jalrano.AdminApplication.Infrastructure.Service;
using Microsoft.EntityFrameworkCore;

namespace Jalrano.AdminApplication.Application
{
	public class OrganizeApplication : IService
	{
		private readonly OrganizeService organizeService;

		public OrganizeApplication(OrganizeService organizeService)
        {
			this.organizeService = organizeService;
		}
		/// <summary> 保存 </summary>
		public async Task<int> SubmitForm(OrganizeEntity entity)
		{
			// Only new records, with no Id, are checked; a match on either EnCode or FullName
			// rejects the save, so reusing an existing name with a fresh code still throws.
			if (string.IsNullOrEmpty(entity.Id))
			{
				if (await organizeService.FindNoTracking().Where(t=>t.EnCode == entity.EnCode || t.FullName == entity.FullName).AnyAsync())
				{
					throw new Exception("该组织已存在,不可重复添加!");
				}
			}
			return await organizeService.SaveForm(entity);
		}
		/// <summary> 删除 </summary>
		public async Task<int> Remove(List<string> ids)
		{
			return await organizeService.Remove(ids);
		}
	}
}
