/*
 * Adapts an IEthernetWinPrinterService to the IPrinterApplicationService contract by passing each
 * call straight to the injected service. OpenConnection is the one method with its own logic. It
 * runs the connection attempt on a separate thread and polls for the result for about four
 * seconds. The send methods return void here, so the wrapped service's boolean results are
 * dropped.
 */
using Draberix.Printer.Application.Services;
using Draberix.Printer.EthernetWin.Application.Contracts;
using System.Collections.Generic;
using System.Threading;

namespace Draberix.Printer.EthernetWin.Application.Services
{
    public class EthernetWinPrinterApplicationService : IPrinterApplicationService
    {

        /// <summary>
        /// Set only in the constructor with no null check, so a null service throws on the first
        /// delegated call.
        /// </summary>
        private readonly IEthernetWinPrinterService _ethernetWinPrinterService;

        public EthernetWinPrinterApplicationService(IEthernetWinPrinterService ethernetWinPrinterService)
        {
            _ethernetWinPrinterService = ethernetWinPrinterService;
        }

        public void CloseConnection()
        {
            _ethernetWinPrinterService.CloseConnection();
        }

        public string GenerateBarcode128(string code)
        {
            return _ethernetWinPrinterService.GenerateBarcode128(code);
        }

        /// <summary>
        /// Returns true once the worker reports success, or false after the polling window. The
        /// worker thread is never joined and may still be running when this returns.
        /// </summary>
        public bool OpenConnection(string host, string port)
        {

            int i = 0;
            // Written by the worker thread and read by the polling loop. It can only move from
            // false to true.
            bool retorno = false;

            Thread verificaConexao = new Thread(delegate ()
            {
                if (_ethernetWinPrinterService.OpenConnection(host, port))
                {
                    retorno = true;
                }

            });

            verificaConexao.Start();

            // The loop makes two passes, each checking and then sleeping 2000 ms, so results are
            // checked at about 0 s and 2 s. With the final return, a connect finishing at 3 s
            // reports true after about 4 s, and one finishing at 5 s reports false.
            while (i < 2)
            {
                if (retorno)
                {
                    return true;
                }

                Thread.Sleep(2000);
                i++;
            }

            // This last read after the second sleep catches a success that arrived between 2 s and
            // 4 s.
            return retorno;
        }

        /// <summary>
        /// The wrapped service's bool is discarded, so a failed send cannot be seen from here.
        /// </summary>
        public void SendPrintByteArray(byte[] textByteArray)
        {
            _ethernetWinPrinterService.SendPrintByteArray(textByteArray);
        }

        public void SendPrintString(List<string> textList)
        {
            _ethernetWinPrinterService.SendPrintString(textList);
        }

        /// <summary>
        /// textList is forwarded by ref, so a list the wrapped service assigns reaches the caller.
        /// </summary>
        public void Guilhotine(int lines, ref List<string> textList)
        {
            _ethernetWinPrinterService.Guilhotine(lines, ref textList);
        }

        public string FormatFontBold(string text)
        {
            return _ethernetWinPrinterService.FormatFontBold(text);
        }

        public string FormatFontCondensedBold(string text)
        {
            return _ethernetWinPrinterService.FormatFontCondensedBold(text);
        }

        public string FormatFontCondensed(string text)
        {
            return _ethernetWinPrinterService.FormatFontCondensed(text);
        }

        public string FormatFontExpanded(string text)
        {
            return _ethernetWinPrinterService.FormatFontExpanded(text);
        }

        public string FormatFontDefault(string text)
        {
            return _ethernetWinPrinterService.FormatFontDefault(text);
        }

        public void FormatPrint(ref string formatedtextList, List<string> textList, bool expanded, bool bold = false, bool condensed = false)
        {
            _ethernetWinPrinterService.FormatPrint(ref formatedtextList, textList, expanded, bold, condensed);
        }

        /// <summary>
        /// The method name differs in case from the wrapped GenerateQrcodeAscii, but the call
        /// passes straight through.
        /// </summary>
        public byte[] GenerateQrCodeAscii(string data)
        {
            return _ethernetWinPrinterService.GenerateQrcodeAscii(data);
        }

        public string InitiatesCentering()
        {
            return _ethernetWinPrinterService.InitiatesCentering();
        }

        public string CloseCentering()
        {
            return _ethernetWinPrinterService.CloseCentering();
        }

        public void OpenDrawer(ref List<string> stringList)
        {
            _ethernetWinPrinterService.OpenDrawer(ref stringList);
        }

        public void OpenDrawer()
        {
            _ethernetWinPrinterService.OpenDrawer();
        }
    }
}
