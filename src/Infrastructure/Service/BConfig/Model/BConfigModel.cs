/*
 * Form model for a single site setting, with each text field limited to 250 characters by
 * validation, turned into a BConfigEntity for saving.
 */
using Jalrano.AdminApplication.Entity;
using System.ComponentModel.DataAnnotations;

namespace Jalrano.AdminApplication.Infrastructure.Service.BConfig.Model
{
    public class BConfigModel
    {
        public string Id { get; set; }

        [StringLength(250)]
        public string BName { get; set; }

        [StringLength(250)]
        public string BValues { get; set; }

        [StringLength(250)]
        public string BMark { get; set; }

        [StringLength(250)]
        public string BGroup { get; set; }

        /// <summary>
        /// Copies every field as is; an empty Id makes BConfigApplication.SaveForm check the name
        /// for duplicates.
        /// </summary>
        public BConfigEntity ToEntity()
        {
            return new BConfigEntity()
            {
                Id = Id,
                BName = BName,
                BValues = BValues,
                BMark = BMark,
                BGroup = BGroup
            };
        }
    }
}
