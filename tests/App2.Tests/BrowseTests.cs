using App2.Views;
using StandIn;
using Xunit;

namespace App2.Tests
{
    public class BrowseTests : AppTest
    {
        /// <summary>
        /// The Filmes row traced: the tab shows AÇÃO and TERROR, AÇÃO shows its one subcategory,
        /// which lists only O RESGATE, and touching it opens stream/41.m3u8.
        /// </summary>
        [Theory]
        [InlineData("TV", "rows: NOTÍCIAS, ESPORTES", "NOTÍCIAS", "rows: CANAL 1, CANAL 2", "CANAL 1", "rows: CANAL 1 HD, CANAL 1 SD", "CANAL 1 HD", "12")]
        [InlineData("Filmes", "rows: AÇÃO, TERROR", "AÇÃO", "rows: FILMES DE AÇÃO", "FILMES DE AÇÃO", "rows: O RESGATE", "O RESGATE", "41")]
        [InlineData("Séries", "rows: COMÉDIA, DRAMA", "DRAMA", "rows: SÉRIES DE DRAMA", "SÉRIES DE DRAMA", "rows: A FAMÍLIA", "A FAMÍLIA", "51")]
        public void AbaListaCategoriasSubcategoriasEVideosETocaOVideo(string aba, string categorias, string categoria,
            string subs, string sub, string videos, string video, string id)
        {
            PublicaCatalogo();
            IniciaNasAbas();

            Screen.Touch(aba);
            EsperaTela(categorias);
            Screen.Touch(categoria);
            // The page title is the first part of the line, so this needs the touched name as the
            // title with the rows directly after it: no toolbar, search bar, labels or buttons on
            // that page.
            EsperaTela(categoria + " | " + subs);
            Screen.Touch(sub);
            EsperaTela(sub + " | " + videos);
            Assert.IsType<ItemDetailPage>(Screen.Page);
            Assert.True(Mostrou("[AdMob] interstitial YOUR_ADMOB_INTERSTITIAL_UNIT_ID"));
            Assert.True(Mostrou("[Progress] TV Play: Aguarde..."));

            Screen.Touch(video);
            EsperaSaida($"[Intent] android.intent.action.VIEW {Servidor.Address}stream/{id}.m3u8 video/*");
            EsperaSaida("[Progress] closed: Aguarde...");
        }

        [Fact]
        public void VideoQueNaoDescriptografaNaoToca()
        {
            var quebrado = Video("14", "CANAL 1 QUEBRADO", "CANAL 1", "tv");
            quebrado.url = "isto não é uma url cifrada";
            PublicaCatalogo(quebrado);
            IniciaNasAbas();
            Screen.Touch("NOTÍCIAS");
            Screen.Touch("CANAL 1");
            // The broken video is listed in name order between the other two, so listing does not
            // decipher urls.
            EsperaTela("rows: CANAL 1 HD, CANAL 1 QUEBRADO, CANAL 1 SD");

            Screen.Touch("CANAL 1 QUEBRADO");
            Screen.Touch("CANAL 1 SD");

            EsperaSaida("stream/11.m3u8 video/*");
            // The only intent of the whole test is the one for video 11, so touching the broken
            // video opened nothing.
            Assert.Single(Impresso, l => l.StartsWith("[Intent]"));
        }

        [Fact]
        public void PaginasMostramBannersDoAdMob()
        {
            PublicaCatalogo();
            IniciaNasAbas();
            // The main tabs request a 320x50 banner with two test devices; the video list below
            // requests a 320x100 one with three, plus an interstitial.
            EsperaSaida("[AdMob] banner YOUR_ADMOB_BANNER_UNIT_ID 320x50 test devices: 0709364EBA341E140B479ACA887DAA90, 722053357B5EA7AB00397A0FDED8DB18");

            Screen.Touch("NOTÍCIAS");
            Screen.Touch("CANAL 1");

            EsperaSaida("[AdMob] banner YOUR_ADMOB_LARGE_UNIT_ID 320x100 test devices: 0709364EBA341E140B479ACA887DAA90, 1F5FC3EE7DB3908F1ABBEEF3EC56ECD7, 722053357B5EA7AB00397A0FDED8DB18");
            EsperaSaida("[AdMob] interstitial YOUR_ADMOB_INTERSTITIAL_UNIT_ID");
        }
    }
}
