using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using Draberix.Fiscal.Sat.Application;
using Draberix.Fiscal.Sat.Application.Contracts;
using Draberix.Fiscal.Sat.Application.Enums;

namespace Draberix.Fiscal.Sat.Infrastructure.Sweda;

/// <summary>
/// Dispatches each call to the Windows or Linux binding; the status, sale and cancel calls parse
/// the reply, while the others return the raw pointer for the caller to read.
/// </summary>
public class SwedaSatService : ISatService
{
	private readonly bool _isLinux;

	public const string DllPath = "\\Drivers\\Sat\\Sweda\\SATDLL.dll";

	public const string LinuxDllPath = "libsatsweda_pi.so";

	public SatManufacturer SatManufacturer => SatManufacturer.Sweda;

	public string Dll => DllPath;

	/// <summary>
	/// These libraries are listed so they can be placed beside SATDLL.dll, which loads them.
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

	/// <summary>
	/// Defaults to the Windows driver.
	/// </summary>
	public SwedaSatService()
	{
		_isLinux = false;
	}

	public SatResult ConsultSat(int sessionNumber, out string statusInformation)
	{
		IntPtr returnPtr = (_isLinux ? SwedaSatDriverLinux.ConsultarSAT(sessionNumber) : SwedaSatDriver.ConsultarSAT(sessionNumber));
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
	/// Returns the raw driver pointer unparsed; the caller must read it before another driver call
	/// could reuse the buffer.
	/// </summary>
	public IntPtr ActivateSat(int sessionNumber, int subCommand, [MarshalAs(UnmanagedType.AnsiBStr)] string activationCode, [MarshalAs(UnmanagedType.AnsiBStr)] string cnpj, int cUf)
	{
		return (!_isLinux) ? SwedaSatDriver.AtivarSAT(sessionNumber, subCommand, activationCode, cnpj, cUf) : SwedaSatDriverLinux.AtivarSAT(sessionNumber, subCommand, activationCode, cnpj, cUf);
	}

	public SatResult SubmitSaleData(int sessionNumber, string activationCode, string saleData, out string additionalInformation)
	{
		IntPtr returnPtr = (_isLinux ? SwedaSatDriverLinux.EnviarDadosVenda(sessionNumber, activationCode, saleData) : SwedaSatDriver.EnviarDadosVenda(sessionNumber, activationCode, saleData));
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
	/// Reply layout is session|code|[CCCC|]message|warningCode|warningMessage|rest; s is trimmed
	/// field by field so whatever remains is handed back as additional information.
	/// </summary>
	private void ReturnTreatment(IntPtr returnPtr, bool haveCccc, out SatResult result, out string additionalInformation)
	{
		result = new SatResult();
		additionalInformation = "";
		try
		{
			string text = Marshal.PtrToStringAnsi(returnPtr);
			if (text == null)
			{
				return;
			}
			// Re-decodes the ANSI text as UTF-8 so accented replies read correctly; a different
			// system code page changes the result.
			byte[] bytes = Encoding.Default.GetBytes(text);
			string s = Encoding.UTF8.GetString(bytes);
			string[] shrd = s.Split('|');
			// A reply with no pipe, or just "ERRO|x", cannot be parsed and maps to table entry 12.
			if (shrd.Length == 1)
			{
				result.ResultMessage = ReturnMessageTable.ReturnMessage(12, "");
				return;
			}
			if (shrd.Length == 2 && shrd[0].ToUpper() == "ERRO")
			{
				result.ResultMessage = ReturnMessageTable.ReturnMessage(12, "");
				return;
			}
			int num = 0;
			// Drops the session field; each Remove adds 1 for its separator, e.g. "123|06000|..."
			// loses 4 characters.
			s = s.Remove(0, shrd[num].Length + 1);
			string text2 = shrd[++num];
			s = s.Remove(0, text2.Length + 1);
			// Sale and cancel replies carry an extra field after the code, which is skipped here.
			if (haveCccc)
			{
				string text3 = shrd[++num];
				s = s.Remove(0, text3.Length + 1);
			}
			string text4 = shrd[++num];
			int num2 = text4.Length + 1;
			// The message may be the last field with no trailing pipe, so only the remaining
			// length is removed.
			s = ((s.Length < num2) ? s.Remove(0, s.Length) : s.Remove(0, num2));
			// These success codes, 04000 to 18000 in steps of 1000, all map to table entry 1
			// rather than the device text.
			if (text2 == "04000" || text2 == "05000" || text2 == "06000" || text2 == "07000" || text2 == "08000" || text2 == "09000" || text2 == "10000" || text2 == "11000" || text2 == "12000" || text2 == "13000" || text2 == "14000" || text2 == "15000" || text2 == "16000" || text2 == "17000" || text2 == "18000")
			{
				result.ResultMessage = ReturnMessageTable.ReturnMessage(1, "");
			}
			else
			{
				// Any other code must be numeric; otherwise the catch below reports table entry 2
				// with the exception text.
				result.ResultMessage.Code = Convert.ToInt32(text2);
				result.ResultMessage.Message = text4;
			}
			if (shrd.Length > num + 1 && s.Length > 0)
			{
				string text5 = shrd[++num];
				s = s.Remove(0, text5.Length + 1);
				string text6 = shrd[++num];
				if (s.Length > 0)
				{
					// Skips the separator after the warning text only when one follows, so a reply
					// ending at the warning leaves s empty.
					int num3 = ((s.Length > text6.Length && s.Substring(text6.Length, 1) == "|") ? (text6.Length + 1) : text6.Length);
					s = s.Remove(0, num3);
				}
				// A warning is recorded only when its code or text is non-blank, and then a non-blank
				// code must parse as an integer.
				if (!string.IsNullOrEmpty(text5.Trim()) || !string.IsNullOrEmpty(text6.Trim()))
				{
					if (!string.IsNullOrEmpty(text5.Trim()))
						result.WarningMessage.Code = Convert.ToInt32(text5);
					result.WarningMessage.Message = text6;
				}
			}
			additionalInformation = s;
		}
		catch (Exception ex)
		{
			// Any parse or index failure lands here; out values already set stay set, so
			// additionalInformation stays empty.
			result.ResultMessage = ReturnMessageTable.ReturnMessage(2, ex.Message);
		}
	}
}
