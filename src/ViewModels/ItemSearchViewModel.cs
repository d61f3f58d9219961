/*
 * Video search: a load asks the Repository for videos whose Name contains Filter, and the results
 * fill Items, which Items2 returns as the same collection.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using App2.Helpers;
using App2.Models;
using App2.Services;

namespace App2.ViewModels
{
    public class ItemSearchViewModel : ItemsViewModel<Video>
    {
        public string Filter { get; set; }

        /// <summary>
        /// The search results, as ItemSearchPage binds them.
        /// </summary>
        public ObservableRangeCollection<Video> Items2 => Items;

        public ItemSearchViewModel()
        {
            Title = "Pesquisar";
        }

        protected override Task<List<Video>> GetItemsAsync()
        {
            // A null or empty Filter yields an empty list without asking the Repository.
            if (string.IsNullOrEmpty(Filter))
                return Task.FromResult(new List<Video>());

            return new Repository<Video>().GetVideosAsync(m => m.Name.Contains(Filter));
        }
    }
}
