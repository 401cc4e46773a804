/*
 * Lists dictionary header rows for the admin page. GetPaginaList takes the base service's Find
 * query and adds a Where for each usable key in the pagination's condition JSON. It then counts
 * the filtered rows and returns that count with one page ordered by SortCode then Id.
 */
using Microsoft.EntityFrameworkCore;
using System.Linq;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Jalrano.AdminApplication.Entity;
using Jalrano.AdminApplication.Infrastructure.Interface;
using Jalrano.Models;
using Jalrano.AdminApplication.Json;

namespace Jalrano.AdminApplication.Infrastructure.Service
{
    /// <summary>
    /// Entity service for DataItemEntity; its enabled filter key is enabled, and it also accepts
    /// isTree and isNav as integer matches.
    /// </summary>
    public class DataItemService : BaseEntityService<DataItemEntity>, IService
    {
        /// <summary>
        /// The context is only passed to the base class; this service keeps no copy of its own.
        /// </summary>
        public DataItemService(BaseDbContext dbContext) : base(dbContext)
        {

        }

        #region 获取数据
        /// <summary>
        /// 获取页面前端显示列表数据
        /// </summary>
        /// <param name="pagination">分页+查询条件</param>
        /// <returns></returns>
        public async Task<QueryResult> GetPaginaList(Pagination pagination)
        {
            // Filters stack as AND conditions on this query; without conditions every row from
            // Find is counted and paged.
            var iQuery = Find();
            // Null or empty condition text skips filtering entirely.
            if (!string.IsNullOrEmpty(pagination.ConditionJson) && pagination.ConditionJson != "")
            {
                // Any exception while parsing or reading keys is swallowed, keeping the filters
                // added so far and dropping the rest, so the listing still returns. The captured
                // obj is read by each filter when the query executes.
                try
                {
                    // Keys count only when present with non-empty text. Text fields such as
                    // itemCode match by substring, e.g. "sys" matches "sys_type". The fields
                    // isTree, isNav, sortCode, deleteMark and enabled must equal the integer from
                    // GetValue<int>.
                    JsonNode obj = pagination.ConditionJson.ToJObject();
                    //上级Id
                    if (obj["parentId"] != null && !string.IsNullOrEmpty(obj["parentId"].ToString()))
                        iQuery = iQuery.Where(t => t.ParentId.Contains(obj["parentId"].ToString()));
                    //编码
                    if (obj["itemCode"] != null && !string.IsNullOrEmpty(obj["itemCode"].ToString()))
                        iQuery = iQuery.Where(t => t.ItemCode.Contains(obj["itemCode"].ToString()));
                    //名称
                    if (obj["itemName"] != null && !string.IsNullOrEmpty(obj["itemName"].ToString()))
                        iQuery = iQuery.Where(t => t.ItemName.Contains(obj["itemName"].ToString()));
                    //存在递归子集
                    if (obj["isTree"] != null && !string.IsNullOrEmpty(obj["isTree"].ToString()))
                        iQuery = iQuery.Where(t => t.IsTree == obj["isTree"].GetValue<int>());
                    //是否菜单
                    if (obj["isNav"] != null && !string.IsNullOrEmpty(obj["isNav"].ToString()))
                        iQuery = iQuery.Where(t => t.IsNav == obj["isNav"].GetValue<int>());
                    //排序码
                    if (obj["sortCode"] != null && !string.IsNullOrEmpty(obj["sortCode"].ToString()))
                        iQuery = iQuery.Where(t => t.SortCode == obj["sortCode"].GetValue<int>());
                    //删除标记
                    if (obj["deleteMark"] != null && !string.IsNullOrEmpty(obj["deleteMark"].ToString()))
                        iQuery = iQuery.Where(t => t.DeleteMark == obj["deleteMark"].GetValue<int>());
                    //有效标志
                    if (obj["enabled"] != null && !string.IsNullOrEmpty(obj["enabled"].ToString()))
                        iQuery = iQuery.Where(t => t.Enabled == obj["enabled"].GetValue<int>());
                    //备注
                    if (obj["description"] != null && !string.IsNullOrEmpty(obj["description"].ToString()))
                        iQuery = iQuery.Where(t => t.Description.Contains(obj["description"].ToString()));
                    //创建人ID
                    if (obj["createUserId"] != null && !string.IsNullOrEmpty(obj["createUserId"].ToString()))
                        iQuery = iQuery.Where(t => t.CreateUserId.Contains(obj["createUserId"].ToString()));
                    //创建人
                    if (obj["createUserName"] != null && !string.IsNullOrEmpty(obj["createUserName"].ToString()))
                        iQuery = iQuery.Where(t => t.CreateUserName.Contains(obj["createUserName"].ToString()));
                    //修改人Id
                    if (obj["modifyUserId"] != null && !string.IsNullOrEmpty(obj["modifyUserId"].ToString()))
                        iQuery = iQuery.Where(t => t.ModifyUserId.Contains(obj["modifyUserId"].ToString()));
                    //修改人
                    if (obj["modifyUserName"] != null && !string.IsNullOrEmpty(obj["modifyUserName"].ToString()))
                        iQuery = iQuery.Where(t => t.ModifyUserName.Contains(obj["modifyUserName"].ToString()));
                }
                catch
                {
                    // ignored
                }
            }

            //返回查询结果totalCount
            var queryResult = new QueryResult { Count = await iQuery.CountAsync() };
            //是否分页查询
            iQuery = iQuery.OrderBy(t => t.SortCode).ThenBy(t => t.Id).Skip((pagination.Page - 1) * pagination.Rows).Take(pagination.Rows);
            //pagination.page-1首先获取当前页数，默认是1，每次单击切换页码，把选中的页数发送给后台。
            //pageing.rows 每页显示的行数
            queryResult.Data = await iQuery.ToListAsync();
            // Count covers every filtered row and Data only the requested page: with Page 1 and
            // Rows 10 the skip is (1-1)*10 = 0, and the first 10 rows in SortCode, Id order come
            // back.
            return queryResult;
        }
        #endregion
    }
}
