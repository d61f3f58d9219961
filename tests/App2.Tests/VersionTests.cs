/*
 * Tests the version check at start, which compares the server's app and list versions with the
 * stored ones. A newer app version opens a dialog, or an alert when forced, and both can lead to
 * the store. A newer list version reloads the catalog and stores its number only after the load
 * succeeds. The first run only stores the record.
 */
using System.IO;
using System.Linq;
using App2.Models;
using StandIn;
using Xunit;

namespace App2.Tests
{
    public class VersionTests : AppTest
    {
        /// <summary>First run: the version record is only stored. Then the server publishes the given one and the app starts again.</summary>
        void ReiniciaCom(int versaoApp, int versaoLista, bool forca = false)
        {
            PublicaCatalogo();
            PublicaVersao(18, 1);
            IniciaNasAbas();
            PublicaVersao(versaoApp, versaoLista, forca);
            // A different list is published only when the list version rises, so INFANTIL on
            // screen proves the catalog was downloaded again.
            if (versaoLista > 1)
                PublicaLista(new[] { Categoria("7", "INFANTIL", "tv") }, new SubCategory[0], new Video[0]);
            Inicia();
        }

        [Fact]
        public void VersaoNovaDoAppAbreODialogoEAtualizarAbreALoja()
        {
            // App version 19 is above the stored 18, and the list version is unchanged.
            ReiniciaCom(19, 1);

            EsperaSaida("[Dialog] TV Play: Nova versão! [Atualizar] [Cancelar]");
            Screen.Touch("Atualizar");
            EsperaSaida($"[Intent] android.intent.action.VIEW {Servidor.Address}loja");
        }

        [Fact]
        public void PrimeiraExecucaoSoGuardaAVersao()
        {
            PublicaCatalogo();
            PublicaVersao(19, 3);
            IniciaNasAbas();

            Assert.Equal(19, Guardada().VersaoApp);
            Assert.Equal(3, Guardada().VersaoLista);
            // No dialog appears on the first run, even though 19 is the version stored.
            Assert.False(Mostrou("[Dialog]"));
        }

        [Fact]
        public void CancelarMostraOToast()
        {
            ReiniciaCom(19, 1);

            EsperaSaida("[Dialog] TV Play: Nova versão!");
            Screen.Touch("Cancelar");
            EsperaSaida("[Toast] Atualize depois.");
            Assert.False(Mostrou("loja"));
        }

        [Fact]
        public void AtualizacaoForcadaEsvaziaATvECancelarAbreALoja()
        {
            // A forced update shows an alert with OK instead of the dialog, and the TV list stays
            // empty. Cancelar still opens the store.
            ReiniciaCom(19, 1, forca: true);

            EsperaSaida("[Alert] TV Play: Nova versão! [OK]");
            Assert.DoesNotContain("rows:", Screen.Text);
            Screen.Touch("Cancelar");
            EsperaSaida($"[Intent] android.intent.action.VIEW {Servidor.Address}loja");
        }

        [Fact]
        public void ListaNovaAtualizaOCatalogoEGuardaAVersao()
        {
            ReiniciaCom(18, 2);

            EsperaTela("rows: INFANTIL");
            Espera(() => Guardada().VersaoLista == 2, "guardar a versão 2 da lista");
            Assert.False(Mostrou("[Dialog]"));
        }

        [Fact]
        public void ListaNovaQueFalhaNaoGuardaAVersaoEAtualizaNaProxima()
        {
            PublicaCatalogo();
            PublicaVersao(18, 1);
            IniciaNasAbas();
            PublicaVersao(18, 2);
            // List version 2 with no lista.json makes the reload fail. The two close lines counted
            // below come from the first start and from this failed restart.
            File.Delete(Path.Combine(Pasta, "lista.json"));
            Inicia();
            EsperaSaida("[Alert] TV Play: Estamos em manutenção");
            Espera(() => Impresso.Count(l => l == "[Progress] closed: Aguarde, atualizando...") == 2, "fechar a atualização");

            PublicaLista(new[] { Categoria("7", "INFANTIL", "tv") }, new SubCategory[0], new Video[0]);
            // Version 2 was not stored after the failure, so this start sees 2 above 1 again and
            // retries the download.
            Inicia();

            EsperaTela("rows: INFANTIL");
            Espera(() => Guardada().VersaoLista == 2, "guardar a versão 2 da lista");
        }
    }
}
