/*
 * Carries the editable authorization fields, with 250-character limits on the text fields for
 * data-annotation validation, and converts them into an AuthorizeEntity for the service to save.
 */
using Jalrano.AdminApplication.Entity;
using System.ComponentModel.DataAnnotations;

namespace Jalrano.AdminApplication.Authorize.Model
{
    public class AuthorizeModel
    {
        /// <summary>
        /// 主键
        /// </summary>
        [StringLength(250)]
        public string AuthorizeId { get; set; }

        /// <summary>
        /// 数据对象类型
        /// </summary>
        public int Category { get; set; }

        /// <summary>
        /// 数据对象Id
        /// </summary>
        [StringLength(250)]
        public string ObjectId { get; set; }

        /// <summary>
        /// 数据项类型
        /// </summary>
        public int ItemType { get; set; }

        /// <summary>
        /// 数据项Id
        /// </summary>
        [StringLength(250)]
        public string ItemId { get; set; }

        /// <summary>
        /// 排序号
        /// </summary>
        public int SortCode { get; set; }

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
        /// Copies each field one-to-one, moving AuthorizeId into the entity's Id, so a null or
        /// empty AuthorizeId makes SaveForm insert rather than update. Entity fields not set here,
        /// such as CreateDate, keep the entity's defaults.
        /// </summary>
        public AuthorizeEntity ToEntity()
        {
            AuthorizeEntity entity = new AuthorizeEntity
            {
                Id = AuthorizeId,
                Category = Category,
                ObjectId = ObjectId,
                ItemType = ItemType,
                ItemId = ItemId,
                SortCode = SortCode,
                CreateUserId = CreateUserId,
                CreateUserName = CreateUserName
            };
            return entity;
        }
    }
}
