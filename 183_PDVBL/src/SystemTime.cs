using System.Runtime.InteropServices;

namespace PDV.BL
{
    public struct SystemTime
    {
        /// <summary>
        /// The sequential layout mirrors the 16-byte Win32 SYSTEMTIME, so the field order must not
        /// change.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct SYSTEMTIME
        {
            public ushort wYear;
            public ushort wMonth;
            public ushort wDayOfWeek;
            public ushort wDay;
            public ushort wHour;
            public ushort wMinute;
            public ushort wSecond;
            public ushort wMilliseconds;
        }

        /// <summary>Date and time of the server database (the splash screen syncs the PC clock to it).</summary>
        public static System.DateTime DataHoraServidor()
        {
            return bsPdv.dbServer.GetDateTimeServer();
        }

    }
}
