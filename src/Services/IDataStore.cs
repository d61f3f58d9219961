/*
 * Generic asynchronous store of T items. It offers add, update and delete, lookup by string id,
 * and listing with an optional forced refresh. InitializeAsync, PullLatestAsync and SyncAsync
 * handle setup and synchronization, with the boolean results reporting success.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace App2.Services
{
    public interface IDataStore<T>
    {
        Task<bool> AddItemAsync(T item);
        Task<bool> UpdateItemAsync(T item);
        Task<bool> DeleteItemAsync(T item);
        Task<T> GetItemAsync(string id);
        Task<IEnumerable<T>> GetItemsAsync(bool forceRefresh = false);

        Task InitializeAsync();
        Task<bool> PullLatestAsync();
        Task<bool> SyncAsync();
    }
}
