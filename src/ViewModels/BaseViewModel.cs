/*
 * Busy flag and page title shared by the view models, each stored through ObservableObject's
 * SetProperty.
 */
using App2.Helpers;

namespace App2.ViewModels
{
    public class BaseViewModel : ObservableObject
    {
        /// <summary>
        /// Starts false; ItemsViewModel checks and sets it to skip overlapping loads.
        /// </summary>
        bool isBusy = false;
        public bool IsBusy
        {
            get { return isBusy; }
            set { SetProperty(ref isBusy, value); }
        }

        string title = string.Empty;
        public string Title
        {
            get { return title; }
            set { SetProperty(ref title, value); }
        }
    }
}
