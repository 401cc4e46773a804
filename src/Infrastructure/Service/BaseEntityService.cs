/*
 * Provides generic data access for any entity type derived from BaseEntity, over one BaseDbContext
 * that all of its methods share. Reads start from Find, which builds queries without running them.
 * Each write stages changes in the context and then calls SaveChangesAsync at once, returning EF
 * Core's count of affected rows. SaveForm chooses the path by Id: an empty Id inserts the entity
 * with its dates stamped, and any other Id runs a partial update that writes only non-null,
 * non-key properties. Enabled and Remove by id load the row first and throw ArgumentNullException
 * when none matches.
 */
using Jalrano.AdminApplication.Infrastructure.Interface;
using Jalrano.AdminApplication.Json;
using Microsoft.EntityFrameworkCore;
using System.Data;
using System.Linq.Expressions;

namespace Jalrano.AdminApplication.Infrastructure.Service
{
    public class BaseEntityService<T> : IService where T : Entity.BaseEntity
    {
        /// <summary>
        /// Every write saves everything the context is tracking, so changes staged elsewhere on the
        /// same context are saved by whichever write runs next.
        /// </summary>
        protected readonly BaseDbContext _context;
        public BaseEntityService(BaseDbContext context)
        {
            _context = context;
        }
        public IDbConnection DbConnection()
        {
            // The connection is owned by the context and is shared with EF Core; derived services
            // run Dapper queries on it.
            return _context.Database.GetDbConnection();
        }
        public BaseDbContext Context()
        {
            return _context;
        }
        /// <summary>
        /// 查找集合（没有执行SQL语句）
        /// </summary>
        /// <returns></returns>
        public IQueryable<T> Find()
        {
            // Nothing runs until the query is enumerated or counted. Entities loaded through it
            // are tracked, so edits made to them are saved by the next SaveChangesAsync.
            return _context.Set<T>().AsQueryable();
        }
        /// <summary>
        /// 查找集合（没有执行SQL语句)不跟踪实体
        /// </summary>
        /// <returns></returns>
        public IQueryable<T> FindNoTracking()
        {
            return Find().AsNoTracking();
        }
        /// <summary>
        /// 转换成DbSet
        /// </summary>
        /// <returns></returns>
        public DbSet<T> DbSet()
        {
            return _context.Set<T>();
        }

        /// <summary>
        /// 添加实体
        /// </summary>
        /// <param name="entity">实体对象</param>
        /// <returns>>0 成功 小于等于0失败</returns>
        public async Task<int> AddAsync(T entity)
        {
            await _context.Set<T>().AddAsync(entity);
            return await _context.SaveChangesAsync();
        }
        /// <summary>
        /// 添加批量实体
        /// </summary>
        /// <param name="entities">实体对象</param>
        /// <returns>>0 成功 小于等于0失败</returns>
        public async Task<int> AddRangeAsync(List<T> entities)
        {
            await _context.Set<T>().AddRangeAsync(entities);
            return await _context.SaveChangesAsync();
        }

        /// <summary>
        /// 编辑
        /// </summary>
        /// <param name="entity">实体类</param>
        /// <returns>>0 成功 小于等于0失败</returns>
        public async Task<int> UpdateAsync(T entity)
        {
            // Goes through IgnoreNullValues, so null properties on the passed object leave the
            // stored values unchanged.
            return await IgnoreNullValues(entity);
        }

        /// <summary>
        /// 批量跟新
        /// </summary>
        /// <param name="entities"></param>
        /// <returns></returns>
        public async Task<int> UpdateRangeAsync(List<T> entities)
        {
            // UpdateRange marks every property as modified, so unlike UpdateAsync, null values do
            // overwrite stored data.
            _context.Set<T>().UpdateRange(entities);
            return await _context.SaveChangesAsync();
        }

