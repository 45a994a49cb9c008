/*
 * Declares the Windows entry points of the native SAT library as P/Invoke stubs using the StdCall
 * convention. ElginSmartSatService calls them when it is not set up for Linux. Each stub takes a
 * session number, plus strings marshalled as ANSI BSTRs and some integers. Each returns an IntPtr
 * to a native reply string, which the service either parses in ReturnTreatment or hands back raw.
 * The signatures match ElginSmartSatDriverLinux one for one, so the service can pick either class
 * with the same arguments.
 */
using System;
using System.Runtime.InteropServices;

namespace Draberix.Fiscal.Sat.Infrastructure.ElginSmart
{
	/// <summary>
	/// Holds only extern declarations, with no state, so calls from any thread go straight to the
	/// native library.
	/// </summary>
	sealed internal class ElginSmartSatDriver
	{
		/// <summary>
		/// The leading backslash makes this path start at the root of the current drive, not at the
		/// application folder. ElginSmartSatService.DllPath repeats this literal, so a change here
		/// must be copied there.
		/// </summary>
		[DllImport(@"\Drivers\Sat\ElginSmart\dllsat.dll", EntryPoint = "ConsultarSAT", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
		public static extern IntPtr ConsultarSAT(int numeroSessao);
		
		[DllImport(@"\Drivers\Sat\ElginSmart\dllsat.dll", EntryPoint = "ConsultarStatusOperacional", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
		public static extern IntPtr ConsultarStatusOperacional(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)]String codigoDeAtivacao);
		
		/// <summary>
		/// subComando and cUF are passed by value as plain ints; only the code and CNPJ strings are
		/// marshalled as BSTRs.
		/// </summary>
		[DllImport(@"\Drivers\Sat\ElginSmart\dllsat.dll", EntryPoint = "AtivarSAT", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
		public static extern IntPtr AtivarSAT(int numeroSessao, int subComando,
			[MarshalAs(UnmanagedType.AnsiBStr)]String codigoDeAtivacao,
			[MarshalAs(UnmanagedType.AnsiBStr)]String CNPJ, int cUF);
		
		[DllImport(@"\Drivers\Sat\ElginSmart\dllsat.dll", EntryPoint = "TesteFimAFim", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
		public static extern IntPtr TesteFimAFim(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)]String codigoDeAtivacao,
			[MarshalAs(UnmanagedType.AnsiBStr)]String dadosVenda);
		
		/// <summary>
		/// Unlike the other stubs, these strings carry no MarshalAs. CharSet.Ansi therefore passes
		/// them as null-terminated ANSI pointers rather than BSTRs.
		/// </summary>
		[DllImport(@"\Drivers\Sat\ElginSmart\dllsat.dll", EntryPoint = "EnviarDadosVenda", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
		public static extern IntPtr EnviarDadosVenda(int numeroSessao, string codigoDeAtivacao, string dadosVenda);
		
		/// <summary>
		/// The key and cancellation data are passed through exactly as the caller gives them; the
		/// stub checks nothing.
		/// </summary>
		[DllImport(@"\Drivers\Sat\ElginSmart\dllsat.dll", EntryPoint = "CancelarUltimaVenda", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
		public static extern IntPtr CancelarUltimaVenda(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)]String codigoDeAtivacao,
			[MarshalAs(UnmanagedType.AnsiBStr)]String chave, [MarshalAs(UnmanagedType.AnsiBStr)]String dadosCancelamento);
		
		[DllImport(@"\Drivers\Sat\ElginSmart\dllsat.dll", EntryPoint = "AssociarAssinatura", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
		public static extern IntPtr AssociarAssinatura(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)]String codigoDeAtivacao,
			[MarshalAs(UnmanagedType.AnsiBStr)]String CNPJ, [MarshalAs(UnmanagedType.AnsiBStr)]String assinaturaCNPJ);
		
		[DllImport(@"\Drivers\Sat\ElginSmart\dllsat.dll", EntryPoint = "ConfigurarInterfaceDeRede", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
		public static extern IntPtr ConfigurarInterfaceDeRede(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)]String codigoDeAtivacao,
			[MarshalAs(UnmanagedType.AnsiBStr)]String dadosConfiguracao);
		
		[DllImport(@"\Drivers\Sat\ElginSmart\dllsat.dll", EntryPoint = "ComunicarCertificadoICPBRASIL", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
		public static extern IntPtr ComunicarCertificadoICPBRASIL(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)]String codigoDeAtivacao,
			[MarshalAs(UnmanagedType.AnsiBStr)]String certificado);
		
		[DllImport(@"\Drivers\Sat\ElginSmart\dllsat.dll", EntryPoint = "BloquearSAT", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
		public static extern IntPtr BloquearSAT(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)]String codigoDeAtivacao);
		
		[DllImport(@"\Drivers\Sat\ElginSmart\dllsat.dll", EntryPoint = "DesbloquearSAT", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
		public static extern IntPtr DesbloquearSAT(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)]String codigoDeAtivacao);
		
		[DllImport(@"\Drivers\Sat\ElginSmart\dllsat.dll", EntryPoint = "ExtrairLogs", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
		public static extern IntPtr ExtrairLogs(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)]String codigoDeAtivacao);
		
		/// <summary>
		/// Like every stub here, it returns the library's pointer untouched; reading the reply is
		/// left to the caller.
		/// </summary>
		[DllImport(@"\Drivers\Sat\ElginSmart\dllsat.dll", EntryPoint = "AtualizarSoftwareSAT", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
		public static extern IntPtr AtualizarSoftwareSAT(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)]String codigoDeAtivacao);
	}
}
