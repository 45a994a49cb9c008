/*
 * Declares the native entry points of the library named by EmuladorSAT.dll, so that EmuladorSAT
 * can forward each SAT command to it. Every import uses the cdecl calling convention and sends its
 * strings as ANSI BSTRs. Each one hands back the library's raw result as an IntPtr, and any
 * reading of that pointer is left to the caller.
 */
namespace Draberix.Automacao.SAT.Emulador
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Driver do fabricantes para acesso nativo as dlls.
    /// </summary>
    internal sealed class DriverSAT
    {        
        /// <summary>
        /// The library file is resolved on the first call from the constant EmuladorSAT.dll, so
        /// changing that constant changes which file every import here loads. A missing file
        /// surfaces as a DllNotFoundException on the first call, not at startup.
        /// </summary>
        [DllImport(EmuladorSAT.dll, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr ConsultarSAT(int numeroSessao);

        /// <summary>
        /// AnsiBStr makes the marshaler pass each string as a length-prefixed BSTR of ANSI
        /// characters, so the native side must expect that layout rather than a plain
        /// null-terminated char pointer.
        /// </summary>
        [DllImport(EmuladorSAT.dll, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr ConsultarStatusOperacional(
            int numeroSessao, 
            [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);

        /// <summary>
        /// Only the strings cross as BSTRs; subComando and cUF go as plain 32-bit integers, in the
        /// order declared, which must match the native signature exactly under cdecl.
        /// </summary>
        [DllImport(EmuladorSAT.dll, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr AtivarSAT(
            int numeroSessao, 
            int subComando, 
            [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, 
            [MarshalAs(UnmanagedType.AnsiBStr)] string CNPJ, 
            int cUF);
        
        [DllImport(EmuladorSAT.dll, CallingConvention = CallingConvention.Cdecl)]        
        public static extern IntPtr TesteFimAFim(
            int numeroSessao, 
            [MarshalAs(UnmanagedType.AnsiBStr)]  string codigoDeAtivacao, 
            [MarshalAs(UnmanagedType.AnsiBStr)]  string dadosVenda);
       
        /// <summary>
        /// The returned IntPtr is not interpreted here, and EmuladorSAT passes it straight through,
        /// so turning it into text is the caller's job.
        /// </summary>
        [DllImport(EmuladorSAT.dll, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr EnviarDadosVenda(
            int numeroSessao, 
            [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, 
            [MarshalAs(UnmanagedType.AnsiBStr)] string dadosVenda);

        [DllImport(EmuladorSAT.dll, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr CancelarUltimaVenda(
            int numeroSessao, 
            [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao, 
            [MarshalAs(UnmanagedType.AnsiBStr)] string chave, 
            [MarshalAs(UnmanagedType.AnsiBStr)] string dadosCancelamento);
        
        [DllImport(EmuladorSAT.dll, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr AssociarAssinatura(
            int numeroSessao,
            [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao,
            [MarshalAs(UnmanagedType.AnsiBStr)] string CNPJ,
            [MarshalAs(UnmanagedType.AnsiBStr)] string assinaturaCNPJ);

        [DllImport(EmuladorSAT.dll, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr BloquearSAT(
            int numeroSessao, 
            [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);

        [DllImport(EmuladorSAT.dll, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr DesbloquearSAT(
            int numeroSessao, 
            [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);

        [DllImport(EmuladorSAT.dll, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr ExtrairLogs(
            int numeroSessao, 
            [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);

        /// <summary>
        /// Same shape as the other session commands: a session number and an activation code in,
        /// and the library's pointer out.
        /// </summary>
        [DllImport(EmuladorSAT.dll, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr AtualizarSoftwareSAT (
            int numeroSessao, 
            [MarshalAs(UnmanagedType.AnsiBStr)] string codigoDeAtivacao);
    }
}
