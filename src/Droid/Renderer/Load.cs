/*
 * Implements ILoad on Android through the DependencyService. It shows an update prompt with
 * AlertDialog and a blocking spinner with ProgressDialog, both built on the context stored in
 * Aplicativo.Contexto. OpenLoad or OpenLoad2 stores the spinner in _progressDialog, and CloseLoad
 * dismisses that stored dialog, so every close must follow an open. ClipBoard reads the text of
 * the first clipboard item through Forms.Context instead.
 */
using Android.App;
using Android.Content;
using Android.Widget;
using App2.Droid.Renderer;
using App2.Helpers;
using App2.Interfaces;
using System;
using Xamarin.Forms;

[assembly: Xamarin.Forms.Dependency(typeof(Load))]
namespace App2.Droid.Renderer
{
    public class Load : ILoad
    {
        /// <summary>
        /// Holds only the latest spinner; opening another before CloseLoad replaces the reference,
        /// so CloseLoad then dismisses only the newer one.
        /// </summary>
        private ProgressDialog _progressDialog;

        /// <summary>
        /// "Atualizar" opens url. "Cancelar" also opens url when force is true, and otherwise shows
        /// the toast text. Any exception while building or showing the dialog is reported as a long
        /// toast with its message.
        /// </summary>
        public async void OpenAlertAtualizao(string message, string toast, string url, bool force)
        {
            try
            {
                var builder = new AlertDialog.Builder((Context)Aplicativo.Contexto);
                builder.SetTitle(Aplicativo.Title);
                builder.SetMessage(message);

                builder.SetPositiveButton("Atualizar", (senderAlert, args) =>
                {
#pragma warning disable XF0009 // Specify the view the URL should be opened in.
                    // Runs later on click, outside the surrounding try, so an exception from
                    // parsing a malformed url is not caught by this method.
                    Device.OpenUri(new Uri(url));
#pragma warning restore XF0009 // Specify the view the URL should be opened in.
                });

                builder.SetNegativeButton("Cancelar", (senderAlert, args) =>
                {
                    // With force set, both buttons open the url.
                    if (force)
                    {
#pragma warning disable XF0009 // Specify the view the URL should be opened in.
                        Device.OpenUri(new Uri(url));
#pragma warning restore XF0009 // Specify the view the URL should be opened in.
                    }
                    else
                    {
                        Toast.MakeText((Context)Aplicativo.Contexto, toast, ToastLength.Short).Show();
                    }
                });

                Dialog dialog = builder.Create();
                dialog.Show();
            }
            catch (Exception ex)
            {
                Toast.MakeText((Context)Aplicativo.Contexto, ex.Message, ToastLength.Long).Show();
            }
        }

        /// <summary>
        /// Shows an indeterminate spinner with the given text. Back and outside touches cannot
        /// close it; only its Cancel button or CloseLoad can. Any exception is swallowed.
        /// </summary>
        public async void OpenLoad(string text)
        {
            try
            {
                _progressDialog = new ProgressDialog((Context)Aplicativo.Contexto)
                {
                    Indeterminate = true
                };
                _progressDialog.SetTitle(Aplicativo.Title);
                _progressDialog.SetMessage(text);
                _progressDialog.SetProgressStyle(ProgressDialogStyle.Spinner);
                _progressDialog.SetCancelable(false);
                _progressDialog.SetCanceledOnTouchOutside(false);
                _progressDialog.SetButton("Cancel", (s, args) => { _progressDialog.Dismiss(); });
                _progressDialog.Max = 1;
                _progressDialog.Progress = 0;
                _progressDialog.Show();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Works like OpenLoad but uses the fixed text "Aguarde..." and adds no Cancel button, so
        /// only CloseLoad closes it.
        /// </summary>
        public async void OpenLoad2()
        {
            try
            {
                _progressDialog = new ProgressDialog((Context)Aplicativo.Contexto)
                {
                    Indeterminate = true
                };
                _progressDialog.SetTitle(Aplicativo.Title);
                _progressDialog.SetMessage("Aguarde...");
                _progressDialog.SetProgressStyle(ProgressDialogStyle.Spinner);
                _progressDialog.SetCancelable(false);
                _progressDialog.SetCanceledOnTouchOutside(false);
                _progressDialog.Max = 1;
                _progressDialog.Progress = 0;
                _progressDialog.Show();
            }
            catch (Exception)
            {
            }
        }

        public async void CloseLoad()
        {
            // Needs a prior OpenLoad or OpenLoad2; before either, _progressDialog is null and this
            // throws NullReferenceException.
            _progressDialog.Dismiss();
        }

        public string ClipBoard()
        {
            var clipboardManager = (ClipboardManager)Xamarin.Forms.Forms.Context.GetSystemService(Context.ClipboardService);
            // PrimaryClip is null when the clipboard is empty, which makes this line throw.
            var item = clipboardManager.PrimaryClip.GetItemAt(0);

            // Text is null when the first item holds only a URI or an intent.
            return item.Text;
        }
    }
}
