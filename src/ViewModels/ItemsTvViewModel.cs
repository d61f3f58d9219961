/*
 * The TV tab's list of categories: each load passes "tv" to GetCategoryAsync.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using App2.Models;
using App2.Services;

namespace App2.ViewModels
{
    public class ItemsTvViewModel : ItemsViewModel<Category>
    {
        public ItemsTvViewModel()
        {
            Title = "TV";
        }

        protected override Task<List<Category>> GetItemsAsync() => new Repository<Category>().GetCategoryAsync("tv");
    }
}
