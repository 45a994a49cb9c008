using System.Collections.Generic;
using System.Linq;
using Draberix.Printer.EthernetWin.Application.Contracts;
using Draberix.Printer.EthernetWin.Infrastructure.Default;

namespace Draberix.Printer.EthernetWin.Infrastructure.InMemory
{
    /// <summary>
    /// Default ESC/POS layout whose output is kept in memory instead of going to a socket or the
    /// Windows spooler.
    /// </summary>
    public class InMemoryPrinterService : DefaultPrinterService, IEthernetWinPrinterService
    {
        public List<byte[]> PrintedData { get; } = new List<byte[]>();

        public new bool OpenConnection(string host, string port)
        {
            return true;
        }

        public override void CloseConnection()
        {
        }

        public override bool SendPrintByteArray(byte[] textByteArray)
        {
            PrintedData.Add(textByteArray);
            return true;
        }

        public override bool SendPrintString(List<string> textList)
        {
            PrintedData.Add(textList.SelectMany(n => System.Text.Encoding.UTF8.GetBytes(n)).ToArray());
            return true;
        }
    }
}
