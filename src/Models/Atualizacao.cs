/*
 * SQLite row with a string key and a text Data field. Dispose only suppresses finalization and
 * frees nothing.
 */
using System;
using Xamarin.Forms.Internals;
namespace App2.Models
{
    [Preserve(AllMembers = true)]
    public class Atualizacao : IDisposable
    {
        [SQLite.PrimaryKey]
        public string Id { get; set; }
        public string Data { get; set; }
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
    }
}
