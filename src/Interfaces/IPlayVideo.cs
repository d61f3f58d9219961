/*
 * Starts playback of a video path in an external player that the platform picks.
 */
using System.Threading.Tasks;

namespace App2.Interfaces
{
    public interface IPlayVideo
    {
        Task Init(string path);
    }
}
