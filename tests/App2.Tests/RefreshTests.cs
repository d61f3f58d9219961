/*
 * Tests the Atualizar toolbar action, which downloads lista.json again. A valid new list replaces
 * the catalog on both tabs. A missing file, or a list with no categories, shows an alert and keeps
 * the catalog already on screen.
 */
using System.IO;
using App2.Models;
using StandIn;
using Xunit;

namespace App2.Tests
{
    public class RefreshTests : AppTest
    {
        [Fact]
        public void AtualizarTrocaOCatalogo()
        {
            PublicaCatalogo();
            IniciaNasAbas();
            // INFANTIL is of type tv and DOCUMENTÁRIOS of type filmes, so each tab shows only its
            // own category. There are no subcategories or videos.
            PublicaLista(new[] { Categoria("7", "INFANTIL", "tv"), Categoria("8", "DOCUMENTÁRIOS", "filmes") }, new SubCategory[0], new Video[0]);

            Screen.Touch("Atualizar");

            EsperaSaida("[Progress] TV Play: Aguarde, atualizando... [Cancel]");
            EsperaTela("rows: INFANTIL");
            Assert.DoesNotContain("NOTÍCIAS", Screen.Text);
            Screen.Touch("Filmes");
            EsperaTela("rows: DOCUMENTÁRIOS");
        }

        [Fact]
        public void ErroDoServidorAvisaManutencaoEMantemOCatalogo()
        {
            PublicaCatalogo();
            IniciaNasAbas();
            // Deleting lista.json makes the download fail, which leads to the maintenance alert.
            File.Delete(Path.Combine(Pasta, "lista.json"));

            Screen.Touch("Atualizar");

            EsperaSaida("[Alert] TV Play: Estamos em manutenção, tente novamente mais tarde. [OK]");
            EsperaTela("rows: NOTÍCIAS, ESPORTES");
        }

        [Fact]
        public void ListaSemCategoriasAvisaConexaoEMantemOCatalogo()
        {
            PublicaCatalogo();
            IniciaNasAbas();
            // The list is published as a bare array of videos with no categories, which leads to
            // the connection alert.
            Publica("lista.json", new[] { Video("61", "CANAL 6", "CANAL 1", "tv") });

            Screen.Touch("Atualizar");

            EsperaSaida("[Alert] TV Play: Verifique sua conexão com a internet e tente novamente. [OK]");
            EsperaTela("rows: NOTÍCIAS, ESPORTES");
        }
    }
}
