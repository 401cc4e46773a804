/*
 * Reads and writes role permission rows in the authorize table and builds module, button and
 * organization trees for the UI. The current operator's menu and button lists come from joining
 * authorize rows of ItemType 1 to modules, while a system operator gets every enabled, undeleted
 * module of the requested MenuType. SaveAuthorize replaces all rows of one Category for an object
 * inside a transaction, writing modules as ItemType 1 and buttons as ItemType 2.
 * SaveAuthorizeOrganize replaces organization rows, which have ItemType 5. The tree builders load
 * flat lists once and recurse on ParentId, starting from "0".
 */
using Jalrano.AdminApplication.Entity;
using Jalrano.AdminApplication.Infrastructure;
using Jalrano.AdminApplication.Infrastructure.Interface;
using Jalrano.AdminApplication.Infrastructure.Service;
using Jalrano.AdminApplication.Model;
using Jalrano.Models;
using Microsoft.EntityFrameworkCore;


namespace Jalrano.AdminApplication.Application
{
    public class PermissionApplication:IService
    {
        private readonly AuthorizeService authorizeService;
        private readonly ModuleService moduleService;
        private readonly ModuleButtonService moduleButtonService;
        private readonly ILogger<PermissionApplication> logger;
        private readonly OrganizeService organizeService;
        private readonly IOperatorHandler operatorhandle;

        /// <summary>
        /// All six dependencies are stored as given, with no null checks. Several methods read
        /// operatorhandle.Current for the role, the system flag and the user fields written into
        /// new rows.
        /// </summary>
        public PermissionApplication(AuthorizeService authorizeService,
                                ModuleService moduleService,
                                ModuleButtonService moduleButtonService,
                                ILogger<PermissionApplication> logger,
                                OrganizeService organizeService,
                                IOperatorHandler operatorhandle)
        {
            this.authorizeService = authorizeService;
            this.moduleService = moduleService;
            this.moduleButtonService = moduleButtonService;
            this.logger = logger;
            this.organizeService = organizeService;
            this.operatorhandle = operatorhandle;
        }


        /// <summary>
        /// 获取有权限按钮列表
        /// </summary>
        /// <returns></returns>
        public async Task<List<ModuleEntity>> ButtonList()
        {
            var currentOperator = this.operatorhandle.Current;
            // A system operator skips the authorize join and sees every module with MenuType 1
            // that is enabled and not deleted, whatever its role holds.
            if (currentOperator.ISystem == true)
            {
                return await moduleService.Find().Where(t => t.Enabled == 1 && t.DeleteMark == 0 && t.MenuType == 1).OrderBy(t => t.SortCode).ToListAsync();
            }
            // The query is only built here and runs at ToListAsync below. Only ItemType 1 rows of
            // the operator's single RoleId are matched, by ItemId, to module Id.
            var perData = authorizeService.Find()
                .Where(t => t.ItemType == 1 && t.ObjectId == currentOperator.RoleId)
                .Join(moduleService.Find(),
                      a => a.ItemId,
                      m => m.Id,
                      (a, m) => m);

            // Distinct collapses repeats when a role has several authorize rows for one module:
            // two rows for module M still yield M once. Sorting by SortCode is done after
            // Distinct.
            var listmodule = await perData
                .Where(t => t.DeleteMark.Equals(0) && t.Enabled == 1 && t.MenuType == 1)
                .Distinct()
                .OrderBy(s => s.SortCode)
                .ToListAsync();
            return listmodule;
        }

        /// <summary>
        /// 获取有权限菜单列表
        /// </summary>
        /// <returns></returns>
        public async Task<List<ModuleEntity>> RoutesList()
        {
            var currentOperator = this.operatorhandle.Current;
            if (currentOperator.ISystem == true)
            {
                // This is the same shortcut as ButtonList, but for MenuType 0.
                return await moduleService.Find().Where(t => t.Enabled == 1 && t.DeleteMark == 0 && t.MenuType==0).OrderBy(t => t.SortCode).ToListAsync();
            }
            // The join is the same as in ButtonList. Only the MenuType filter below differs.
            var perData = authorizeService.Find()
                .Where(t => t.ItemType == 1 && t.ObjectId == currentOperator.RoleId)
                .Join(moduleService.Find(),
                      a => a.ItemId,
                      m => m.Id,
                      (a, m) => m);

            var listmodule = await perData
                .Where(t => t.DeleteMark.Equals(0) && t.Enabled == 1 && t.MenuType == 0)
                .Distinct()
                .OrderBy(s => s.SortCode)
                .ToListAsync();
            return listmodule;
        }
        /// <summary>
        /// 获取角色已配权限
        /// </summary>
        /// <returns></returns>
        public async Task<List<string>> AuthorizedKeyList(string roleId)
        {
            // Category is not filtered, so module (1) and button (2) ids of every category are
            // returned together. AsNoTracking suits this read-only list.
            return await authorizeService.Find().AsNoTracking().Where(t => t.ObjectId == roleId && (t.ItemType == 1 || t.ItemType == 2)).Select(s => s.ItemId).ToListAsync(); 
        }


