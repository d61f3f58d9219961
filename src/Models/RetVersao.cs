/*
 * Version record that RestApi.RunVersao reads as JSON. It holds the app version, the app link, the
 * list address, the list version, messages and a Force flag.
 */
using System;
using Xamarin.Forms.Internals;
namespace App2.Models
{
    [Preserve(AllMembers = true)]
    public class RetVersao : IDisposable
    {
        public RetVersao()
        {
            // Each instance gets a fresh GUID key, so even the blank fallback record built in
            // RunVersao has a unique Id.
            Id = Guid.NewGuid().ToString();
        }

        [SQLite.PrimaryKey]
        public string Id { get; set; }
        public string Message { get; set; }
        public string Toast { get; set; }
        public int VersaoApp { get; set; }
        public bool Force { get; set; }
        public string URL{ get; set; }
        public string URLLista { get; set; }
        public int VersaoLista { get; set; }
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
    }
}
