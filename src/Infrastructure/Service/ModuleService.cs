/*
 * Reads module records, which form a tree through ParentId, for menus and paged admin lists. The
 * two list methods return untracked entities that are not marked deleted, sorted by SortCode.
 * GetPaginaList limits rows to one parent, narrows them with optional conditions from
 * ConditionJson, counts the matches, then orders and pages the same query.
 */
using Jalrano.AdminApplication.Entity;
using Jalrano.AdminApplication.Infrastructure.Interface;
using Jalrano.AdminApplication.Json;
using Jalrano.Models;
using Microsoft.EntityFrameworkCore;
using System.Text.Json;

namespace Jalrano.AdminApplication.Infrastructure.Service
{
    public class ModuleService : BaseEntityService<ModuleEntity>, IService
    {
        public ModuleService(BaseDbContext dbContext) : base(dbContext)
        {
        }

        /// <summary>
        /// Returns each module that is not marked deleted and is enabled; AsNoTracking means the
        /// context does not track the results, so edits to them are not saved through it.
        /// </summary>
        public async Task<List<ModuleEntity>> GetModuleEnableList()
        {
            return await Find().AsNoTracking().Where(t => t.DeleteMark == 0 && t.Enabled == 1).OrderBy(s => s.SortCode).ToListAsync();
        }

        /// <summary>
        /// Returns the direct children of one parent that are not marked deleted; unlike
        /// GetModuleEnableList, disabled modules are included.
        /// </summary>
        public async Task<List<ModuleEntity>> GetList(string parentid)
        {
            return await Find().AsNoTracking().Where(t => t.DeleteMark == 0 && t.ParentId == parentid).OrderBy(s => s.SortCode).ToListAsync();
        }

