/*
 * Answers status, log, sale, unlock and update requests in memory without reaching any device:
 * each method ignores its session number and activation code and returns a fixed value. The two
 * consultation methods build a SatResult whose message ReturnMessageTable gives for code 1, and
 * fill their out text. The other four return an IntPtr of 1. No state is read or changed, so calls
 * may come in any order.
 */
using Draberix.Fiscal.Sat.Application;
using Draberix.Fiscal.Sat.Application.Contracts;
using System;
using System.Runtime.InteropServices;

namespace Draberix.Fiscal.Sat.Infrastructure.InMemory
{
    public partial class InMemorySatService : ISatService
    {
        public SatResult ConsultOperationalStatus(int sessionNumber, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode, out string statusInformation)
        {
            var result = new SatResult()
            {
                ResultMessage = ReturnMessageTable.ReturnMessage(1, "")
            };

            // The same pipe-delimited text is returned on every call, whatever session or code is
            // passed.
            statusInformation = "900003997|DHCP|000.000.000.000|40:62:54:52:97:39|000.000.000.000|000.000.000.000|000.000.000.000|000.000.000.000|NAO_CONECTADO|ALTO|4 GB|17 MB|20180115161516|02.00.00|00.07|35180108723218000186599000039970036071357379|35170808723218000186599000039970030829792959|35180108723218000186599000039970036071357379|20170712123912|20180115125714|20150812|20200812|0";

            return result;
        }

        public SatResult ConsultSat(int sessionNumber, out string statusInformation)
        {
            var result = new SatResult()
            {
                ResultMessage = ReturnMessageTable.ReturnMessage(1, "")
            };

            // Empty, unlike the operational status, so a caller that splits this text gets no
            // fields.
            statusInformation = "";

            return result;
        }
        public IntPtr ExtractLogs(int sessionNumber, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode)
        {
            // This returns the constant value 1, as the other three IntPtr methods do; nothing is
            // allocated.
            return new IntPtr(1);
        }
        public IntPtr SubmitsaleData(int sessionNumber, string activationCode, string saleData)
        {
            return new IntPtr(1);
        }
        public IntPtr UnlockHardware(int sessionNumber, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode)
        {
            return new IntPtr(1);
        }
        public IntPtr UpdateSatSoftware(int sessionNumber, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode)
        {
            return new IntPtr(1);
        }
    }
}
