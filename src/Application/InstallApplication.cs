/*
 * Brings the database schema up to date at install time by resolving the context from the injected
 * provider and applying any migrations it has not run yet.
 */
using Jalrano.AdminApplication.Infrastructure;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;

namespace Jalrano.AdminApplication.Application
{
	public class InstallApplication
	{
		/// <summary> 服务注入实现 </summary>
		private readonly IServiceProvider provider;

		/// <summary> 构造注入对象 </summary>
		///  <param name="provider"></param>
		public InstallApplication(IServiceProvider provider)
		{
			this.provider = provider;
		}

		/// <summary> 开始安装 </summary>
		public void Install()
		{
			//数据库迁移
			BaseDbContext context = provider.GetService<BaseDbContext>();
			// Migrate is called only when pending migrations exist, so an already current database
			// is left alone.
			if (context.Database.GetPendingMigrations().ToList().Any())
			{
				context.Database.Migrate();
			}
		}
	}
}
