using Xamarin.Forms;

namespace App2.Views
{
    /// <summary>
    /// The main page before the cut-off date: the TV tab only.
    /// </summary>
    public class OwnerPage2 : TabbedPage
    {
        public OwnerPage2()
        {
            this.Title = App2.Helpers.Aplicativo.Title;

            Children.Add(new ItemsTvPage());
        }
    }
}
