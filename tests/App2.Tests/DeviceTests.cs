/*
 * Tests the Android services behind the app's interfaces: the ILoad progress spinner, the
 * clipboard read in Load, and the back button. Each test first publishes the catalog and starts
 * the app on its tabs. It then drives the screen and checks either the printed output or the page
 * state.
 */
using System.Linq;
using Android.App;
using Android.Content;
using App2.Droid;
using App2.Droid.Renderer;
using App2.Interfaces;
using App2.Views;
using StandIn;
using Xamarin.Forms;
using Xunit;

namespace App2.Tests
{
    public class DeviceTests : AppTest
    {
        [Fact]
        public void SpinnersAbremEFechamOUltimo()
        {
            PublicaCatalogo();
            IniciaNasAbas();
            var load = DependencyService.Get<ILoad>();

            // OpenLoad runs on the main thread because it shows UI. Touching Cancel must print a
            // close line that carries the spinner's own text.
            MainThread.Run(() => load.OpenLoad("Carregando"));
            EsperaSaida("[Progress] TV Play: Carregando [Cancel]");
            Screen.Touch("Cancel");
            EsperaSaida("[Progress] closed: Carregando");

            // Counting Impresso first lets the assertion look only at the three lines this batch
            // adds. OpenLoad2 prints "Aguarde...", OpenLoad prints "Outro", and the one close line
            // is for "Outro", the last spinner opened.
            var antes = Impresso.Count;
            MainThread.Run(() =>
            {
                load.OpenLoad2();
                load.OpenLoad("Outro");
                load.CloseLoad();
            });
            Assert.Equal(new[] { "[Progress] TV Play: Aguarde...", "[Progress] TV Play: Outro [Cancel]", "[Progress] closed: Outro" },
                Impresso.Skip(antes).Take(3));
        }

        [Fact]
        public void ClipBoardDevolveOTextoDoPrimeiroItem()
        {
            PublicaCatalogo();
            IniciaNasAbas();
            var clipboard = (ClipboardManager)Android.App.Application.Context.GetSystemService(Context.ClipboardService);
            // The primary clip is set directly, so ClipBoard, called on the main thread, must
            // return exactly this plain text.
            clipboard.PrimaryClip = ClipData.NewPlainText("link", "http://canal.example/1");

            Assert.Equal("http://canal.example/1", MainThread.Run(() => new Load().ClipBoard()));
        }

        [Fact]
        public void VoltarFechaAPaginaENaRaizNaoFazNada()
        {
            PublicaCatalogo();
            IniciaNasAbas();
            Screen.Touch("NOTÍCIAS");
            EsperaTela("NOTÍCIAS | rows: CANAL 1, CANAL 2");

            Screen.Back();
            EsperaTela("rows: NOTÍCIAS, ESPORTES");
            // This second Back is pressed at the root list. The page must still be ItemsTvPage,
            // and the activity must not be finishing.
            Screen.Back();

            Assert.IsType<ItemsTvPage>(Screen.Page);
            Assert.False(MainActivity.Instance.IsFinishing);
        }
    }
}