        /// <summary>
        /// Unlike the two lists above, this query keeps deleted modules unless deleteMark is given
        /// as a condition; parentid defaults to "0", the value used for top-level rows here.
        /// </summary>
        public async Task<QueryResult> GetPaginaList(Pagination pagination, string parentid = "0")
        {
            var query = Find();
            // Every later filter is ANDed with this exact parent match.
            query = query.Where(t => t.ParentId == parentid);
            if (!string.IsNullOrEmpty(pagination.ConditionJson) && pagination.ConditionJson != "")
            {
                try
                {
                    // A parse failure or a failing key read lands in the empty catch below;
                    // filters added before it stay in force and the query runs with them.
                    var conditionJson = JsonExtend.ToJObject(pagination.ConditionJson);
                    if (conditionJson["parentId"] != null && !string.IsNullOrEmpty(conditionJson["parentId"].ToString()))
                    {
                        // This substring test can only narrow the exact match above: with parentid
                        // "0", a parentId condition of "0" keeps all rows and "5" keeps none.
                        query = query.Where(t => t.ParentId.Contains(conditionJson["parentId"].ToString()));
                    }
                    if (conditionJson["enCode"] != null && !string.IsNullOrEmpty(conditionJson["enCode"].ToString()))
                    {
                        // Text keys match substrings, so an enCode of "user" keeps both "user" and
                        // "userRole".
                        query = query.Where(t => t.EnCode.Contains(conditionJson["enCode"].ToString()));
                    }
                    if (conditionJson["fullName"] != null && !string.IsNullOrEmpty(conditionJson["fullName"].ToString()))
                    {
                        query = query.Where(t => t.FullName.Contains(conditionJson["fullName"].ToString()));
                    }
                    if (conditionJson["icon"] != null && !string.IsNullOrEmpty(conditionJson["icon"].ToString()))
                    {
                        query = query.Where(t => t.Icon.Contains(conditionJson["icon"].ToString()));
                    }
                    if (conditionJson["urlAddress"] != null && !string.IsNullOrEmpty(conditionJson["urlAddress"].ToString()))
                    {
                        query = query.Where(t => t.UrlAddress.Contains(conditionJson["urlAddress"].ToString()));
                    }
                    if (conditionJson["target"] != null && !string.IsNullOrEmpty(conditionJson["target"].ToString()))
                    {
                        query = query.Where(t => t.Target.Contains(conditionJson["target"].ToString()));
                    }
                    if (conditionJson["menuType"] != null && !string.IsNullOrEmpty(conditionJson["menuType"].ToString()))
                    {
                        // Numeric keys such as menuType and the flags below are read as int and
                        // compared for equality; any key is skipped when missing or when its text
                        // is empty.
                        query = query.Where(t => t.MenuType == conditionJson["menuType"].GetValue<int>());
                    }
                    if (conditionJson["allowExpand"] != null && !string.IsNullOrEmpty(conditionJson["allowExpand"].ToString()))
                    {
                        query = query.Where(t => t.AllowExpand == conditionJson["allowExpand"].GetValue<int>());
                    }
                    if (conditionJson["isPublic"] != null && !string.IsNullOrEmpty(conditionJson["isPublic"].ToString()))
                    {
                        query = query.Where(t => t.IsPublic == conditionJson["isPublic"].GetValue<int>());
                    }
                    if (conditionJson["allowEdit"] != null && !string.IsNullOrEmpty(conditionJson["allowEdit"].ToString()))
                    {
                        query = query.Where(t => t.AllowEdit == conditionJson["allowEdit"].GetValue<int>());
                    }
                    if (conditionJson["allowDelete"] != null && !string.IsNullOrEmpty(conditionJson["allowDelete"].ToString()))
                    {
                        query = query.Where(t => t.AllowDelete == conditionJson["allowDelete"].GetValue<int>());
                    }
                    if (conditionJson["sortCode"] != null && !string.IsNullOrEmpty(conditionJson["sortCode"].ToString()))
                    {
                        query = query.Where(t => t.SortCode == conditionJson["sortCode"].GetValue<int>());
                    }
                    if (conditionJson["deleteMark"] != null && !string.IsNullOrEmpty(conditionJson["deleteMark"].ToString()))
                    {
                        // Passing deleteMark 0 gives the same deleted-row exclusion the other list
                        // methods apply.
                        query = query.Where(t => t.DeleteMark == conditionJson["deleteMark"].GetValue<int>());
                    }
                    if (conditionJson["enabled"] != null && !string.IsNullOrEmpty(conditionJson["enabled"].ToString()))
                    {
                        query = query.Where(t => t.Enabled == conditionJson["enabled"].GetValue<int>());
                    }
                    if (conditionJson["description"] != null && !string.IsNullOrEmpty(conditionJson["description"].ToString()))
                    {
                        query = query.Where(t => t.Description.Contains(conditionJson["description"].ToString()));
                    }
                    if (conditionJson["createUserId"] != null && !string.IsNullOrEmpty(conditionJson["createUserId"].ToString()))
                    {
                        query = query.Where(t => t.CreateUserId.Contains(conditionJson["createUserId"].ToString()));
                    }
                    if (conditionJson["createUserName"] != null && !string.IsNullOrEmpty(conditionJson["createUserName"].ToString()))
                    {
                        query = query.Where(t => t.CreateUserName.Contains(conditionJson["createUserName"].ToString()));
                    }
                    if (conditionJson["modifyUserId"] != null && !string.IsNullOrEmpty(conditionJson["modifyUserId"].ToString()))
                    {
                        query = query.Where(t => t.ModifyUserId.Contains(conditionJson["modifyUserId"].ToString()));
                    }
                    if (conditionJson["modifyUserName"] != null && !string.IsNullOrEmpty(conditionJson["modifyUserName"].ToString()))
                    {
                        query = query.Where(t => t.ModifyUserName.Contains(conditionJson["modifyUserName"].ToString()));
                    }
                }
                catch
                {
                }
            }
            // Counting before paging makes Count the total over all pages.
            var count = await query.CountAsync();
            // Page 2 with Rows 10 skips 10 rows and takes the next 10; ordering is by SortCode
            // alone, so the database decides the order of rows that share a SortCode.
            query = query.OrderBy(t => t.SortCode).Skip((pagination.Page - 1) * pagination.Rows).Take(pagination.Rows);
            var queryResult = new QueryResult
            {
                Count = count,
                Data = await query.ToListAsync()
            };
            return queryResult;
        }
    }
}
