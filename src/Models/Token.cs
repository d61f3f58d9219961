/*
 * Holds an access token string and its expires_in number, with the snake_case names kept as they
 * stand.
 */
using Xamarin.Forms.Internals;
namespace App2.Models
{
    [Preserve(AllMembers = true)]
    public class Token
    {
        public string access_token { get; set; }
        public int expires_in { get; set; }
    }

}
