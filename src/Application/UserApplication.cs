/*
 * Serves both user controllers on top of the Infrastructure BaseUserService. A new user's password
 * is stored as MD5(plain + Secretkey) with a new Secretkey, the way AccountService.Login checks it;
 * an edit never changes Password or Secretkey. Resetting and revising a password set both anew and
 * save through BaseUserService.RevisePassword.
 */
using Jalrano.AdminApplication.BaseUser.Model;
using Jalrano.AdminApplication.Entity;
using Jalrano.AdminApplication.Infrastructure.Interface;
using Jalrano.AdminApplication.Infrastructure.Service;
using Jalrano.AdminApplication.Model;
using Jalrano.Models;
using Jalrano.Utility;
using Microsoft.EntityFrameworkCore;

namespace Jalrano.AdminApplication.Application;

public class UserApplication(BaseUserService baseUserService, IOperatorHandler operatorHandler) : IService
{
    public async Task<BaseUserEntity> GetUserEntity(string id)
    {
        return await baseUserService.GetEntity(id);
    }

    public async Task<List<BaseUserEntity>> List()
    {
        return await baseUserService.FindNoTracking().ToListAsync();
    }

    public async Task<QueryResult> PaginaList(Pagination pagination)
    {
        return await baseUserService.GetPaginaList(pagination);
    }

    public async Task<QueryResult> Pagination(Pagination pagination)
    {
        return await PaginaList(pagination);
    }

    /// <summary> 启用或禁用 </summary>
    public async Task<int> Enabled(string id)
    {
        return await baseUserService.Enabled(id);
    }

    public async Task<int> Remove(string id)
    {
        return await RemoveForm(new List<string> { id });
    }

    public async Task<int> RemoveForm(List<string> ids)
    {
        return await baseUserService.Remove(ids);
    }

    public async Task<int> UserSaveForm(BaseUserModel model)
    {
        return await SaveFormAsync(model.ToEntity());
    }

    public async Task<int> SaveFormAsync(BaseUserEntity entity)
    {
        if (string.IsNullOrEmpty(entity.Id))
        {
            if (await baseUserService.FindNoTracking().Where(t => t.Account == entity.Account).AnyAsync())
            {
                throw new Exception("该账户已存在,不可重复添加!");
            }
            // A user saved without a password gets none, and signs in only after a reset.
            if (!string.IsNullOrEmpty(entity.Password))
            {
                NewPassword(entity, entity.Password);
            }
        }
        else
        {
            // Null values are left out of the update, so the stored password stays.
            entity.Password = null;
            entity.Secretkey = null;
        }
        return await baseUserService.SaveForm(entity);
    }

    /// <summary> 重置用户密码 </summary>
    public async Task<int> ResetPassword(PasswordResetModel model)
    {
        if (string.IsNullOrEmpty(model.Password) || model.Password != model.ConfirmPassword)
        {
            throw new Exception("密码不能为空，且两次输入的密码必须一致");
        }
        var entity = await baseUserService.GetEntity(model.UserId);
        ArgumentNullException.ThrowIfNull(entity, "参数错误!");
        NewPassword(entity, model.Password);
        return await baseUserService.RevisePassword(entity.Id);
    }

    /// <summary> 修改当前登录用户密码 </summary>
    public async Task<int> RevisePassword(PassWordModel model)
    {
        var entity = await baseUserService.GetEntity(operatorHandler.Current.UserId);
        if (entity.Password != MD5Hash.GetMd5(model.OldPassword + entity.Secretkey))
        {
            throw new Exception("原密码错误");
        }
        NewPassword(entity, model.NewPassword);
        return await baseUserService.RevisePassword(entity.Id);
    }

    private static void NewPassword(BaseUserEntity entity, string password)
    {
        entity.Secretkey = Guid.NewGuid().ToString("N");
        entity.Password = MD5Hash.GetMd5(password + entity.Secretkey);
    }
}