        /// <summary>
        /// 获取已配置数据权限
        /// </summary>
        /// <returns></returns>
        public async Task<List<object>> AuthorizedDataList(string roleId)
        {
            // The anonymous projection is cast to IQueryable<object> so that it can be returned as
            // List<object>. The filter matches AuthorizedKeyList.
            return await ((IQueryable<object>)authorizeService.Find().AsNoTracking()
                .Where(t => t.ObjectId == roleId && (t.ItemType == 1 || t.ItemType == 2))
                .Select(s=>new{s.Id,s.ItemId,s.ObjectId}))
                .ToListAsync();
        }

        /// <summary>
        /// 获取菜单按钮树（启用且未删除的菜单及其按钮）
        /// </summary>
        /// <returns></returns>
        public async Task<List<EasyTreeData>> ModuleButtonTreeJson()
        {
            var moduleList = await moduleService.GetModuleEnableList();
            var buttonList = await moduleButtonService.FindNoTracking().OrderBy(t => t.SortCode).ToListAsync();
            // An empty authorize list is passed, so every node in the returned tree has Checked
            // false.
            return AddChildButtonNode(moduleList, buttonList, new List<AuthorizeEntity>());
        }

        /// <summary>
        /// 新增修改（逗号分隔的菜单和按钮；本项目没有列和数据权限表，这两项不保存）
        /// </summary>
        /// <returns></returns>
        public async Task<int> SaveAuthorize(AuthorizeTypeEnum authorizeType, string objectId, string moduleIds, string moduleButtonIds, string moduleColumnIds, string authorizeDataJson)
        {
            // Column ids and the data JSON are accepted but not used. Null or empty id strings
            // become empty lists through SplitIds.
            return await SaveAuthorize(authorizeType, objectId, SplitIds(moduleIds), SplitIds(moduleButtonIds));
        }

        private static List<string> SplitIds(string ids)
        {
            // Null is treated as empty. Empty entries are dropped, so "a,,b," gives ["a","b"] and
            // "" gives an empty list.
            return (ids ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries).ToList();
        }

