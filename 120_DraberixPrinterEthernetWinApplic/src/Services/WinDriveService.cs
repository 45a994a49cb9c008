/*
 * Exposes P/Invoke declarations for the Windows spooler functions in winspool.Drv, through which a
 * caller can write bytes to a printer by name. Win32 expects the order OpenPrinter,
 * StartDocPrinter, StartPagePrinter, WritePrinter, EndPagePrinter, EndDocPrinter, ClosePrinter.
 * Each returns false on failure, and because SetLastError is true, the error code is readable
 * through Marshal.GetLastWin32Error.
 */
using Draberix.Printer.Application.Models;
using System;
using System.Runtime.InteropServices;

namespace Draberix.Printer.EthernetWin.Application.Services
{
    /// <summary>
    /// The class holds only static extern methods and no state. OpenPrinterA and StartDocPrinterA
    /// use CharSet.Ansi, so names are marshalled as ANSI strings. StartDocPrinter's level must
    /// match the layout of WinDocInfo, which is passed as a pointer to a structure. WritePrinter
    /// takes an unmanaged pointer, so managed bytes must be copied or pinned first. dwWritten can
    /// come back smaller than dwCount.
    /// </summary>
    public class WinDriveService
    {
        // OpenPrinter
        /// <summary>
        /// Abre a impressora e retorna um Handle para ela
        /// </summary>
        /// <param name="szPrinter">Nome da impressora</param>
        /// <param name="hPrinter">Handle para a impressora</param>
        /// <param name="pd">Ajustes default</param>
        [DllImport("winspool.Drv", EntryPoint = "OpenPrinterA", SetLastError = true, CharSet = CharSet.Ansi, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern bool OpenPrinter([MarshalAs(UnmanagedType.LPStr)] string szPrinter, out IntPtr hPrinter, IntPtr pd);

        // ClosePrinter
        [DllImport("winspool.Drv", EntryPoint = "ClosePrinter", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern bool ClosePrinter(IntPtr hPrinter);

        // StartDocPrinter
        [DllImport("winspool.Drv", EntryPoint = "StartDocPrinterA", SetLastError = true, CharSet = CharSet.Ansi, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern bool StartDocPrinter(IntPtr hPrinter, Int32 level, [In, MarshalAs(UnmanagedType.LPStruct)] WinDocInfo di);

        // EndDocPrinter
        [DllImport("winspool.Drv", EntryPoint = "EndDocPrinter", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern bool EndDocPrinter(IntPtr hPrinter);

        // StartPagePrinter
        [DllImport("winspool.Drv", EntryPoint = "StartPagePrinter", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern bool StartPagePrinter(IntPtr hPrinter);

        // EndPagePrinter
        [DllImport("winspool.Drv", EntryPoint = "EndPagePrinter", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern bool EndPagePrinter(IntPtr hPrinter);

        // WritePrinter
        [DllImport("winspool.Drv", EntryPoint = "WritePrinter", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern bool WritePrinter(IntPtr hPrinter, IntPtr pBytes, Int32 dwCount, out Int32 dwWritten);
    }
}
