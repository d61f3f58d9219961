/*
 * Tests startup. InitPage downloads the list while a progress dialog shows, then a continue button
 * leads to the tabs. With no server, a connection alert appears, and continue retries the download
 * instead of leaving InitPage.
 */
using System.Linq;
using App2.Views;
using StandIn;
using Xunit;

namespace App2.Tests
{
    public class StartTests : AppTest
    {
        [Fact]
        public void InicioBaixaAListaEMostraAsAbas()
        {
            PublicaCatalogo();
            Inicia();

            EsperaSaida("[Progress] TV Play: Aguarde, atualizando...");
            EsperaTela("buttons: Click aqui para continuar!");
            Assert.IsType<InitPage>(Screen.Page);

            Screen.Touch("Click aqui para continuar!");

            EsperaTela("TV Play | tabs: [TV], Filmes, Séries, Favoritos");
            EsperaTela("rows: NOTÍCIAS, ESPORTES");
            Assert.IsType<ItemsTvPage>(Screen.Page);
            // The version check completes after the tabs appear, so the test waits until Guardada
            // returns a record.
            Espera(() => Guardada() != null, "a verificação de versão");
        }

        [Fact]
        public void SemConexaoAvisaEInitPageVoltaParaASearchPage()
        {
            // Disposing the server before start makes every request fail.
            Servidor.Dispose();
            Inicia();

            EsperaSaida("[Alert] TV Play: Verifique sua conexão com a internet e tente novamente. [OK]");
            EsperaTela("buttons: Click aqui para continuar!");
            Screen.Touch("Click aqui para continuar!");

            // A second alert shows that continue retried the download. The page stays InitPage.
            Espera(() => Impresso.Count(l => l.StartsWith("[Alert] TV Play: Verifique sua conexão")) == 2, "tentar de novo");
            Assert.IsType<InitPage>(Screen.Page);
        }
    }
}
