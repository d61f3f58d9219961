/*
 * Shows one centred button under the app title. Tapping it counts the Category records in the
 * repository. When there are none, the root page becomes a NavigationPage over SearchPage;
 * otherwise it constructs SetMainPage.
 */
using System;

using App2.Models;
using App2.Services;
using Xamarin.Forms;

namespace App2.Views
{
    public class InitPage : ContentPage
    {
        public InitPage()
        {
            this.Title = App2.Helpers.Aplicativo.Title;

            var buttonView = new Button
            {
                Text = "Click aqui para continuar!",
                BackgroundColor = Color.FromHex("#1976D2"),
                TextColor = Color.White
            };

            buttonView.Clicked += Button_Clicked;

            var layout = new StackLayout
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };

            layout.Children.Add(buttonView);
            Content = layout;

        }

        async void Button_Clicked(object sender, EventArgs e)
        {
            var count = await new Repository<Category>().Count();

            // A count of exactly zero picks the search screen, and every other count goes to the
            // else branch.
            if (count == 0)
            {
                Application.Current.MainPage = new NavigationPage(new SearchPage());

            }
            else
            {
                new SetMainPage();

            }
        }
    }
}
