/*
 * Downloads the channel list and the version record over HTTP and stores them locally. Before a
 * cutoff time, RunApi seeds fixed sample rows instead of downloading. After it, RunApi fetches the
 * list, splits out the category and subcategory records, clears the three tables and inserts the
 * new rows. RunVersao overwrites Aplicativo.URLLista, so it must run before RunApi for RunApi to
 * use the downloaded address. Failures show a Portuguese alert when a main page exists, and the
 * method returns false.
 */
using App2.Helpers;
using App2.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace App2.Services
{
    public class RestApi
    {
        /// <summary>
        /// Returns true once the downloaded list has been stored.
        /// </summary>
        public async Task<bool> RunApi()
        {
            // The address is read once here, so a later change by RunVersao does not affect a call
            // that is already running.
            string txtApi = Aplicativo.URLLista;

            try
            {
                // Convert.ToDateTime parses with the current culture, so the device locale decides
                // which of the first two numbers is the day and which is the month.
                if (DateTime.Now < Convert.ToDateTime("03/07/2018 20:00:00"))
                {
                    // This branch inserts one category, one subcategory and one video without
                    // clearing any table. Running it again reuses the same category and
                    // subcategory keys, so those inserts return false. The video gets a new GUID
                    // each time, so a new video row is added on every run. The branch then falls
                    // through to return false.
                    await new Repository<Category>().AddCategoriesAsync(new List<Category>{
                        new Category{
                            Id = "1",
                            Image = "http://logos.example/logo/camera.jpg",
                            Name = "CANAL ABERTO",
                            Tab = "tv",
                            TvgMsg = ""
                        }});

                    await new Repository<SubCategory>().AddSubCategoriesAsync(new List<SubCategory>{
                        new SubCategory{
                            Id = "ce3951cc-7e98-4e87-a653-8461e5d665d2",
                            Category = "1",
                            Image = "http://logos.example/logo/camera.jpg",
                            Name = "CANAL 1",
                            Tab = "tv",
                            TvgMsg = ""
                        }});

                    await new Repository<Video>().AddVideosAsync(new List<Video>{
                        new Video{Id = Guid.NewGuid().ToString(), Image = "http://logos.example/logo/camera.jpg", IdCategory = "", category = "CANAL ABERTO",Name = "CANAL 1",url = "X1WMTVmVvlXYIBXahtGM5lVVo9UTWJ1ciZkVVVGbKFXVrVVMNFjVWV1a5wmUWplVWVFZwMmMKh1UqpUaSVEcxp1V4pVZWtWehhEZO1EbJl3VrJ1TVVVNHZFWwV1VGVEeVRlST5UbKZkWHx2TWZFcJd1V1omTXZFWShFZh10MC90VtNXMTZFcJZ1akNVTrlleW1GdrF2VKlUUrZVVi1mT0Q1V0RjYWZVcU1GcrZ1MoBjVyEDNVBTMzFGRKVlVthGcZVlWhRmRsZTUrlzVihUQ4RVMjhnYHJlRXhFbWdlRsNDVXFzSjVVNYJ2RshWTEZVWWJTNW50VKhlVqJ0UhtGchplRVh3UWRGdapnRsZFMxMDVsp1aX1WS3NFbshlYrVDWUdFd00UbJdXVtBnTStGcKdlVFlDUR1TP", Tab = "tv", TvgId = "CANAL 1",TvgMsg = "Click aqui"}});
                } 
                else
                {
                    var url = new Uri(txtApi);

                    using (HttpClient client = new HttpClient())
                    {

                        // The body is read before the status is checked, so error responses are
                        // downloaded too.
                        HttpResponseMessage response = await client.GetAsync(url);
                        string content = await response.Content.ReadAsStringAsync();

                        if (response.IsSuccessStatusCode)
                        {
                            // Every list entry arrives as a Video object; two of them are carriers
                            // whose Name holds a JSON array.
                            var l = JsonConvert.DeserializeObject<List<Video>>(content);

                            // Both records are read before anything stored is deleted, so a list
                            // without them keeps the stored lists.
                            var buscaCategories = l.Find(m => m.Id.Equals("-1"));
                            // A missing "-1" record leaves buscaCategories null, so this line
                            // throws and control moves to the catch below.
                            var objCategory = JsonConvert.DeserializeObject<List<Category>>(buscaCategories.Name);

                            var buscaSubCategories = l.Find(m => m.Id.Equals("-2"));
                            var objSubCategory = JsonConvert.DeserializeObject<List<SubCategory>>(buscaSubCategories.Name);

                            if(l.Count > 0)
                            {
                                // Videos are cleared first, then subcategories, then categories;
                                // each call opens its own connection.
                                await new Repository<Video>().DeleteAllItemAsync("Video");
                                await new Repository<SubCategory>().DeleteAllItemAsync("SubCategory");
                                await new Repository<Category>().DeleteAllItemAsync("Category");
                            }

                            // Removing the two carrier records leaves only real channels for
                            // AddVideosAsync.
                            l.Remove(buscaCategories);
                            l.Remove(buscaSubCategories);

                            // Categories are inserted one at a time, so a duplicate Id fails only
                            // that row. Subcategories and videos are inserted as whole batches, so
                            // a single failure drops the whole batch.
                            foreach (var item in objCategory)
                            {
                                await new Repository<Category>().AddItemAsync(item);
                            }
                            await new Repository<SubCategory>().AddSubCategoriesAsync(objSubCategory);
                            await new Repository<Video>().AddVideosAsync(l);
                            // Returns true even if an insert reported false, because those results
                            // are not checked.
                            return true;
                        }else
                        {
                            // With no current application or no main page, the alert is null and
                            // skipped, so the method returns false without showing anything.
                            var alerta = Application.Current?.MainPage?.DisplayAlert("TV Play", "Estamos em manutenção, tente novamente mais tarde.", "OK");
                            if (alerta != null)
                                await alerta;
                        }
                    }
                }
            }catch(Exception e)
            {
                // Any exception shows this connection message, including bad JSON, a missing
                // carrier record or a bad address, and the method then returns false.
                var alerta = Application.Current?.MainPage?.DisplayAlert("TV Play", "Verifique sua conexão com a internet e tente novamente.", "OK");
                if (alerta != null)
                    await alerta;
            }

            return false;
        }

        /// <summary>
        /// Fetches the version JSON and, on success, copies its list address and app link into
        /// Aplicativo before returning the record.
        /// </summary>
        public async Task<RetVersao> RunVersao()
        {
            string txtApi = Aplicativo.URLVersao;

            try
            {
                var url = new Uri(txtApi);

                using (HttpClient client = new HttpClient())
                {

                    HttpResponseMessage response = await client.GetAsync(url);
                    if (response.IsSuccessStatusCode)
                    {
                        string content = await response.Content.ReadAsStringAsync();
                        var version = JsonConvert.DeserializeObject<RetVersao>(content);
                        // A record without URLLista sets the address to null, so a later RunApi
                        // throws at new Uri and returns false.
                        Aplicativo.URLLista = version.URLLista;
                        Aplicativo.LinkApp = version.URL;
                        return version;
                    }
                }
            }
            catch (Exception e)
            {
            }

            // Any failure returns this blank record, with VersaoApp and VersaoLista at 0 and Force
            // false, and leaves Aplicativo's addresses unchanged.
            return new RetVersao{ Message = "", Toast = "", VersaoApp = 0, URL="", Force=false, VersaoLista = 0 };
        }
    }
}
