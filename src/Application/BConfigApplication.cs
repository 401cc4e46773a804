/*
 * Reads and writes site settings, which are rows named by BName and optionally grouped by BGroup.
 * Reads go through FindNoTracking, so the entities they return are detached. Writes go through
 * BConfigService.SaveForm: the SaveForm overloads add a duplicate-name check for new rows, and the
 * dictionary methods upsert by name. FindGroup and FindComEntity reshape rows into JSON or a
 * dictionary for callers such as ClientsDataApplication.
 */
using Jalrano.AdminApplication.Entity;
using Jalrano.AdminApplication.Infrastructure.Interface;
using Jalrano.AdminApplication.Infrastructure.Service;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace Jalrano.AdminApplication.Application
{
    public class BConfigApplication : IService
    {
        private readonly BConfigService configService;

        public BConfigApplication(BConfigService configService)
        {
            this.configService = configService;
        }

        public async Task<BConfigEntity> GetEntity(string key)
        {
            return await configService.FindNoTracking().Where(t => t.BName == key).FirstOrDefaultAsync();
        }

        public async Task<List<BConfigEntity>> GetGroupEntity(string key)
        {
            return await configService.FindNoTracking().Where(t => t.BGroup == key).ToListAsync();
        }

        /// <summary>
        /// A missing setting and one with an empty value both come back as an empty string.
        /// </summary>
        public async Task<string> GetValue(string key)
        {
            var config = await configService.FindNoTracking().Where(t => t.BName == key).FirstOrDefaultAsync();
            if (config == null)
            {
                return "";
            }
            return config.BValues;
        }

        /// <summary>
        /// Values come in query order with no sorting; an empty group gives an empty list, not
        /// null.
        /// </summary>
        public async Task<List<string>> GetGroupValue(string key)
        {
            var config = await configService.FindNoTracking().Where(t => t.BGroup == key).ToListAsync();
            if (config.Count == 0) return new List<string>();
            return config.Select(s => s.BValues).ToList();
        }

        public async Task<int> SaveForm(BConfigEntity entity)
        {
            // Only new rows (empty Id) are checked for a clashing BName; an edit that renames a
            // row goes straight to the save.
            if (string.IsNullOrEmpty(entity.Id))
            {
                if (await configService.FindNoTracking().Where(t => t.BName == entity.BName).AnyAsync())
                {
                    throw new Exception("保存失败" + " [" + entity.BName + "] " + "已存在");
                }
            }
            return await configService.SaveForm(entity);
        }

        public async Task<int> SaveForm(List<BConfigEntity> entities)
        {
            // All new rows are checked before anything is saved, so one clash aborts the whole
            // batch; the check is against the database only, so new rows in the same list are not
            // compared with each other.
            foreach (var entity in entities)
            {
                if (string.IsNullOrEmpty(entity.Id))
                {
                    if (await configService.FindNoTracking().Where(t => t.BName == entity.BName).AnyAsync())
                    {
                        throw new Exception("保存失败" + " [" + entity.BName + "] " + "已存在");
                    }
                }
            }
            return await configService.SaveForm(entities);
        }

        public async Task<int> SaveFormDictionary(Dictionary<string, string> dic)
        {
            List<BConfigEntity> entities = new List<BConfigEntity>();

            // One lookup per key, by BName alone across all groups. A match is updated in place
            // with BMark set to the key; otherwise a new ungrouped row with no Id is queued.
            // Everything is saved in a single call at the end.
            foreach (var item in dic)
            {
                var config = await configService.FindNoTracking().Where(t => t.BName == item.Key).FirstOrDefaultAsync();
                if (config == null)
                {
                    config = new BConfigEntity
                    {
                        BName = item.Key,
                        BValues = item.Value,
                    };
                    entities.Add(config);
                }
                else
                {
                    config.BMark = item.Key;
                    config.BValues = item.Value;
                    entities.Add(config);
                }
            }
            return await configService.SaveForm(entities);
        }

        public async Task<int> SaveFormGroupDictionary(string g, Dictionary<string, string> dic)
        {
            List<BConfigEntity> entities = new List<BConfigEntity>();

            foreach (var item in dic)
            {
                // Matches on group and name together, so a name that exists only in another group
                // yields a new row in group g with the same BName.
                var config = await configService.FindNoTracking().Where(t => t.BGroup == g && t.BName == item.Key).FirstOrDefaultAsync();
                if (config == null)
                {
                    config = new BConfigEntity
                    {
                        BName = item.Key,
                        BValues = item.Value,
                        BGroup = g,
                    };
                    entities.Add(config);
                }
                else
                {
                    config.BMark = item.Key;
                    config.BValues = item.Value;
                    config.BGroup = g;
                    entities.Add(config);
                }
            }
            return await configService.SaveForm(entities);
        }

        public async Task<int> Remove(string id)
        {
            return await configService.Remove(id);
        }

        public async Task<int> Remove(List<string> ids)
        {
            return await configService.Remove(ids);
        }

        /// <summary>
        /// Builds {BName: BValues} for the group, e.g. rows webName=A and webLogo=B give
        /// {"webName":"A","webLogo":"B"}; JsonObject.Add throws if two rows in the group share a
        /// BName.
        /// </summary>
        public async Task<JsonObject> FindGroup(string g)
        {
            var entity = await configService.FindNoTracking().Where(t => t.BGroup == g).ToListAsync();
            var json = new JsonObject();
            foreach (var c in entity)
            {
                json.Add(c.BName, c.BValues);
            }
            return json;
        }

        public async Task<Dictionary<string, string>> FindComEntity(List<string> list)
        {
            // Only rows whose BName is in list are fetched; requested names with no row are simply
            // absent from the result, and Dictionary.Add throws if two rows share a BName.
            var data = await configService.FindNoTracking().Where(t => list.Contains(t.BName)).ToListAsync();
            Dictionary<string, string> keyValues = new Dictionary<string, string>();
            foreach (var d in data)
            {
                keyValues.Add(d.BName, d.BValues);
            }
            return keyValues;
        }
    }
}
