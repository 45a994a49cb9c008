using System.Runtime.InteropServices;

namespace Draberix.Printer.Application.Models
{
    /// <summary>
    /// DOC_INFO_1 of the Windows spooler (StartDocPrinter level 1), ANSI strings.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public class WinDocInfo
    {
        [MarshalAs(UnmanagedType.LPStr)] public string pDocName;
        [MarshalAs(UnmanagedType.LPStr)] public string pOutputFile;
        [MarshalAs(UnmanagedType.LPStr)] public string pDataType;
    }
}
