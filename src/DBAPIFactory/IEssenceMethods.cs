using System.Collections.Generic;
using System.Threading.Tasks;
using Models.DBRealization;

namespace Client_App.DBAPIFactory
{
    public interface IEssenceMethods
    {
    }

    /// <summary>
    /// Storage of one kind of essence in the database that the caller opens.
    /// </summary>
    public interface IEssenceMethods<T> : IEssenceMethods where T : class
    {
        Task<List<T>> GetCollectionAsync(DBModel dBModel);
        Task<T> UpdateItemAsync(DBModel dBModel, T item);
        Task<T> GetItemAsync(DBModel dBModel, T item);
        Task<bool> AddItemAsync(DBModel dBModel, T item);
        Task<bool> AddRangeAsync(DBModel dBModel, IEnumerable<T> collection);
        Task<bool> DeleteItemAsync(DBModel dBModel, T item);
        Task<bool> ExistItemAsync(DBModel dBModel, T item);
    }
}
