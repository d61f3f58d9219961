/*
 * The main tabbed page, titled with Aplicativo.Title, with the TV, Filmes, Séries and Favoritos
 * tabs in that order.
 */
using Xamarin.Forms;

namespace App2.Views
{
    public class OwnerPage : TabbedPage
    {
        public OwnerPage()
        {
            this.Title = App2.Helpers.Aplicativo.Title;

            Children.Add(new ItemsTvPage());
            Children.Add(new ItemsFilmesPage());
            Children.Add(new ItemsSeriesPage());
            Children.Add(new ItemsFavoritosPage());
        }
    }
}
