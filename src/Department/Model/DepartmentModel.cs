/*
 * Carries department fields as a plain input model and turns them into a DepartmentEntity for
 * saving. String fields are nullable and marked StringLength(250), so data-annotation validation
 * rejects longer values. The four integer fields default to 0 when not supplied. ToEntity is the
 * only behavior: it copies every field one to one, with two renames, and sets no dates.
 */
using System.ComponentModel.DataAnnotations;
using Jalrano.AdminApplication.Entity;

namespace Jalrano.AdminApplication.Department.Model
{
    /// <summary>
    /// Has no constructor or validation logic of its own; the attributes take effect only where a
    /// validator reads them.
    /// </summary>
    public class DepartmentModel
    {
        /// <summary>
        /// 部门主键
        /// </summary>
        [StringLength(250)]
        public string? DepartmentId {get;set;}

        /// <summary>
        /// 机构主键
        /// </summary>
        [StringLength(250)]
        public string? OrganizeId {get;set;}

        /// <summary>
        /// 上级主键
        /// </summary>
        [StringLength(250)]
        public string? ParentId {get;set;}

        /// <summary>
        /// 编码
        /// </summary>
        [StringLength(250)]
        public string? EnCode {get;set;}

        /// <summary>
        /// 名称
        /// </summary>
        [StringLength(250)]
        public string? FullName {get;set;}

        /// <summary>
        /// 简称
        /// </summary>
        [StringLength(250)]
        public string? ShortName {get;set;}

        /// <summary>
        /// 性质
        /// </summary>
        [StringLength(250)]
        public string? Nature {get;set;}

        /// <summary>
        /// 主管主键
        /// </summary>
        [StringLength(250)]
        public string? ManagerId {get;set;}

        /// <summary>
        /// 主管
        /// </summary>
        [StringLength(250)]
        public string? Manager {get;set;}

        /// <summary>
        /// 外线联系电话
        /// </summary>
        [StringLength(250)]
        public string? OuterPhone {get;set;}

        /// <summary>
        /// 局线联系电话
        /// </summary>
        [StringLength(250)]
        public string? InnerPhone {get;set;}

        /// <summary>
        /// 电子邮箱
        /// </summary>
        [StringLength(250)]
        public string? Email {get;set;}

        /// <summary>
        /// 传真
        /// </summary>
        [StringLength(250)]
        public string? Fax {get;set;}

        /// <summary>
        /// 层次
        /// </summary>
        public int Layer {get;set;}

        /// <summary>
        /// 排序码
        /// </summary>
        public int SortCode {get;set;}

        /// <summary>
        /// 删除标记
        /// </summary>
        public int DeleteMark {get;set;}

        /// <summary>
        /// 有效标志
        /// </summary>
        public int EnabledMark {get;set;}

        /// <summary>
        /// 备注
        /// </summary>
        [StringLength(250)]
        public string? Description {get;set;}

        /// <summary>
        /// 创建人
        /// </summary>
        [StringLength(250)]
        public string? CreateUserId {get;set;}

        /// <summary>
        /// 创建人
        /// </summary>
        [StringLength(250)]
        public string? CreateUserName {get;set;}

        /// <summary>
        /// 修改人
        /// </summary>
        [StringLength(250)]
        public string? ModifyUserId {get;set;}

        /// <summary>
        /// 修改人
        /// </summary>
        [StringLength(250)]
        public string? ModifyUserName {get;set;}


        



        /// <summary>
        /// Builds a new entity on each call; the model itself is not changed.
        /// </summary>
        public DepartmentEntity ToEntity()
        {
            // DepartmentId becomes the entity's Id, so leaving it null or empty makes
            // DepartmentService.SaveForm insert a new row, while any other value makes it update.
            // EnabledMark is copied to Enabled, the same property the enabledMark filter key
            // targets in GetPaginaList. CreateDate and ModifyDate are not copied; SaveForm stamps
            // the one it needs.
            return new DepartmentEntity
            {
                Id=DepartmentId,
                OrganizeId=OrganizeId,
                ParentId=ParentId,
                EnCode=EnCode,
                FullName=FullName,
                ShortName=ShortName,
                Nature=Nature,
                ManagerId=ManagerId,
                Manager=Manager,
                OuterPhone=OuterPhone,
                InnerPhone=InnerPhone,
                Email=Email,
                Fax=Fax,
                Layer=Layer,
                SortCode=SortCode,
                DeleteMark=DeleteMark,
                Enabled=EnabledMark,
                Description=Description,
                CreateUserId=CreateUserId,
                CreateUserName=CreateUserName,
                ModifyUserId=ModifyUserId,
                ModifyUserName=ModifyUserName
            };
        }
    }
}
