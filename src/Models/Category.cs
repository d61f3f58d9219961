/*
 * SQLite row for a channel category. Tab is the value that Repository.GetCategoryAsync filters on
 * to list a tab's categories.
 */
using Xamarin.Forms.Internals;

namespace App2.Models
{
    [Preserve(AllMembers = true)]
    public class Category
    {
        [SQLite.PrimaryKey]
        public string Id { get; set; }
        public string Name { get; set; }
        public string Image { get; set; }
        public string Tab { get; set; }
        public string TvgMsg { get; set; }
    }
}
