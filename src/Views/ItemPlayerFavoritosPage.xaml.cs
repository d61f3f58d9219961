/*
 * A page that shows one saved video item with its image, its name, a play button and a secondary
 * toolbar toggle that adds the item to or removes it from the Favorito repository. The constructor
 * fills the view and starts Init without awaiting it. Init looks up the item by Id to pick the
 * toggle icon, then shows a loading overlay. Each toggle click changes the stored state, shows an
 * alert, reloads the shared view model if one is set, and replaces the toolbar item. Play passes
 * the stored url through Descriptografa to the platform player.
 */
using System;
using System.Threading.Tasks;
using App2.Helpers;
using App2.Interfaces;
using App2.Models;
using App2.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Image = Xamarin.Forms.Image;

namespace App2.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ItemPlayerFavoritosPage : ContentPage
    {
        private Favorito _video;
        private ToolbarItem toolbarFavorito;

        public ItemPlayerFavoritosPage(Favorito video)
        {
            InitializeComponent();
            this._video = video;

            // The Uri constructor throws if video.Image is not an absolute URI string.
            ImageTop.Source = new UriImageSource()
            {
                Uri = new Uri(video.Image),
                CachingEnabled = true
            };
            LabelDescription.Text = video.Name;

            ButtonPlay.Clicked += ButtonPlay_Clicked;

            var AdMobBuddyControlLarge1 = new App2.Controls.AdMobBuddyControlLarge();

            // Init is async void, so the constructor returns before the lookup ends and the toggle
            // appears later.
            Init();
        }

        private async void Init()
        {
            var repository = new Repository<Favorito>();
            var fav = await repository.Get(m => m.Id.Equals(this._video.Id));

            // ic_favorite means the Id is not stored and ic_favorite2 means it is.
            toolbarFavorito = new ToolbarItem
            {
                Icon = fav == null ? "ic_favorite.png" : "ic_favorite2.png",
                Order = ToolbarItemOrder.Secondary
            };

            toolbarFavorito.Clicked += ToolbarFavorito_Clicked;

            ToolbarItems.Add(toolbarFavorito);

            var load = DependencyService.Get<ILoad>();
            load.OpenLoad2();
            // The overlay stays up for a fixed four seconds after the toggle is added.
            await Task.Delay(4000);
            load.CloseLoad();
        }

        private async void ToolbarFavorito_Clicked(object sender, EventArgs e)
        {
            // Taking the item off the toolbar means it can't be tapped again until a new one is
            // added at the end.
            ToolbarItems.Remove(toolbarFavorito);
            var repository = new Repository<Favorito>();
            var fav = await repository.Get(m => m.Id.Equals(this._video.Id));
            if (fav == null)
            {
                var favorito = new Favorito()
                {
                    category = this._video.category,
                    Id = this._video.Id,
                    IdCategory = this._video.IdCategory,
                    Image = this._video.Image,
                    Name = this._video.Name,
                    Tab = this._video.Tab,
                    url = this._video.url
                };
                await new Repository<Favorito>().AddItemAsync(favorito);
            }
            else
            {
                var rep = new Repository<Favorito>();
                var fav2 = await rep.GetFavoritosAsync(m => m.Id == this._video.Id);
                await new Repository<Favorito>().DeleteItemAsync(fav2);
                rep.Dispose();
            }

            // fav holds the state from before this click, so null means the item was just added.
            await DisplayAlert(Helpers.Aplicativo.Title, string.Format("{0}", fav == null ? "Este item foi adicionado aos favoritos!" : "Este item foi removido dos favoritos!"), "OK");
            if (Aplicativo.viewModel != null)
            {
                Aplicativo.viewModel.LoadItemsCommand.Execute(null);
            }

            // The icons are swapped compared with Init because fav is the old state: null becomes
            // stored, which shows ic_favorite2.
            toolbarFavorito = new ToolbarItem
            {
                Icon = fav == null ? "ic_favorite2.png" : "ic_favorite.png",
                Order = ToolbarItemOrder.Secondary
            };

            toolbarFavorito.Clicked += ToolbarFavorito_Clicked;

            ToolbarItems.Add(toolbarFavorito);
        }

        private async void ButtonPlay_Clicked(object sender, EventArgs e)
        {
            var player = DependencyService.Get<IPlayVideo>();
            var url = Helpers.Aplicativo.Descriptografa(_video.url);
            await player.Init(url);
        }
    }
}
