/*
 * A note as ApiService.GetNote reads it from JSON, shown by PageNote.
 */
using Xamarin.Forms.Internals;

namespace App2.Models
{
    [Preserve(AllMembers = true)]
    public class Note
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public string Text { get; set; }
    }
}
