/*
 * Shows a view model's video list, plays a selected video through a platform player service and
 * toggles videos as favorites in a repository. The view-model constructor sets the binding context
 * and opens a loading indicator. OnAppearing loads items only when the list is empty. After a
 * favorite changes, the view model held in Helpers.Aplicativo is reloaded.
 */
using System;
using App2.ViewModels;
using Xamarin.Forms;
using App2.Models;

namespace App2.Views
{
    public partial class ItemDetailPage : ContentPage
    {
        ItemDetailViewModel viewModel;
        public ItemDetailPage()
        {
            InitializeComponent();

            var Ad = new Controls.AdMobBuddyControl();
        }

        public ItemDetailPage(ItemDetailViewModel viewModel)
        {
            InitializeComponent();

            BindingContext = this.viewModel = viewModel;

            var Ad2 = new Controls.AdMobBuddyControlLarge();
            var Ad = new Controls.AdMobBuddyControl();

            Init();
        }

        async void Init()
        {
            var load = DependencyService.Get<Interfaces.ILoad>();
            load.OpenLoad2();

            // The indicator closes after a fixed four-second wait, not when the loading ends.
            await System.Threading.Tasks.Task.Delay(4000);
            load.CloseLoad();
        }


        async void OnItemSelected(object sender, SelectedItemChangedEventArgs args)
        {
            try
            {
                var video = (args.SelectedItem as Video);

                if (video == null)
                    return;

                // A failure inside the player is caught here, so the selection is still cleared
                // below.
                try
                {
                    var videoplayer = DependencyService.Get<Interfaces.IPlayVideo>();
                    await videoplayer.Init(Helpers.Aplicativo.Descriptografa(video.url));
                }
                catch (Exception)
                {

                }

                // Clearing the selection lets the same video be tapped again, since ItemSelected
                // fires only when the selection changes.
                ItemsListView.SelectedItem = null;
            }
            catch (Exception)
            {
            }
        }


        protected override void OnAppearing()
        {
            base.OnAppearing();

            if (viewModel.Items.Count == 0)
                viewModel.LoadItemsCommand.Execute(null);
        }

        public async void OnInfo(object sender, EventArgs e)
        {
            var mi = ((MenuItem)sender);
            var _video = ((Video)mi.CommandParameter);

            // Looking up by Id decides the toggle: null means the video is not yet a favorite, so
            // its fields are copied into a new Favorito; otherwise the matching favorites are
            // deleted.
            var favorito = await new Services.Repository<Favorito>().Get(m => m.Id.Equals(_video.Id));

            if (favorito == null)
            {
                await new Services.Repository<Favorito>().AddItemAsync(new Favorito
                {
                    category = _video.category,
                    Id = _video.Id,
                    IdCategory = _video.IdCategory,
                    Image = _video.Image,
                    Name = _video.Name,
                    Tab = _video.Tab,
                    url = _video.url
                });
            }
            else
            {
                var rep = new Services.Repository<Favorito>();
                await new Services.Repository<Favorito>().DeleteItemAsync(await rep.GetFavoritosAsync(m => m.Id == (_video.Id)));
                rep.Dispose();
            }


            // The message is chosen from the earlier lookup, so it matches the action just taken.
            await DisplayAlert(Helpers.Aplicativo.Title, $"{(favorito == null ? "Este item foi adicionado aos favoritos!" : "Este item foi removido dos favoritos!")}", "OK");

            if (Helpers.Aplicativo.viewModel != null)
            {
                Helpers.Aplicativo.viewModel.LoadItemsCommand.Execute(null);
            }
        }
    }
}
