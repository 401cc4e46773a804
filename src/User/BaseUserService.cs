/*
 * Reads and writes user rows through BaseDbContext using the generic entity service helpers.
 * Saving inserts when Id is empty and updates otherwise, stamping times with the local clock. The
 * enable toggle reuses that save path, and deletes look rows up first.
 */
using Cysharp.Text;
using Jalrano.AdminApplication.Entity;
using Jalrano.AdminApplication.Infrastructure.Service;
using Jalrano.AdminApplication.Extensions;
using Jalrano.Models;
using Microsoft.EntityFrameworkCore;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Jalrano.AdminApplication.User;

public class BaseUserService : BaseEntityService<BaseUserEntity>, IService
{
    public BaseUserService(BaseDbContext dbContext) : base(dbContext)
    { }
    /// <summary>
    /// 实体
    /// </summary>
    /// <param name="keyValue"></param>
    /// <returns></returns>
    public async Task<BaseUserEntity> GetEntity(string keyValue)
    {
        // Returns null when no user has this key.
        return await Find().Where(t => t.Id == keyValue).FirstOrDefaultAsync();
    }
    /// <summary>
    /// 禁用启用用户
    /// </summary>
    /// <param name="keyValue"></param>
    /// <returns></returns>
    public async Task<int> Enabled(string keyValue)
    {
        var user = await Find().Where(t => t.Id == keyValue).FirstOrDefaultAsync();
        ArgumentNullException.ThrowIfNull(user, nameof(keyValue));
        // The flag flips: 1 becomes 0 and any other value becomes 1. The save then takes the
        // update path because the user already has an Id, which refreshes ModifyDate.
        user.Enabled = user.Enabled == 1 ? 0 : 1;
        return await this.SaveForm(user);
    }

    /// <summary>
    /// 保存表单（新增、修改）
    /// </summary>
    /// <param name="entity">实体对象</param>
    /// <returns></returns>
    public async Task<int> SaveForm(BaseUserEntity entity)
    {
        //新增
        if (string.IsNullOrEmpty(entity.Id))
        {
            // New users get both timestamps; existing users only get ModifyDate, with CreateDate
            // left as supplied.
            entity.CreateDate = DateTime.Now;
            entity.ModifyDate = DateTime.Now;
            return await this.AddAsync(entity);
        }
        entity.ModifyDate = DateTime.Now;
        return await this.UpdateAsync(entity);
    }
    /// <summary>
    /// 保存表单（新增、修改）
    /// </summary>
    /// <param name="list">实体对象列表</param>
    /// <returns></returns>
    public async Task<int> SaveForm(List<BaseUserEntity> list)
    {
        foreach (var item in list)
        {
            if (string.IsNullOrEmpty(item.Id))
            {
                // In this batch overload a new item gets only CreateDate. Every staged change is
                // written by the single SaveChangesAsync below.
                item.CreateDate = DateTime.Now;
                await _context.AddAsync(item);
                continue;
            }
            item.ModifyDate = DateTime.Now;
            _context.Update(item);
        }
        return await _context.SaveChangesAsync();
    }
    /// <summary>
    /// 删除表单
    /// </summary>
    /// <param name="id">主键值</param>
    /// <returns></returns>
    public async Task<int> Remove(string id)
    {
        var entity = await Find().Where(t => t.Id == id).FirstOrDefaultAsync();
        // A missing user throws ArgumentNullException named after id.
        ArgumentNullException.ThrowIfNull(entity, nameof(id));
        return await this.RemoveAsync(entity);
    }
    /// <summary>
    /// 删除多个表单
    /// </summary>
    /// <param name="ids">主键值数组</param>
    /// <returns></returns>
    public async Task<int> Remove(List<string> ids)
    {
        var data = await Find().Where(t => ids.Contains(t.Id)).ToListAsync();
        // Unknown ids are ignored; if none match, the method returns 0 without a remove call.
        if (data.Count == 0) { return 0; }
        return await this.RemoveRangeAsync(data);
    }
}
