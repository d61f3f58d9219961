/*
 * Lists the subcategories of one category, titled with the category's Name; a load asks the
 * Repository for subcategories whose Category equals the category's Id.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using App2.Models;
using App2.Services;

namespace App2.ViewModels
{
    public class ItemDetailGroupViewModel : ItemsViewModel<SubCategory>
    {
        readonly Category item;

        public ItemDetailGroupViewModel(Category item)
        {
            this.item = item;
            Title = item.Name;
        }

        protected override Task<List<SubCategory>> GetItemsAsync() =>
            new Repository<SubCategory>().GetSubCategoryAsync(m => m.Category == item.Id);
    }
}
