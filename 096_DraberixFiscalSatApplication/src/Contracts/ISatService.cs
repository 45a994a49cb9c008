/*
 * Contract for the low-level calls, each taking a session number as its first argument. Four of
 * them return a SatResult, with any reply text in an out string. The other six return a raw nint,
 * so callers of those must interpret the value themselves. Dll, DependentsDlls and SatManufacturer
 * report which implementation is in use.
 */
using Draberix.Fiscal.Sat.Application.Enums;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Draberix.Fiscal.Sat.Application.Contracts
{
    public interface ISatService
    {
        /// <summary>
        /// Dll is a single name, while DependentsDlls is a list of names.
        /// </summary>
        string Dll { get; }
        List<string> DependentsDlls { get; }
        SatManufacturer SatManufacturer { get; }

        SatResult ConsultSat(int sessionNumber, out string statusInformation);

        /// <summary>
        /// Parameters marked MarshalAs AnsiBStr are declared to marshal as ANSI BSTR strings; the
        /// parameters of SubmitSaleData carry no such attribute.
        /// </summary>
        SatResult ConsultOperationalStatus(int sessionNumber, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode, out string statusInformation);

        nint ActivateSat(int sessionNumber, int subCommand, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode, [MarshalAs(UnmanagedType.AnsiBStr)] string cnpj, int cUf);

        SatResult SubmitSaleData(int sessionNumber, string activationCode, string saleData, out string additionalInformation);

        SatResult CancelLastSale(int sessionNumber, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode, [MarshalAs(UnmanagedType.AnsiBStr)] string key, [MarshalAs(UnmanagedType.AnsiBStr)] string cancelData, out string additionalInformation);

        nint AssociateCommercialApplicationSignature(int sessionNumber, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode, [MarshalAs(UnmanagedType.AnsiBStr)] string cnpj, [MarshalAs(UnmanagedType.AnsiBStr)] string cnpjSignature);

        nint BlockHardware(int sessionNumber, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode);

        nint UnlockHardware(int sessionNumber, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode);

        nint ExtractLogs(int sessionNumber, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode);

        nint UpdateSatSoftware(int sessionNumber, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode);
    }
}
