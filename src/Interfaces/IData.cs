/*
 * Exposes the database folder path; the Android version resolves it once and caches it.
 */
namespace App2.Interfaces
{
    public interface IData
    {
        string DiretorioBD { get; }
    }
}
