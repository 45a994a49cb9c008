using System;
using System.Runtime.InteropServices;

namespace PDV.BL
{
    public static class NativeMethods
    {
        #region para mudar hora system


        /// <summary>
        /// Returns false when Windows declines to bring the window to the foreground.
        /// </summary>
        [DllImport("USER32.DLL")]
        public static extern bool SetForegroundWindow(System.IntPtr hWnd);

        /// <summary>
        /// função para mudar a hora da maquina
        /// </summary>
        /// <param name="setLocTime">variavel do tipo SYSTEMTIME</param>
        /// <returns></returns>
        [DllImport("kernel32.dll")]
        public static extern bool SetLocalTime(ref SystemTime.SYSTEMTIME setLocTime);

        /// <summary>
        /// função para pegar a hora local da maquina
        /// </summary>
        /// <param name="getLocTime">variavel do tipo SYSTEMTIME</param>
        [DllImport("kernel32.dll")]
        public static extern void GetLocalTime(ref SystemTime.SYSTEMTIME getLocTime);

        #endregion

        [DllImport("user32.dll")]
        public static extern void BlockInput(bool ABlockInput);

        /// <summary>
        /// Frequency is in hertz and duration in milliseconds, and the call blocks until the tone
        /// ends.
        /// </summary>
        [DllImport("kernel32.dll")]
        public static extern bool Beep(int frequency,int duration);

        [DllImport("user32.dll")]
        public static extern bool MessageBeep(OldBeepTypes beepType);

        /// <summary>
        /// To change one flag, read the current value with GetWindowLong and write it back
        /// modified. Writing a bare flag replaces the whole value.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int SetWindowLong(IntPtr hwnd, int index, int value);

        [DllImport("user32.dll")]
        public static extern int GetWindowLong(IntPtr hwnd, int index);

        /// <summary>
        /// The enum is backed by uint because SimpleBeep is 0xFFFFFFFF, which does not fit in an
        /// int.
        /// </summary>
        public enum OldBeepTypes : uint
        {
            /// <summary>
            /// A simple beep. If the sound card is not available, the sound is generated using the speaker.
            /// </summary>
            SimpleBeep = 0xffffffff,
            /// <summary>
            /// A Windows Asterisk.
            /// </summary>
            IconAsterisk = 0x00000040,
            /// <summary>
            /// A Windows Exclamation.
            /// </summary>
            IconExclamation = 0x00000030,
            /// <summary>
            /// A Windows Hand.
            /// </summary>
            IconHand = 0x00000010,
            /// <summary>
            /// A Windows Question.
            /// </summary>
            IconQuestion = 0x00000020,
            /// <summary>
            /// The Ok sound, which is defined in [Sounds] section in the registry.
            /// </summary>
            Ok = 0x00000000
        };
    }
}
