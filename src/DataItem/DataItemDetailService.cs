/*
 * Reads, saves, deletes and pages data item detail rows through the database context inherited
 * from BaseEntityService. Single-row saves go through the base AddAsync or UpdateAsync. The list
 * save instead marks every item on _context and writes them all with one SaveChangesAsync call. In
 * both save methods, an empty or null Id is what marks a row as new. GetPaginaList turns the
 * optional keys of a JSON condition string into Where filters, counts the filtered rows, then
 * fetches one page of them.
 */
using Jalrano.AdminApplication.Entity;
using Jalrano.AdminApplication.Infrastructure.Service;
using Jalrano.AdminApplication.Json;
using Jalrano.Models;
using Microsoft.EntityFrameworkCore;

namespace Jalrano.AdminApplication.DataItem;

/// <summary>
/// Data access uses the base class's Find query and its add, update and remove helpers, plus the
/// _context field for the batch save.
/// </summary>
public class DataItemDetailService : BaseEntityService<DataItemDetailEntity>,IService
{
    /// <summary>
    /// The context is handed to the base class, which exposes it as _context; this class keeps no
    /// state of its own.
    /// </summary>
    public DataItemDetailService(BaseDbContext dbContext) : base(dbContext)
    {
    }

    /// <summary>
    /// Looks up by exact primary key and yields null, not an exception, when no row has that Id, so
    /// callers must check the result.
    /// </summary>
    public async Task<DataItemDetailEntity> GetEntity(string keyValue)
    {
        return await base.Find().FirstOrDefaultAsync(t => t.Id == keyValue);
    }

    /// <summary>
    /// Chooses insert or update from the Id. A null or empty Id means a new row: it gets CreateDate
    /// and ModifyDate stamped with local time and is passed to AddAsync. Any other Id updates the
    /// existing row and refreshes only ModifyDate. The int returned is whatever the base call
    /// returns.
    /// </summary>
    public async Task<int> SaveForm(DataItemDetailEntity entity)
    {
        if (string.IsNullOrEmpty(entity.Id))
        {
            entity.CreateDate = DateTime.Now;
            entity.ModifyDate = DateTime.Now;
            return await base.AddAsync(entity);
        }
        else 
        {
            entity.ModifyDate = DateTime.Now;
            return await base.UpdateAsync(entity);
        }
    }


    /// <summary>
    /// Nothing is written per item here. Adds and updates are only tracked on _context, and the one
    /// SaveChangesAsync at the end writes them together and returns the number of entries it wrote.
    /// </summary>
    public async Task<int> SaveForm(List<DataItemDetailEntity> list)
    {
        
        foreach (var item in list)
        {
            if (string.IsNullOrEmpty(item.Id))
            {
                // Only CreateDate is stamped for new items in this loop.
                item.CreateDate = DateTime.Now;
                await this._context.AddAsync(item);
            }
            else
            {
                item.ModifyDate = DateTime.Now;
                // Update marks every property of the item as modified, so the whole row is
                // written, not just the changed columns.
                this._context.Update(item);
            }
        }
        // For an empty list, nothing was added or updated before this save.
        return await this._context.SaveChangesAsync();
    }

    /// <summary>
    /// A missing id is an error here rather than a 0 result: ThrowIfNull raises
    /// ArgumentNullException carrying the parameter name id.
    /// </summary>
    public async Task<int> Remove(string id)
    {
        var entity = await base.Find().FirstOrDefaultAsync(t => t.Id == id);
        ArgumentNullException.ThrowIfNull(entity, nameof(id));
        return await base.RemoveAsync(entity);
    }

    /// <summary>
    /// Matches on ItemId, not Id, so every detail row whose ItemId is in the list is deleted.
    /// Example: ids ["A"] with three details whose ItemId is "A" removes all three.
    /// </summary>
    public async Task<int> Remove(List<string> ids)
    {
        var data = await base.Find().Where(t => ids.Contains(t.ItemId)).ToListAsync();
        // Returns 0 without calling the base remove when nothing matches, which includes an empty
        // ids list.
        if(data.Count == 0) return 0;
        return await base.RemoveRangeAsync(data);
    }

