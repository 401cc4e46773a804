/*
 * Manages the data dictionary: items form a tree linked by ParentId with "0" as the root, and each
 * item owns detail entries tied to it by ItemId and ItemCode. New items and details are rejected
 * when their name or code already exists, and an edited detail keeps its stored owner. Removing an
 * item also removes its direct children and related details. Lookups by id use the tracked Find,
 * while lists use no-tracking queries.
 */
using Jalrano.AdminApplication.Entity;
using Jalrano.AdminApplication.Infrastructure.Interface;
using Jalrano.AdminApplication.Infrastructure.Service;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Jalrano.AdminApplication.Application
{
    public class DataItemApplication: IService
    {
        private readonly DataItemService dataItemService;
        private readonly DataItemDetailService dataItemDetailService;

        public DataItemApplication(DataItemService dataItemService, DataItemDetailService dataItemDetailService)
        {
            this.dataItemService = dataItemService;
            this.dataItemDetailService = dataItemDetailService;
        }

        public async Task<DataItemEntity> Entity(string keyValue)
        {
            return await dataItemService.Find().Where(t => t.Id == keyValue).FirstOrDefaultAsync();
        }

        /// <summary>
        /// Returns only the direct children of parentId; the default "0" gives the top-level items.
        /// </summary>
        public async Task<List<DataItemEntity>> GetDataItemNode(string parentId = "0")
        {
            var list = await dataItemService.FindNoTracking().Where(t => t.ParentId == parentId).ToListAsync();
            return list;
        }

        /// <summary>
        /// Deletes the item's detail rows (ItemId equals keyValue), then the item's direct child items,
        /// then the item itself; deeper descendants are not visited, and the result is always 1.
        /// </summary>
        public async Task<int> Remove(string keyValue)
        {
            var detailEntity = await dataItemDetailService.Find().Where(t => t.ItemId == keyValue).ToListAsync();
            var dataItemList = await dataItemService.Find().Where(t => t.ParentId == keyValue).ToListAsync();
            var entity = await dataItemService.Find().Where(t => t.Id == keyValue).FirstOrDefaultAsync();

            
            await dataItemDetailService.RemoveRangeAsync(detailEntity);
            await dataItemService.RemoveRangeAsync(dataItemList);
            await dataItemService.RemoveAsync(entity);
            return 1;
        }

        public async Task<int> SaveForm(DataItemEntity entity)
        {
            if (string.IsNullOrEmpty(entity.Id))
            {
                // A new item clashes if either its ItemCode or its ItemName matches any existing
                // item; edits skip this check.
                if (await dataItemService.FindNoTracking().Where(t => t.ItemCode == entity.ItemCode || t.ItemName == entity.ItemName).AnyAsync())
                {
                    throw new Exception($"保存失败 [{entity.ItemName}] 或 [{entity.ItemCode}] 存在");
                }
            }
            return await dataItemService.SaveForm(entity);
        }

        public async Task<List<DataItemEntity>> List()
        {
            // Returns every item flat, sorted by SortCode, regardless of parent.
            return await dataItemService.Find().AsNoTracking().OrderBy(o=>o.SortCode).ToListAsync();
        }


        #region DataItemDetailService
        public async Task<DataItemDetailEntity> DetailEntity(string keyValue)
        {
            return await dataItemDetailService.Find().Where(t => t.Id == keyValue).FirstOrDefaultAsync();
        }

        public async Task<int> DetailRemove(string keyValue)
        {
            return await dataItemDetailService.Remove(keyValue);
        }

        public async Task<int> DetailRemove(List<string> keys)
        {
            return await dataItemDetailService.Remove(keys);
        }

        public async Task<List<DataItemDetailEntity>> DetailListById(string keyValue)
        {
            return await dataItemDetailService.Find().AsNoTracking().Where(t => t.ItemId == keyValue).OrderBy(o => o.SortCode).ToListAsync();
        }

        public async Task<List<DataItemDetailEntity>> DetailListByCode(string itemCode)
        {
            return await dataItemDetailService.Find().AsNoTracking().Where(t => t.ItemCode == itemCode).OrderBy(o => o.SortCode).ToListAsync();
        }

        public async Task<int> DetailSaveForm(DataItemDetailEntity entity)
        {
            // This check runs before the edit branch below, so even an edit must carry a non-empty
            // ItemId and ItemCode, although the stored values then replace them.
            if (string.IsNullOrEmpty(entity.ItemId) || string.IsNullOrEmpty(entity.ItemCode))
            {
                throw new ArgumentException($"数据不合法");
            }
            if (string.IsNullOrEmpty(entity.Id))
            {
                // Within one ItemCode, a new detail may not repeat an existing ItemValue or
                // ItemName; the same value under another code is allowed.
                if (await dataItemDetailService.FindNoTracking().Where(t => (t.ItemValue == entity.ItemValue || t.ItemName == entity.ItemName) && t.ItemCode == entity.ItemCode).AnyAsync())
                {
                    throw new ArgumentException($"保存失败 [{entity.ItemName}] 或 [{entity.ItemCode}] 存在");
                }
            }
            else
            {
                // An edit keeps the stored ItemId and ItemCode, so a detail cannot be moved to
                // another item; an Id with no stored row leaves tmp null and throws.
                var tmp = await dataItemDetailService.FindNoTracking().Where(t => t.Id == entity.Id).FirstOrDefaultAsync();
                entity.ItemId = tmp.ItemId;
                entity.ItemCode = tmp.ItemCode;
            }
            return await dataItemDetailService.SaveForm(entity);
        }

        public async Task<int> DetailEnabledMark(string keyValue)
        {
            var entity = await dataItemDetailService.Find().Where(t => t.Id == keyValue).FirstOrDefaultAsync();
            ArgumentNullException.ThrowIfNull(entity, "参数错误!");
            // Exactly 1 becomes 0 and any other value becomes 1, e.g. 1 to 0, 0 to 1, 2 to 1.
            entity.Enabled = entity.Enabled == 1 ? 0 : 1;

            // Saving through DetailSaveForm applies its validation; because the entity has an Id,
            // the edit branch reloads and reassigns its ItemId and ItemCode.
            return await DetailSaveForm(entity);
        }

        #endregion

    }
}
