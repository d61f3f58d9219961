/*
 * Contract for showing an interstitial ad; the Android version loads and shows it in one call.
 */
namespace App2.Interfaces
{
    public interface IAdmobInterstitial
    {
        void Show();
    }
}
