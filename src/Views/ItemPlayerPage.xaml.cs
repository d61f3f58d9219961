/*
 * Shows one Video with its image, its name, a play button and a toolbar icon that toggles whether
 * the video is stored as a Favorito. The constructor fills the view and starts Init, which looks
 * up the favorite by the video's Id to pick the icon and then shows an ILoad overlay for four
 * seconds. Each icon tap swaps the toolbar item, adds or deletes the record, alerts, and reloads
 * Aplicativo.viewModel if set.
 */
using App2.Controls;
using App2.Helpers;
using App2.Interfaces;
using App2.Models;
using App2.Services;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App2.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ItemPlayerPage : ContentPage
    {

        /// <summary>
        /// The video this page was built with; the lookups and the stored favorite use its Id and
        /// fields.
        /// </summary>
        private Video _video;
        /// <summary>
        /// Replaced, not updated, on each toggle; it must refer to the item now in ToolbarItems for
        /// the click handler's Remove to take it off.
        /// </summary>
        ToolbarItem toolbarFavorito;
        public ItemPlayerPage(Video video)
        {
            InitializeComponent();

            _video = video;

            ImageTop.Source = new UriImageSource { Uri = new Uri(video.Image), CachingEnabled = true };

            LabelDescription.Text = video.Name;
        
            ButtonPlay.Clicked += ButtonPlay_Clicked;
            AdMobBuddyControlLarge admob = new AdMobBuddyControlLarge();
            
            Init();
        }

        /// <summary>
        /// Not awaited by the constructor, so the page can show before the favorite icon is added.
        /// </summary>
        private async void Init()
        {
            Favorito favoritoAntigo = await new Repository<Favorito>().Get(m => m.Id.Equals(_video.Id));

            // ic_favorite.png marks a video not yet saved and ic_favorite2.png one already saved.
            toolbarFavorito = new ToolbarItem
            {
                Icon = (favoritoAntigo == null) ? "ic_favorite.png" : "ic_favorite2.png",
                Order = ToolbarItemOrder.Primary
            };

            toolbarFavorito.Clicked += ToolbarFavorito_Clicked;

            this.ToolbarItems.Add(toolbarFavorito);

            ILoad load2 =DependencyService.Get<ILoad>();

            load2.OpenLoad2();

            await Task.Delay(4000);

            load2.CloseLoad();

         
        }

        private async void ToolbarFavorito_Clicked(object sender, EventArgs e)
        {
            // Taking the item off first means it cannot be tapped again while the store change and
            // alert are pending.
            this.ToolbarItems.Remove(toolbarFavorito);

            Favorito favoritoAntigo = await new Repository<Favorito>().Get(m => m.Id.Equals(_video.Id));

            if (favoritoAntigo == null)
            {
                await new Repository<Favorito>().AddItemAsync(new Favorito { category = _video.category, Id = _video.Id, IdCategory = _video.IdCategory, Image = _video.Image, Name = _video.Name, Tab = _video.Tab, url = _video.url});
            }
            else
            {
                var rep = new Repository<Favorito>();
                var del = await rep.GetFavoritosAsync(m => m.Id == _video.Id);
                await new Repository<Favorito>().DeleteItemAsync(del);
                rep.Dispose();
            }
            await DisplayAlert(Aplicativo.Title, $"{((favoritoAntigo == null) ? "Este item foi adicionado aos favoritos!" : "Este item foi removido dos favoritos!")}","OK");

            if (Aplicativo.viewModel != null)
            {
                Aplicativo.viewModel.LoadItemsCommand.Execute(null);
            }

       
            // Icon comes from the state before the toggle: a null lookup means the record was just
            // added, so the saved icon.
            toolbarFavorito = new ToolbarItem
            {
                Icon = (favoritoAntigo == null) ? "ic_favorite2.png" : "ic_favorite.png",
                Order = ToolbarItemOrder.Primary
            };

            toolbarFavorito.Clicked += ToolbarFavorito_Clicked;

            this.ToolbarItems.Add(toolbarFavorito);
        }

        /// <summary>
        /// Any exception from getting the service or starting playback is caught and dropped.
        /// </summary>
        private async void ButtonPlay_Clicked(object sender, EventArgs e)
        {
            try {
              
                IPlayVideo vidPlayer = DependencyService.Get<IPlayVideo>();
                await vidPlayer.Init(Aplicativo.Descriptografa(_video.url));
            }catch(Exception)
            {

            }
        }
    }
}
