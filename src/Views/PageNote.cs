/*
 * Shows a note: its Title as the page title and its Text in a scrollable label.
 */
using App2.Models;
using Xamarin.Forms;

namespace App2.Views
{
    public class PageNote : ContentPage
    {
        public PageNote(Note note)
        {
            this.Title = note.Title;

            Content = new ScrollView { Content = new Label { Text = note.Text } };
        }
    }
}
