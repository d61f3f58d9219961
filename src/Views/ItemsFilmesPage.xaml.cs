/*
 * Shows a list of categories bound to ItemsFilmesViewModel, loads it the first time the page
 * appears, and opens a detail page for the category the user taps. Once the current time is past a
 * fixed moment, the constructor also adds three secondary toolbar items: one refreshes data
 * through RestApi, one shares the app link and one opens that link so the user can rate the app.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using App2.Models;
using App2.Views;
using App2.ViewModels;
using App2.Interfaces;
using App2.Services;

namespace App2.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ItemsFilmesPage : ContentPage
    {
        ItemsFilmesViewModel viewModel;

        public ItemsFilmesPage()
        {
            InitializeComponent();

            // The view model instance is also kept in a field, so the handlers below can run its
            // LoadItemsCommand.
            BindingContext = viewModel = new ItemsFilmesViewModel();

            // The cutoff string is parsed with the device's current culture each time the page is
            // built. Before that moment the page has no secondary toolbar items.
            if(DateTime.Now > Convert.ToDateTime("03/07/2018 20:00:00")) {
                var refreshToolbar = new ToolbarItem
                {
                    Text = "Atualizar",
                    Order = ToolbarItemOrder.Secondary,
                };

                refreshToolbar.Clicked += Refresh_Clicked;

                ToolbarItems.Add(refreshToolbar);

                var shareToolbar = new ToolbarItem
                {
                    Text = "Compartilhar App",
                    Order = ToolbarItemOrder.Secondary,
                };

                shareToolbar.Clicked += ToolbarShare_Clicked;

                ToolbarItems.Add(shareToolbar);

                var avaliarToolbar = new ToolbarItem
                {
                    Text = "Avaliar este App",
                    Order = ToolbarItemOrder.Secondary,
                };

                avaliarToolbar.Clicked += toolbarAvaliar_Clicked;

                ToolbarItems.Add(avaliarToolbar);
            }
            
            var ad = new Controls.AdMobBuddyControl();
        }

        void ToolbarShare_Clicked(object sender, EventArgs e)
        {
            var shareLink = DependencyService.Get<IShare>();

            //Share for Facebook, Twitter and other...
            shareLink.ShareLink(Helpers.Aplicativo.Title, Helpers.Aplicativo.Title, Helpers.Aplicativo.LinkApp);
        }

        void toolbarAvaliar_Clicked(object sender, EventArgs e)
        {
            Device.OpenUri(new Uri(Helpers.Aplicativo.LinkApp));
        }

        async void OnItemSelected(object sender, SelectedItemChangedEventArgs args)
        {
            var item = args.SelectedItem as Category;
            // Clearing the selection at the end of this handler raises it again with a null item,
            // which this check ignores.
            if (item == null)
                return;

            await Navigation.PushAsync(new ItemDetailGroupPage(new ItemDetailGroupViewModel(item)));

            // Manually deselect item.
            ItemsListView.SelectedItem = null;
        }

        async void AddItem_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new ItemSearchPage());
        }

        private async void Refresh_Clicked(object sender, EventArgs e)
        {
            var load = DependencyService.Get<ILoad>();
            load.OpenLoad("Aguarde, atualizando...");
            // The loading overlay stays open while RestApi runs, and the list is reloaded only
            // after the overlay closes.
            await new RestApi().RunApi();
            load.CloseLoad();
            viewModel.LoadItemsCommand.Execute(null);
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            // Loading only when the list is empty keeps a return from the detail or search page
            // from reloading it.
            if (viewModel.Items.Count == 0)
            {
                viewModel.LoadItemsCommand.Execute(null);
            }
        }
    }
}
