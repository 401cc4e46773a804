/*
 * Provides department lookups, saves, deletes and paged searches on the database context inherited
 * from BaseEntityService. SaveForm treats a null or empty Id as a new department and any other Id
 * as an update. It works either one row at a time through the base helpers, or for a whole list by
 * tracking each entity on _context and writing once. GetPaginaList parses the optional JSON in
 * Pagination.ConditionJson, adds one Where filter per supplied key, counts the matches, then pages
 * them by Page and Rows. DepartmentModel.ToEntity builds entities of the type handled here.
 */
using Jalrano.AdminApplication.Entity;
using Jalrano.AdminApplication.Infrastructure.Service;
using Jalrano.AdminApplication.Json;
using Jalrano.Models;
using Microsoft.EntityFrameworkCore;

namespace Jalrano.AdminApplication.Department;

/// <summary>
/// Reads go through the base class's Find query, and writes through its add, update and remove
/// helpers or, for the batch save, directly through _context.
/// </summary>
public class DepartmentService : BaseEntityService<DepartmentEntity>,IService
{
    /// <summary>
    /// Keeps no state of its own; the context passed in is handed to the base class.
    /// </summary>
    public DepartmentService(BaseDbContext dbContext) : base(dbContext)
    {
    }

    /// <summary>
    /// Exact key match; a missing department yields null rather than an exception.
    /// </summary>
    public async Task<DepartmentEntity> GetEntity(string keyValue)
    {
        return await base.Find().FirstOrDefaultAsync(t => t.Id == keyValue);
    }

    /// <summary>
    /// A new department gets CreateDate stamped with local time and is inserted by the base
    /// AddAsync. An existing one gets only ModifyDate refreshed and goes through UpdateAsync. The
    /// returned int comes straight from the base call.
    /// </summary>
    public async Task<int> SaveForm(DepartmentEntity entity)
    {
        if (string.IsNullOrEmpty(entity.Id))
        {
            entity.CreateDate = DateTime.Now;
            return await base.AddAsync(entity);
        }
        else 
        {
            entity.ModifyDate = DateTime.Now;
            return await base.UpdateAsync(entity);
        }
    }


    /// <summary>
    /// Each entity in the list is only marked for insert or update on the shared context. Nothing
    /// reaches the database until the single SaveChangesAsync at the end, which returns the number
    /// of entries it wrote. Example: two new departments and one edited department give three
    /// tracked entries and one save covering all of them.
    /// </summary>
    public async Task<int> SaveForm(List<DepartmentEntity> list)
    {
        
        foreach (var item in list)
        {
            // The same null-or-empty Id rule as the single-row save decides insert versus update.
            if (string.IsNullOrEmpty(item.Id))
            {
                item.CreateDate = DateTime.Now;
                await this._context.AddAsync(item);
            }
            else
            {
                item.ModifyDate = DateTime.Now;
                // Update marks every property of the department as modified, so the full row is
                // written, including fields the caller left null.
                this._context.Update(item);
            }
        }
        return await this._context.SaveChangesAsync();
    }

    /// <summary>
    /// Fetches the row first and hands the entity to the base RemoveAsync. When no row matches,
    /// ArgumentNullException is thrown carrying the name id.
    /// </summary>
    public async Task<int> Remove(string id)
    {
        var entity = await base.Find().FirstOrDefaultAsync(t => t.Id == id);
        ArgumentNullException.ThrowIfNull(entity, nameof(id));
        return await base.RemoveAsync(entity);
    }

    public async Task<int> Remove(List<string> ids)
    {
        // Here the list is matched against the department Id itself. ids.Contains becomes one
        // query over all the given keys, and keys that match nothing are skipped without error.
        var data = await base.Find().Where(t => ids.Contains(t.Id)).ToListAsync();
        // An empty or fully unmatched ids list returns 0 without calling the base remove.
        if(data.Count == 0) return 0;
        return await base.RemoveRangeAsync(data);
    }

