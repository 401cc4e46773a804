/*
 * Entity Framework Core context for the admin schema. It is built on the generic AppDbContext base
 * and exposes thirteen DbSet properties, one per table: organizations, departments, roles, users,
 * menus, buttons, user relations, dictionary categories and details, authorizations,
 * configuration, application clients and logs. The role, user and user-relation services take it
 * through their constructors. Startup registers it with either the MySQL or the SQL Server
 * provider.
 */
using Jalrano.AdminApplication.Entity;
using Jalrano.AdminApplication.Extensions;
using Jalrano.AdminApplication.Service;
using Jalrano.Models;
using Microsoft.EntityFrameworkCore;
using Pomelo.EntityFrameworkCore.MySql.Infrastructure;

namespace Jalrano.AdminApplication;

public class BaseDbContext : AppDbContext<BaseDbContext>
{
    public BaseDbContext(DbContextOptions<BaseDbContext> options) : base(options)
    {

    }
    /// <summary>
    /// 机构
    /// </summary>
    public DbSet<OrganizeEntity> OrganizeEntity { get; set; }
    /// <summary>
    /// 部门
    /// </summary>
    public DbSet<DepartmentEntity> DepartmentEntity { get; set; }
    /// <summary>
    /// 角色
    /// </summary>
    public DbSet<RoleEntity> RoleEntity { get; set; }
    /// <summary>
    /// 用户
    /// </summary>
    public DbSet<BaseUserEntity> BaseUserEntity { get; set; }
    /// <summary>
    /// 菜单
    /// </summary>
    public DbSet<ModuleEntity> ModuleEntity { get; set; }
    /// <summary>
    /// 按钮
    /// </summary>
    public DbSet<ModuleButtonEntity> ModuleButtonEntity { get; set; }
    /// <summary>
    /// 用户关系
    /// </summary>
    public DbSet<UserRelationEntity> UserRelationEntity { get; set; }
    /// <summary>
    /// 数据字典分类
    /// </summary>
    public DbSet<DataItemEntity> DataItemEntity { get; set; }
    /// <summary>
    /// 数据字典明细
    /// </summary>
    public DbSet<DataItemDetailEntity> DataItemDetailEntity { get; set; }
    /// <summary>
    /// 授权
    /// </summary>
    public DbSet<AuthorizeEntity> AuthorizeEntity { get; set; }
    /// <summary>
    /// 配置文件
    /// </summary>
    public DbSet<BConfigEntity> BConfigEntity { get; set; }
    /// <summary>
    /// 应用程序
    /// </summary>
    public DbSet<AppClientEntity> AppClientEntity { get; set; }
    /// <summary>
    /// 日志
    /// </summary>
    public DbSet<AppLogEntity> AppLogEntity { get; set; }

    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        // The base configuration runs first, so the column names set below are applied after it
        // and take effect for these two keys.
        base.OnModelCreating(modelBuilder);
        // 给定的SQL按ModuleId、ModuleButtonId列查询
        modelBuilder.Entity<ModuleEntity>().Property(t => t.Id).HasColumnName("ModuleId");
        // Both entities keep the property name Id in code and only the database column name
        // changes, so LINQ queries still filter on Id.
        modelBuilder.Entity<ModuleButtonEntity>().Property(t => t.Id).HasColumnName("ModuleButtonId");
    }
}
