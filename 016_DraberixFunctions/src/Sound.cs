/*
 * Plays a sound file through the Windows PlaySound API and stops it.
 */
using System;
using System.Runtime.InteropServices;

namespace Draberix.Functions
{
    public class Sound
    {

        [DllImport("WinMM.dll")]

        private static extern bool PlaySound(String fname, Int32 Mod, Int32 flag);

        private static int SND_ASYNC = 0x0001;

        private static int SND_FILENAME = 0x00020000;

        private static int SND_PURGE = 0x40;


        public static void Play(String FileName)
        {

            // SND_ASYNC makes the call return at once while the file keeps playing.
            PlaySound(FileName, 0, SND_FILENAME | SND_ASYNC);

        }

        public static void Stop()
        {
            // A null name with SND_PURGE stops the sound that is playing.
            PlaySound(null, 0, SND_PURGE);
        }
    }
}
