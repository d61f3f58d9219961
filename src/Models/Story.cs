/*
 * A story as ApiService.GetStory reads it from JSON; StoryPage shows its image, title and text.
 */
using Xamarin.Forms.Internals;

namespace App2.Models
{
    [Preserve(AllMembers = true)]
    public class Story
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public string Text { get; set; }
        public string Image { get; set; }
    }
}
