/*
 * Reads and writes Report entities through an Entity Framework Core context passed in as DBModel.
 * Generic private helpers do the work, and the explicit IEssenceMethods<Report> members forward to
 * them with T fixed to Report. The caller owns the context and its lifetime. The add, range-add
 * and delete helpers save straight away and turn any exception into false, while the get, update
 * and exist helpers let exceptions reach the caller.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Models;
using Models.Collections;
using Models.DBRealization;

namespace Client_App.DBAPIFactory
{
    public static partial class EssenceMethods
    {
        protected partial class ReportEssenceMethods : IEssenceMethods<Report>, IEssenceMethods
        {
            private async Task<List<T>> GetCollectionAsync<T>(DBModel dBModel) where T : class
            {
                // Loads the whole table into memory with no filter or ordering.
                return await dBModel.Set<T>().ToListAsync();
            }
            private async Task<T> UpdateItemAsync<T>(DBModel dBModel, T item) where T : class
            {
                // Update starts tracking the item in the Modified state, so SaveChangesAsync
                // writes its columns, and the same instance is returned.
                dBModel.Set<T>().Update(item);
                await dBModel.SaveChangesAsync();
                return item;
            }

            private async Task<T> GetItemAsync<T>(DBModel dBModel, T item) where T : class
            {
                // A missing report gives null.
                return (await dBModel.Set<T>().Where(x => x.Equals(item)).FirstOrDefaultAsync())!;
            }

            private async Task<bool> AddItemAsync<T>(DBModel dBModel, T item) where T : class
            {
                try
                {
                    await dBModel.Set<T>().AddAsync(item);
                    await dBModel.SaveChangesAsync();
                    return true;
                }
                catch
                {
                    // Any failure, including a failed save, becomes false, and the entity can
                    // remain tracked as Added in the context.
                    return false;
                }
            }

            private async Task<bool> AddRangeAsync<T>(DBModel dBModel, IEnumerable<T> collection) where T : class
            {
                try
                {
                    // All items are saved in a single SaveChangesAsync call, so a failure gives
                    // false for the whole batch.
                    await dBModel.Set<T>().AddRangeAsync(collection);
                    await dBModel.SaveChangesAsync();
                    return true;
                }
                catch
                {
                    return false;
                }
            }

            private async Task<bool> DeleteItemAsync<T>(DBModel dBModel, T item) where T : class
            {
                try
                {
                    // Remove also attaches an untracked item before marking it Deleted.
                    dBModel.Set<T>().Remove(item);
                    await dBModel.SaveChangesAsync();
                    return true;
                }
                catch
                {
                    return false;
                }
            }
            private async Task<bool> ExistItemAsync<T>(DBModel dBModel, T item) where T : class
            {
                // The == here is a reference comparison, so the result is true only if the query
                // returns the very instance passed in, and a null result gives false.
                return item == (await dBModel.Set<T>().Where(x => x.Equals(item)).FirstOrDefaultAsync()); 
            }
            /// <summary>
            /// Each interface member only awaits the matching generic helper.
            /// </summary>
            async Task<List<Report>> IEssenceMethods<Report>.GetCollectionAsync(DBModel dBModel) => await GetCollectionAsync<Report>(dBModel);
            async Task<Report> IEssenceMethods<Report>.UpdateItemAsync(DBModel dBModel, Report item) => await UpdateItemAsync(dBModel, item);

            async Task<Report> IEssenceMethods<Report>.GetItemAsync(DBModel dBModel, Report item) => await GetItemAsync(dBModel, item);

            async Task<bool> IEssenceMethods<Report>.AddItemAsync(DBModel dBModel, Report item) => await AddItemAsync(dBModel, item);

            async Task<bool> IEssenceMethods<Report>.AddRangeAsync(DBModel dBModel, IEnumerable<Report> collection) => await AddRangeAsync(dBModel, collection);

            async Task<bool> IEssenceMethods<Report>.DeleteItemAsync(DBModel dBModel, Report item) => await DeleteItemAsync(dBModel, item);
            async Task<bool> IEssenceMethods<Report>.ExistItemAsync(DBModel dBModel, Report item) => await ExistItemAsync(dBModel, item);
        }
    }
}