    /// <summary>
    /// 获取列表数据(分页)
    /// </summary>
    public async Task<QueryResult> GetPaginaList(Pagination pagination)
    {

        // The query is built lazily: each filter added below narrows it, and it runs only at
        // CountAsync and ToListAsync.
        var iQuery = base.Find();

        
                            // With no condition string, every department is counted and paged.
                            if (!string.IsNullOrEmpty(pagination.ConditionJson) && pagination.ConditionJson != "")
                            {
                                try
                                {
                                    var queryJson = pagination.ConditionJson.ToJObject();
                    
                                    // Each supplied key with a non-empty value adds one more
                                    // condition, and all conditions must hold together. Text keys
                                    // match when the column contains the value: fullName "Sales"
                                    // finds both "Sales East" and "Inside Sales".
                                    if (queryJson["organizeId"] != null && !string.IsNullOrEmpty(queryJson["organizeId"].ToString()))
                                    {
                                        // queryJson is captured by the lambda and read when the
                                        // query executes, not when this line runs.
                                        iQuery = iQuery.Where(t =>t.OrganizeId.Contains(queryJson["organizeId"].ToString()));
                                    }
                                
                    
                                    if (queryJson["parentId"] != null && !string.IsNullOrEmpty(queryJson["parentId"].ToString()))
                                    {
                                        iQuery = iQuery.Where(t =>t.ParentId.Contains(queryJson["parentId"].ToString()));
                                    }
                                
                    
                                    if (queryJson["enCode"] != null && !string.IsNullOrEmpty(queryJson["enCode"].ToString()))
                                    {
                                        iQuery = iQuery.Where(t =>t.EnCode.Contains(queryJson["enCode"].ToString()));
                                    }
                                
                    
                                    if (queryJson["fullName"] != null && !string.IsNullOrEmpty(queryJson["fullName"].ToString()))
                                    {
                                        iQuery = iQuery.Where(t =>t.FullName.Contains(queryJson["fullName"].ToString()));
                                    }
                                
                    
                                    if (queryJson["shortName"] != null && !string.IsNullOrEmpty(queryJson["shortName"].ToString()))
                                    {
                                        iQuery = iQuery.Where(t =>t.ShortName.Contains(queryJson["shortName"].ToString()));
                                    }
                                
                    
                                    if (queryJson["nature"] != null && !string.IsNullOrEmpty(queryJson["nature"].ToString()))
                                    {
                                        iQuery = iQuery.Where(t =>t.Nature.Contains(queryJson["nature"].ToString()));
                                    }
                                
                    
                                    if (queryJson["managerId"] != null && !string.IsNullOrEmpty(queryJson["managerId"].ToString()))
                                    {
                                        iQuery = iQuery.Where(t =>t.ManagerId.Contains(queryJson["managerId"].ToString()));
                                    }
                                
                    
                                    if (queryJson["manager"] != null && !string.IsNullOrEmpty(queryJson["manager"].ToString()))
                                    {
                                        iQuery = iQuery.Where(t =>t.Manager.Contains(queryJson["manager"].ToString()));
                                    }
                                
                    
                                    if (queryJson["outerPhone"] != null && !string.IsNullOrEmpty(queryJson["outerPhone"].ToString()))
                                    {
                                        iQuery = iQuery.Where(t =>t.OuterPhone.Contains(queryJson["outerPhone"].ToString()));
                                    }
                                
                    
                                    if (queryJson["innerPhone"] != null && !string.IsNullOrEmpty(queryJson["innerPhone"].ToString()))
                                    {
                                        iQuery = iQuery.Where(t =>t.InnerPhone.Contains(queryJson["innerPhone"].ToString()));
                                    }
                                
                    
                                    if (queryJson["email"] != null && !string.IsNullOrEmpty(queryJson["email"].ToString()))
                                    {
                                        iQuery = iQuery.Where(t =>t.Email.Contains(queryJson["email"].ToString()));
                                    }
                                
                    
                                    if (queryJson["fax"] != null && !string.IsNullOrEmpty(queryJson["fax"].ToString()))
                                    {
                                        iQuery = iQuery.Where(t =>t.Fax.Contains(queryJson["fax"].ToString()));
                                    }
                                
                    
                                    if (queryJson["layer"]!=null && !string.IsNullOrEmpty(queryJson["layer"].ToString()))
                                    {
                                        // layer, like sortCode, deleteMark and enabledMark, is an
                                        // exact integer match, with its value read from the JSON
                                        // by GetValue<int>.
                                        iQuery = iQuery.Where(t =>t.Layer == queryJson["layer"].GetValue<int>());
                                    }
                                
                    
                                    if (queryJson["sortCode"]!=null && !string.IsNullOrEmpty(queryJson["sortCode"].ToString()))
                                    {
                                        iQuery = iQuery.Where(t =>t.SortCode == queryJson["sortCode"].GetValue<int>());
                                    }
                                
                    
                                    if (queryJson["deleteMark"]!=null && !string.IsNullOrEmpty(queryJson["deleteMark"].ToString()))
                                    {
                                        iQuery = iQuery.Where(t =>t.DeleteMark == queryJson["deleteMark"].GetValue<int>());
                                    }
                                
                    
                                    if (queryJson["enabledMark"]!=null && !string.IsNullOrEmpty(queryJson["enabledMark"].ToString()))
                                    {
                                        // The key is enabledMark, but the column compared is the
                                        // entity's Enabled property.
                                        iQuery = iQuery.Where(t =>t.Enabled == queryJson["enabledMark"].GetValue<int>());
                                    }
                                
                    
                                    if (queryJson["description"] != null && !string.IsNullOrEmpty(queryJson["description"].ToString()))
                                    {
                                        iQuery = iQuery.Where(t =>t.Description.Contains(queryJson["description"].ToString()));
                                    }
                                
                    
                                    if (queryJson["createUserId"] != null && !string.IsNullOrEmpty(queryJson["createUserId"].ToString()))
                                    {
                                        iQuery = iQuery.Where(t =>t.CreateUserId.Contains(queryJson["createUserId"].ToString()));
                                    }
                                
                    
                                    if (queryJson["createUserName"] != null && !string.IsNullOrEmpty(queryJson["createUserName"].ToString()))
                                    {
                                        iQuery = iQuery.Where(t =>t.CreateUserName.Contains(queryJson["createUserName"].ToString()));
                                    }
                                
                    
                                    if (queryJson["modifyUserId"] != null && !string.IsNullOrEmpty(queryJson["modifyUserId"].ToString()))
                                    {
                                        iQuery = iQuery.Where(t =>t.ModifyUserId.Contains(queryJson["modifyUserId"].ToString()));
                                    }
                                
                    
                                    if (queryJson["modifyUserName"] != null && !string.IsNullOrEmpty(queryJson["modifyUserName"].ToString()))
                                    {
                                        iQuery = iQuery.Where(t =>t.ModifyUserName.Contains(queryJson["modifyUserName"].ToString()));
                                    }
                                
                                }
                                catch
                                {
                                    
                                }
                            }
                            
        // Count is taken before Skip and Take, so it is the total number of matching departments,
        // from which a caller can work out the page count.
        var count = await iQuery.CountAsync();
        // Pages start at 1: Page 2 with Rows 10 skips 10 rows and returns the next 10, rows 11 to
        // 20, while Page 1 skips nothing.
        iQuery = iQuery.Skip((pagination.Page - 1) * pagination.Rows).Take(pagination.Rows);

        var result = new QueryResult();
        result.Count = count;
        // Only the current page is loaded into Data.
        result.Data = await iQuery.ToListAsync();
        return result;
    }
}
