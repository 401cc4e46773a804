/*
 * Carries the editable fields of a data item, with 250-character limits on its text fields for
 * data-annotation validation, and turns them into a DataItemEntity for DataItemService to save.
 */
using Jalrano.AdminApplication.Entity;
using System.ComponentModel.DataAnnotations;

namespace Jalrano.AdminApplication.DataItem.Model
{
    public class DataItemModel
    {
        /// <summary>
        /// 主键
        /// </summary>
        [StringLength(250)]
        public string ItemId { get; set; }

        /// <summary>
        /// 父节点
        /// </summary>
        [StringLength(250)]
        public string ParentId { get; set; }

        /// <summary>
        /// 编码
        /// </summary>
        [StringLength(250)]
        public string ItemCode { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        [StringLength(250)]
        public string ItemName { get; set; }

        /// <summary>
        /// 是否有子级
        /// </summary>
        public int IsTree { get; set; }

        /// <summary>
        /// 启用导航
        /// </summary>
        public int IsNav { get; set; }

        /// <summary>
        /// 排序码
        /// </summary>
        public int SortCode { get; set; }

        /// <summary>
        /// 删除标记
        /// </summary>
        public int DeleteMark { get; set; }

        /// <summary>
        /// 有效标志
        /// </summary>
        public int EnabledMark { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        [StringLength(250)]
        public string Description { get; set; }

        /// <summary>
        /// 创建人Id
        /// </summary>
        [StringLength(250)]
        public string CreateUserId { get; set; }

        /// <summary>
        /// 创建人名称
        /// </summary>
        [StringLength(250)]
        public string CreateUserName { get; set; }

        /// <summary>
        /// 修改人Id
        /// </summary>
        [StringLength(250)]
        public string ModifyUserId { get; set; }

        /// <summary>
        /// 修改人名称
        /// </summary>
        [StringLength(250)]
        public string ModifyUserName { get; set; }

        /// <summary>
        /// Copies fields one-to-one except for two renames: ItemId becomes the entity's Id, so a
        /// null or empty ItemId makes SaveForm insert, and EnabledMark becomes Enabled, the column
        /// the listing filters by its enabledMark key. CreateDate and ModifyDate are not copied;
        /// SaveForm stamps ModifyDate always and CreateDate only on insert.
        /// </summary>
        public DataItemEntity ToEntity()
        {
            // IsTree, IsNav, DeleteMark and EnabledMark are plain ints copied as given; nothing
            // here limits them to particular values.
            DataItemEntity entity = new DataItemEntity
            {
                Id = ItemId,
                ParentId = ParentId,
                ItemCode = ItemCode,
                ItemName = ItemName,
                IsTree = IsTree,
                IsNav = IsNav,
                SortCode = SortCode,
                DeleteMark = DeleteMark,
                Enabled = EnabledMark,
                Description = Description,
                CreateUserId = CreateUserId,
                CreateUserName = CreateUserName,
                ModifyUserId = ModifyUserId,
                ModifyUserName = ModifyUserName
            };
            return entity;
        }
    }
}
