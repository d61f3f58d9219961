/*
 * SQLite row for a favourite channel, with Video's fields minus the Tvg ones.
 * Repository.GetFavoritosAsync returns these rows sorted by Name. Dispose only suppresses
 * finalization.
 */
using System;
using Xamarin.Forms.Internals;
namespace App2.Models
{
    [Preserve(AllMembers = true)]
    public class Favorito : IDisposable
    {
        [SQLite.PrimaryKey]
        public string Id { get; set; }
        public string Image { get; set; }
        public string IdCategory { get; set; }
        public string category { get; set; }
        public string Name { get; set; }
        public string url { get; set; }
        public string Tab { get; set; }
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
    }
}
