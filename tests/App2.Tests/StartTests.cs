using App2.Models;
using App2.Services;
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
        }
    }
}
