/*
 * Platform sharing contract covering plain text, text with a link, email, and opening a social
 * URL.
 */
namespace App2.Interfaces
{
    public interface IShare
    {
        void ShareStatus(string status);
        void ShareLink(string title, string status, string link);
        void ShareEmail(string title, string status);
        void ShareSocial(string url);
    }
}
