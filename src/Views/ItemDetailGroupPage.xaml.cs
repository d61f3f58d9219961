/*
 * Lists SubCategory items from an ItemDetailGroupViewModel. Tapping one shows an interstitial ad
 * obtained through DependencyService, then pushes an ItemDetailPage for that item. OnAppearing
 * reads the viewModel field, which only the constructor taking a view model sets.
 */
using System;

using App2.Models;
using App2.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using App2.Controls;
using App2.Interfaces;

namespace App2.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ItemDetailGroupPage : ContentPage
    {
        ItemDetailGroupViewModel viewModel;

        public ItemDetailGroupPage()
        {
            InitializeComponent();

            var admob = new AdMobBuddyControl();
        }

        public ItemDetailGroupPage(ItemDetailGroupViewModel viewModel)
        {
            InitializeComponent();

            BindingContext = this.viewModel = viewModel;

            var admob = new AdMobBuddyControl();
        }

        async void OnItemSelected(object sender, SelectedItemChangedEventArgs args)
        {
            try
            {
                var item = args.SelectedItem as SubCategory;
                // Returns early when the selection is cleared, which also happens when this
                // handler resets SelectedItem after navigating.
                if (item == null)
                    return;
                var anuncio = DependencyService.Get<IAdmobInterstitial>();
                anuncio.Show();

                await Navigation.PushAsync(new ItemDetailPage(new ItemDetailViewModel(item)));

                // Manually deselect item.
                ItemsListView.SelectedItem = null;
            }
            catch (Exception)
            {
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Loads only while the list is empty, so coming back to the page keeps the items
            // already loaded.
            if (viewModel.Items.Count == 0)
                viewModel.LoadItemsCommand.Execute(null);
        }
    }
}
