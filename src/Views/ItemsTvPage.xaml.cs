/*
 * Shows a list of categories, opens a category's detail page on selection, and on first appearance
 * checks remote version data against a locally stored record. The view model loads the items, and
 * the remote version comes from RestApi.RunVersao. A newer list version triggers a refresh that
 * downloads through RestApi.RunApi and reloads the items. A newer app version instead shows an
 * update prompt, and a forced update also empties the list.
 */
using System;
using System.ComponentModel;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using App2.Controls;
using App2.Helpers;
using App2.Interfaces;
using App2.Models;
using App2.Services;
using App2.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace App2.Views {
	public partial class ItemsTvPage : ContentPage {
		ItemsTvViewModel viewModel;
		
		public ItemsTvPage ()
		{
			InitializeComponent ();

			// The same view model is the binding context, and its Items and LoadItemsCommand are
			// what refresh and OnAppearing work on.
			BindingContext = viewModel = new ItemsTvViewModel ();   

            // The toolbar items appear only after a fixed moment, and the string is parsed with
            // the current culture, so day and month order follow the device settings.
            if (DateTime.Now > Convert.ToDateTime("03/07/2018 20:00:00"))
			{
                var btnRefresh = new ToolbarItem { Text = "Atualizar", Order = ToolbarItemOrder.Secondary };
                btnRefresh.Clicked += async (s, e) => await Refresh_Clicked(s, e);
                ToolbarItems.Add(btnRefresh);

                var btnShareApp = new ToolbarItem { Text = "Compartilhar App", Order = ToolbarItemOrder.Secondary };
				btnShareApp.Clicked += ToolbarShare_Clicked;
                ToolbarItems.Add(btnShareApp);

                var toolbarAvaliar = new ToolbarItem { Text = "Avaliar este App", Order = ToolbarItemOrder.Secondary };
				toolbarAvaliar.Clicked += toolbarAvaliar_Clicked;
                ToolbarItems.Add(toolbarAvaliar);
			}

            var banner = new AdMobBuddyControl();
		}

		void ToolbarShare_Clicked(object sender, EventArgs e)
		{
			var iShare = DependencyService.Get<IShare>();
			iShare.ShareLink(Aplicativo.Title, Aplicativo.Title, Aplicativo.LinkApp);
		}

		void toolbarAvaliar_Clicked(object sender, EventArgs e)
		{
			Device.OpenUri(new Uri(Aplicativo.LinkApp));
		}

		async void OnItemSelected(object sender, SelectedItemChangedEventArgs args)
		{
			// Clearing the selection after navigation raises this event again with null, which
			// returns here instead of navigating twice.
			var item = args.SelectedItem as Category;
			if (item == null)
				return;

			await Navigation.PushAsync(new ItemDetailGroupPage(new ItemDetailGroupViewModel(item)));

			// Manually deselect item.
			ItemsListView.SelectedItem = null;
		}

		async void AddItem_Clicked(object sender, EventArgs e)
		{
			await Navigation.PushAsync(new ItemSearchPage());
		}

		async Task<bool> Refresh_Clicked(object sender, EventArgs e)
		{
			var loadingIndicator = DependencyService.Get<ILoad>();
			loadingIndicator.OpenLoad("Aguarde, atualizando...");
			// The download result is returned so that OnAppearing can decide whether to record the
			// new list version, but the items are reloaded either way.
			var atualizado = await new RestApi().RunApi();
			loadingIndicator.CloseLoad();
			viewModel.LoadItemsCommand.Execute(null);
			return atualizado;
		}

		protected override async void OnAppearing()
		{
			base.OnAppearing();
			// The check runs only while the list is empty, so coming back from a detail page does
			// not repeat it.
			if (viewModel.Items.Count == 0)
			{
				viewModel.LoadItemsCommand.Execute(null);

				try
				{
                var versaoLista = await new RestApi().RunVersao();
				var versaoListaLocal = await new Repository<RetVersao>().Get(m => m.Id != String.Empty);
					// On first run the remote record is stored as the baseline, with no refresh or
					// app update prompt.
					if (versaoListaLocal == null)
					{
						await new Repository<RetVersao>().AddItemAsync(new RetVersao()
						{
							VersaoLista = versaoLista.VersaoLista,
							Message = versaoLista.Message,
							Toast = versaoLista.Toast,
							VersaoApp = versaoLista.VersaoApp,
							URL = versaoLista.URL,
							Force = versaoLista.Force
						});
						return;
					}

                    if (versaoListaLocal.VersaoLista < versaoLista.VersaoLista)
					{
						// The new list version is stored only once the download has stored the new
						// list, so a failed download is tried again on the next launch.
						if (await Refresh_Clicked(null, null))
						{
							versaoListaLocal.VersaoLista = versaoLista.VersaoLista;
							await new Repository<RetVersao>().UpdateItemAsync(versaoListaLocal);
						}
						return;
					}

                    if (Aplicativo.NumeroDaVersao < versaoLista.VersaoApp)
					{
						var openWindUpdateApp = DependencyService.Get<ILoad>();
						openWindUpdateApp.OpenAlertAtualizao(versaoLista.Message, versaoLista.Toast, versaoLista.URL, versaoLista.Force);

						if (versaoLista.Force)
						{
							// Emptying the list makes the next appearance repeat this check, so a
							// forced update keeps being shown.
							viewModel.Items.Clear();
							var alert = Application.Current?.MainPage?.DisplayAlert(Aplicativo.Title, versaoLista.Message, "OK");
							if (alert != null)
								await alert;
						}
					}
				}
				catch{}
			}
		}

	}
}
