/*
 * Plays the old_telephone.mp3 asset through the shared cross-platform audio player, loading it
 * again on every call.
 */
using Draberix.Solus.Pdv.Application.Services;
using Plugin.SimpleAudioPlayer;

namespace Draberix.Solus.Pdv.Infrastructure.Mobile.Services
{
    public class BeepSoundService : IBeepSoundService
    {
        public void PlayBeepSound()
        {
            var player = CrossSimpleAudioPlayer.Current;
            player.Load("old_telephone.mp3");
            player.Play();
        }
    }
}
