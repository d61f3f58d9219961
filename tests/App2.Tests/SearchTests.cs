/*
 * Tests the search page. Typed text filters videos across the catalog, and opening a result shows
 * the player, an ad and the stream intent. Clearing the text removes the list.
 */
using App2.Views;
using StandIn;
using Xunit;

namespace App2.Tests
{
    public class SearchTests : AppTest
    {
        [Fact]
        public void PesquisaListaOsVideosComOTextoEAbreOPlayer()
        {
            PublicaCatalogo();
            IniciaNasAbas();
            Screen.Touch("Filmes");
            EsperaTela("tabs: TV, [Filmes]");

            Screen.Touch("ic_search.png");
            EsperaTela("Pesquisar | search: ");
            Screen.Type("CANAL 1");
            // The results include tv videos even though search was opened from the Filmes tab, so
            // search is not limited to the current tab.
            EsperaTela("rows: CANAL 1 FILME, CANAL 1 HD, CANAL 1 SD");

            Screen.Touch("CANAL 1 HD");
            EsperaTela("Voltar para lista | toolbar: ic_favorite.png | text: CANAL 1 HD | buttons: Click aqui para Assistir!");
            Assert.IsType<ItemPlayerPage>(Screen.Page);
            EsperaSaida("[AdMob] interstitial");

            Screen.Touch("Click aqui para Assistir!");
            EsperaSaida($"[Intent] android.intent.action.VIEW {Servidor.Address}stream/12.m3u8 video/*");
        }

        [Fact]
        public void PesquisaVaziaNaoListaNada()
        {
            PublicaCatalogo();
            IniciaNasAbas();
            Screen.Touch("ic_search.png");
            Screen.Type("HD");
            EsperaTela("rows: CANAL 1 HD, CANAL 2 HD");

            // Empty text removes the rows line entirely instead of showing an empty list.
            Screen.Type("");

            EsperaTela("Pesquisar | search: ");
            Assert.DoesNotContain("rows:", Screen.Text);
        }
    }
}
