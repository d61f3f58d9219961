/*
 * Base of the list view models: a subclass supplies GetItemsAsync, and LoadItemsCommand awaits it
 * and passes the list to Items.ReplaceRange while IsBusy is true.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using App2.Helpers;
using Xamarin.Forms;

namespace App2.ViewModels
{
    /// <summary>
    /// A list page's items, reloaded by LoadItemsCommand; a load that starts while another runs is
    /// skipped.
    /// </summary>
    public abstract class ItemsViewModel<T> : BaseViewModel
    {
        public ObservableRangeCollection<T> Items { get; } = new ObservableRangeCollection<T>();
        public Command LoadItemsCommand { get; }

        protected ItemsViewModel()
        {
            LoadItemsCommand = new Command(async () => await ExecuteLoadItemsCommand());
        }

        protected abstract Task<List<T>> GetItemsAsync();

        async Task ExecuteLoadItemsCommand()
        {
            // A run that starts while another is pending returns at once; the finally resets
            // IsBusy even when GetItemsAsync throws, so one failed load does not block later ones.
            if (IsBusy)
                return;

            IsBusy = true;
            try
            {
                Items.ReplaceRange(await GetItemsAsync());
            }
            finally
            {
                IsBusy = false;
            }
        }
    }
}
