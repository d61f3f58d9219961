using System;
using App2.ViewModels;
using App2.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using App2.Helpers;
using System.Linq.Expressions;
using App2.Services;
using App2.Interfaces;
using Newtonsoft.Json;

namespace App2.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ItemsFavoritosPage : ContentPage
    {
        public ItemsFavoritosPage()
        {
            InitializeComponent();
            // The view model is also stored in Aplicativo.viewModel, so the selection handler and
            // OnAppearing can reload the list through that shared reference instead of through
            // BindingContext.
            var viewModel = new ItemsFavoritosViewModel();
            Aplicativo.viewModel = viewModel;
            BindingContext = viewModel;

            // The three secondary toolbar items are added only when the current time is past a
            // fixed cutoff; Convert.ToDateTime parses the string with the current culture, so the
            // day and month order follows the device settings.
            if (DateTime.Now > Convert.ToDateTime("03/07/2018 20:00:00"))
            {

                var refreshItem = new ToolbarItem
                {
                    Text = "Atualizar",
                    Order = ToolbarItemOrder.Secondary,
                };
                refreshItem.Clicked += Refresh_Clicked;
                ToolbarItems.Add(refreshItem);

                var shareItem = new ToolbarItem
                {
                    Text = "Compartilhar App",
                    Order = ToolbarItemOrder.Secondary,
                };
                shareItem.Clicked += ToolbarShare_Clicked;
                ToolbarItems.Add(shareItem);

                var rateItem = new ToolbarItem
                {
                    Text = "Avaliar este App",
                    Order = ToolbarItemOrder.Secondary,
                };
                rateItem.Clicked += toolbarAvaliar_Clicked;
                ToolbarItems.Add(rateItem);

            }

            
        }

        async void OnItemSelected(object sender, SelectedItemChangedEventArgs args)
        {
            var item = args.SelectedItem as Favorito;

            // Setting SelectedItem to null at the end of this handler raises the selection event
            // again with a null item, and this check ends that second call.
            if (item == null)
            {
                return;
            }

            Repository<Video> rep = new Repository<Video>();
            // An empty result means no stored video still has this favorite's url.
            var videos = await rep.GetVideosAsync(m => m.url.Equals(item.url));
            rep.Dispose();

            // For an offline link, the user is alerted, the favorite with the same url is deleted,
            // and the list is reloaded so the removed entry disappears.
            if (videos.Count == 0)
            {
                await DisplayAlert(Aplicativo.Title, "Olá, este link está offline, estamos atualizando diariamente para que nada fique de fora ou pare de funcionar. Desde já agradecemos a sua compreensão!", "OK");

                Repository<Favorito> repF = new Repository<Favorito>();
                var favorito = await repF.GetFavoritosAsync(m => m.url.Equals(item.url));
                await repF.DeleteItemAsync(favorito);

                if (Aplicativo.viewModel != null)
                {
                    Aplicativo.viewModel.LoadItemsCommand.Execute(null);
                }

                repF.Dispose();

                return;
            }

            rep.Dispose();
            // The interstitial ad is shown before the player page is pushed.
            var admob = DependencyService.Get<IAdmobInterstitial>();
            admob.Show();

            await Navigation.PushAsync(new ItemPlayerFavoritosPage(item));

            // Manually deselect item.
            ItemsListView.SelectedItem = null;
        }

        async void Refresh_Clicked(object sender, EventArgs e)
        {
            var loadview = DependencyService.Get<ILoad>();
            // The loading overlay stays open while RunApi is awaited and is closed after it
            // returns.
            loadview.OpenLoad("Aguarde, atualizando...");
            await new RestApi().RunApi();
            loadview.CloseLoad();            
        }

        void ToolbarShare_Clicked(object sender, EventArgs e)
        {
            var share = DependencyService.Get<IShare>();
            share.ShareLink(Aplicativo.Title, Aplicativo.Title, Aplicativo.LinkApp);
        }

        void toolbarAvaliar_Clicked(object sender, EventArgs e)
        {
            // Rating opens the same LinkApp address that the share action sends.
            Device.OpenUri(new Uri(Aplicativo.LinkApp));
        }

        protected async override void OnAppearing()
        {
            base.OnAppearing();

            // The list is loaded only when it is empty, so returning to this page keeps the items
            // already shown.
            if (Aplicativo.viewModel.Items.Count == 0)
            {
                Aplicativo.viewModel.LoadItemsCommand.Execute(null);
            }
        }
    }
}
