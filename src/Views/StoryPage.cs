/*
 * Shows a story: its Title as the page title, then its Image, scaled to fit whole with its
 * proportions kept, above its Text, all in a scroll view.
 */
using App2.Models;
using Xamarin.Forms;

namespace App2.Views
{
    public class StoryPage : ContentPage
    {
        public StoryPage(Story story)
        {
            this.Title = story.Title;

            var layout = new StackLayout();
            layout.Children.Add(new Image { Source = story.Image, Aspect = Aspect.AspectFit });
            layout.Children.Add(new Label { Text = story.Text });

            Content = new ScrollView { Content = layout };
        }
    }
}
