/*
 * Lists the videos of one subcategory, titled with its Name; a load passes the Repository two
 * filters: TvgId equal to the subcategory's Name, and Tab equal to its Tab.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using App2.Models;
using App2.Services;

namespace App2.ViewModels
{
    public class ItemDetailViewModel : ItemsViewModel<Video>
    {
        readonly SubCategory item;

        public ItemDetailViewModel(SubCategory item)
        {
            this.item = item;
            Title = item.Name;
        }

        protected override Task<List<Video>> GetItemsAsync() =>
            new Repository<Video>().GetVideosAsync(m => m.TvgId == item.Name, m => m.Tab == item.Tab);
    }
}
