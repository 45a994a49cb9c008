/*
 * Per-company fiscal settings identified by CompanyId and SimplifiedId. FiscalType selects the
 * mode, and the fields are grouped by name: the Sat fields, NetworkServiceAddress, and the Nfce
 * receipt number and series. They are independent properties, so nothing here ties them to the
 * chosen FiscalType.
 */
using Draberix.Fiscal.Application.Enums;
using System;

namespace Draberix.Fiscal.Application.Model
{
    public class FiscalConfiguration
    {
        public Guid CompanyId { get; set; }
        public int SimplifiedId { get; set; }
        public FiscalType FiscalType { get; set; }

        public string SatManufactory { get; set; }
        public string SatActivationCode { get; set; }
        public string SatSignatureAc { get; set; }
        public string PdvNumber { get; set; }
        public string CnpjSoftwareHouse { get; set; }

        public string NetworkServiceAddress { get; set; }

        public int NfceReceiptNumber { get; set; }
        public string NfceReceiptSeries { get; set; }

        public bool IsAndroidPlatform { get; set; }
    }
}
