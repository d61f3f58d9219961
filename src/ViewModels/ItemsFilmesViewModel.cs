/*
 * The Filmes tab's list of categories: each load passes "filmes" to the Repository's
 * GetCategoryAsync.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using App2.Models;
using App2.Services;

namespace App2.ViewModels
{
    public class ItemsFilmesViewModel : ItemsViewModel<Category>
    {
        public ItemsFilmesViewModel()
        {
            Title = "Filmes";
        }

        protected override Task<List<Category>> GetItemsAsync() => new Repository<Category>().GetCategoryAsync("filmes");
    }
}
