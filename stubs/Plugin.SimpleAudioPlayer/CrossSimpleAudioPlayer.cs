// Stands in for Plugin.SimpleAudioPlayer: a silent player (no sound device) that loads the named sound and counts what it plays.
using System.IO;

namespace Plugin.SimpleAudioPlayer.Abstractions
{
    public interface ISimpleAudioPlayer
    {
        bool Load(string fileName);
        bool Load(Stream audioStream);
        void Play();
        bool IsPlaying { get; }
        int PlayCount { get; }
    }
}

namespace Plugin.SimpleAudioPlayer
{
    using Plugin.SimpleAudioPlayer.Abstractions;

    public static class CrossSimpleAudioPlayer
    {
        public static ISimpleAudioPlayer Current { get; } = new SilentAudioPlayer();

        public static ISimpleAudioPlayer CreateSimpleAudioPlayer() => new SilentAudioPlayer();

        private class SilentAudioPlayer : ISimpleAudioPlayer
        {
            private bool _loaded;

            /// <summary>
            /// Always false here, since nothing plays, while the plugin reports true while a sound
            /// is playing.
            /// </summary>
            public bool IsPlaying => false;

            public int PlayCount { get; private set; }

            public bool Load(string fileName) => _loaded = !string.IsNullOrEmpty(fileName);

            public bool Load(Stream audioStream) => _loaded = audioStream != null;

            public void Play()
            {
                if (_loaded)
                    PlayCount++;
            }
        }
    }
}
