/*
 * Search page for videos. The search button and each text change both copy the search bar text
 * into the view model's Filter and then run its load command. Picking a video shows an
 * interstitial ad and then opens its player.
 */
using App2.ViewModels;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using App2.Models;
using App2.Interfaces;

namespace App2.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ItemSearchPage : ContentPage
    {
        ItemSearchViewModel viewModel;

        public ItemSearchPage()
        {
            InitializeComponent();

            BindingContext = viewModel = new ItemSearchViewModel();
            searchBar.SearchCommand = new Command(() => {
                viewModel.Filter = searchBar.Text;
                viewModel.LoadItemsCommand.Execute(null);
            });

            // Reloads on every keystroke, so pressing search only repeats the last load.
            searchBar.TextChanged += SearchBar_TextChanged;
            searchBar.Placeholder = "Pesquisar...";
        }

        private void SearchBar_TextChanged(object sender, TextChangedEventArgs e)
        {
            viewModel.Filter = searchBar.Text;
            viewModel.LoadItemsCommand.Execute(null);
        }

        async void OnItemSelected(object sender, SelectedItemChangedEventArgs args)
        {
            var item = args.SelectedItem as Video;
            // Clearing SelectedItem below fires this handler again with null, and that call ends
            // here.
            if (item == null)
                return;

            var anuncio = DependencyService.Get<IAdmobInterstitial>();
            anuncio.Show();

            await Navigation.PushAsync(new ItemPlayerPage(item));

            // Manually deselect item.
            ItemsListView.SelectedItem = null;
        }
    }
}