        /// <summary>
        /// 编辑忽略null值
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        async Task<int> IgnoreNullValues(T entity)
        {
            // Attach starts tracking the instance; EF Core throws if a different instance with the
            // same key is already tracked.
            _context.Attach(entity);
            foreach (var property in _context.Entry(entity).Properties)
            {
                // Key properties are never marked as modified, because they identify the row that
                // the UPDATE targets.
                if (IsPrimaryKeyProperty(property.Metadata.Name))
                {
                    property.IsModified = false;
                }
                else if (property.CurrentValue == null)
                {
                    // Only reference-type or nullable properties can be null here. Non-nullable
                    // value types are always written, so an int left at 0 overwrites the stored
                    // value.
                    property.IsModified = false;
                }
                else
                {
                    property.IsModified = true;
                }
            }

            return await _context.SaveChangesAsync();
        }
        /// <summary>
        /// 检查字段是不是主键
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        bool IsPrimaryKeyProperty(string propertyName)
        {
            // Looks up T in the model metadata on every call; a composite key matches if any of
            // its parts has this name.
            var entityType = _context.Model.FindEntityType(typeof(T));

            var primaryKey = entityType.FindPrimaryKey();

            return primaryKey.Properties.Any(p => p.Name == propertyName);
        }
        /// <summary>
        /// 删除实体
        /// </summary>
        /// <returns></returns>
        public async Task<int> RemoveAsync(T entity)
        {
            // Remove marks the entity as Deleted, and the save issues the DELETE.
            _context.Set<T>().Remove(entity);
            return await _context.SaveChangesAsync();
        }
        /// <summary>
        /// 批量删除
        /// </summary>
        /// <param name="entities"></param>
        /// <returns></returns>
        public async Task<int> RemoveRangeAsync(List<T> entities)
        {
            _context.Set<T>().RemoveRange(entities);
            return await _context.SaveChangesAsync();
        }
        /// <summary>
        /// 根据主键获取实体
        /// </summary>
        /// <param name="keyValue">主键</param>
        /// <returns></returns>
        public async Task<T> GetEntity(string keyValue)
        {
            // Returns null when no row has this Id.
            return await Find().Where(t => t.Id == keyValue).FirstOrDefaultAsync();
        }
        /// <summary>
        /// 禁用或启用某个状态
        /// </summary>
        /// <param name="keyValue"></param>
        /// <returns></returns>
        public async Task<int> Enabled(string keyValue)
        {
            T entity = await Find().Where(t => t.Id == keyValue).FirstOrDefaultAsync();
            ArgumentNullException.ThrowIfNull(entity, nameof(keyValue));
            // Toggles the flag: 1 becomes 0, and any other value becomes 1.
            entity.Enabled = entity.Enabled == 1 ? 0 : 1;
            // The entity has an Id, so SaveForm takes the update path and stamps ModifyDate.
            return await SaveForm(entity);
        }
        /// <summary>
        /// 保存修改
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public async Task<int> SaveForm(T entity)
        {
            // An empty Id means insert. A non-empty Id that matches no row goes down the update
            // path, where EF Core raises a concurrency exception because no row was affected.
            if (string.IsNullOrEmpty(entity.Id))
            {
                entity.CreateDate = DateTime.Now;
                entity.ModifyDate = DateTime.Now;
                return await AddAsync(entity);
            }
            else
            {
                entity.ModifyDate = DateTime.Now;
                return await UpdateAsync(entity);
            }
        }

        /// <summary>
        /// 批量保存修改
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public async Task<int> SaveForm(List<T> list)
        {
            // All entities are staged and then saved in one SaveChangesAsync call. New entities
            // here get only CreateDate, and existing ones get Update, which marks every property
            // as modified, so nulls overwrite stored values.
            foreach (T entity in list)
            {
                if (string.IsNullOrEmpty(entity.Id))
                {
                    entity.CreateDate = DateTime.Now;
                    await _context.AddAsync(entity);
                }
                else
                {
                    entity.ModifyDate = DateTime.Now;
                    _context.Update(entity);
                }
            }
            return await _context.SaveChangesAsync();
        }
        /// <summary>
        /// 删除实体
        /// </summary>
        /// <param name="id"></param>
        public async Task<int> Remove(string id)
        {
            T entity = await Find().Where(t => t.Id == id).FirstOrDefaultAsync();
            // Throws when no row matches, so callers never delete a null.
            ArgumentNullException.ThrowIfNull(entity, nameof(id));
            return await RemoveAsync(entity);
        }
        /// <summary>
        /// 删除实体
        /// </summary>
        /// <param name="ids">主键Id数组</param>
        public async Task<int> Remove(List<string> ids)
        {
            // Ids that match no row are simply skipped; an empty list removes nothing and the save
            // returns 0.
            var t = await Find().Where(a => ids.Contains(a.Id)).ToListAsync();
            return await RemoveRangeAsync(t);
        }
    }
}
