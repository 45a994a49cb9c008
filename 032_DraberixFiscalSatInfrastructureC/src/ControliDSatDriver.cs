/*
 * Declares the Windows entry points of the ControliD SAT library as static P/Invoke methods.
 * ControliDSatService calls them when it is built with isLunix false. Each call takes the caller's
 * session number, most also take an activation code, and each returns a pointer to a native
 * string. For four calls the service decodes that pointer through ReturnTreatment; for the others
 * it uses, it hands the raw pointer back to its own caller.
 */
using System;
using System.Runtime.InteropServices;

namespace Draberix.Fiscal.Sat.Infrastructure.ControliD
{
    internal sealed class ControliDSatDriver
    {
        /// <summary>
        /// The path starts with a backslash, so Windows resolves it from the root of the current
        /// drive, not from the application folder. ControliDSatService.DllPath holds the same text
        /// and exposes it as Dll, so moving the library means changing both places.
        /// </summary>
        [DllImport("\\Drivers\\Sat\\ControliD\\libsatid.dll", EntryPoint = "ConsultarSAT")]
        public static extern IntPtr ConsultarSAT(int numeroSessao);

        /// <summary>
        /// This import, EnviarDadosVenda and CancelarUltimaVenda state Cdecl and give no
        /// EntryPoint, so the export is looked up by the method name itself and renaming the method
        /// changes the symbol searched for. The other imports use the default Winapi convention;
        /// each convention must match how the native export was built.
        /// </summary>
        [DllImport("\\Drivers\\Sat\\ControliD\\libsatid.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr ConsultarStatusOperacional(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);

        /// <summary>
        /// AnsiBStr passes each string as a length-prefixed single-byte BSTR, while subComando and
        /// cUf go by value as plain ints.
        /// </summary>
        [DllImport("\\Drivers\\Sat\\ControliD\\libsatid.dll", EntryPoint = "AtivarSAT")]
        public static extern IntPtr AtivarSAT(int numeroSessao, int subComando, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string cnpj, int cUf);

        [DllImport("\\Drivers\\Sat\\ControliD\\libsatid.dll", EntryPoint = "TesteFimAFim")]
        public static extern IntPtr TesteFimAFim(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string dadosVenda);

        [DllImport("\\Drivers\\Sat\\ControliD\\libsatid.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr EnviarDadosVenda(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string dadosVenda);

        [DllImport("\\Drivers\\Sat\\ControliD\\libsatid.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr CancelarUltimaVenda(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string chave, [MarshalAs(UnmanagedType.AnsiBStr)] string dadosCancelamento);

        [DllImport("\\Drivers\\Sat\\ControliD\\libsatid.dll", EntryPoint = "AssociarAssinatura")]
        public static extern IntPtr AssociarAssinatura(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string cnpj, [MarshalAs(UnmanagedType.AnsiBStr)] string assinaturaCnpj);

        [DllImport("\\Drivers\\Sat\\ControliD\\libsatid.dll", EntryPoint = "ConfigurarInterfaceDeRede")]
        public static extern IntPtr ConfigurarInterfaceDeRede(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string dadosConfiguracao);

        [DllImport("\\Drivers\\Sat\\ControliD\\libsatid.dll", EntryPoint = "ComunicarCertificadoICPBRASIL")]
        public static extern IntPtr ComunicarCertificadoICPBRASIL(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, [MarshalAs(UnmanagedType.AnsiBStr)] string certificado);

        [DllImport("\\Drivers\\Sat\\ControliD\\libsatid.dll", EntryPoint = "BloquearSAT")]
        public static extern IntPtr BloquearSAT(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);

        [DllImport("\\Drivers\\Sat\\ControliD\\libsatid.dll", EntryPoint = "DesbloquearSAT")]
        public static extern IntPtr DesbloquearSAT(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);

        [DllImport("\\Drivers\\Sat\\ControliD\\libsatid.dll", EntryPoint = "ExtrairLogs")]
        public static extern IntPtr ExtrairLogs(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);

        [DllImport("\\Drivers\\Sat\\ControliD\\libsatid.dll", EntryPoint = "AtualizarSoftwareSAT")]
        public static extern IntPtr AtualizarSoftwareSAT(int numeroSessao, [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);
    }
}
