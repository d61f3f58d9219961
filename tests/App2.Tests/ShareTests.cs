/*
 * Tests IShare and the toolbar actions Compartilhar App and Avaliar este App, each checked by the
 * intent it prints. The first two tests publish a version record before starting and expect the
 * store link under the test server's address.
 */
using App2.Interfaces;
using StandIn;
using Xamarin.Forms;
using Xunit;

namespace App2.Tests
{
    public class ShareTests : AppTest
    {
        [Fact]
        public void CompartilharEnviaOTituloEOLink()
        {
            PublicaCatalogo();
            PublicaVersao(18, 1);
            IniciaNasAbas();

            Screen.Touch("Compartilhar App");

            EsperaSaida($"[Intent] android.intent.action.SEND text/plain android.intent.extra.TEXT=(TV Play - {Servidor.Address}loja) android.intent.extra.SUBJECT=(TV Play)");
        }

        [Fact]
        public void AvaliarAbreALoja()
        {
            PublicaCatalogo();
            PublicaVersao(18, 1);
            IniciaNasAbas();

            Screen.Touch("Séries");
            // Avaliar is reached from the Séries tab here, so the action is not limited to TV.
            Screen.Touch("Avaliar este App");

            EsperaSaida($"[Intent] android.intent.action.VIEW {Servidor.Address}loja");
        }

        [Fact]
        public void StatusEmailESocialUsamSuasIntents()
        {
            PublicaCatalogo();
            IniciaNasAbas();
            var share = DependencyService.Get<IShare>();

            MainThread.Run(() =>
            {
                share.ShareStatus("Olá");
                share.ShareEmail("Assunto", "Corpo");
                share.ShareSocial("https://rede.example/app2");
            });

            // Called directly, ShareStatus sends "text - " with an empty link and an empty
            // subject. ShareEmail wraps a message/rfc822 send in a chooser with an empty recipient
            // list. ShareSocial opens the given URL with VIEW.
            EsperaSaida("[Intent] android.intent.action.SEND text/plain android.intent.extra.TEXT=(Olá - ) android.intent.extra.SUBJECT=()");
            EsperaSaida("[Intent] android.intent.action.CHOOSER android.intent.extra.INTENT=(android.intent.action.SEND message/rfc822 android.intent.extra.EMAIL=([]) android.intent.extra.SUBJECT=(Assunto) android.intent.extra.TEXT=(Corpo))");
            EsperaSaida("[Intent] android.intent.action.VIEW https://rede.example/app2");
        }
    }
}
