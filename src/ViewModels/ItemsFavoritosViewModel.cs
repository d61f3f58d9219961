/*
 * The Favoritos tab's list: each load takes whatever GetFavoritosAsync returns, called with no
 * filter.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using App2.Models;
using App2.Services;

namespace App2.ViewModels
{
    public class ItemsFavoritosViewModel : ItemsViewModel<Favorito>
    {
        public ItemsFavoritosViewModel()
        {
            Title = "Favoritos";
        }

        protected override Task<List<Favorito>> GetItemsAsync() => new Repository<Favorito>().GetFavoritosAsync();
    }
}
