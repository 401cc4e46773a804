/*
 * Holds the editable fields of a configuration entry, with 250-character limits on the text fields
 * for data-annotation validation, and maps them onto a BConfigEntity.
 */
using Jalrano.AdminApplication.Entity;
using System.ComponentModel.DataAnnotations;

namespace Jalrano.AdminApplication.BConfig.Model
{
    public class BConfigModel
    {
        public string Id { get; set; }

        /// <summary>
        /// Key
        /// </summary>
        [StringLength(250)]
        public string BName { get; set; }

        /// <summary>
        /// Value
        /// </summary>
        [StringLength(250)]
        public string BValues { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        [StringLength(250)]
        public string BMark { get; set; }

        /// <summary>
        /// 分组
        /// </summary>
        [StringLength(250)]
        public string BGroup { get; set; }

        [StringLength(250)]
        public string CreateUser { get; set; }

        [StringLength(250)]
        public string ModifyUser { get; set; }

        public int Enabled { get; set; }

        /// <summary>
        /// Nullable, so an entry can have no sort value; ToEntity passes null through unchanged.
        /// </summary>
        public float? Sort { get; set; }

        /// <summary>
        /// A one-to-one copy that includes Id, so an empty Id here makes SaveForm insert and any
        /// other Id makes it update; fields not listed keep the entity's defaults.
        /// </summary>
        public BConfigEntity ToEntity()
        {
            BConfigEntity entity = new BConfigEntity
            {
                Id = Id,
                BName = BName,
                BValues = BValues,
                BMark = BMark,
                BGroup = BGroup,
                CreateUser = CreateUser,
                ModifyUser = ModifyUser,
                Enabled = Enabled,
                Sort = Sort
            };
            return entity;
        }
    }
}
