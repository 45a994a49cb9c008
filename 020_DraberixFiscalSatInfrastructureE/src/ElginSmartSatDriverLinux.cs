/*
 * Gives the same SAT entry points as ElginSmartSatDriver, bound to a Linux shared object with the
 * Cdecl convention. ElginSmartSatService routes each call here when it was built with isLinux set
 * to true. Parameter lists, marshalling and IntPtr returns mirror the Windows class exactly, so
 * the service passes identical arguments to either one.
 */
using System;
using System.Runtime.InteropServices;

namespace Draberix.Fiscal.Sat.Infrastructure.ElginSmart
{
	/// <summary>
	/// Has no fields; each method is a direct native call.
	/// </summary>
	sealed internal class ElginSmartSatDriverLinux
	{
		/// <summary>
		/// The library is named without a directory, so the runtime's native library probing
		/// locates it rather than a fixed path. ElginSmartSatService.LinuxDllPath holds the same
		/// name and must be kept in step by hand.
		/// </summary>
		[DllImport(@"libsatelgin_pi.so", EntryPoint = "ConsultarSAT", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
		public static extern IntPtr ConsultarSAT(int numeroSessao);
		
		[DllImport(@"libsatelgin_pi.so", EntryPoint = "ConsultarStatusOperacional", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
		public static extern IntPtr ConsultarStatusOperacional(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)]String codigoDeAtivacao);
		
		/// <summary>
		/// The argument order must match the native function exactly, because the marshaller binds
		/// by position and not by name.
		/// </summary>
		[DllImport(@"libsatelgin_pi.so", EntryPoint = "AtivarSAT", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
		public static extern IntPtr AtivarSAT(int numeroSessao, int subComando,
			[MarshalAs(UnmanagedType.AnsiBStr)]String codigoDeAtivacao,
			[MarshalAs(UnmanagedType.AnsiBStr)]String CNPJ, int cUF);
		
		[DllImport(@"libsatelgin_pi.so", EntryPoint = "TesteFimAFim", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
		public static extern IntPtr TesteFimAFim(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)]String codigoDeAtivacao,
			[MarshalAs(UnmanagedType.AnsiBStr)]String dadosVenda);
		
		/// <summary>
		/// With no MarshalAs, these strings go as null-terminated ANSI pointers under CharSet.Ansi,
		/// not as BSTRs like the other stubs.
		/// </summary>
		[DllImport(@"libsatelgin_pi.so", EntryPoint = "EnviarDadosVenda", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
		public static extern IntPtr EnviarDadosVenda(int numeroSessao, string codigoDeAtivacao, string dadosVenda);
		
		[DllImport(@"libsatelgin_pi.so", EntryPoint = "CancelarUltimaVenda", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
		public static extern IntPtr CancelarUltimaVenda(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)]String codigoDeAtivacao,
			[MarshalAs(UnmanagedType.AnsiBStr)]String chave, [MarshalAs(UnmanagedType.AnsiBStr)]String dadosCancelamento);
		
		[DllImport(@"libsatelgin_pi.so", EntryPoint = "AssociarAssinatura", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
		public static extern IntPtr AssociarAssinatura(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)]String codigoDeAtivacao,
			[MarshalAs(UnmanagedType.AnsiBStr)]String CNPJ, [MarshalAs(UnmanagedType.AnsiBStr)]String assinaturaCNPJ);
		
		[DllImport(@"libsatelgin_pi.so", EntryPoint = "ConfigurarInterfaceDeRede", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
		public static extern IntPtr ConfigurarInterfaceDeRede(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)]String codigoDeAtivacao,
			[MarshalAs(UnmanagedType.AnsiBStr)]String dadosConfiguracao);
		
		[DllImport(@"libsatelgin_pi.so", EntryPoint = "ComunicarCertificadoICPBRASIL", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
		public static extern IntPtr ComunicarCertificadoICPBRASIL(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)]String codigoDeAtivacao,
			[MarshalAs(UnmanagedType.AnsiBStr)]String certificado);
		
		[DllImport(@"libsatelgin_pi.so", EntryPoint = "BloquearSAT", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
		public static extern IntPtr BloquearSAT(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)]String codigoDeAtivacao);
		
		[DllImport(@"libsatelgin_pi.so", EntryPoint = "DesbloquearSAT", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
		public static extern IntPtr DesbloquearSAT(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)]String codigoDeAtivacao);
		
		[DllImport(@"libsatelgin_pi.so", EntryPoint = "ExtrairLogs", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
		public static extern IntPtr ExtrairLogs(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)]String codigoDeAtivacao);
		
		/// <summary>
		/// Returns the native pointer unread; the caller decides how to interpret the reply.
		/// </summary>
		[DllImport(@"libsatelgin_pi.so", EntryPoint = "AtualizarSoftwareSAT", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
		public static extern IntPtr AtualizarSoftwareSAT(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)]String codigoDeAtivacao);
	}
}
