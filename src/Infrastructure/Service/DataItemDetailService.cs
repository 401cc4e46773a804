/*
 * Serves dictionary detail rows to the admin pages. GetPaginaList starts from the base service's
 * Find query and narrows it with optional filters read from the pagination's condition JSON. It
 * then counts the matches and returns one ordered page of them. GetDataItemList joins detail rows
 * to their parent DataItemEntity rows on ItemId = Id. It keeps the details whose parent has the
 * given ItemCode, Enabled 1 and DeleteMark 0, and returns them ordered by SortCode without change
 * tracking.
 */
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;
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
    /// Entity service for DataItemDetailEntity; its filter keys differ from DataItemService, for
    /// example the enabled flag is read from the key enabledMark here.
    /// </summary>
    public class DataItemDetailService : BaseEntityService<DataItemDetailEntity>, IService
    {
        /// <summary>
        /// Kept so GetDataItemList can reach the DataItemEntity set for its join; the same instance
        /// is also handed to the base class.
        /// </summary>
        private readonly BaseDbContext dbContext;
        /// <summary>
        /// The base class and this class hold the one injected context, so the join and the base
        /// query run against the same context.
        /// </summary>
        public DataItemDetailService(BaseDbContext dbContext) : base(dbContext)
        {
            this.dbContext = dbContext;
        }
        #region 获取数据
        /// <summary>
        /// 获取页面前端显示列表数据
        /// </summary>
        /// <param name="pagination"></param>
        /// <returns></returns>
        public async Task<QueryResult> GetPaginaList(Pagination pagination)
        {
            // Each matched key below adds another Where, so the filters combine with AND; with no
            // conditions the query covers every row Find yields.
            var iQuery = Find();
            // Filtering runs only when condition text is present; null or empty text leaves the
            // query unfiltered.
            if (!string.IsNullOrEmpty(pagination.ConditionJson) && pagination.ConditionJson != "")
            {
                // The catch swallows any exception from parsing or reading keys, so bad condition
                // JSON does not fail the request: filters added before the failure stay and the
                // rest are skipped. The lambdas capture obj, so the values inside them are read
                // when the query executes, not here.
                try
                {
                    // A key counts only when it is present and its text is non-empty. Text fields
                    // match by substring through Contains, e.g. itemName "ol" keeps "Color".
                    // Numeric fields such as isDefault, sortCode, deleteMark and enabledMark must
                    // equal the integer read with GetValue<int>.
                    JsonNode obj = pagination.ConditionJson.ToJObject();
                    //字典名称Id
                    if (obj["itemId"] != null && !string.IsNullOrEmpty(obj["itemId"].ToString()))
                        iQuery = iQuery.Where(t => t.ItemId.Contains(obj["itemId"].ToString()));
                    //上级Id
                    if (obj["parentId"] != null && !string.IsNullOrEmpty(obj["parentId"].ToString()))
                        iQuery = iQuery.Where(t => t.ParentId.Contains(obj["parentId"].ToString()));
                    //字典编码
                    if (obj["itemCode"] != null && !string.IsNullOrEmpty(obj["itemCode"].ToString()))
                        iQuery = iQuery.Where(t => t.ItemCode.Contains(obj["itemCode"].ToString()));
                    //字典名称
                    if (obj["itemName"] != null && !string.IsNullOrEmpty(obj["itemName"].ToString()))
                        iQuery = iQuery.Where(t => t.ItemName.Contains(obj["itemName"].ToString()));
                    //字典值
                    if (obj["itemValue"] != null && !string.IsNullOrEmpty(obj["itemValue"].ToString()))
                        iQuery = iQuery.Where(t => t.ItemValue.Contains(obj["itemValue"].ToString()));
                    //快速查询
                    if (obj["quickQuery"] != null && !string.IsNullOrEmpty(obj["quickQuery"].ToString()))
                        iQuery = iQuery.Where(t => t.QuickQuery.Contains(obj["quickQuery"].ToString()));
                    //拼音简码
                    if (obj["simpleSpelling"] != null && !string.IsNullOrEmpty(obj["simpleSpelling"].ToString()))
                        iQuery = iQuery.Where(t => t.SimpleSpelling.Contains(obj["simpleSpelling"].ToString()));
                    //默认
                    if (obj["isDefault"] != null && !string.IsNullOrEmpty(obj["isDefault"].ToString()))
                        iQuery = iQuery.Where(t => t.IsDefault == obj["isDefault"].GetValue<int>());
                    //排序码
                    if (obj["sortCode"] != null && !string.IsNullOrEmpty(obj["sortCode"].ToString()))
                        iQuery = iQuery.Where(t => t.SortCode == obj["sortCode"].GetValue<int>());
                    //删除标记
                    if (obj["deleteMark"] != null && !string.IsNullOrEmpty(obj["deleteMark"].ToString()))
                        iQuery = iQuery.Where(t => t.DeleteMark == obj["deleteMark"].GetValue<int>());
                    //有效标志
                    if (obj["enabledMark"] != null && !string.IsNullOrEmpty(obj["enabledMark"].ToString()))
                        iQuery = iQuery.Where(t => t.Enabled == obj["enabledMark"].GetValue<int>());
                    //说明
                    if (obj["description"] != null && !string.IsNullOrEmpty(obj["description"].ToString()))
                        iQuery = iQuery.Where(t => t.Description.Contains(obj["description"].ToString()));
                    //创建用户Id
                    if (obj["createUserId"] != null && !string.IsNullOrEmpty(obj["createUserId"].ToString()))
                        iQuery = iQuery.Where(t => t.CreateUserId.Contains(obj["createUserId"].ToString()));
                    //创建用户
                    if (obj["createUserName"] != null && !string.IsNullOrEmpty(obj["createUserName"].ToString()))
                        iQuery = iQuery.Where(t => t.CreateUserName.Contains(obj["createUserName"].ToString()));
                    //修改用户Id
                    if (obj["modifyUserId"] != null && !string.IsNullOrEmpty(obj["modifyUserId"].ToString()))
                        iQuery = iQuery.Where(t => t.ModifyUserId.Contains(obj["modifyUserId"].ToString()));
                    //修改用户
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

            // Count is taken before ordering and paging, so it totals all filtered rows while Data
            // holds one page. Rows are ordered by SortCode then Id for a steady order across
            // pages, so Page 3 with Rows 20 skips (3-1)*20 = 40 rows and returns rows 41 to 60.
            return queryResult;
        }

        #endregion

        //查询数据库绑定下拉框
        #region
        /// <summary>
        /// 数据字典子类
        /// </summary>
        /// <param name="enCode"></param>
        /// <returns></returns>
        public async Task<List<DataItemDetailEntity>> GetDataItemList(string enCode)
        {
            //先用join连接表。是返回来到dd，可以使用项目实体类
            return await Find().AsNoTracking().Join(dbContext.DataItemEntity, dd => dd.ItemId, d => d.Id, (dd, d) => new { d, dd }).Where(t => t.d.ItemCode == enCode && t.d.Enabled == 1 && t.d.DeleteMark == 0)
               .OrderBy(s => s.dd.SortCode).Select(s => s.dd).ToListAsync();
        }

        #endregion
    }
}
