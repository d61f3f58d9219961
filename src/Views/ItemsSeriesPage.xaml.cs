/*
 * Shows a list bound to an ItemsSeriesViewModel, which is both the binding context and the source
 * that is reloaded after a refresh. Selecting a Category pushes its detail page, and toolbar
 * buttons refresh, share or open the app link. Refresh runs RestApi behind a loading message and
 * then re-executes LoadItemsCommand. When the page appears, items load only if the list is empty.
 */
using App2.Controls;
using App2.Helpers;
using App2.Interfaces;
using App2.Models;
using App2.Services;
using App2.ViewModels;
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App2.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ItemsSeriesPage : ContentPage
    {
        /// <summary>
        /// Kept as a field so the handlers can reach the same instance that is set as
        /// BindingContext.
        /// </summary>
        ItemsSeriesViewModel viewModel;

        public ItemsSeriesPage()
        {
            InitializeComponent();

            BindingContext = viewModel = new ItemsSeriesViewModel();

            // The three toolbar items are added only once the current local time is past a fixed
            // cutoff. Before that, the page gets no toolbar items from this constructor.
            if (DateTime.Now > Convert.ToDateTime("03/07/2018 20:00:00"))
            {
                var toolbarRefreshItem = new ToolbarItem() { Text = "Atualizar", Order = ToolbarItemOrder.Primary };
                toolbarRefreshItem.Clicked += Refresh_Clicked;
                ToolbarItems.Add(toolbarRefreshItem);

                var toolbarShareItem = new ToolbarItem() { Text = "Compartilhar App", Order = ToolbarItemOrder.Primary };
                toolbarShareItem.Clicked += ToolbarShare_Clicked;
                ToolbarItems.Add(toolbarShareItem);

                var toolbarRateItem = new ToolbarItem() { Text = "Avaliar este App", Order = ToolbarItemOrder.Primary };
                toolbarRateItem.Clicked += toolbarAvaliar_Clicked;
                ToolbarItems.Add(toolbarRateItem);
            }

            AdMobBuddyControl control = new AdMobBuddyControl();
        }
        void ToolbarShare_Clicked(object sender, EventArgs e)
        {
            IShare impl = DependencyService.Get<IShare>();
            impl.ShareLink(Aplicativo.Title, Aplicativo.Title, Aplicativo.LinkApp);
        }
        void toolbarAvaliar_Clicked(object sender, EventArgs e)
        {
            Device.OpenUri(new Uri(Aplicativo.LinkApp));
        }
        async void OnItemSelected(object sender, SelectedItemChangedEventArgs args)
        {
            var item = args.SelectedItem as Category;
            // Clearing SelectedItem below raises this handler again with a null selection, and
            // returning here avoids a second navigation.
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
        async void Refresh_Clicked(object sender, EventArgs e)
        {
            var refreshMsg = DependencyService.Get<ILoad>();
            refreshMsg.OpenLoad("Aguarde, atualizando...");

            await new RestApi().RunApi();

            // The loader closes only after RunApi completes. If RunApi throws, the message stays
            // open and no reload happens.
            refreshMsg.CloseLoad();
            viewModel.LoadItemsCommand.Execute(null);
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            // Skipping the load when items already exist keeps a return from a detail page from
            // reloading the list.
            if (viewModel.Items.Count == 0)
            {
                viewModel.LoadItemsCommand.Execute(null);
            }
        }
    }
}