    /// <summary>
    /// 获取列表数据(分页)
    /// </summary>
    public async Task<QueryResult> GetPaginaList(Pagination pagination)
    {

        // Find gives a query that has not run yet. Each Where below only narrows it, and no
        // database call happens until CountAsync.
        var iQuery = base.Find();

        
                            // Without a condition string, the page covers every row.
                            if (!string.IsNullOrEmpty(pagination.ConditionJson) && pagination.ConditionJson != "")
                            {
                                try
                                {
                                    var queryJson = pagination.ConditionJson.ToJObject();
                    
                                    // Each key is optional and is applied only when it is present
                                    // with a non-empty value. All applied filters must hold
                                    // together. String keys give substring matches on their
                                    // column: itemName "red" matches "dark red".
                                    if (queryJson["itemId"] != null && !string.IsNullOrEmpty(queryJson["itemId"].ToString()))
                                    {
                                        // The lambda reads queryJson when the query executes, not
                                        // when this line runs, so the parsed object is still in
                                        // use at CountAsync and ToListAsync.
                                        iQuery = iQuery.Where(t =>t.ItemId.Contains(queryJson["itemId"].ToString()));
                                    }
                                
                    
                                    if (queryJson["parentId"] != null && !string.IsNullOrEmpty(queryJson["parentId"].ToString()))
                                    {
                                        iQuery = iQuery.Where(t =>t.ParentId.Contains(queryJson["parentId"].ToString()));
                                    }
                                
                    
                                    if (queryJson["itemCode"] != null && !string.IsNullOrEmpty(queryJson["itemCode"].ToString()))
                                    {
                                        iQuery = iQuery.Where(t =>t.ItemCode.Contains(queryJson["itemCode"].ToString()));
                                    }
                                
                    
                                    if (queryJson["itemName"] != null && !string.IsNullOrEmpty(queryJson["itemName"].ToString()))
                                    {
                                        iQuery = iQuery.Where(t =>t.ItemName.Contains(queryJson["itemName"].ToString()));
                                    }
                                
                    
                                    if (queryJson["itemValue"] != null && !string.IsNullOrEmpty(queryJson["itemValue"].ToString()))
                                    {
                                        iQuery = iQuery.Where(t =>t.ItemValue.Contains(queryJson["itemValue"].ToString()));
                                    }
                                
                    
                                    if (queryJson["quickQuery"] != null && !string.IsNullOrEmpty(queryJson["quickQuery"].ToString()))
                                    {
                                        iQuery = iQuery.Where(t =>t.QuickQuery.Contains(queryJson["quickQuery"].ToString()));
                                    }
                                
                    
                                    if (queryJson["simpleSpelling"] != null && !string.IsNullOrEmpty(queryJson["simpleSpelling"].ToString()))
                                    {
                                        iQuery = iQuery.Where(t =>t.SimpleSpelling.Contains(queryJson["simpleSpelling"].ToString()));
                                    }
                                
                    
                                    if (queryJson["isDefault"]!=null && !string.IsNullOrEmpty(queryJson["isDefault"].ToString()))
                                    {
                                        // Integer keys are read with GetValue<int> and compared
                                        // for exact equality, unlike the substring match used for
                                        // string keys.
                                        iQuery = iQuery.Where(t =>t.IsDefault == queryJson["isDefault"].GetValue<int>());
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
                                        // The JSON key enabledMark filters the entity's Enabled
                                        // property.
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
                            
        // Counted after filtering but before paging, so Count is the total of matching rows across
        // all pages, not the size of this page.
        var count = await iQuery.CountAsync();
        // Page is 1-based: Page 3 with Rows 20 skips (3 - 1) * 20 = 40 rows and takes the next 20,
        // which are rows 41 to 60 of the filtered set.
        iQuery = iQuery.Skip((pagination.Page - 1) * pagination.Rows).Take(pagination.Rows);

        var result = new QueryResult();
        result.Count = count;
        // Data holds only the entities of the current page.
        result.Data = await iQuery.ToListAsync();
        return result;
    }
}
