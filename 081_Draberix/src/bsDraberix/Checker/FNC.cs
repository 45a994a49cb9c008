/*
 * Holds static state shared by the Checker business classes: user code, company name, movement
 * date and login. It also declares the native webcam capture call and opens both database
 * connections. verificaDataMovimento works out the business movement date from the server clock
 * and the configured cutover hour.
 */
using System;
using System.Runtime.InteropServices;

using dtDraberix.Checker;
using CustomLogin = Draberix.Solus.CustomLogin;

namespace bsDraberix.Checker
{
    public static class FNC
    {
        public static int CodUser = 0;
        public static string strNomeEmpresa = "";
        public static DateTime DtMovto;
        public static CustomLogin SlsLgn;

        [DllImport("WebCam.DLL", EntryPoint = "CapturarFoto")]
        public static extern bool CapturarFoto(int DriverIndex, string PathGravacao);


        /// <summary>
        /// Because &amp;&amp; short-circuits, the Portaria connection is attempted only after the
        /// main connection succeeds.
        /// </summary>
        public static bool conectaBanco(string[] connectionParams)
        {
            // The gate's exit (083's dtCLIENTES) works on the Portaria layer's own connection.
            return Global.ConectarBanco(ref strNomeEmpresa, connectionParams)
                && dtDraberix.Checker.Portaria.Global.ConectarBanco(connectionParams, ref strNomeEmpresa);
        }

        public static DateTime verificaDataMovimento()
        {
            int horaMovimento = Global.dados.par.Vendas.HoraMovimento.Hour;
            DateTime dtHoje = Global.dados.db.DateTimeServer();

            // Before the cutover hour, the movement still belongs to the previous day. With
            // HoraMovimento at 06:00, a server time of 03:00 gives yesterday and 07:00 gives
            // today.
            DateTime dtMov = (dtHoje.Hour < horaMovimento) ? dtHoje.AddDays(-1) : dtHoje;

            return dtMov;
        }
    }
}
