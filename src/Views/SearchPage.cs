using App2.Interfaces;
using App2.Services;
using Xamarin.Forms;

namespace App2.Views
{
    /// <summary>
    /// First screen while no category is stored: downloads the list, then shows InitPage.
    /// </summary>
    public class SearchPage : ContentPage
    {
        public SearchPage()
        {
            this.Title = App2.Helpers.Aplicativo.Title;
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            var load = DependencyService.Get<ILoad>();
            load.OpenLoad("Aguarde, atualizando...");
            await new RestApi().RunApi();
            load.CloseLoad();

            Application.Current.MainPage = new NavigationPage(new InitPage());
        }
    }
}
