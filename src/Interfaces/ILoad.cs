/*
 * Platform dialog contract: spinners opened by OpenLoad or OpenLoad2 and closed by CloseLoad, plus
 * the update prompt.
 */
using Xamarin.Forms;

namespace App2.Interfaces
{
    public interface ILoad
    {
        void OpenLoad(string text);
        void OpenLoad2();
        void CloseLoad();
        void OpenAlertAtualizao(string message, string toast, string url, bool force);
    }
}