        /// <summary>
        /// 新增修改（菜单ItemType为1，按钮ItemType为2）
        /// </summary>
        /// <returns></returns>
        public async Task<int> SaveAuthorize(AuthorizeTypeEnum authorizeType, string objectId, List<string> moduleIds, List<string> moduleButtonIds = null)
        {

            // The transaction is opened on this context, and the context is also used for
            // AddRangeAsync and SaveChangesAsync below.
            var _context=authorizeService.Context();
            var db=_context.Database.BeginTransaction();
            try
            {
                var currentOperator=operatorhandle.Current;
                try
                {
                    // Every row of this object and Category is loaded for removal, whatever its
                    // ItemType, so modules and buttons are replaced together.
                    var existData=await authorizeService.Find().Where(t =>t.ObjectId==objectId && t.Category==(int)authorizeType).ToListAsync();
                    if(existData.Count>0){
                       await authorizeService.RemoveRangeAsync(existData);
                    }
                    int Category=(int)(authorizeType);
                    // Modules come before buttons, and a null button list counts as empty. A null
                    // moduleIds throws here, which the catch turns into a rollback and a result of
                    // 0.
                    var items= moduleIds.Select(id=>(id,type:1)).Concat((moduleButtonIds ?? new List<string>()).Select(id=>(id,type:2)));
                    // The index t is zero-based, so the sequence is numbered from 1: modules [a,b]
                    // and buttons [x] give SortCode a=1, b=2, x=3.
                    var list= items.Select((item,t)=>
                        {
                            return 
                            new AuthorizeEntity
                            {
                                ItemType=item.type,
                                ItemId=item.id,
                                ObjectId=objectId,
                                Category=Category,
                                SortCode=t+1,
                                CreateDate=DateTime.Now,
                                CreateUserId=currentOperator.UserId,
                                CreateUserName=currentOperator.Account,
                                Enabled=1
                            };
                        }
                        ).ToList();
                    
                    await _context.AddRangeAsync(list);
                    await  _context.SaveChangesAsync();
                    // The commit happens only after SaveChangesAsync succeeds, and success is
                    // reported as 1.
                    db.Commit();
                    return 1;
                }
                catch (Exception ex)
                {
                    // Any exception rolls back, is logged and returns 0 instead of propagating, so
                    // callers must check the result.
                    db.Rollback();
                    logger.LogError(ex,ex.Message);
                    return 0;
                }
                
            }finally{
                // The finally block disposes the transaction on every path, including both
                // returns.
                db?.Dispose();
            }
        }
        /// <summary>
        /// Builds module nodes under parentId, with Attributes "0" for modules and "1" for buttons.
        /// A node is Checked when any entry in data has an ItemId equal to its Id.
        /// </summary>
        private List<EasyTreeData> AddChildButtonNode(List<ModuleEntity> list, List<ModuleButtonEntity> listbutton, List<AuthorizeEntity> data,string parentId = "0")
        {
            List<EasyTreeData> nodes = new List<EasyTreeData>();
            // Modules whose ParentId matches no listed node and is not "0" never appear in the
            // tree.
            foreach (var item in list.FindAll(t => t.ParentId == parentId))
            {
                EasyTreeData node = new EasyTreeData();
                node.Id = item.Id;
                node.Text = item.FullName;
                node.Children = AddChildButtonNode(list, listbutton, data, item.Id);
                node.Checked = data.Count(t => t.ItemId == item.Id) != 0;
                node.Attributes="0";
                // Buttons are attached only to leaf modules. A module with both child modules and
                // buttons shows only its child modules.
                if (node.Children.Count == 0)
                {
                    List<ModuleButtonEntity> buttonList = listbutton.FindAll(t => t.ModuleId == item.Id);
                    if (buttonList.Count > 0)
                    {
                        List<EasyTreeData> anode = new List<EasyTreeData>();
                        foreach (var bitem in buttonList)
                        {
                            EasyTreeData buttonnode = new EasyTreeData();
                            buttonnode.Id = bitem.Id;
                            buttonnode.Text=bitem.FullName;
                            buttonnode.Attributes="1";
                            buttonnode.Checked = data.Count(t => t.ItemId == bitem.Id) != 0;
                            if(buttonnode.Children.Count==0){
                                buttonnode.Children=null;
                            }
                            anode.Add(buttonnode);
                        }
                        node.Children = anode;
                    }
                    // A module left with no children gets null Children rather than an empty list.
                    if(node.Children.Count==0){
                        node.Children=null;
                    }
                }

                nodes.Add(node);
            }
            return nodes;
        }



        /// <summary>
        /// 获取组织数数据
        /// </summary>
        /// <returns></returns>
        public async Task<List<EasyTreeData>> OrganizeTreeJson(string roleId)
        {
            // Only Organize rows with ItemType 5 for this role are loaded, and they run
            // synchronously with ToList. They mark which organization nodes are Checked.
            List<AuthorizeEntity> existOrganize = authorizeService.Find().Where(t => t.Category == (int)AuthorizeTypeEnum.Organize && t.ItemType == 5 && t.ObjectId == roleId).ToList();
            var data = await organizeService.Find().AsNoTracking().OrderBy(s => s.SortCode).ToListAsync();
            return GetChildNode(data, existOrganize);
        }

        /// <summary>
        /// Unlike AddChildButtonNode, this leaves Children as an empty list on leaves and never
        /// sets it to null.
        /// </summary>
        private List<EasyTreeData> GetChildNode(List<OrganizeEntity> list, List<AuthorizeEntity> data, string parentId = "0")
        {
            List<EasyTreeData> nodes = new List<EasyTreeData>();
            foreach (var item in list.FindAll(t => t.ParentId == parentId))
            {
                EasyTreeData node = new EasyTreeData();
                node.Id = item.Id;
                node.Text = item.FullName;
                node.Checked = data.Count(t => t.ItemId == item.Id) != 0;
                node.Children = GetChildNode(list, data, item.Id);
                nodes.Add(node);
            }
            return nodes;
        }


