/*
 * Plays a single beep sound, with no arguments and no result.
 */
namespace Draberix.Solus.Pdv.Application.Services
{
    public interface IBeepSoundService
    {
        void PlayBeepSound();
    }
}
