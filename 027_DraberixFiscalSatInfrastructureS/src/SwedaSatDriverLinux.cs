/*
 * Mirrors the Windows driver's command set against the shared library libsatsweda_pi.so, using the
 * same names and parameter orders. SwedaSatService can therefore choose either class with one flag
 * and make the same call. Each command returns a pointer to the device's reply text. Most strings
 * go over as ANSI BSTRs; EnviarDadosVenda and CancelarUltimaVenda use default string marshalling
 * here.
 */
using System;
using System.Runtime.InteropServices;

namespace Draberix.Fiscal.Sat.Infrastructure.Sweda;

internal sealed class SwedaSatDriverLinux
{
	/// <summary>
	/// This is a bare library name, so the runtime's native library search locates it rather than a
	/// fixed path. It matches SwedaSatService.LinuxDllPath.
	/// </summary>
	[DllImport("libsatsweda_pi.so")]
	public static extern IntPtr ConsultarSAT(int numeroSessao);

	[DllImport("libsatsweda_pi.so")]
	public static extern IntPtr ConsultarStatusOperacional(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);

	[DllImport("libsatsweda_pi.so")]
	public static extern IntPtr AtivarSAT(int numeroSessao, int subComando, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string cnpj, int cUf);

	[DllImport("libsatsweda_pi.so")]
	public static extern IntPtr TesteFimAFim(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string dadosVenda);

	[DllImport("libsatsweda_pi.so")]
	public static extern IntPtr EnviarDadosVenda(int numeroSessao, string codigoDeAtivacao, string dadosVenda);

	/// <summary>
	/// Unlike the Windows counterpart, this declaration has no MarshalAs, so all three strings use
	/// default marshalling.
	/// </summary>
	[DllImport("libsatsweda_pi.so")]
	public static extern IntPtr CancelarUltimaVenda(int numeroSessao, string codigoDeAtivacao, string chave, string dadosCancelamento);

	[DllImport("libsatsweda_pi.so")]
	public static extern IntPtr AssociarAssinatura(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string cnpj, [MarshalAs(UnmanagedType.AnsiBStr)] string assinaturaCnpj);

	[DllImport("libsatsweda_pi.so")]
	public static extern IntPtr BloquearSAT(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);

	[DllImport("libsatsweda_pi.so")]
	public static extern IntPtr DesbloquearSAT(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);

	[DllImport("libsatsweda_pi.so")]
	public static extern IntPtr ExtrairLogs(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);

	[DllImport("libsatsweda_pi.so")]
	public static extern IntPtr AtualizarSoftwareSAT(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);
}
