/*
 * Adapts the Sweda SAT native library to ISatService, sending each call to the Windows or Linux
 * P/Invoke class as chosen at construction. The consult, submit and cancel calls pass the returned
 * pointer through ReturnTreatment, which splits the pipe-delimited reply into a code, a message,
 * an optional warning and trailing data. The other commands return the raw pointer for the caller
 * to read. The platform flag is the only state, and it is fixed once constructed.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using Draberix.Fiscal.Sat.Application;
using Draberix.Fiscal.Sat.Application.Contracts;
using Draberix.Fiscal.Sat.Application.Enums;

namespace Draberix.Fiscal.Sat.Infrastructure.Sweda;

public class SwedaSatService : ISatService
{
	/// <summary>
	/// Only the constructors set this flag. When true, every command goes to SwedaSatDriverLinux;
	/// when false, to SwedaSatDriver.
	/// </summary>
	private readonly bool _isLinux;

	public const string DllPath = "\\Drivers\\Sat\\Sweda\\SATDLL.dll";

	public const string LinuxDllPath = "libsatsweda_pi.so";

	public SatManufacturer SatManufacturer => SatManufacturer.Sweda;

	public string Dll => DllPath;

	/// <summary>
	/// Builds a new list on every access. The entries are Windows paths in the same folder as
	/// SATDLL.dll.
	/// </summary>
	List<string> ISatService.DependentsDlls => new List<string>
	{
		"\\Drivers\\Sat\\Sweda\\iconv.dll",
		"\\Drivers\\Sat\\Sweda\\libxml2.dll",
		"\\Drivers\\Sat\\Sweda\\zlib1.dll"
	};

	public SwedaSatService(bool isLinux)
	{
		_isLinux = isLinux;
	}

	public SwedaSatService()
	{
		_isLinux = false;
	}

	public SatResult ConsultSat(int sessionNumber, out string statusInformation)
	{
		IntPtr returnPtr = (_isLinux ? SwedaSatDriverLinux.ConsultarSAT(sessionNumber) : SwedaSatDriver.ConsultarSAT(sessionNumber));
		// With haveCccc false, the field right after the return code is read as the message.
		ReturnTreatment(returnPtr, haveCccc: false, out var result, out statusInformation);
		return result;
	}

	public SatResult ConsultOperationalStatus(int sessionNumber, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode, out string statusInformation)
	{
		IntPtr returnPtr = (_isLinux ? SwedaSatDriverLinux.ConsultarStatusOperacional(sessionNumber, activationCode) : SwedaSatDriver.ConsultarStatusOperacional(sessionNumber, activationCode));
		ReturnTreatment(returnPtr, haveCccc: false, out var result, out statusInformation);
		return result;
	}

	/// <summary>
	/// Returns the driver's pointer without parsing it; the caller must read the reply text itself.
	/// </summary>
	public IntPtr ActivateSat(int sessionNumber, int subCommand, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode, [MarshalAs(UnmanagedType.AnsiBStr)] string cnpj, int cUf)
	{
		return (!_isLinux) ? SwedaSatDriver.AtivarSAT(sessionNumber, subCommand, activationCode, cnpj, cUf) : SwedaSatDriverLinux.AtivarSAT(sessionNumber, subCommand, activationCode, cnpj, cUf);
	}

	public SatResult SubmitSaleData(int sessionNumber, string activationCode, string saleData, out string additionalInformation)
	{
		IntPtr returnPtr = (_isLinux ? SwedaSatDriverLinux.EnviarDadosVenda(sessionNumber, activationCode, saleData) : SwedaSatDriver.EnviarDadosVenda(sessionNumber, activationCode, saleData));
		// Sale and cancel replies carry an extra field after the return code, and haveCccc: true
		// skips it before reading the message.
		ReturnTreatment(returnPtr, haveCccc: true, out var result, out additionalInformation);
		return result;
	}

	public SatResult CancelLastSale(int sessionNumber, string activationCode, string key, string cancelData, out string additionalInformation)
	{
		IntPtr returnPtr = (_isLinux ? SwedaSatDriverLinux.CancelarUltimaVenda(sessionNumber, activationCode, key, cancelData) : SwedaSatDriver.CancelarUltimaVenda(sessionNumber, activationCode, key, cancelData));
		ReturnTreatment(returnPtr, haveCccc: true, out var result, out additionalInformation);
		return result;
	}

	public IntPtr AssociateCommercialApplicationSignature(int sessionNumber, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode, [MarshalAs(UnmanagedType.AnsiBStr)] string cnpj, [MarshalAs(UnmanagedType.AnsiBStr)] string cnpjSignature)
	{
		return (!_isLinux) ? SwedaSatDriver.AssociarAssinatura(sessionNumber, activationCode, cnpj, cnpjSignature) : SwedaSatDriverLinux.AssociarAssinatura(sessionNumber, activationCode, cnpj, cnpjSignature);
	}

	public IntPtr BlockHardware(int sessionNumber, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode)
	{
		return (!_isLinux) ? SwedaSatDriver.BloquearSAT(sessionNumber, activationCode) : SwedaSatDriverLinux.BloquearSAT(sessionNumber, activationCode);
	}

	public IntPtr UnlockHardware(int sessionNumber, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode)
	{
		return (!_isLinux) ? SwedaSatDriver.DesbloquearSAT(sessionNumber, activationCode) : SwedaSatDriverLinux.DesbloquearSAT(sessionNumber, activationCode);
	}

	public IntPtr ExtractLogs(int sessionNumber, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode)
	{
		return (!_isLinux) ? SwedaSatDriver.ExtrairLogs(sessionNumber, activationCode) : SwedaSatDriverLinux.ExtrairLogs(sessionNumber, activationCode);
	}

	public IntPtr UpdateSatSoftware(int sessionNumber, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode)
	{
		return (!_isLinux) ? SwedaSatDriver.AtualizarSoftwareSAT(sessionNumber, activationCode) : SwedaSatDriverLinux.AtualizarSoftwareSAT(sessionNumber, activationCode);
	}

	/// <summary>
	/// Parses replies shaped first|code|[cccc|]message|[warningCode|warningMessage|]rest. Each
	/// known field is cut from the front of s by its length instead of being rejoined from fields,
	/// so the rest stays whole even if it contains '|'.
	/// </summary>
	private void ReturnTreatment(IntPtr returnPtr, bool haveCccc, out SatResult result, out string additionalInformation)
	{
		result = new SatResult();
		additionalInformation = "";
		try
		{
			string ansiReply = Marshal.PtrToStringAnsi(returnPtr);
			if (ansiReply == null)
			{
				return;
			}
			byte[] bytes = Encoding.Default.GetBytes(ansiReply);
			string s = Encoding.UTF8.GetString(bytes);
			string[] fields = s.Split('|');
			// A reply with no '|' at all, or a two-field reply whose first field is ERRO in any
			// case, maps to table entry 12.
			if (fields.Length == 1)
			{
				result.ResultMessage = ReturnMessageTable.ReturnMessage(12, "");
				return;
			}
			if (fields.Length == 2 && fields[0].ToUpper() == "ERRO")
			{
				result.ResultMessage = ReturnMessageTable.ReturnMessage(12, "");
				return;
			}
			int fieldIndex = 0;
			// Example with haveCccc true: "123|06000|0000|OK|||data" becomes
			// "06000|0000|OK|||data" after this step, and then "||data" once the message is
			// removed.
			s = s.Remove(0, fields[fieldIndex].Length + 1);
			string returnCode = fields[++fieldIndex];
			s = s.Remove(0, returnCode.Length + 1);
			if (haveCccc)
			{
				string cccc = fields[++fieldIndex];
				s = s.Remove(0, cccc.Length + 1);
			}
			string returnMessage = fields[++fieldIndex];
			int messageLength = returnMessage.Length + 1;
			// When the message is the last field it has no trailing '|', so s is simply cleared
			// rather than trimmed one character past its end.
			s = ((s.Length < messageLength) ? s.Remove(0, s.Length) : s.Remove(0, messageLength));
			// Return codes from 04000 through 18000, in steps of 1000, are replaced by table entry
			// 1. Any other code is kept with the device's own message text.
			if (returnCode == "04000" || returnCode == "05000" || returnCode == "06000" || returnCode == "07000" || returnCode == "08000" || returnCode == "09000" || returnCode == "10000" || returnCode == "11000" || returnCode == "12000" || returnCode == "13000" || returnCode == "14000" || returnCode == "15000" || returnCode == "16000" || returnCode == "17000" || returnCode == "18000")
			{
				result.ResultMessage = ReturnMessageTable.ReturnMessage(1, "");
			}
			else
			{
				// A non-numeric code throws here, and the catch below turns it into table entry 2.
				result.ResultMessage.Code = Convert.ToInt32(returnCode);
				result.ResultMessage.Message = returnMessage;
			}
			// Continuing the example with s = "||data": the blank warningCode takes one character,
			// leaving "|data". The blank warningMessage is followed by '|', so one more character
			// goes, leaving "data". Both are blank, so no warning is set.
			if (fields.Length > fieldIndex + 1 && s.Length > 0)
			{
				string warningCode = fields[++fieldIndex];
				s = s.Remove(0, warningCode.Length + 1);
				string warningMessage = fields[++fieldIndex];
				if (s.Length > 0)
				{
					int warningLength = ((s.Length > warningMessage.Length && s.Substring(warningMessage.Length, 1) == "|") ? (warningMessage.Length + 1) : warningMessage.Length);
					s = s.Remove(0, warningLength);
				}
				// A warning is recorded only when its code or text is non-blank, and then a non-blank
				// code must parse as an integer.
				if (!string.IsNullOrEmpty(warningCode.Trim()) || !string.IsNullOrEmpty(warningMessage.Trim()))
				{
					if (!string.IsNullOrEmpty(warningCode.Trim()))
						result.WarningMessage.Code = Convert.ToInt32(warningCode);
					result.WarningMessage.Message = warningMessage;
				}
			}
			// Whatever follows the parsed fields goes back to the caller unchanged, or empty if
			// nothing remains.
			additionalInformation = s;
		}
		catch (Exception ex)
		{
			// Any exception while parsing replaces the result message with table entry 2, which
			// carries the exception text; additionalInformation stays empty.
			result.ResultMessage = ReturnMessageTable.ReturnMessage(2, ex.Message);
		}
	}
}
