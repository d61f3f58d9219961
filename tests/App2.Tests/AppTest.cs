/*
 * Base of the app's end-to-end tests: one home folder and one capture of standard output serve the
 * whole run, while each test gets its own temporary web folder served by a new Server, the app's
 * list, version and API addresses pointed at it, and the database file in the home folder deleted.
 * Helpers write catalogue and version JSON into that folder and start SplashActivity. Others poll
 * a condition on the main thread until it holds or 20 seconds pass, and fail showing the screen
 * line and every printed line. The addresses, database path and output are static, so tests run
 * one at a time, as the assembly attribute sets.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Android.App;
using Android.Content;
using App2.Droid;
using App2.Helpers;
using App2.Models;
using App2.Services;
using Newtonsoft.Json;
using StandIn;
using WebHost;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace App2.Tests
{
    /// <summary>
    /// Runs the app as the launcher does: the WebHost stand-in on the test's own data, the settings
    /// pointed at it, a home folder of the test run's own, SplashActivity started on the stand-in.
    /// </summary>
    public abstract class AppTest : IDisposable
    {
        /// <summary>
        /// One writer for the whole run, installed as Console.Out below; each test reads only the
        /// lines after its own start index.
        /// </summary>
        static readonly Saida saida = new Saida();
        static readonly string banco;

        static AppTest()
        {
            // Set before the next line reads the Personal folder, which on Unix .NET takes from
            // HOME, so the database path lands in a fresh temporary folder.
            Environment.SetEnvironmentVariable("HOME", Directory.CreateTempSubdirectory("app2-home").FullName);
            banco = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.Create), "database_tvplay_new.db3");
            Console.SetOut(saida);
        }

        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets a new folder and a new
        /// server.
        /// </summary>
        protected readonly string Pasta = Directory.CreateTempSubdirectory("app2-web").FullName;
        protected readonly Server Servidor;
        /// <summary>
        /// Lines completed before this test began are skipped by Impresso; a line still without its
        /// newline at this point is counted as this test's.
        /// </summary>
        readonly int inicio = saida.Count;

        protected AppTest()
        {
            // Runs before the app starts, so no stored list or version record survives from an
            // earlier test; deleting a missing file does not throw.
            File.Delete(banco);
            Servidor = new Server(Pasta);
            Aplicativo.URLLista = Servidor.Address + "lista.json";
            Aplicativo.URLVersao = Servidor.Address + "versao.json";
            Aplicativo.URLApi = Servidor.Address + "api";
        }

        public void Dispose() => Servidor.Dispose();

        protected static Category Categoria(string id, string nome, string aba) => new Category { Id = id, Name = nome, Tab = aba, TvgMsg = "" };

        /// <summary>
        /// A fresh Guid each call keeps subcategory ids distinct; the link to the category is its
        /// id string.
        /// </summary>
        protected static SubCategory Sub(string categoria, string nome, string aba) =>
            new SubCategory { Id = Guid.NewGuid().ToString(), Category = categoria, Name = nome, Tab = aba };

        /// <summary>
        /// The url is ciphered like the list's, so the app must decipher it: for id "12" it is
        /// Servidor.Address + "stream/12.m3u8", the address the intent checks expect; nothing is
        /// published under img/, so the server answers 404 for the images.
        /// </summary>
        protected Video Video(string id, string nome, string sub, string aba) => new Video
        {
            Id = id, Name = nome, TvgId = sub, Tab = aba, Image = Servidor.Address + "img/" + id + ".png",
            url = Cifra.Criptografa(Servidor.Address + "stream/" + id + ".m3u8")
        };

        /// <summary>Tabs tv, filmes and series, each in a stored order that is not the order of names.</summary>
        protected void PublicaCatalogo(params Video[] extras)
        {
            // Category 3 (TERROR) and 6 (COMÉDIA) have no subcategories, ESPORTE 1 has no videos,
            // and CANAL 1 FILME sits under CANAL 1 with tab filmes, so the TV tab must leave it
            // out of CANAL 1's rows.
            PublicaLista(new[] { Categoria("1", "NOTÍCIAS", "tv"), Categoria("2", "ESPORTES", "tv"), Categoria("3", "TERROR", "filmes"),
                    Categoria("4", "AÇÃO", "filmes"), Categoria("5", "DRAMA", "series"), Categoria("6", "COMÉDIA", "series") },
                new[] { Sub("1", "CANAL 2", "tv"), Sub("1", "CANAL 1", "tv"), Sub("2", "ESPORTE 1", "tv"), Sub("4", "FILMES DE AÇÃO", "filmes"),
                    Sub("5", "SÉRIES DE DRAMA", "series") },
                new[] { Video("11", "CANAL 1 SD", "CANAL 1", "tv"), Video("12", "CANAL 1 HD", "CANAL 1", "tv"), Video("13", "CANAL 1 FILME", "CANAL 1", "filmes"),
                    Video("21", "CANAL 2 HD", "CANAL 2", "tv"), Video("41", "O RESGATE", "FILMES DE AÇÃO", "filmes"),
                    Video("51", "A FAMÍLIA", "SÉRIES DE DRAMA", "series") }.Concat(extras).ToArray());
        }

        /// <summary>
        /// The list is one JSON array of videos: an entry with Id "-1" holds the categories as a
        /// JSON string in its Name, one with Id "-2" the subcategories, and the real videos follow.
        /// </summary>
        protected void PublicaLista(Category[] categorias, SubCategory[] subs, Video[] videos) =>
            Publica("lista.json", new[] { new Video { Id = "-1", Name = JsonConvert.SerializeObject(categorias) },
                new Video { Id = "-2", Name = JsonConvert.SerializeObject(subs) } }.Concat(videos));

        /// <summary>
        /// The record's URLLista points at the same lista.json the test published, and its store
        /// URL at loja, which is never published.
        /// </summary>
        protected void PublicaVersao(int versaoApp, int versaoLista, bool forca = false) =>
            Publica("versao.json", new RetVersao { Message = "Nova versão!", Toast = "Atualize depois.", VersaoApp = versaoApp, VersaoLista = versaoLista,
                Force = forca, URL = Servidor.Address + "loja", URLLista = Servidor.Address + "lista.json" });

        /// <summary>
        /// Creates any subfolder the path names and overwrites an earlier file, so a test can
        /// publish again between steps.
        /// </summary>
        protected void Publica(string caminho, object conteudo)
        {
            var arquivo = Path.Combine(Pasta, caminho);
            Directory.CreateDirectory(Path.GetDirectoryName(arquivo));
            File.WriteAllText(arquivo, JsonConvert.SerializeObject(conteudo));
        }

        /// <summary>Android's part at start: launches the app's launcher activity.</summary>
        protected static void Inicia() =>
            Application.Context.StartActivity(new Intent(Application.Context, typeof(SplashActivity)));

        /// <summary>Starts on an empty catalogue and goes on to the main tabs, once the TV tab's
        /// version check has stored its record (so that nothing of it is left for the next test).</summary>
        protected void IniciaNasAbas()
        {
            Inicia();
            // The splash page shows the continue button only after its start-up work, so touching
            // earlier would find nothing on screen.
            EsperaTela("buttons: Click aqui para continuar!");
            Screen.Touch("Click aqui para continuar!");
            // On the [Screen] line the selected tab is in brackets, so this waits until the tabbed
            // page is up with TV selected.
            EsperaTela("tabs: [TV]");
            // The version check runs in the background after the tabs appear; waiting for its
            // record keeps it from writing into the next test's fresh database.
            Espera(() => Guardada() != null, "a verificação de versão");
        }

        /// <summary>The version record the app stored.</summary>
        protected static RetVersao Guardada() => new Repository<RetVersao>().Get(m => m.Id != "").Result;

        /// <summary>
        /// The condition is evaluated through MainThread.Run, so it never sees the app halfway
        /// through a step; it is polled every 20 ms, and an exception from it ends the wait at
        /// once.
        /// </summary>
        protected static void Espera(Func<bool> condicao, string oQue)
        {
            var limite = DateTime.Now.AddSeconds(20);
            while (!MainThread.Run(condicao))
            {
                if (DateTime.Now > limite)
                    throw new Xunit.Sdk.XunitException($"Não aconteceu: {oQue}\nTela: {Screen.Text}\n{string.Join("\n", saida.Linhas(0))}");
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// A substring match on the [Screen] line, e.g. "rows: CANAL 1, CANAL 2" while other parts
        /// may come before it.
        /// </summary>
        protected void EsperaTela(string texto) => Espera(() => Screen.Text.Contains(texto), "a tela mostrar " + texto);

        protected void EsperaSaida(string texto) => Espera(() => Mostrou(texto), "imprimir " + texto);

        /// <summary>
        /// Only lines that have ended with a newline are seen.
        /// </summary>
        protected bool Mostrou(string texto) => Impresso.Any(l => l.Contains(texto));

        /// <summary>What the test run printed since the test began.</summary>
        protected List<string> Impresso => saida.Linhas(inicio);

        /// <summary>Standard output, kept line by line, as the device's screen prints it.</summary>
        class Saida : TextWriter
        {
            /// <summary>
            /// Read by the test thread and written by the main thread, server threads and others,
            /// so every access takes this lock.
            /// </summary>
            readonly List<string> linhas = new List<string>();
            readonly StringBuilder linha = new StringBuilder();

            public override Encoding Encoding => Encoding.UTF8;

            public int Count { get { lock (linhas) return linhas.Count; } }

            public List<string> Linhas(int desde) { lock (linhas) return linhas.Skip(desde).ToList(); }

            /// <summary>
            /// TextWriter's other Write methods end up here one char at a time, so this override
            /// alone captures all output; a line becomes visible only at its '\n'.
            /// </summary>
            public override void Write(char value)
            {
                lock (linhas)
                {
                    if (value == '\n')
                    {
                        linhas.Add(linha.ToString());
                        linha.Clear();
                    }
                    else
                        linha.Append(value);
                }
            }
        }
    }
}
