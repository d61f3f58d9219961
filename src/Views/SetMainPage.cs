namespace App2.Views
{
    /// <summary>
    /// Shows the main tabs, as the app does at start.
    /// </summary>
    public class SetMainPage
    {
        public SetMainPage()
        {
            App.SetInitPage();
        }
    }
}
