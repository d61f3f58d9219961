/*
 * Tests favorites: adding a channel from the long-press menu, opening it from the Favoritos tab,
 * and removing it by menu or by the heart icon. It also covers a favorite whose video has left the
 * catalog. The count is read from the Repository<Favorito> store, so each step is checked against
 * storage and not only against the screen.
 */
using App2.Models;
using App2.Services;
using App2.Views;
using StandIn;
using Xunit;

namespace App2.Tests
{
    public class FavoritosTests : AppTest
    {
        /// <summary>
        /// Count returns a task, and Result blocks until the stored count is available.
        /// </summary>
        static int Favoritos() => new Repository<Favorito>().Count().Result;

        /// <summary>
        /// Opens NOTÍCIAS and then CANAL 1, long-presses CANAL 1 HD, chooses Favoritos and waits
        /// for the "added" alert. It leaves the screen two levels below the tabs, so callers press
        /// Back twice to get back to them.
        /// </summary>
        void AdicionaCanal1HD()
        {
            Screen.Touch("NOTÍCIAS");
            Screen.Touch("CANAL 1");
            EsperaTela("rows: CANAL 1 HD");
            Screen.Hold("CANAL 1 HD");
            Screen.Touch("Favoritos");
            EsperaSaida("[Alert] TV Play: Este item foi adicionado aos favoritos! [OK]");
        }

        [Fact]
        public void FavoritoAdicionadoAbreNaAbaEToca()
        {
            PublicaCatalogo();
            IniciaNasAbas();
            AdicionaCanal1HD();
            Screen.Back();
            Screen.Back();

            Screen.Touch("Favoritos");
            EsperaTela("tabs: TV, Filmes, Séries, [Favoritos] | toolbar: Atualizar, Compartilhar App, Avaliar este App | rows: CANAL 1 HD");
            Screen.Touch("CANAL 1 HD");
            EsperaTela("Voltar para lista | toolbar: ic_favorite2.png");
            Assert.IsType<ItemPlayerFavoritosPage>(Screen.Page);

            // The stream ends in 12.m3u8, the same video the search test plays, so the favorite
            // plays the video it was saved from.
            Screen.Touch("Click aqui para Assistir!");
            EsperaSaida($"[Intent] android.intent.action.VIEW {Servidor.Address}stream/12.m3u8 video/*");
        }

        [Fact]
        public void AcaoDeNovoEOCoracaoRemovemOFavorito()
        {
            PublicaCatalogo();
            IniciaNasAbas();
            AdicionaCanal1HD();
            // Choosing Favoritos again on an item that is already saved removes it, and the store
            // count goes back to zero.
            Screen.Hold("CANAL 1 HD");
            Screen.Touch("Favoritos");
            EsperaSaida("[Alert] TV Play: Este item foi removido dos favoritos! [OK]");
            Assert.Equal(0, Favoritos());

            Screen.Back();
            Screen.Back();
            Screen.Touch("ic_search.png");
            Screen.Type("CANAL 2 HD");
            Screen.Touch("CANAL 2 HD");
            EsperaTela("toolbar: ic_favorite.png");
            // The toolbar shows ic_favorite when the video is not saved and ic_favorite2 when it
            // is. Each touch flips the icon and moves the store count by one.
            Screen.Touch("ic_favorite.png");
            EsperaTela("toolbar: ic_favorite2.png");
            Assert.Equal(1, Favoritos());
            Screen.Touch("ic_favorite2.png");
            EsperaTela("toolbar: ic_favorite.png");
            Assert.Equal(0, Favoritos());
        }

        [Fact]
        public void FavoritoForaDoCatalogoAvisaESai()
        {
            PublicaCatalogo();
            IniciaNasAbas();
            AdicionaCanal1HD();
            Screen.Back();
            Screen.Back();
            // The new catalog holds only CANAL 1 SD, so CANAL 1 HD, saved earlier, no longer
            // exists once Atualizar has run.
            PublicaLista(new[] { Categoria("1", "NOTÍCIAS", "tv") }, new[] { Sub("1", "CANAL 1", "tv") },
                new[] { Video("11", "CANAL 1 SD", "CANAL 1", "tv") });
            Screen.Touch("Atualizar");
            Espera(() => Screen.Text.EndsWith("rows: NOTÍCIAS"), "o catálogo novo");

            Screen.Touch("Favoritos");
            EsperaTela("rows: CANAL 1 HD");
            Screen.Touch("CANAL 1 HD");

            // Opening the missing favorite shows the offline alert and deletes it from the store.
            // The app stays on ItemsFavoritosPage, now with no rows.
            EsperaSaida("[Alert] TV Play: Olá, este link está offline");
            Espera(() => !Screen.Text.Contains("rows:"), "a lista de favoritos ficar vazia");
            Assert.Equal(0, Favoritos());
            Assert.IsType<ItemsFavoritosPage>(Screen.Page);
        }
    }
}