        /// <summary>
        /// 组织保存权限
        /// </summary>
        /// <param name="objectId"></param>
        /// <param name="organize"></param>
        /// <returns></returns>
        public async Task<int> SaveAuthorizeOrganize(string objectId,string organize)
        {
            // The string holds comma-separated organization ids, and empty entries are skipped.
            string[] organizeIds = organize.Split(',', StringSplitOptions.RemoveEmptyEntries);
            // Existing Organize rows for the object are removed before the new list is saved.
            var data =  authorizeService.Find().AsNoTracking().Where(t => t.ObjectId == objectId && t.Category == (int)AuthorizeTypeEnum.Organize && t.ItemType == 5).ToList();
            await authorizeService.RemoveRangeAsync(data);
            OperatorModel currentOperator = operatorhandle.Current;
            int SortCode = 1;
            List<AuthorizeEntity> list=new List<AuthorizeEntity>();
            foreach (string item in organizeIds)
            {
                AuthorizeEntity entity = new AuthorizeEntity();
                entity.CreateDate = DateTime.Now;
                entity.CreateUserId = currentOperator.UserId;
                // This method records UserName, while SaveAuthorize records Account in the same
                // column.
                entity.CreateUserName = currentOperator.UserName;
                entity.Category = (int)AuthorizeTypeEnum.Organize;
                entity.ObjectId = objectId;
                entity.ItemType = 5;
                entity.ItemId = item;
                // SortCode follows input order from 1. Enabled is not set here, unlike in
                // SaveAuthorize.
                entity.SortCode = SortCode++;
                list.Add(entity);
            }
            return await  authorizeService.SaveForm(list);
        }

        /// <summary>
        /// 获取组织数数据
        /// </summary>
        /// <returns></returns>
        public async Task<List<EasyTreeData>> GetOrganizeTreeJson()
        {
            List<EasyTreeData> nodes = new List<EasyTreeData>();
            // A synthetic root node with Id "0" wraps the organizations whose ParentId is "0".
            EasyTreeData rootNode = new EasyTreeData("0","组织架构","","");
            List<OrganizeEntity> list = await organizeService.Find().AsNoTracking().OrderBy(s => s.SortCode).ToListAsync();
            rootNode.Children = AddAuthnChildNode(list);
            nodes.Add(rootNode);
            return nodes;
        }

        private List<EasyTreeData> AddAuthnChildNode(List<OrganizeEntity> list, string parentId = "0")
        {
            // A null list yields an empty child list instead of throwing.
            if (list == null) return new List<EasyTreeData>();
            List<EasyTreeData> nodes = new List<EasyTreeData>();
            var childs = list.FindAll(t => t.ParentId == parentId);
            foreach (var item in childs)
            {
                // Each organization node passes "icon-view" and "open" as the third and fourth
                // constructor arguments.
                EasyTreeData node = new EasyTreeData(item.Id, item.FullName, "icon-view", "open");
                node.Children = AddAuthnChildNode(list, item.Id);
                nodes.Add(node);
            }
            return nodes;
        }

        /// <summary>
        /// 获取菜单数据
        /// </summary>
        /// <returns></returns>
        public async Task<List<ModuleEntity>> GetMenuData(string roleId)
        {
            // The single role is wrapped in a list so the multi-role query can be reused.
            return await GetMenuDatas(new List<string>(){roleId});
        }
        /// <summary>
        /// 获取菜单数据
        /// </summary>
        /// <returns></returns>
        private async Task<List<ModuleEntity>> GetMenuDatas(List<string> roleIds)
        {
            // No Category filter is applied, so module and button rows of any category for these
            // roles are included.
            var data = authorizeService.Find().Where(t => roleIds.Contains(t.ObjectId) && (t.ItemType == 1 || t.ItemType == 2));
            var moduleData = moduleService.Find().Where(t => t.Enabled == 1 && t.DeleteMark == 0);
            // Modules are filtered by membership rather than joined, so a module granted by
            // several roles or rows is returned once. Only enabled, undeleted modules are
            // returned.
            return await moduleData.Where(t => data.Select(a => a.ItemId).Contains(t.Id)).OrderBy(s => s.SortCode).ToListAsync();
        }
        /// <summary>
        /// 删除数据
        /// </summary>
        /// <returns></returns>
        public async Task<int> Remove(string keyValues)
        {
            // Every authorize row whose ObjectId equals the key is removed, across all categories
            // and item types.
            List<AuthorizeEntity> list = await authorizeService.Find().Where(t => t.ObjectId == keyValues).ToListAsync();
            return await authorizeService.RemoveRangeAsync(list);
        }

        /// <summary>
        /// 删除数据
        /// </summary>
        /// <returns></returns>
        public async Task<int> Remove(List<string> keyValues)
        {
            // An empty key list matches nothing, so nothing is removed.
            var list = await authorizeService.Find().Where(t => keyValues.Contains(t.ObjectId)).ToListAsync();
            return await authorizeService.RemoveRangeAsync(list);
        }
    }
}
