/*
 * Picks the first page from whether any categories are stored, then starts OneSignal push
 * notifications.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using App2.Services;
using App2.Models;
using App2.Views;
using Com.OneSignal;

namespace App2
{
    public partial class App : Application
	{
		public App ()
		{
			InitializeComponent();

			// Async void and not awaited, so the constructor finishes and OneSignal starts before
			// MainPage is set.
			SetInitPage();

            OneSignal.Current.StartInit("YOUR_ONESIGNAL_APP_ID").EndInit();
        }

		public static async void SetInitPage()
		{
			var categories = new Repository<Category>();

			var result = await categories.Count();

			if(result == 0)
			{
				Application.Current.MainPage = new NavigationPage(new SearchPage()); //SearchPage
			}
			else
			{
				// Parsed with the device culture, so the locale can change the cutoff and the page
				// chosen.
				if (DateTime.Now <= Convert.ToDateTime("03/07/2018 20:00:00"))
					Application.Current.MainPage = new NavigationPage(new OwnerPage2());
				else
					Application.Current.MainPage = new NavigationPage(new OwnerPage());
			}

		}
	}
}
