/*
 * Tests push notifications delivered through OneSignal.Current. The "call" key in the payload
 * picks the page to open, and "id" picks the record fetched from the api paths this test
 * publishes. A payload with no call only shows a toast. Opening a push by a button first posts a
 * notification.
 */
using System.Collections.Generic;
using System.Linq;
using App2.Models;
using App2.Views;
using Com.OneSignal;
using StandIn;
using Xunit;

namespace App2.Tests
{
    public class PushTests : AppTest
    {
        /// <summary>
        /// Delivery runs through MainThread.Run because the handler navigates between pages.
        /// </summary>
        static void Recebe(Dictionary<string, object> dados) => MainThread.Run(() => OneSignal.Current.DeliverReceived(dados));

        /// <summary>
        /// When id is null, the payload holds only "call", which is what the channel row of the
        /// theory needs.
        /// </summary>
        static Dictionary<string, object> Dados(string call, object id) =>
            id == null ? new Dictionary<string, object> { { "call", call } } : new Dictionary<string, object> { { "call", call }, { "id", id } };

        [Fact]
        public void PushDeVideoAbreOPlayerDoVideoDaApi()
        {
            PublicaCatalogo();
            Publica("api/video/7", Video("7", "CANAL 7", "CANAL 7", "tv"));
            IniciaNasAbas();

            Recebe(Dados("video", "7"));

            EsperaTela("Voltar para lista | toolbar: ic_favorite.png | text: CANAL 7 | buttons: Click aqui para Assistir!");
            Assert.IsType<ItemPlayerPage>(Screen.Page);
            // Opening a video from a push also shows an interstitial ad.
            Assert.True(Mostrou("[AdMob] interstitial"));
            Screen.Touch("Click aqui para Assistir!");
            EsperaSaida($"[Intent] android.intent.action.VIEW {Servidor.Address}stream/7.m3u8 video/*");
        }

        /// <summary>
        /// Each row gives the call, the id, the expected title, the page type and whether an ad
        /// shows. For example, "note" with 4 opens PageNote titled "Aviso" from api/note/4 with no
        /// ad. "channel" has no id and opens ItemsTvPage titled "TV".
        /// </summary>
        [Theory]
        [InlineData("story", 3, "Novidades", typeof(StoryPage), true)]
        [InlineData("note", 4, "Aviso", typeof(PageNote), false)]
        [InlineData("channel", null, "TV", typeof(ItemsTvPage), true)]
        public void PushAbreAPaginaQueNomeia(string call, object id, string titulo, System.Type pagina, bool anuncio)
        {
            PublicaCatalogo();
            Publica("api/story/3", new Story { Id = 3, Title = "Novidades", Text = "Canais novos.", Image = Servidor.Address + "img/story.png" });
            Publica("api/note/4", new Note { Id = 4, Title = "Aviso", Text = "Lista atualizada." });
            IniciaNasAbas();

            Recebe(Dados(call, id));

            // A stack of two means one page was pushed on top of the root.
            Espera(() => Screen.Page.Navigation.NavigationStack.Count == 2, "abrir uma página");
            Assert.IsType(pagina, Screen.Page);
            Assert.Equal(titulo, Screen.Page.Title);
            Assert.Equal(anuncio, Mostrou("[AdMob] interstitial"));
        }

        [Fact]
        public void PushDeIdQueAApiNaoTemNaoAbreNada()
        {
            PublicaCatalogo();
            Publica("api/note/4", new Note { Id = 4, Title = "Aviso", Text = "Lista atualizada." });
            IniciaNasAbas();

            // Video 99 is never published, so this push opens nothing. The final stack holds only
            // OwnerPage and PageNote, so the failed lookup left no page behind and the next push
            // still worked.
            Recebe(Dados("video", 99));
            Recebe(Dados("note", 4));

            EsperaTela("Aviso");
            Assert.Equal(new[] { typeof(OwnerPage), typeof(PageNote) },
                MainThread.Run(() => Screen.Page.Navigation.NavigationStack.Select(p => p.GetType()).ToArray()));
        }

        [Fact]
        public void PushSemCallMostraOToast()
        {
            PublicaCatalogo();
            IniciaNasAbas();

            Recebe(new Dictionary<string, object> { { "msg", "Olá, temos novidades!" } });

            EsperaSaida("[Toast] Recebida: Olá, temos novidades!");
        }

        [Fact]
        public void PushAbertoPorBotaoPostaONotificacao()
        {
            PublicaCatalogo();
            IniciaNasAbas();

            // "botao1" is passed as the id of the button that opened the push.
            MainThread.Run(() => OneSignal.Current.DeliverOpened(new Dictionary<string, object> { { "msg", "Aberto" } }, "botao1"));

            // The posted JSON carries the message text, an empty url and the small icon "newicon".
            EsperaSaida("[OneSignal] PostNotification {\"contents\":{\"en\":\"통 TV Play Admin\\n\\nAbrindo Push...\"},\"url\":\"\",\"small_icon\":\"newicon\"}");
            EsperaSaida("[Toast] Aberta: Aberto");
        }
    }
}
