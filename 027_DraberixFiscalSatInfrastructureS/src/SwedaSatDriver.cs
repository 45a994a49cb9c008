/*
 * Declares P/Invoke entry points into the Windows library SATDLL.dll, one static extern per device
 * command. Each takes a session number first and returns a raw pointer, which the caller reads as
 * the device's reply string. String parameters are marshalled as ANSI BSTRs, except in
 * EnviarDadosVenda, which uses default string marshalling. The class keeps no state, so any state
 * between calls lives in the native library.
 */
using System;
using System.Runtime.InteropServices;

namespace Draberix.Fiscal.Sat.Infrastructure.Sweda;

internal sealed class SwedaSatDriver
{
	/// <summary>
	/// This literal matches SwedaSatService.DllPath, so change both together if both are to name
	/// the same library.
	/// </summary>
	[DllImport("\\Drivers\\Sat\\Sweda\\SATDLL.dll")]
	public static extern IntPtr ConsultarSAT(int numeroSessao);

	[DllImport("\\Drivers\\Sat\\Sweda\\SATDLL.dll")]
	public static extern IntPtr ConsultarStatusOperacional(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);

	[DllImport("\\Drivers\\Sat\\Sweda\\SATDLL.dll")]
	public static extern IntPtr AtivarSAT(int numeroSessao, int subComando, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string cnpj, int cUf);

	[DllImport("\\Drivers\\Sat\\Sweda\\SATDLL.dll")]
	public static extern IntPtr TesteFimAFim(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string dadosVenda);

	/// <summary>
	/// There is no MarshalAs here, so both strings use the default DllImport string marshalling
	/// rather than the ANSI BSTR form the other commands use.
	/// </summary>
	[DllImport("\\Drivers\\Sat\\Sweda\\SATDLL.dll")]
	public static extern IntPtr EnviarDadosVenda(int numeroSessao, string codigoDeAtivacao, string dadosVenda);

	[DllImport("\\Drivers\\Sat\\Sweda\\SATDLL.dll")]
	public static extern IntPtr CancelarUltimaVenda(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string chave, [MarshalAs(UnmanagedType.AnsiBStr)] string dadosCancelamento);

	[DllImport("\\Drivers\\Sat\\Sweda\\SATDLL.dll")]
	public static extern IntPtr AssociarAssinatura(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string cnpj, [MarshalAs(UnmanagedType.AnsiBStr)] string assinaturaCnpj);

	[DllImport("\\Drivers\\Sat\\Sweda\\SATDLL.dll")]
	public static extern IntPtr BloquearSAT(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);

	[DllImport("\\Drivers\\Sat\\Sweda\\SATDLL.dll")]
	public static extern IntPtr DesbloquearSAT(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);

	[DllImport("\\Drivers\\Sat\\Sweda\\SATDLL.dll")]
	public static extern IntPtr ExtrairLogs(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);

	[DllImport("\\Drivers\\Sat\\Sweda\\SATDLL.dll")]
	public static extern IntPtr AtualizarSoftwareSAT(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);
}
